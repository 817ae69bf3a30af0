using UIMenu;
using UnityEngine;

/// <summary>
/// The in-game HUD: when a game starts (the FSM's start state, after the loading) the menu shows
/// the game's configuration, the training one or the match one; a training's HUD gets the exit
/// that ends it. The menu loading hides it again.
/// </summary>
public class InGameMenuConfigurator : MonoBehaviour
{
	void Awake()
	{
		FSM.Instance.OnEnteringState += OnEnteringState;
	}

	void OnDestroy()
	{
		FSM.Instance.OnEnteringState -= OnEnteringState;
	}

	void OnEnteringState(string state)
	{
		switch(state)
		{
			case StaticConf.FSM.States.TrainStart:
				ShowTraining(StaticConf.FSM.States.TrainEnd);
				break;
			case StaticConf.FSM.States.ChallengeTrainingStart:
				ShowTraining(StaticConf.FSM.States.ChallengeTrainingEnd);
				break;
			case StaticConf.FSM.States.MatchStart:
			case StaticConf.FSM.States.TutorialStart:
				UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfInGameMatch);
				break;
		}
	}

	void ShowTraining(string endState)
	{
		TrainingInfoMenuContent trainingInfo = UIController.Menu.GetMenuContent<TrainingInfoMenuContent>("TrainingInfoMenuContent".GetHashCode());
		trainingInfo.SkipCommand = new TrainSkipCommand(endState);
		trainingInfo.LockButton = false;
		UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfInGameTraining);
	}
}
