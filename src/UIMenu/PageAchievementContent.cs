/*
 * Achievement page that builds a scrolling grid of achievement rows once, while the achievement
 * connector is connected, and keeps the rows current. Population sorts completed achievements
 * first and adds one row per distinct identifier hash. It stores the rows both in a hash-keyed
 * map, for update events, and in an array, then subscribes to the update event. Every FixedUpdate
 * the array is scanned, and rows clipped by the scroll view are disabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UIMenu
{
    public class PageAchievementContent : IMenuContent
    {
        [SerializeField]
        UIGridFiller achievementsGrid;
		[SerializeField]
        UIScrollView achievementsSrollView;

        [SerializeField]
        UIViewChild childCheker;

        [SerializeField]
        Vector2 displace;

        /// <summary>
        /// Snapshot of the map's rows for the per-frame clip check; it stays null until population,
        /// which makes that check do nothing.
        /// </summary>
        private UIAchievement[] uiAchievementList;

        /// <summary>
        /// Rows keyed by identifier hash code; used to skip duplicates during population and to
        /// find the row an update event refers to.
        /// </summary>
        Dictionary<int, UIAchievement> achievements;

        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("PageAchivementContent");
        }

        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("PageAchivementContent", OnTextureLoadRequestCompleted);
        }

        protected override void InternalInitialize() 
        {
            achievements = new Dictionary<int, UIAchievement>();
        }

        /// <summary>
        /// The identifier must have been added during population, or the dictionary indexer throws
        /// KeyNotFoundException.
        /// </summary>
        private void OnAchievementUpdate(IAchievementDescriptor elemToUpdate)
        {
            achievements[elemToUpdate.Identifier.GetHashCode()].UpdateColor(elemToUpdate.Completed);
        }

        private void PopulateAchivementGrid()
        {
            // Runs only while the grid is empty, so repeated Start and Activate calls neither
            // rebuild rows nor subscribe twice.
            if (achievementsGrid.Count == 0)
            {
                achievements.Clear();

                var achievementList = AchievementsTool.Instance.AchievementsList;

                // Sorts the shared list in place with completed entries first. All other pairs
                // compare equal, and List.Sort is unstable, so order within each group is
                // unspecified.
                achievementList.Sort ((AchievementDescriptor elm1, AchievementDescriptor elm2) =>
                {
                    int result = 0;

                    if (elm1.Completed && !elm2.Completed)
                    {
                        result = -1;
                    }
                    else if (!elm1.Completed && elm2.Completed)
                    {
                        result = 1;
                    }

                    return result;
                });

                for (int i = 0; i < achievementList.Count; i++)
                {
                    int hashKey = achievementList[i].Identifier.GetHashCode();
                    // Identifiers with equal hash codes get a single row; the first in sorted
                    // order wins.
                    if (!achievements.ContainsKey(hashKey))
                    {
                        UIAchievement info = achievementsGrid.AddElem().GetComponent<UIAchievement>();
                        // Row names use the sorted index, so skipped duplicates leave gaps, e.g.
                        // AchievementElem0 followed by AchievementElem2.
                        info.name = "AchievementElem" + i;

                        var spriteIcon = AchievementsUtils.GetAchievementIcon(achievementList[i].Identifier);
                        info.Init(AchievementsUtils.GetIconColor(spriteIcon));
                        info.SetInfo(achievementList[i].Title, achievementList[i].Description, spriteIcon);
                        info.UpdateColor(achievementList[i].Completed);

                        achievements.Add(hashKey, info);
                    }
                }

                // A Dictionary's value order is not guaranteed, so this array need not follow the
                // sorted order; it only serves the clip check.
                uiAchievementList = new UIAchievement[achievements.Values.Count];
                achievements.Values.CopyTo(uiAchievementList, 0);

                AchievementsTool.Instance.AchievementUpdatedEvent += OnAchievementUpdate;
            }
        }

        protected override void InternalStart() 
        {
			// Without a connection nothing is built and enabled is left as it was.
			if(AchievementConnector.Instance.IsConnected)
			{
				PopulateAchivementGrid();
				achievementsGrid.RealGrid.Reposition();
                achievementsSrollView.ResetPosition();
				enabled = true;
			}
        }

        protected override void InternalActivate()
        {
            gameObject.SetActive(true);
            // Enabled regardless of connection, so FixedUpdate runs; with no rows built it does
            // nothing.
            enabled = true;
            if (AchievementConnector.Instance.IsConnected)
            {
                PopulateAchivementGrid();
                achievementsGrid.RealGrid.Reposition();
                achievementsSrollView.ResetPosition();
            }
        }

        public override void Dealloc() 
		{
			base.Dealloc();
			AchievementsTool.Instance.AchievementUpdatedEvent -= OnAchievementUpdate;
		}

        protected override void InternalDeactivate() 
        {
            gameObject.SetActive(false);
            // Disabling the component stops FixedUpdate while the page is hidden.
            enabled = false;
        }

        protected override void InternalInitialDeactivate() { }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "PageAchivementContent";
            }
            contentId = contentIdName.GetHashCode();
        }

        void  FixedUpdate()
        {
            OnDragHandle();
        }

        void OnDragHandle()
        {
            if (uiAchievementList != null)
            {
                for (int i = 0; i < uiAchievementList.Length; i++)
                {
                    // Rows clipped by the scroll view are disabled; displace supplies the two
                    // extra values that IsClipped takes.
                    uiAchievementList[i].SetEnabled(!childCheker.IsClipped(uiAchievementList[i].transform, displace.x, displace.y));
                }
            }
        }
    }


}
