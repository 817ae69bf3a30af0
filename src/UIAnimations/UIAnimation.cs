using UnityEngine;

namespace UIAnimations
{
	/// <summary>
	/// An animation its frames report to: a frame calls NotifyAnimationFinished when it ends.
	/// </summary>
	public abstract class UIAnimation : MonoBehaviour
	{
		public abstract void NotifyAnimationFinished();
	}
}
