/*
 * Brackets a multiplayer football match. Preload starts an online match between the two team ids
 * when full match info exists, and a started flag makes Start and End run their hooks once per
 * session.
 */
using UnityEngine;
using Multiplayer;
using Match = Multiplayer.Match;
using FootballManagement;

namespace GameModes
{
    public class MultiplayerMatchBasedGameModeData : MultiplayerGameModeData
    {
        private bool started = false;

        public MultiplayerMatchBasedGameModeData(Match match) : base(match)
        {
        }
        
        public void Preload()
        {
            OnPreload();
        }

        public void Start()
        {
            if (!started)
            {
                started = true;
                OnStart();
            }
        }

        public void End()
        {
            if (started)
            {
                OnEnd();
                started = false;
            }
        }

        protected virtual void OnPreload()
        {
            if (HasMultiplayerMatchInfo)
                MatchPlayer.GetInstance().PlayOnlineMatch(playerTeamId, adversaryTeamId);
        }

        protected virtual void OnStart()
        {
        }

        /// <summary>
        /// Declared virtual rather than override, so it hides MultiplayerGameModeData.OnEnd: End
        /// calls this empty hook, and the inherited result-writing OnEnd is not reached from here.
        /// </summary>
        protected virtual void OnEnd()
        {
        }
    }
}
