using System;
using UnityEngine;

/// <summary>
/// Stand-in for the game's camera manager (renderer side, a game component): its behaviour manager
/// records the camera behaviour set, with its camera and parameter; no camera moves.
/// </summary>
public class CamerasManager : MonoBehaviour
{
	public readonly CameraBehaviorManager behaviorManager = new CameraBehaviorManager();
}

public class CameraBehaviorManager
{
	public string ActiveBehavior { get; private set; }
	public Camera ActiveCamera { get; private set; }
	public object ActiveParam { get; private set; }
	public int Updates { get; private set; }

	public void SetActiveBehavior(string behavior, Camera camera, Action onCompleted, object param)
	{
		ActiveBehavior = behavior;
		ActiveCamera = camera;
		ActiveParam = param;
		Debug.Log("CamerasManager: behaviour " + behavior);
		if(onCompleted != null) onCompleted();
	}

	public void UpdateCameraBehavior()
	{
		Updates++;
	}
}
