/*
 * Online form of the singleplayer match mode. Construction puts in match-based data with no match.
 * The base calls OnPreloadingGame before OnLoadingGame, so the data is preloaded and the main
 * player is switched to online data first. The flag is then set again before the singleplayer
 * loading runs. That loading builds its stadium from the override below, which works from both
 * teams as seen from the main player.
 */
using System;
using FootballManagement;
using LifeEvents;
using StaticConf;
using UnityEngine;

using MatchDataConverter;

namespace GameModes
{
    public abstract class MultiplayerMatchBasedGameMode : SingleplayerMatchGameMode
    {
        protected  MultiplayerMatchBasedGameModeData multiplayerMatchBasedGameModeData
        {
            get
            {
                return gameModeData as MultiplayerMatchBasedGameModeData;
            }
        }

        public MultiplayerMatchBasedGameMode(GameMode gameMode) :
            base(gameMode, GameModeGroup.Online)
        {
			// Replaces the data object stored by the base constructor.
			gameModeData = new MultiplayerMatchBasedGameModeData(null);
        }

        protected override void OnLoadingGame()
        {
            // Set again here as well as in OnPreloadingGame, so the flag is in place even if the
            // preload step is bypassed.
            ManagementDataManager.GetInstance().MainPlayer.Data.UseOnlineData = true;
            base.OnLoadingGame();
        }

        protected override void OnPreloadingGame()
        {
            if (multiplayerMatchBasedGameModeData != null)
            {
                multiplayerMatchBasedGameModeData.Preload();
            }

            ManagementDataManager.GetInstance().MainPlayer.Data.UseOnlineData = true;
        }

        protected override string OnGetSetupSequence()
        {
            return "MultiplayerMatch";
        }

        protected override StadiumConfiguration GetStadiumConfiguration()
        {
            Team teamPlayerPlaysIn = MatchPlayer.GetInstance().ActiveMatchInPlay.TeamPlayerPlaysIn(ManagementDataManager.GetInstance().MainPlayer).Team;

            Team opponentTeam = MatchPlayer.GetInstance().ActiveMatchInPlay.TeamPlayerNotPlaysIn(ManagementDataManager.GetInstance().MainPlayer).Team;

            // Passes the player's team and then the opponent, where the singleplayer version
            // passes the whole match.
            return StadiumConfigurator.GenerateStadiumConfiguration(teamPlayerPlaysIn, opponentTeam);
        }
    }
}
