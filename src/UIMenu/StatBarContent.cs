using System;
using System.Collections;
using UnityEngine;
using FootballManagement;

namespace UIMenu
{
    /// <summary>
    /// Status bar with the main player's credits and money. The page about to spend credits sets
    /// animationCreditsFinished: if credits are then removed, the bar plays the credit animation
    /// and runs it at the end.
    /// </summary>
    public class StatBarContent : IMenuContent
    {
        [SerializeField] UILabel creditsLabel;
        [SerializeField] UILabel moneyLabel;
        [SerializeField] float creditsAnimationTime = 1f;

        Action onCreditsAnimationFinished;
        int shownCredits;
        bool creditsAnimation;

        public Action animationCreditsFinished
        {
            set
            {
                onCreditsAnimationFinished = value;
                StartCoroutine(RemoveCreditsAnimation());
            }
        }

        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("StatBarContent", OnTextureLoadRequestCompleted);
        }

        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("StatBarContent");
        }

        protected override void InternalActivate()
        {
            gameObject.SetActive(true);
            Update();
        }

        void Update()
        {
            if (creditsAnimation) return;
            PlayerStats stats = ManagementDataManager.GetInstance().MainPlayer.Data.Stats;
            shownCredits = stats.credits;
            creditsLabel.text = shownCredits.ToString();
            moneyLabel.text = stats.money.ToString();
        }

        IEnumerator RemoveCreditsAnimation()
        {
            creditsAnimation = true;
            // The credits go right after the callback is set: a frame later the bar sees whether
            // any were removed (none when the game is free, and the page then goes on by itself).
            yield return null;
            if (ManagementDataManager.GetInstance().MainPlayer.Data.Stats.credits < shownCredits)
            {
                GameFXManager.Instance.Play("removeCredit");
                yield return new WaitForSeconds(creditsAnimationTime);
                creditsAnimation = false;
                Update();
                if (onCreditsAnimationFinished != null) onCreditsAnimationFinished();
            }
            creditsAnimation = false;
        }
    }
}
