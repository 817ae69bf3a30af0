/*
 * Join panel for a match: shows either the join button or a waiting indicator, and forwards button
 * presses to a callback set from outside.
 */
using System;
using UnityEngine;

public class MatchJoinField : MonoBehaviour
{
	//fields
	[SerializeField]
	private GameObject joinGO;
	[SerializeField]
	private GameObject waitJoinGO;

	private Action onJoinCallback;

	public Action OnJoinCallback 
	{
		set 
		{
			onJoinCallback = value;
		}
	}

	public void OnButtonJoinPressed()
	{
		// A press before any callback has been set is ignored.
		if(onJoinCallback != null)
		{
			onJoinCallback();
		}
	}

	public void ShowInfo(MultiplayerMatchStateEnum state)
	{
		bool showJoinButton = true;
		// Only WAITING shows the waiting object; every other state shows the join button.
		if(state == MultiplayerMatchStateEnum.WAITING)
		{
			showJoinButton = false;
		}

		gameObject.SetActive(true);
		joinGO.SetActive(showJoinButton);
		waitJoinGO.SetActive(!showJoinButton);
	}
}
