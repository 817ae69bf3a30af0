using UnityEngine;

/// <summary>
/// A trigger area of the pitch the ball can reach (a goal mouth, the game area): the ball entering
/// it (or, with onExit, leaving it) is the game event of the area, the player's or, with
/// byOpponent, the opponent's.
/// </summary>
public class BallTrigger : MonoBehaviour {

	public GameEvent gameEvent;
	public bool onExit;
	public bool byOpponent;

	void OnTriggerEnter(Collider other) {
		if(!onExit) {
			Notify(other);
		}
	}

	void OnTriggerExit(Collider other) {
		if(onExit) {
			Notify(other);
		}
	}

	void Notify(Collider other) {
		if(!other.CompareTag("Ball")) {
			return;
		}
		FootballGameEvents gameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
		Debug.Log("BallTrigger: " + name + " " + gameEvent);
		if(byOpponent) {
			gameEvents.NotifyEventAsCPU(gameEvent);
		} else {
			gameEvents.NotifyEventAsHuman(gameEvent);
		}
	}
}
