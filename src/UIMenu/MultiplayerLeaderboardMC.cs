/*
 * Shows a paged multiplayer leaderboard using ten pooled row objects that are created once and
 * reused for every page. Activation and the next/previous buttons fetch with
 * GetPlayerLeaderboardPage, and the paginator's page buttons fetch with GetLeaderboardPage for the
 * chosen page. Both pass currentLeaderboard and send every reply to OnLeaderboardPage. That
 * handler hides all rows, fills one row per record, marks the local player's row and sets the
 * title. currentLeaderboard persists between activations, so reopening the screen shows the last
 * selected leaderboard.
 */
using System.Collections.Generic;
using UnityEngine;
using Multiplayer;

namespace UIMenu
{
    public class MultiplayerLeaderboardMC : IMenuContent
    {
		[SerializeField]
        UIGrid leaderboardGrid;
		[SerializeField]
        GameObject leaderboardPlayerInfo;
		[SerializeField]
        LeaderboardPaginator paginator;
		[SerializeField]
        UILabel leaderboardTitle;

        /// <summary>
        /// Row components in creation order; record i of a downloaded page is always shown in row
        /// i.
        /// </summary>
        List<LeaderboardPlayerInfo> leaderboardRecords;

        /// <summary>
        /// Index of the leaderboard being shown, from 0 through maxLeaderboard inclusive; it also
        /// selects the title text key.
        /// </summary>
        int currentLeaderboard;
        int maxLeaderboard;

        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("MultiplayerLeaderboardMC");
        }

        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("MultiplayerLeaderboardMC", OnTextureLoadRequestCompleted);
        }

        protected override void InternalInitialize() 
        {
            // create leaderboard grid elements
            leaderboardRecords = new List<LeaderboardPlayerInfo>();

            currentLeaderboard = 0;
            maxLeaderboard = 6;

            // Ten rows are pooled here and start hidden. A page reply uses one row per record, so
            // it expects no more than ten records.
            for(int i=0;i< 10;i++)
            {
                GameObject ob = Instantiate(leaderboardPlayerInfo) as GameObject;
                ob.transform.parent = leaderboardGrid.transform;
                ob.transform.localScale = Vector3.one;

                LeaderboardPlayerInfo info = ob.GetComponent<LeaderboardPlayerInfo>();
                leaderboardRecords.Add(info);
                info.Activate(false);
            }

            paginator.Init(OnPagePressed,OnNextLeaderboard,OnPrevLeaderboard);
        }

        protected override void InternalStart() { }

        public override void Dealloc() { base.Dealloc(); }

        protected override void InternalActivate() 
        {
            MultiplayerController.Instance.GetPlayerLeaderboardPage(currentLeaderboard, OnLeaderboardPage);

            gameObject.SetActive(true);
            leaderboardGrid.repositionNow = true;
        }

        protected override void InternalDeactivate() { gameObject.SetActive(false); }

        protected override void InternalInitialDeactivate() { }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "MultiplayerLeaderboardMC";
            }
            contentId = contentIdName.GetHashCode();
        }

        void Reset()
        {
            for (int i = 0; i < leaderboardRecords.Count; i++)
            {
                leaderboardRecords[i].Activate(false);
            }
        }

        void OnPagePressed(int page)
        {
            MultiplayerController.Instance.GetLeaderboardPage(currentLeaderboard, page, OnLeaderboardPage);
        }

        void OnNextLeaderboard()
        {
            // Wraps forward over 0..maxLeaderboard: with maxLeaderboard 6, 5 becomes 6 and 6
            // becomes 7 % 7 = 0.
            currentLeaderboard = (currentLeaderboard + 1) % (maxLeaderboard + 1);
            MultiplayerController.Instance.GetPlayerLeaderboardPage(currentLeaderboard, OnLeaderboardPage); 
        }

        void OnPrevLeaderboard()
        {
            // Wraps backward: 0 becomes maxLeaderboard (6); otherwise the index drops by one, e.g.
            // 3 gives 2 % 6 = 2.
            currentLeaderboard = (currentLeaderboard == 0) ? maxLeaderboard : ((currentLeaderboard - 1) % maxLeaderboard);
            MultiplayerController.Instance.GetPlayerLeaderboardPage(currentLeaderboard, OnLeaderboardPage); 
        }

        void OnLeaderboardPage(List<LeaderboardRecord> downloadedLeaderboardRecord, PaginationInfo paginationInfo)
        {
            // Hide every row first, so rows left over from a longer previous page don't stay
            // visible.
            ClearLeaderboard();

            paginator.UpdateInfo(paginationInfo.page, paginationInfo.totalPages);
            var profile = MultiplayerController.Instance.profile;

            // to screen and update
            for (int i = 0; i < downloadedLeaderboardRecord.Count; i++)
            {
                LeaderboardPlayerInfo leaderboardInfo = leaderboardRecords[i];
                leaderboardInfo.SetInfo(downloadedLeaderboardRecord[i]);
                leaderboardInfo.Activate(true);

                // Compares hash codes of the server ids to find the local player's row and flag it
                // with the player icon.
                if (downloadedLeaderboardRecord[i].profile.serverId.GetHashCode() == profile.serverId.GetHashCode())
                {
                    leaderboardInfo.ActivateIconPlayer();
                }
            }

            leaderboardGrid.repositionNow = true;
            // The title key is the prefix plus the index, e.g. GameModePrefix3, translated and
            // upper-cased.
            leaderboardTitle.text = LanguageLabelManager.Instance().GetText("GameModePrefix"+currentLeaderboard).ToUpper();
        }

        void ClearLeaderboard()
        {
            for (int i = 0; i < leaderboardRecords.Count; i++)
            {
                LeaderboardPlayerInfo leaderboardInfo = leaderboardRecords[i];
                leaderboardInfo.Activate(false);
            }
        }
    }
}
