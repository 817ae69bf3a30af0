/*
 * Drives one multiplayer challenge session through its stages: Preload schedules the challenge at
 * the current level, Start and End bracket the session, and StartIteration, EndIteration and
 * NextIteration wrap each attempt. The public methods only forward to protected virtual hooks,
 * which subclasses override for timers and scoring. A started flag makes Start run OnStart once
 * and lets End run OnEnd only after a Start, so a session can be started again after it ends.
 */
using UnityEngine;
using FootballManagement;
using Multiplayer;
using Match = Multiplayer.Match;
using Utils;

namespace GameModes
{
    public class MultiplayerChallengeBasedGameModeData : MultiplayerGameModeData
    {
        protected int _level;
        protected ChallengeType _challengeType;
        private   bool started = false;

        public GameCommand startCommand;
        public GameCommand retryCommand;
        public GameCommand quitCommand;

        public MultiplayerChallengeBasedGameModeData(Match match, ChallengeType challengeType, int level) : base(match)
        {
            _challengeType = challengeType;
            _level         = level;
        }
        
        public int level
        {
            get {return _level;}
        }

        public ChallengeType challengeType
        {
            get {return _challengeType;}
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

        public void StartIteration()
        {
            OnStartIteration();
        }

        public void EndIteration(ScheduledTraining.Status status)
        {
            OnEndIteration(status);
        }

        public bool NextIteration(ScheduledTraining.Status status)
        {
            return OnNextIteration(status);
        }

        /// <summary>
        /// OnEnd here is the inherited MultiplayerGameModeData hook that writes the match result;
        /// the flag is cleared after it so a later Start runs OnStart again.
        /// </summary>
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
            ScheduleTraining(_level);
        }

        protected virtual void OnStart()
        {
        }
        
        protected virtual void OnStartIteration()
        {
        }

        protected virtual void OnEndIteration(ScheduledTraining.Status status)
        {
        }

        /// <summary>
        /// Returning false means no further iteration unless a subclass overrides this.
        /// </summary>
        protected virtual bool OnNextIteration(ScheduledTraining.Status status)
        {
            return false;
        }

        protected void ScheduleTraining(int level)
        {
            // With full match info the challenge is scheduled against the online player and teams;
            // otherwise only the challenge type and level are passed.
            if (HasMultiplayerMatchInfo)
                ScheduledChallengeTraining.Instance.Schedule(_challengeType,
                                                             level,
                                                             player,
                                                             onlinePlayerTeam,
                                                             onlineAdversaryTeam);
            else
                ScheduledChallengeTraining.Instance.Schedule(_challengeType, level);
        }
    }
}
