using System.Collections;
using GameModes;
using ScheduledTraining;
using UnityEngine;

/// <summary>
/// The play of a game between its loading and the return to the menus, on the FSM's states. A
/// start state (reached when the loading is done) starts the mode's data and sets up the first
/// shot; a touch on the ball kicks it (the action begins); the ball reaching a goal or the target
/// (Goal, Success) or leaving the game area (OutOfPlay, a save, a block) ends the action, and the
/// time running out (Failure, or Timeout for a match) ends the game. Each outcome is an iteration
/// of the trainings' and challenges' data, which tell whether another one follows; in a match it
/// counts the occasions and goals. The end state ends the data and exits the mode; the menu loading
/// state brings back the menus (for a multiplayer mode the page that sends the results).
/// </summary>
public class GameplayManager : MonoBehaviour {

	/// <summary>
	/// A match lasts 90 game seconds, a second a minute.
	/// </summary>
	const float MATCH_TIME = 90f;

	static readonly int classId = "GameplayManager".GetHashCode();
	static readonly int shootActionId = "Shoot".GetHashCode();

	FootballGameEvents gameEvents;
	ActionController actionController;
	CommandScheduler scheduler;

	LanveDorModeData data;
	string runningState;
	string endState;
	bool playing;
	bool match;
	bool shotRunning;
	float matchStartTime;
	GameEvent outcome;

	void Awake() {
		GameplayComponents components = GetComponent<GameplayComponents>();
		gameEvents = components.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
		actionController = components.GetObjectComponent<ActionController>(StaticConf.GameComponentsID.ActionController);
		scheduler = components.GetObjectComponent<CommandScheduler>(StaticConf.GameComponentsID.Scheduler);
		components.GetObjectComponent<SphereTouchDetector>(StaticConf.GameComponentsID.SphereTouchDetector).OnTouchCallback += OnTouch;
		gameEvents.Subscribe(classId, GameEventsUtils.GetFlagsByEvents(GameEvent.Goal, GameEvent.Success, GameEvent.OutOfPlay,
			GameEvent.Save, GameEvent.Block, GameEvent.Failure, GameEvent.Timeout), OnGameEvent);
		FSM.Instance.OnEnteringState += OnEnteringState;
	}

	void OnDestroy() {
		FSM.Instance.OnEnteringState -= OnEnteringState;
	}

	void OnEnteringState(string state) {
		switch(state) {
			case StaticConf.FSM.States.TrainStart:
				BeginGame(StaticConf.FSM.States.TrainRunning, StaticConf.FSM.States.TrainEnd);
				break;
			case StaticConf.FSM.States.ChallengeTrainingStart:
				BeginGame(StaticConf.FSM.States.ChallengeTrainingRunning, StaticConf.FSM.States.ChallengeTrainingEnd);
				break;
			case StaticConf.FSM.States.TutorialStart:
				BeginGame(StaticConf.FSM.States.TutorialRunning, StaticConf.FSM.States.TutorialEnd);
				break;
			case StaticConf.FSM.States.MatchStart:
				BeginGame(StaticConf.FSM.States.Action, StaticConf.FSM.States.MatchEnd);
				break;
			case StaticConf.FSM.States.TrainEnd:
			case StaticConf.FSM.States.ChallengeTrainingEnd:
			case StaticConf.FSM.States.TutorialEnd:
			case StaticConf.FSM.States.MatchEnd:
				EndGame();
				break;
			case StaticConf.FSM.States.LoadingGameMenu:
				LoadMenu();
				break;
			case StaticConf.FSM.States.MultiplayerGameMenuInit:
				UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfBar,
					"PageMultiplayerWaitSendResultsContent".GetHashCode(), "PageMultiplayerSideBarMC".GetHashCode());
				FSM.Instance.ChangeState(StaticConf.FSM.States.GameMenu);
				break;
			case StaticConf.FSM.States.GameMenuInit:
				UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfMatchSelector);
				FSM.Instance.ChangeState(StaticConf.FSM.States.GameMenu);
				break;
		}
	}

	#region Game
	void BeginGame(string running, string end) {
		LanveDorModeLauncher launcher = LanveDorModeLauncher.Instance;
		MatchDataConverter.FootballMatchData matchData = null;
		launcher.CreateMatchData(ref matchData);
		Debug.Log("GameplayManager: " + launcher.GetSetupSequence() + " (" + matchData.matchType + ", " + matchData.Teams[0].Name + ")");

		data = launcher.GetData<LanveDorModeData>(launcher.RunningGameMode);
		match = launcher.RunningGameMode == GameMode.SingleplayerMatch || launcher.RunningGameMode == GameMode.MultiplayerMatch;
		runningState = running;
		endState = end;
		matchStartTime = Time.time;
		shotRunning = false;
		outcome = GameEvent.Unknown;
		playing = true;
		UIController.Menu.EnableUIColliders();

		if(data is MultiplayerTrainBasedGameModeData) {
			((MultiplayerTrainBasedGameModeData)data).Start();
		} else if(data is MultiplayerChallengeBasedGameModeData) {
			((MultiplayerChallengeBasedGameModeData)data).Start();
		} else if(data is MultiplayerMatchBasedGameModeData) {
			((MultiplayerMatchBasedGameModeData)data).Start();
		}
		NextShot();
		FSM.Instance.ChangeState(runningState);
	}

	/// <summary>
	/// The next action is set up: the scheduler's APPLY_ACTION program and a new iteration for the
	/// trainings.
	/// </summary>
	void NextShot() {
		scheduler.SetProgram((int)StaticConf.CommandPrograms.Self.APPLY_ACTION);
		if(data is MultiplayerTrainBasedGameModeData) {
			((MultiplayerTrainBasedGameModeData)data).StartIteration();
		} else if(data is MultiplayerChallengeBasedGameModeData) {
			((MultiplayerChallengeBasedGameModeData)data).StartIteration();
		}
	}

	void OnTouch(float x, float y) {
		if(!playing || shotRunning) {
			return;
		}
		shotRunning = true;
		// One ending event for the action: the limit that the end of the last action dropped, with
		// its counter reset.
		gameEvents.ConfigureCardinality(1, GameEvent.Interrupt, GameEvent.Timeout, GameEvent.Goal, GameEvent.OutOfPlay, GameEvent.Intercept, GameEvent.Block);
		gameEvents.ResetNotificationCounter();
		actionController.BeginAction(shootActionId, new BaseActionParam());
		gameEvents.NotifyEventAsHuman(GameEvent.Kick);
	}

	/// <summary>
	/// Called while the events are delivered: the outcome is taken the next frame, out of the
	/// delivery. An opponent's goal (a match only) counts at once, ends the shot if one is running,
	/// and is followed by a new action.
	/// </summary>
	void OnGameEvent(GameEvent gameEvent, object eventParam) {
		if(!playing) {
			return;
		}
		BaseFootballGameEventsParam param = eventParam as BaseFootballGameEventsParam;
		if(gameEvent == GameEvent.Goal && param != null && param.playerType == BaseFootballGameEventsParam.TYPE_CPU) {
			MultiplayerGameModeData multiplayerData = data as MultiplayerGameModeData;
			if(match && multiplayerData != null) {
				multiplayerData.OpponentGoal++;
			}
			if(match) {
				SetOutcome(GameEvent.Interrupt);
			}
			return;
		}
		if(shotRunning || gameEvent == GameEvent.Failure || gameEvent == GameEvent.Timeout) {
			SetOutcome(gameEvent);
		}
	}

	void SetOutcome(GameEvent gameEvent) {
		if(outcome == GameEvent.Unknown) {
			outcome = gameEvent;
			StartCoroutine(ResolveOutcome());
		}
	}

	IEnumerator ResolveOutcome() {
		yield return null;
		GameEvent ended = outcome;
		outcome = GameEvent.Unknown;
		if(playing) {
			Resolve(ended);
		}
	}

	/// <summary>
	/// The match clock: at its end the Timeout (for the HUD) ends the match.
	/// </summary>
	void Update() {
		if(!playing || !match || outcome != GameEvent.Unknown) {
			return;
		}
		if(Time.time - matchStartTime >= MATCH_TIME) {
			gameEvents.NotifyEventAsSystem(GameEvent.Timeout);
			SetOutcome(GameEvent.Timeout);
		}
	}

	void Resolve(GameEvent ended) {
		Status status = ended == GameEvent.Goal || ended == GameEvent.Success ? Status.Successfull : Status.Failed;
		bool shot = shotRunning;
		if(shotRunning) {
			shotRunning = false;
			actionController.EndAction();
		}
		Debug.Log("GameplayManager: " + ended + (shot ? " (" + status + ")" : ""));

		bool next;
		if(match) {
			MultiplayerGameModeData multiplayerData = data as MultiplayerGameModeData;
			if(shot && multiplayerData != null) {
				multiplayerData.Occasion++;
				if(status == Status.Successfull) {
					multiplayerData.Success++;
					multiplayerData.PlayerGoal++;
				} else {
					multiplayerData.Failure++;
				}
			}
			next = ended != GameEvent.Timeout;
		} else if(data is MultiplayerTrainBasedGameModeData) {
			MultiplayerTrainBasedGameModeData trainData = (MultiplayerTrainBasedGameModeData)data;
			trainData.EndIteration(status);
			next = trainData.NextIteration(status);
			if(next) {
				ScheduledEnhancedTraining.Instance.IncreaseIteration();
			}
		} else if(data is MultiplayerChallengeBasedGameModeData) {
			MultiplayerChallengeBasedGameModeData challengeData = (MultiplayerChallengeBasedGameModeData)data;
			challengeData.EndIteration(status);
			next = challengeData.NextIteration(status);
		} else {
			next = false;
		}

		if(next) {
			NextShot();
		} else {
			playing = false;
			FSM.Instance.ChangeState(endState);
		}
	}

	void EndGame() {
		playing = false;
		if(data is MultiplayerTrainBasedGameModeData) {
			((MultiplayerTrainBasedGameModeData)data).End();
		} else if(data is MultiplayerChallengeBasedGameModeData) {
			((MultiplayerChallengeBasedGameModeData)data).End();
		} else if(data is MultiplayerMatchBasedGameModeData) {
			((MultiplayerMatchBasedGameModeData)data).End();
		}
		MultiplayerGameModeData multiplayerData = data as MultiplayerGameModeData;
		if(multiplayerData != null) {
			Debug.Log("GameplayManager: occasions " + multiplayerData.Occasion + ", successes " + multiplayerData.Success + ", failures " + multiplayerData.Failure
				+ ", goals " + multiplayerData.PlayerGoal + "-" + multiplayerData.OpponentGoal);
		}
		data = null;
		LanveDorModeLauncher.Instance.ExitMode();
	}
	#endregion

	#region Menu
	/// <summary>
	/// The game goes (its objects and groups), the menu comes back, and the menu's first state
	/// follows: after a multiplayer mode, the page that sends the results.
	/// </summary>
	void LoadMenu() {
		MatchResourcesManager.Instance.UnloadGame();
		MatchResourcesManager.Instance.LoadGroup("Menu");
		UIController.Menu.LoadTextureAtlas("Menu");
		UIController.Menu.UnLoadTextureAtlas("Game");
		ScheduledEnhancedTraining.Instance.Unschedule();
		ScheduledChallengeTraining.Instance.Unschedule();
		FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.UseOnlineData = false;
		UIController.Menu.EnableUIColliders();
		if(LanveDorModeLauncher.Instance.RunningGameModeGroup == GameModeGroup.Online) {
			FSM.Instance.ChangeState(StaticConf.FSM.States.MultiplayerGameMenuInit);
		} else {
			FSM.Instance.ChangeState(StaticConf.FSM.States.GameMenuInit);
		}
	}
	#endregion
}
