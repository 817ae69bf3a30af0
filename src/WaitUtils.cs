using System;
using System.Collections;
/// <summary>
/// This is the component responsible for generate wait times
/// </summary>

public class WaitUtils : UnityEngine.MonoBehaviour {
	/* ============================================================
	 * ============================================================
	 * Monobehaviour implementation
	 * ============================================================
	 * ============================================================
	 */

	/// <summary>
	/// Start to disable the monobehaviour
	/// </summary>

	private void Start () {
		// Stays disabled because Wait runs as a coroutine and needs no per-frame Update.
		enabled = false;
	}

	/// <summary>
	/// Wait the specified time and call the callback
	/// </summary>

	public IEnumerator Wait (float waitTime,Action callBack) {
		// Uses scaled time, so the delay stretches or pauses with Time.timeScale.
		yield return new UnityEngine.WaitForSeconds(waitTime);
		callBack();
	}
}
