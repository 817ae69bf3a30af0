using UnityEngine;

namespace UIMenu
{
    /// <summary>
    /// One page button of a navigation bar: pressing it moves the bar to menuContentID; a badge
    /// (notification) shows until the page is visited.
    /// </summary>
    public class PagePreview : MonoBehaviour
    {
        public string key;
        public string menuContentID;

        [SerializeField] GameObject notification;

        void Awake()
        {
            notification.SetActive(false);
        }

        public void ShowNotification()
        {
            notification.SetActive(true);
        }

        public void OnPressed()
        {
            notification.SetActive(false);
            GetComponentInParent<NavBarContent>().MoveToPage(menuContentID);
        }
    }
}
