/*
 * Animates an experience bar through several full fills, one per level gained, and then a final
 * fill to the target percentage. The bar's OnStopAnimation event drives each next pass.
 * StopAnimation or the last pass restores the duration, unsubscribes and clears the setup.
 */
using UnityEngine;

public class MenuExpManager : MonoBehaviour {

	public delegate void OnLvelUp();
	[SerializeField] UISliderAnimation expBar;
	[SerializeField] ParticleSystem particle;

	float 	initialPerc;
	float 	finalPerc;
	int 	totalLoop;

	public	bool playParticleAfterAnim;
	public	OnLvelUp onLevelUp;

	float	animationBarInitialDuration=2;
	int 	loopCounter;
	bool 	running;
	bool 	initialized;

	#region Unity callbacks
	void Awake()
	{
		enabled=false;
	}
	#endregion
	#region public methods

	/// <summary>
	/// Ignored while running. Every play needs a fresh call, because finishing clears initialized.
	/// </summary>
	public void SetAnimationValues(float initialPerc,float finalPerc,int totalLoop)
	{
		if (!running) {
			expBar.ValueNow=initialPerc;
			this.initialPerc=initialPerc;
			this.finalPerc=finalPerc;
			this.totalLoop=totalLoop;
			this.loopCounter=totalLoop;
			initialized=true;
		}
	}

	public void PlayAnimation()
	{
		if(initialized && !running)
		{
			running=true;
			GameFXManager.Instance.Play("xpFull1");
			// Keeps the configured duration so it can be restored after the one-second full
			// passes.
			animationBarInitialDuration= expBar.duration;
			expBar.OnStopAnimation+=OnParticleFinished;
			expBar.ValueNow=initialPerc;
			PlayExpVal();
		}
	}

	public void StopAnimation()
	{
		if (running) 
		{
			expBar.ValueNow=finalPerc;
			OnBarAnimationFinished();
		}
	}
	#endregion

	#region private methods
	void PlayExpVal()
	{
		if (loopCounter>0) 
		{
			expBar.duration = 1;
			expBar.Value=1;
		}
		else
		{
			expBar.duration=animationBarInitialDuration;

			if (totalLoop>0) {
				expBar.ValueNow=0;
			}
			else
			{
				expBar.ValueNow=initialPerc;
			}
			expBar.Value=finalPerc;
		}
		
		// There are totalLoop+1 passes. With totalLoop 2, the counter goes 2, 1 and 0 while
		// filling to 1, 1 and finalPerc, and finishing happens once it reads -1.
		loopCounter--;
	}


	void OnAnimationEnterFinished()
	{
	}

	void OnBarAnimationFinished()
	{
		running=false;
		initialized=false;
		expBar.duration= animationBarInitialDuration;
		expBar.OnStopAnimation-=OnParticleFinished;
		if (playParticleAfterAnim) 
		{
			if(particle!=null)
				particle.Play();
		}
	}

	/// <summary>
	/// This runs after each bar animation stops. The bar resets to 0 and the next pass starts;
	/// level-up callbacks fire only when the particle option is on. After the last pass the
	/// animation finishes.
	/// </summary>
	void OnParticleFinished()
	{
		if (loopCounter>=0) 
		{
			expBar.ValueNow=0;
			PlayExpVal();
			// Level-up callbacks also need a particle to be assigned.
			if (playParticleAfterAnim && particle!=null) 
			{
				if(onLevelUp!=null)
				{
					onLevelUp.Invoke();
				}

				particle.Play();
			}
		}
		else
		{
			OnBarAnimationFinished();
		}
	}
	#endregion
}
