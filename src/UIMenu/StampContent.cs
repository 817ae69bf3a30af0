using System;
using System.Collections;
using UnityEngine;

namespace UIMenu
{
    /// <summary>
    /// The stamp shown over a page after a purchase or an invite: once its animation ends it hides
    /// itself and runs onFinished (also set as OnFinished).
    /// </summary>
    public class StampContent : IMenuContent
    {
        [SerializeField] UISprite stamp;
        [SerializeField] UILabel descLabel;
        [SerializeField] float stampTime = 1f;

        public Action onFinished;
        public Action OnFinished { set { onFinished = value; } }

        public void SetColor(Color color)
        {
            stamp.color = color;
        }

        public void SetDescText(string text)
        {
            descLabel.text = text;
        }

        protected override void InternalActivate()
        {
            gameObject.SetActive(true);
            StartCoroutine(StampAnimation());
        }

        IEnumerator StampAnimation()
        {
            yield return new WaitForSeconds(stampTime);
            UIController.Menu.HideContents(contentId);
            if (onFinished != null) onFinished();
        }
    }
}
