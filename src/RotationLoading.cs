/*
 * Spins this object a fixed angle per frame and pulses a texture's grey level between minValue and
 * maxValue on unscaled time.
 */
using UnityEngine;

public class RotationLoading : MonoBehaviour {

	public float speed;
	public float speedGlow;
	public UITexture texture;
	public float maxValue = 0.4f;
	public float minValue = 0.4f;

	private Color pulseColor = Color.white;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The equal default limits of 0.4 keep the grey steady.
		pulseColor.r = pulseColor.b = pulseColor.g = minValue + (maxValue - minValue) *Mathf.PingPong (Time.realtimeSinceStartup * speedGlow , 1);
		pulseColor.a = 1;
		texture.color = pulseColor;
		transform.Rotate(Vector3.forward * speed);
	}
}
