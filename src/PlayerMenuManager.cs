using UnityEngine;

/// <summary>
/// The player model shown behind the menus (a game component): its idle animation stops when a
/// game loads. Nothing is drawn here; it records the stop.
/// </summary>
public class PlayerMenuManager : MonoBehaviour {

	public void StopAnimation() {
		Debug.Log("PlayerMenuManager: animation stopped");
	}
}
