using UnityEngine;
using Minigame;

/// <summary>
/// The ball-entrance minigame (a game component): the time left to act and the focus, which the
/// player may spend once while it is enabled.
/// </summary>
public class MinigameManager : MonoBehaviour
{
	[SerializeField] float timeOut;
	FocusStatus focusStatus = FocusStatus.ENABLED;
	/// <summary>
	/// Set from the main player when the focus button is offered: his focus lasts one shot.
	/// </summary>
	public bool hasUsedOneShootFocus;

	public float GetTimeOut { get { return timeOut; } }

	public bool FocusEnabled { get { return focusStatus == FocusStatus.ENABLED; } }

	public void ActivateFocus()
	{
		if(FocusEnabled) focusStatus = FocusStatus.RUNNING;
	}
}
