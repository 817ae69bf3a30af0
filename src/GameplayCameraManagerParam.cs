using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a gameplay camera behaviour frames: the ball, the goal end the player attacks (north or
/// south), the players and the training props.
/// </summary>
public class GameplayCameraManagerParam
{
	public Transform ball;
	public Stadium.Info north;
	public Stadium.Info south;
	public Vector3 direction;
	public List<Transform> mates;
	public List<Transform> opponents;
	public Transform player;
	public List<Transform> elements;
}
