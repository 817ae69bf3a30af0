/*
 * Turn panel for a match: shows either a play-turn button or a waiting object, depending on the
 * local slot status, and forwards presses to a callback set from outside.
 */
using System;
using UnityEngine;
using Multiplayer;

public class MatchPlayTurn : MonoBehaviour
{
	//fields
	[SerializeField]
	private GameObject PlayTurnGO;
	[SerializeField]
	private GameObject waitTurnGO;

	private Action onPlayTurnCallback;

	public Action OnPlayTurnCallback 
	{
		set 
		{
			onPlayTurnCallback = value;
		}
	}

	public void OnButtonPlayTurnPressed()
	{
		// A press with no callback assigned does nothing.
		if(onPlayTurnCallback != null)
		{
			onPlayTurnCallback();
		}
	}

	public void ShowInfo(ServerSlotStatus state)
	{
		bool showPlayTurnButton = true;
		// Only UPDATED, the opponent's turn, shows the waiting object; ACTIVE and any other status
		// show the play button.
		if(state == ServerSlotStatus.UPDATED)
		{
			showPlayTurnButton = false;
		}

		gameObject.SetActive(true);
		PlayTurnGO.SetActive(showPlayTurnButton);
		waitTurnGO.SetActive(!showPlayTurnButton);
	}
}
