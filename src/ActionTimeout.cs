using UnityEngine;

/// <summary>
/// The time the player has to act (a game component). A popup over the game holds it with
/// WaitPause and releases it with WaitResume.
/// </summary>
public class ActionTimeout : MonoBehaviour
{
	bool paused;

	public void WaitPause()
	{
		paused = true;
		Debug.Log("ActionTimeout: paused");
	}

	public void WaitResume()
	{
		if(!paused) return;
		paused = false;
		Debug.Log("ActionTimeout: resumed");
	}
}
