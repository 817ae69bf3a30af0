/*
 * Base Unity component for UI group animations, where every virtual member is an empty default, so
 * a subclass overrides only what it needs and must implement Validate.
 */
using UnityEngine; 

namespace UIAnimations
{
    public abstract class UIGroupAnimation : MonoBehaviour
    {
        public delegate void OnAnimationFinishedDelegate();
        /// <summary>
        /// Null until assigned, and nothing in this class invokes it, so raising it is left to
        /// subclasses.
        /// </summary>
        public OnAnimationFinishedDelegate animationFinishedCallback;
        /// <summary>
        /// Starts true; this class only stores it through CanPlay and never reads it itself.
        /// </summary>
        protected bool canPlay = true;
        public bool CanPlay
        {
            get
            {
                return canPlay;
            }
            set
            {
                canPlay = value;
            }
        }
        public virtual void ChangeAnimationState( ANIMATION_STATES state )
        {
        }
        public virtual void PlayAnimation()
        {
        }
        public virtual void PlayAnimation(ANIMATION_DIRECTION direction)
        {
        }
        public virtual void ForceAnimationDirectionTo(ANIMATION_DIRECTION dir)
        {
        }
        public virtual void PauseAnimation()
        {
        }
        public virtual void StopAnimation()
        {
        }
        public virtual void SkipAnimation()
        {
        }
        public virtual void ResetAnimations()
        {
        }
        /// <summary>
        /// Reports the component's own enabled flag, not whether an animation is running.
        /// </summary>
        public bool CheckAnimationIsEnable()
        {
            return enabled;
        }
        public virtual void DisableColliders()
        {
        }
        public virtual void EnableColliders()
        {
        }
        public virtual void Init()
        {
        }
        public abstract void Validate();
    }
}
