using System;
using UnityEngine;

/// <summary>
/// Stand-in for the game's camera manager (renderer side, a game component): its behaviour manager
/// logs the camera behaviour set; no camera moves.
/// </summary>
public class CamerasManager : MonoBehaviour
{
	public readonly CameraBehaviorManager behaviorManager = new CameraBehaviorManager();
}

public class CameraBehaviorManager
{
	public void SetActiveBehavior(string behavior, Camera camera, Action onCompleted, object param)
	{
		Debug.Log("CamerasManager: behaviour " + behavior);
		if(onCompleted != null) onCompleted();
	}

	public void UpdateCameraBehavior()
	{
	}
}
