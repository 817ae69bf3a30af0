using UnityEngine;

/// <summary>
/// The player model shown behind the menus (a game component): its idle animation stops when a
/// game loads. Nothing is drawn here; it records whether the animation runs.
/// </summary>
public class PlayerMenuManager : MonoBehaviour {

	bool animating = true;

	public bool Animating { get { return animating; } }

	public void StopAnimation() {
		animating = false;
		Debug.Log("PlayerMenuManager: animation stopped");
	}
}
