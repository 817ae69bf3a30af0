/*
 * Moves a stroke marker vertically with a TweenPosition and toggles looping sparkle particles.
 * Call Initialize first; until it caches the tween, ConfigureAnimation does nothing.
 */
using UnityEngine;

public class MenuExpAnim : MonoBehaviour {
	
	TweenPosition 	posAnim;
	public UISprite strokeSprite;

	[SerializeField] ParticleSystem sparkleEffects;

	#region unity callbacks

	void Awake()
	{
		enabled=false;
	}


	#endregion

	#region muestralo, compra el auto

	public void Initialize()
	{
		posAnim = GetComponent<TweenPosition>();
		StopParticle();
	}

	public void PlayParticle()
	{
		if(sparkleEffects!=null)
		{
			sparkleEffects.loop=true;
			sparkleEffects.Play();
		}
	}

	public void StopParticle()
	{
		if(sparkleEffects!=null)
		{
			sparkleEffects.loop=false;
			sparkleEffects.Stop();
		}
	}

	#endregion pegalo

	#region public methods

	public void ConfigureAnimation(float duration,float fromVal,float toVal)
	{
		if (posAnim!=null) 
		{
			posAnim.duration= duration;
			// Offsets are fractions of half the sprite height. With height 40, fromVal -1 and
			// toVal 1, the tween runs from y -20 to y 20.
			posAnim.from=Vector3.up*(fromVal*strokeSprite.localSize.y/2);
			posAnim.to=Vector3.up*(toVal*strokeSprite.localSize.y/2);
		}
	}

	#endregion
	void OnDestroy()
	{
		sparkleEffects=null;
		posAnim=null;
		strokeSprite=null;
	}
}
