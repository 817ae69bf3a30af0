/*
 * Drives one multiplayer skill-training session. Preload schedules an enhanced training for the
 * skill type at the current level, and Start, the iteration calls and End forward to protected
 * virtual hooks for subclasses. A started flag lets OnStart run once per session and OnEnd run
 * only after a Start. OnEnd passes to MultiplayerGameModeData, which writes the match result. The
 * default OnNextIteration returns false.
 */
using UnityEngine;
using FootballManagement;
using Multiplayer;
using Match = Multiplayer.Match;
using Utils;

namespace GameModes
{
    public class MultiplayerTrainBasedGameModeData : MultiplayerGameModeData 
    {
        protected int _level;
        protected SkillType  _skillType;
        private bool started = false;

        public GameCommand startCommand;
        public GameCommand retryCommand;
        public GameCommand quitCommand;

        public MultiplayerTrainBasedGameModeData(Match match, SkillType skillType, int level) : base(match)
        {
            _level         = level;
            _skillType     = skillType;
        }

        public int level
        {
            get {return _level;}
        }
        
        public SkillType skillType
        {
            get {return _skillType;}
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

        public void End()
        {
            if (started)
            {
                OnEnd();
                // Cleared after OnEnd so the session can be started again.
                started = false;
            }
        }

        protected virtual void OnPreload()
        {
            ScheduleTraining(_level);
        }

        protected virtual void OnStart()
        {}

        protected virtual void OnStartIteration()
        {}

        protected virtual void OnEndIteration(ScheduledTraining.Status status)
        {}

        protected virtual bool OnNextIteration(ScheduledTraining.Status status)
        {
            return false;
        }

        /// <summary>
        /// Overrides the MultiplayerGameModeData hook, so ending a session writes the online or
        /// offline result when match info is present.
        /// </summary>
        protected override void OnEnd()
        {
            base.OnEnd();
        }

        protected void ScheduleTraining(int level)
        {
            // Full match info adds the player and both online teams to the schedule; otherwise
            // only the skill, the level and the Skill reward type are passed. Both calls go to the
            // same ScheduledEnhancedTraining instance that EnhancedTrainingGameMode reads.
            if (HasMultiplayerMatchInfo)
                ScheduledEnhancedTraining.Instance.Schedule(_skillType,
                                                            level,
                                                            ScheduledTraining.RewardType.Skill,
                                                            player,
                                                            onlinePlayerTeam,
                                                            onlineAdversaryTeam);
            else
                ScheduledEnhancedTraining.Instance.Schedule(_skillType, level, ScheduledTraining.RewardType.Skill);
        }
    }
}
