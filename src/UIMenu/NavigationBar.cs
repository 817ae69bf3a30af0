using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

namespace UIMenu
{
    /// <summary>
    /// The page buttons of a navigation bar content. The pages (a language key and the content id
    /// each shows) are read from Resources/Menu/NavigationBars under the owner content's id name;
    /// one page content is shown at a time, the initial one when the bar is reset.
    /// </summary>
    public class NavigationBar : MonoBehaviour
    {
        PagePreview[] pages = new PagePreview[0];
        int initialPage = -1;
        bool locked;

        public void Initialize()
        {
            string owner = GetComponentInParent<IMenuContent>().ContentIdName;
            Dictionary<string, object> bars = (Dictionary<string, object>)Json.Deserialize(Resources.Load<TextAsset>("Menu/NavigationBars").text);
            object barPages;
            if (!bars.TryGetValue(owner, out barPages)) return;

            List<PagePreview> made = new List<PagePreview>();
            foreach (Dictionary<string, object> data in (List<object>)barPages)
            {
                GameObject pageObject = new GameObject((string)data["key"]);
                pageObject.transform.SetParent(transform, false);
                PagePreview page = pageObject.AddComponent<PagePreview>();
                page.key = (string)data["key"];
                page.menuContentID = (string)data["content"];
                pageObject.AddComponent<UILabel>().text = LanguageLabelManager.Instance().GetText(page.key);
                EventDelegate.Add(pageObject.AddComponent<UIButton>().onClick, page.OnPressed);
                made.Add(page);
            }
            pages = made.ToArray();
        }

        /// <summary>
        /// Shows the initial page (none unless one was set) and hides the bar's other pages.
        /// </summary>
        public void ResetNavigationBar()
        {
            ShowPage(GetPage(initialPage));
        }

        public void MoveToPage(string menuContent)
        {
            if (locked) return;
            PagePreview page = Array.Find(pages, p => p.menuContentID == menuContent);
            if (page != null) ShowPage(page);
        }

        void ShowPage(PagePreview page)
        {
            foreach (PagePreview other in pages)
            {
                if (other != page) UIController.Menu.HideContents(other.menuContentID.GetHashCode());
            }
            if (page != null) UIController.Menu.ShowContents(page.menuContentID.GetHashCode());
        }

        public void SetInitialPageToShow(int nPage)
        {
            initialPage = nPage;
        }

        public void SetInitialPageToShow(string key)
        {
            initialPage = Array.FindIndex(pages, p => p.key == key);
        }

        public void SetInitialPageToShowWithContentId(string contentId)
        {
            initialPage = Array.FindIndex(pages, p => p.menuContentID == contentId);
        }

        public void Lock()
        {
            locked = true;
        }

        public void UnLock()
        {
            locked = false;
        }

        public PagePreview GetPage(int index)
        {
            return index >= 0 && index < pages.Length ? pages[index] : null;
        }

        public PagePreview[] GetPages()
        {
            return pages;
        }
    }
}
