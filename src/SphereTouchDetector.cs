using System;
using UnityEngine;

/// <summary>
/// The ball's touch area (a game component): a press on it (NGUI's OnPress on its collider)
/// reaches the listeners with the screen point of the touch.
/// </summary>
public class SphereTouchDetector : MonoBehaviour {

	public event Action<float, float> OnTouchCallback;

	void OnPress(bool pressed) {
		if(!pressed) {
			return;
		}
		Vector2 point = UICamera.lastTouchPosition;
		Debug.Log("SphereTouchDetector: touch");
		if(OnTouchCallback != null) {
			OnTouchCallback(point.x, point.y);
		}
	}
}
