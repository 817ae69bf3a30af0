/*
 * Holds the shared state of one multiplayer session: the match, both profiles, their team ids and
 * teams, the online copies of those teams, and the local main player. It also holds the iteration
 * counters and goals, and a score multiplier between 1 and 10. The constructor reads the match
 * information once; subclasses update the counters during play, and OnEnd copies them into the
 * current turn. Online matches receive only the local counters, while offline matches are
 * recreated and given a randomly simulated opponent result derived from the local one.
 */
using UnityEngine;
using System;
using Multiplayer;
using Match = Multiplayer.Match;
using FootballManagement;
using Player = FootballManagement.Player;

namespace GameModes
{
    public class MultiplayerGameModeData : LanveDorModeData
    {
        /// <summary>
        /// Bounds for _multiplierLevel, which the challenge scoring clamps into this range and
        /// resets to the minimum on failure.
        /// </summary>
        protected const int MAX_MULTIPLIER_LEVEL = 10;
        protected const int MIN_MULTIPLIER_LEVEL = 1;
        
        private Match     _multiplayerMatch;
        private Profile   _playerProfile;
        private Profile   _opponentProfile;
        
        private TeamId    _playerTeamId;
        private TeamId    _adversaryTeamId;
        
        private Team      _playerTeam;
        private Team      _adversaryTeam;
        
        private Team      _onlinePlayerTeam;
        private Team      _onlineAdversaryTeam;
        
        private Player    _player;
        
        private int occasion;
        private int success;
        private int failure;
        private int playerGoal;
        private int opponentGoal;
        
        protected int _multiplierLevel     = MIN_MULTIPLIER_LEVEL;
        /// <summary>
        /// Points for one success at multiplier 1; the offline simulation divides PlayerGoal by
        /// this value.
        /// </summary>
        protected int _successValue        = 50;
        
        public MultiplayerGameModeData(Match match)
        {
            _multiplayerMatch = match;
            ReadMultiplayerMatchInfo(_multiplayerMatch);
        }
        
        public Match   multiplayerMatch
        {
            get {return _multiplayerMatch;}
        }

        public Profile   playerProfile
        {
            get {return _playerProfile;}
        }
        
        public Profile   opponentProfile
        {
            get {return _opponentProfile;}
        }

        public TeamId    playerTeamId
        {
            get {return _playerTeamId;}
        }
        
        public TeamId    adversaryTeamId
        {
            get {return _adversaryTeamId;}
        }          
        
        public Team playerTeam
        {
            get {return _playerTeam;}
        }
        
        public Team adversaryTeam
        {
            get {return _adversaryTeam;}
        }
        
        public Team onlinePlayerTeam
        {
            get {return _onlinePlayerTeam;}
        }
        
        public Team onlineAdversaryTeam
        {
            get {return _onlineAdversaryTeam;}
        }
        
        public Player player
        {
            get {return _player;}
        }

        public int Occasion
        {
            get { return occasion; }
            set { occasion = value; }
        }

        public int Success
        {
            get { return success; }
            set { success = value; }
        }

        public int Failure
        {
            get { return failure; }
            set { failure = value; }
        }

        public int PlayerGoal
        {
            get { return playerGoal; }
            set { playerGoal = value; }
        }

        public int OpponentGoal
        {
            get { return opponentGoal; }
            set { opponentGoal = value; }
        }

        public bool HasMultiplayerMatchInfo
        {
            get
            {
                // All six must be present; a null match leaves the profiles and teams null, so
                // this is false.
                return _playerProfile          != null
                    && _opponentProfile        != null
                    && _playerTeam             != null
                    && _adversaryTeam          != null
                    && _onlinePlayerTeam       != null
                    && _onlineAdversaryTeam    != null;
            }
        }

        private void ReadMultiplayerMatchInfo(Match match)
        {
            _playerProfile   = null;
            _opponentProfile = null;
            _playerTeam      = null;
            _adversaryTeam   = null;

            // The main player is read even when there is no match.
            _player          = ManagementDataManager.GetInstance().MainPlayer;

            if (match != null)
            {
                // The profiles come from MultiplayerController's current match; the match argument
                // is only checked for null.
                _playerProfile     = MultiplayerController.Instance.GetCurrentMatchPlayerProfile();
                _opponentProfile   = MultiplayerController.Instance.GetCurrentMatchOpponentProfile();

                _playerTeamId      = new TeamId(playerProfile.data.teamId1, playerProfile.data.teamId2);
                _adversaryTeamId   = new TeamId(opponentProfile.data.teamId1, opponentProfile.data.teamId2);

                // Teams that are not found are loaded from the teams asset; their online copies
                // are filled through the ref arguments.
                _playerTeam        = ManagementDataManager.GetInstance().GetTeamById(playerTeamId, TeamNotFoundReaction.LoadTeamsAsset);
                _adversaryTeam     = ManagementDataManager.GetInstance().GetTeamById(adversaryTeamId, TeamNotFoundReaction.LoadTeamsAsset);
                
                OnlineFriendlyMatchGeneration.LoadOnlineTeams(_playerTeam, _adversaryTeam, ref _onlinePlayerTeam, ref _onlineAdversaryTeam);
            }
        }

        protected virtual void SetResultForOnlineMatch()
        {
            Match match      = MultiplayerController.Instance.CurrentMatchInfo.Match;
            Profile profile  = MultiplayerController.Instance.profile;
            
            // Only the local player's slot is written; the opponent's slot is left as it is.
            match.currentTurn.GetSlotByProfileId(profile.serverId).Occasion       = Occasion;
            match.currentTurn.GetSlotByProfileId(profile.serverId).Success        = Success;
            match.currentTurn.GetSlotByProfileId(profile.serverId).Failure        = Failure;
            match.currentTurn.GetSlotByProfileId(profile.serverId).PlayerGoal    = PlayerGoal;
            match.currentTurn.GetSlotByProfileId(profile.serverId).OpponentGoal  = OpponentGoal;
        }

        protected virtual void SetResultForOfflineMatch()
        {
            MultiplayerMatchInfo matchInfo = MultiplayerController.Instance.OfflineMatchInfo;

            Profile profile      = MultiplayerController.Instance.profile;
            // Takes the first opponent profile, looked up by the hash of the local server id.
            Profile opponent     = matchInfo.Match.GetOpponentsProfiles(profile.serverId.GetHashCode())[0];

            MultiplayerController.Instance.CreateOfflineMatch(matchInfo.Match.type,
                                                              matchInfo.Match.GetProfileByServerId(profile.serverId),
                                                              opponent,
                                                              ServerMatchStatus.CLOSED,
                                                              ServerTurnStatus.CLOSED,
                                                              ServerSlotStatus.CLOSED,
                                                              MultiplayerMatchStateEnum.IN_PROGRESS);
            // Read again after CreateOfflineMatch, so the slot writes below go to the match info
            // it now holds.
            matchInfo = MultiplayerController.Instance.OfflineMatchInfo;

            matchInfo.Match.currentTurn.GetSlotByProfileId(profile.serverId).Occasion       = Occasion;
            matchInfo.Match.currentTurn.GetSlotByProfileId(profile.serverId).Success        = Success;
            matchInfo.Match.currentTurn.GetSlotByProfileId(profile.serverId).Failure        = Failure;
            matchInfo.Match.currentTurn.GetSlotByProfileId(profile.serverId).PlayerGoal     = PlayerGoal;
            matchInfo.Match.currentTurn.GetSlotByProfileId(profile.serverId).OpponentGoal   = OpponentGoal;

            float successRate   = 0.20f;

            float xpAdversary   = opponent.level - profile.level;
                  xpAdversary   = xpAdversary / 100.0f;

            // Success divided by a third of the occasions, using float division; for example, 2
            // successes in 9 occasions give 1 - 2/3 = 0.33.
            float playerFailure = 1.0f - Success / (Occasion / 3.0f);

            float xpAdversaryWeight      = 0.35f;
            float successRateWeight      = 0.45f;

            // Example: an opponent 5 levels above the player adds 0.35 x 0.05 = 0.0175. With the
            // figure above, successRate = 0.20 + 0.0175 + 0.15 = 0.3675, and the opponent scores
            // when chance falls below it.
            successRate         += xpAdversaryWeight * xpAdversary
                                 + successRateWeight * playerFailure;

            float chance = UnityEngine.Random.Range(0.0f, 1.0f);

            int pivot    = chance < successRate ? 1 : 0;

            // PlayerGoal counts 50-point units including multipliers, so the 300 points of a
            // three-success streak give div 6.
            int div      = PlayerGoal / _successValue;
            int playerSuccess = div > 0 ? (div) * pivot : 1 * pivot;

            // Integer Range excludes its maximum: with pivot 1 and playerSuccess 6, the opponent
            // gets 6 to 10 successes (max (int)11.4 = 11). With pivot 0 both bounds are 0, giving
            // 0; with pivot 1 and div 0, Range(1, 1) gives 1.
            int matchSuccessS = UnityEngine.Random.Range(playerSuccess   * pivot,
                                                         (int)(playerSuccess * (pivot + 0.9f)));

            // A float Range, then truncated: Failure 4 gives a value from 2.0 to 4.8, so 2 to 4
            // failures.
            int matchFailureS = (int)UnityEngine.Random.Range(Failure * 0.5f, Failure * 1.2f);

            matchInfo.Match.currentTurn.GetSlotByProfileId(opponent.serverId).Occasion     = matchFailureS + matchSuccessS;
            matchInfo.Match.currentTurn.GetSlotByProfileId(opponent.serverId).Success      = matchSuccessS;
            matchInfo.Match.currentTurn.GetSlotByProfileId(opponent.serverId).Failure      = matchFailureS;
            matchInfo.Match.currentTurn.GetSlotByProfileId(opponent.serverId).PlayerGoal   = matchSuccessS * _successValue;
            // The simulated opponent is credited 50 points per success and no opponent goals.
            matchInfo.Match.currentTurn.GetSlotByProfileId(opponent.serverId).OpponentGoal = 0;
        }

        protected virtual void OnEnd()
        {
            // Without full match info nothing is written; otherwise serverCompliant picks the
            // online or the offline writer.
            if (HasMultiplayerMatchInfo)
            {
                if (MultiplayerController.Instance.CurrentMatchInfo.Match.serverCompliant)
                {
                    SetResultForOnlineMatch();
                }
                else
                {
                    SetResultForOfflineMatch();
                }
            }
        }
    }
}
