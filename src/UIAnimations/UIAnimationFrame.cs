/*
 * Base for animation steps that report completion to an owning UIAnimation: subclasses call
 * Initialize to bind onFinished to the receiver, implement Play, and call OnFinished when they
 * finish.
 */
using UnityEngine;

namespace UIAnimations
{
	public abstract class UIAnimationFrame : MonoBehaviour
	{
		public delegate void AnimationFinishedCallback();
		
		public UIAnimation receiver;
		public AnimationFinishedCallback onFinished;

		protected bool canPlay = true;
		public bool CanPlay {
			get { return canPlay; }
			set { canPlay = value; }
		}
		
		protected void Initialize()
		{
			SetOnFinishedCallback();
		}
		
		private void SetOnFinishedCallback()
		{
			if (receiver != null)
			{
				onFinished = receiver.NotifyAnimationFinished;
			}
		}
		
		protected void RemoveOnFinishedCallback()
		{
			onFinished = null;
		}
		
		public void OnFinished()
		{
			// Without a bound callback, such as after RemoveOnFinishedCallback, nothing is
			// notified that the step finished.
			if (onFinished != null)
			{
				onFinished();
			}
		}
		
		public abstract void Play();
		
		public virtual void SkipAnimation()
		{
		}
		
		public virtual void ResetAnimations()
		{
		}
	}
}
