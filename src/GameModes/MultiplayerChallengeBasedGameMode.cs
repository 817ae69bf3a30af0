/*
 * Online form of the challenge training mode. Construction puts in a basket-challenge data object.
 * Loading the game then preloads that data, switches the main player to online data and runs the
 * base loading. The setup sequence this mode reports is "MultiplayerChallenge".
 */
using UnityEngine;
using StaticConf;
using Utils;
using FSMEvents;
using FootballManagement;

namespace GameModes
{
    public abstract class MultiplayerChallengeBasedGameMode : ChallengeTrainingGameMode
    {
        protected MultiplayerChallengeBasedGameModeData multiplayerChallengeBasedGameModeData
        {
            get
            {
                // Null when the stored data is of some other type, which is why OnLoadingGame
                // checks it before preloading.
                return gameModeData as MultiplayerChallengeBasedGameModeData;
            }
        }

        public MultiplayerChallengeBasedGameMode(GameMode gameMode) :
            base(gameMode, GameModeGroup.Online)
        {
            // Runs after the base constructor, so it replaces whatever data object the base
            // stored.
            gameModeData = new MultiplayerChallengeBasedGameModeData(null, Utils.ChallengeType.BASKETCHALLENGE, 1);
        }

        protected override void OnLoadingGame()
        {
            if (multiplayerChallengeBasedGameModeData != null)
            {
                multiplayerChallengeBasedGameModeData.Preload();
            }

            ManagementDataManager.GetInstance().MainPlayer.Data.UseOnlineData = true;

            base.OnLoadingGame();
        }

        protected override string OnGetSetupSequence()
        {
            return "MultiplayerChallenge";
        }
    }
}
