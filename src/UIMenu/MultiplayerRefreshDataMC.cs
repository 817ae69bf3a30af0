/*
 * Calls a registered refresh callback periodically, counting ticks from GameTimerHUB's time event
 * and firing once the count passes TIME_BEFORE_UPDATE. RegisterOnRefresh subscribes, stores the
 * callback and starts counting from zero. UnRegisterOnRefresh and Dealloc unsubscribe. While the
 * content is shown with its loading animation, counting is paused and reset; hiding the content
 * resumes it.
 */
using System;
using UnityEngine;

namespace UIMenu
{
    public class MultiplayerRefreshDataMC : IMenuContent
    {
        const int TIME_BEFORE_UPDATE = 15;

        [SerializeField] Animation m_loadingAnimation;
        int timeCounter;
        bool pauseTimer;
        Action onRefresh;

        /// <summary>
        /// Resets the count and unpauses; a later call stores the new callback in place of the
        /// previous one.
        /// </summary>
        public void RegisterOnRefresh(Action ionRefresh)
        {
            timeCounter = 0;

            GameLogic.GameTimerHUB.Instance.RegisterTimeEvent(OnTimeUpdated);
            onRefresh = ionRefresh;
            pauseTimer = false;
        }

        public void UnRegisterOnRefresh()
        {
            GameLogic.GameTimerHUB.Instance.UnregisterTimeEvent(OnTimeUpdated);
            onRefresh = null;
            pauseTimer = true;
            timeCounter = 0;
        }

        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("MultiplayerRefreshDataMC");
        }

        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("MultiplayerRefreshDataMC", OnTextureLoadRequestCompleted);
        }

        protected override void InternalInitialize()
        {
        }

        protected override void InternalStart() { enabled = true; }

        public override void Dealloc() 
        {
            GameLogic.GameTimerHUB.Instance.UnregisterTimeEvent(OnTimeUpdated);
            base.Dealloc();
        }

        protected override void InternalActivate() 
        {
            m_loadingAnimation.Play();
            // Showing the loading animation pauses the countdown and restarts it from zero, so no
            // refresh fires while the content is visible.
            pauseTimer = true;
            timeCounter = 0;
            gameObject.SetActive(true);
        }

        protected override void InternalDeactivate() 
        {
            m_loadingAnimation.Stop();
            pauseTimer = false;
            gameObject.SetActive(false); 
        }

        protected override void InternalInitialDeactivate() { }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "MultiplayerRefreshDataMC";
            }
            contentId = contentIdName.GetHashCode();
        }

        private void OnTimeUpdated()
        {
            if (!pauseTimer)
            {
                timeCounter++;
                // The comparison is strictly greater-than, so with a threshold of 15 the sixteenth
                // tick fires the callback and the count restarts at zero.
                if (timeCounter > TIME_BEFORE_UPDATE)
                {
                    onRefresh();
                    timeCounter = 0;
                }
            }
        }
    }
}
