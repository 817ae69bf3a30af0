/*
 * Adds a countdown and scoring to a multiplayer challenge. OnStart subscribes to the command
 * scheduler, action controller, sphere-touch detector and kick events, and starts a coroutine that
 * counts _timeout down each frame and reports it through OnUpdateTimer. A sphere touch pauses that
 * countdown, and the scheduler setting the safe-interrupt program resumes it. Each ended iteration
 * updates the counters, the score multiplier and the level, and iterations continue while time
 * remains. OnEnd writes the result through the base class, stops the timer and removes every
 * subscription.
 */
using UnityEngine;
using System.Collections;
using System;
using CJM;
using FootballManagement;
using Multiplayer;
using Match = Multiplayer.Match;

namespace GameModes
{
    public abstract class MultiplayerChallengeGameModeData : MultiplayerChallengeBasedGameModeData
    {
        private const float defaultTimeout = 40.0f;
        public static int classId = "MultiplayerChallengeGameModeData".GetHashCode();

        private int _retry;
        private int _maxLevel;
        private int _startLevel;
        private CoroutineJob timeoutJob;
        public event Action<float> OnUpdateTimer;
        public event Action<int, int> OnScoreUpdated;
        private FootballGameEvents gameEvents;
        private SphereTouchDetector sphereTouchDetector;
        private ActionController actionController;
        private CommandScheduler commandScheduler;
        private int _schedProgramIdSafeInterrupt;

        /// <summary>
        /// Called from the constructor, so an override runs before the subclass's constructor body
        /// and cannot rely on fields that body sets.
        /// </summary>
        protected abstract int GetActionHandlerSafeInterruptProgramId();

        public MultiplayerChallengeGameModeData(Match match, Utils.ChallengeType challengeType, int startLevel, int maxLevel, int retry)
            : base(match, challengeType, startLevel)
        {
            _retry    = retry;
            _startLevel = startLevel;
            _maxLevel   = maxLevel;
            // The field initializer already stored 40 before this body runs; subclasses that want
            // another start time assign timeout after this constructor.
            _timeout    = defaultTimeout;

            _schedProgramIdSafeInterrupt = GetActionHandlerSafeInterruptProgramId();
        }

        private float _timeout               = MultiplayerChallengeGameModeData.defaultTimeout;
        private float increaseTimeout        = 2.0f;

        public float IncreaseTimeout
        {
            get { return increaseTimeout; }
        }

        protected void SetIncreaseTimeout(float val)
        {
            increaseTimeout = val;
        }

        public int retry
        {
            get {return _retry;}
            set {_retry = Mathf.Max(0, value);}
        }

        /// <summary>
        /// Clamped at zero; adding to it during play extends the running countdown, which reads the
        /// same field.
        /// </summary>
        public float timeout
        {
            get {return _timeout;}
            set {_timeout = Mathf.Max(0.0f, value);}
        }
        
        protected override void OnEndIteration(ScheduledTraining.Status status)
        {
            // Every ended iteration counts as one occasion, whether it succeeded or failed.
            Occasion++;
            if (status == ScheduledTraining.Status.Successfull)
            {
                // Points grow with the streak: from multiplier 1, three successes add 50, 100 and
                // 150, for 300 in all. The multiplier stops at 10, so each later success adds 500.
                PlayerGoal        += _successValue * _multiplierLevel;
                _multiplierLevel   = Mathf.Clamp(_multiplierLevel += 1, 
                                                 MIN_MULTIPLIER_LEVEL,
                                                 MAX_MULTIPLIER_LEVEL);
                Success++;
                // Each success below the maximum level moves to the next level at once, before the
                // next iteration begins.
                if (_level < _maxLevel)
                {
                    _level++;
                    ScheduleTraining(_level);
                }
            }
            else
            {
                // A failure resets the streak to 1 without changing the level.
                _multiplierLevel = MIN_MULTIPLIER_LEVEL;
                Failure++;
            }

            if (OnScoreUpdated != null)
                OnScoreUpdated(PlayerGoal, _multiplierLevel);
        }
        
        protected override bool OnNextIteration(ScheduledTraining.Status status)
        {
            // The status is ignored and only remaining time decides; this requires OnStart to have
            // created timeoutJob.
            return !timeoutJob.Completed && _timeout > 0.0f;
        }
        
        protected override void OnStart()
        {
            commandScheduler      = GameplayComponents.Instance.GetObjectComponent<CommandScheduler>(StaticConf.GameComponentsID.Scheduler);
			commandScheduler.OnProgramSet += HandleOnProgramSet;
			
			actionController      = GameplayComponents.Instance.GetObjectComponent<ActionController>(StaticConf.GameComponentsID.ActionController);
			actionController.OnActionBegin += HandleOnActionBegin;
			
            sphereTouchDetector   = GameplayComponents.Instance.GetObjectComponent<SphereTouchDetector>(StaticConf.GameComponentsID.SphereTouchDetector);
            sphereTouchDetector.OnTouchCallback += OnSphereTouch;
            gameEvents            = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
            gameEvents.Subscribe(classId, GameEventsUtils.GetFlagsByEvents(GameEvent.Kick), OnKickEvent);
            
            timeoutJob = new CoroutineJob(CoTimeout());
            timeoutJob.Start(CoroutineJobManager.Instance.GetDefaultPersistentRunner(), true);
        }

		private void HandleOnProgramSet(int programId)
		{
			// In the basket, crossbar, free-kick and ten-pin modes this id is APPLY_ACTION, so a
			// countdown paused by a sphere touch resumes once the scheduler sets that program.
			if (programId == _schedProgramIdSafeInterrupt )
			{
				if (timeoutJob.Paused)
				{
					timeoutJob.Unpause();
				}
			}
		}

		private void HandleOnActionBegin(int arg1, BaseActionParam arg2)
		{
		}
        
        protected override void OnEnd()
        {
	        // Results are written first, while the counters still hold this session's values; the
	        // fields used below were set in OnStart, which End only follows after Start has run
	        // it.
	        base.OnEnd();
			
	        ScheduledEnhancedTraining.Instance.IterationsUIMessageEnabled = false;
			
            if (!timeoutJob.Completed)
                timeoutJob.Kill();
            
			gameEvents.Unsubscribe(classId);
			sphereTouchDetector.OnTouchCallback -= OnSphereTouch;
			
			actionController.OnActionBegin -= HandleOnActionBegin;
			
			commandScheduler.OnProgramSet -= HandleOnProgramSet;
        }

        private void OnKickEvent(GameEvent gameEvent, object eventParam)
        {
        }

        private void OnSphereTouch(float arg1, float arg2)
        {
            timeoutJob.Pause();
        }

        private System.Collections.IEnumerator CoTimeout()
        {
            while (_timeout > 0.0f)
            {
                // Yields first, so at least one frame passes before any time is subtracted.
                yield return null;
                _timeout -= Time.deltaTime;
                if (OnUpdateTimer != null)
                    OnUpdateTimer(Mathf.Max(0.0f, _timeout));
            }

            // Running out of time is announced as a Failure game event.
            gameEvents.NotifyEventAsSystem(GameEvent.Failure);
        }
    }
}
