/*
 * Online form of the enhanced training mode. It puts in training data at construction. On game
 * load it preloads that data, switches the main player to online data and then runs the base
 * loading. The setup sequence it reports is "MultiplayerTraining".
 */
using UnityEngine;
using StaticConf;
using Utils;
using FSMEvents;
using FootballManagement;

namespace GameModes
{
    public abstract class MultiplayerTrainBasedGameMode : EnhancedTrainingGameMode
    {
        protected MultiplayerTrainBasedGameModeData multiplayerTrainBasedGameModeData
        {
            get
            {
                return gameModeData as MultiplayerTrainBasedGameModeData;
            }
        }

        public MultiplayerTrainBasedGameMode(GameMode gameMode) :
            base(gameMode, GameModeGroup.Online)
        {
            // Default data has no match, the power skill and 0. It overwrites what the base
            // constructor stored.
            gameModeData = new MultiplayerTrainBasedGameModeData(null, SkillType.POWER, 0);
        }

        protected override void OnLoadingGame()
        {
            if (multiplayerTrainBasedGameModeData != null)
            {
                multiplayerTrainBasedGameModeData.Preload();
            }

            ManagementDataManager.GetInstance().MainPlayer.Data.UseOnlineData = true;

            base.OnLoadingGame();
        }

        protected override string OnGetSetupSequence()
        {
            return "MultiplayerTraining";
        }
    }
}
