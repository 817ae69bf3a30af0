/*
 * Timed, level-by-level training data for online training. OnStart fetches gameplay components,
 * hooks their events and starts a coroutine that counts _timeout down each frame, reporting it
 * through OnUpdateTimer. At zero the coroutine completes all extra kicks and raises Failure. A
 * sphere touch pauses the countdown, and a new iteration or the safe-interrupt program resumes it.
 * Each finished iteration updates counters, score and a streak multiplier. A success advances the
 * level and restarts the clock while the level stays within _maxLevel. OnEnd relies on OnStart
 * having run, since it uses the job and components OnStart stored.
 */
using UnityEngine;

namespace GameModes
{
    public abstract class MultiplayerTrainGameModeData : MultiplayerTrainBasedGameModeData
    {
        /// <summary>
        /// Called from the constructor, so an override runs before any derived constructor body and
        /// cannot rely on fields set there.
        /// </summary>
        protected abstract int GetActionHandlerSafeInterruptProgramId();

		/// <summary>
		/// Key for the kick subscription made in OnStart; OnEnd unsubscribes with the same key.
		/// </summary>
		public static int classId = "MultiplayerTrainGameModeData".GetHashCode();

        private float _timeout = defaultTimeout;
        private int _retry;
        private int _maxLevel;

        /// <summary>
        /// Seconds each level starts with; restored after every successful level that is scheduled.
        /// </summary>
        private const float defaultTimeout = 60f;

        private float increaseTimeout = 2f;

        private CJM.CoroutineJob timeoutJob;

        public event System.Action<float> OnUpdateTimer;

        public event System.Action<int, int> OnScoreUpdated;

        private FootballGameEvents gameEvents;
        private SphereTouchDetector sphereTouchDetector;
        private ActionController actionController;
        private CommandScheduler commandScheduler;

        private int _schedProgramIdSafeInterrupt;


        public float IncreaseTimeout { get { return increaseTimeout; } }

        protected void SetIncreaseTimeout(float val)
        {
            increaseTimeout = val;
        }

        public int retry
        {
            get
            {
                return _retry;
            }
            set
            {
                // Negative values become 0, e.g. retry = -3 stores 0. The decrement in
                // OnEndIteration writes the field directly, so it can still go below 0.
                _retry = Mathf.Max(0, value);
            }
        }

        public float timeout
        {
            get
            {
                return _timeout;
            }
            set
            {
                // Same clamp as retry. The coroutine subtracts from the field directly, so the
                // final value can fall slightly below 0.
                _timeout = Mathf.Max(0, value);
            }
        }


        public MultiplayerTrainGameModeData(Multiplayer.Match match, Utils.SkillType skillType, int startLevel, int maxLevel, int retry) :
            base(match, skillType, startLevel)
        {
            _maxLevel = maxLevel;
            _retry = 0;
            _timeout = defaultTimeout;
            // Fetched once; HandleOnProgramSet compares each program id the scheduler sets against
            // this value.
            _schedProgramIdSafeInterrupt = GetActionHandlerSafeInterruptProgramId();
        }

        protected override void OnPreload()
        {
            // Schedules the current level before the run starts; later levels are scheduled from
            // OnEndIteration.
            ScheduleTraining(_level);
        }

        protected override void OnEndIteration(ScheduledTraining.Status status)
        {
            _retry--;
            Occasion++;

            if (status == ScheduledTraining.Status.Successfull)
            {
                // Increment then clamp to 1..10. Starting at 1, three successes add 2, 3 and 4
                // times _successValue, and a streak at 10 stays at 10.
                _multiplierLevel = Mathf.Clamp(_multiplierLevel+=1, 1, 10);
                Success++;

                PlayerGoal += _successValue * _multiplierLevel;
            }
            else
            {
                // Any non-successful status ends the streak, so the next success scores 2 times
                // _successValue.
                _multiplierLevel = 1;
                Failure++;
            }

            if (status == ScheduledTraining.Status.Successfull)
            {
                // Pre-increment. With _maxLevel 5, a success at level 4 schedules level 5 and
                // resets the clock. A success at level 5 moves to 6 and schedules nothing, and the
                // countdown keeps running.
                if ((++_level) <= _maxLevel)
                {
                    ScheduleTraining(_level);
                    _timeout = defaultTimeout;
                    _retry = 0;
                }
            }

            if (OnScoreUpdated != null)
            {
                // Fires after every iteration with the running total and the current multiplier,
                // which is 1 after a failure.
                OnScoreUpdated(PlayerGoal, _multiplierLevel);
            }

        }

        protected override bool OnNextIteration(ScheduledTraining.Status status)
        {
            // The status is ignored; another iteration follows only while the countdown job is
            // unfinished and time remains.
            return !timeoutJob.Completed && _timeout > 0f;
        }

        protected override void OnStart()
        {
            ScheduledEnhancedTraining.Instance.IterationsUIMessageEnabled = true;

            // Each component is kept in a field so OnEnd can detach exactly the handlers attached
            // here.
            commandScheduler = GameplayComponents.Instance.GetObjectComponent<CommandScheduler>((uint)StaticConf.GameComponentsID.Scheduler);
            commandScheduler.OnProgramSet += HandleOnProgramSet;

            actionController = GameplayComponents.Instance.GetObjectComponent<ActionController>((uint)StaticConf.GameComponentsID.ActionController);
            actionController.OnActionBegin += HandleOnActionBegin;

			sphereTouchDetector = GameplayComponents.Instance.GetObjectComponent<SphereTouchDetector>((uint)StaticConf.GameComponentsID.SphereTouchDetector);
			// OnSphereTouch is removed in OnEnd.
			sphereTouchDetector.OnTouchCallback += OnSphereTouch;

			gameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>((uint)StaticConf.GameComponentsID.FootballGameEvents);
			gameEvents.Subscribe(classId, GameEventsUtils.GetFlagsByEvents(GameEvent.Kick), OnKickEvent);

			ScheduledEnhancedTraining.Instance.OnIterationIncrease += OnIterationIncrease;

            // The countdown starts as soon as the mode starts, not at the first kick.
            timeoutJob = new CJM.CoroutineJob(CoTimeout());
            timeoutJob.Start(CJM.CoroutineJobManager.Instance.GetDefaultPersistentRunner(), true);
        }

        private void HandleOnProgramSet(int programId)
        {
            // Resumes only a paused countdown, e.g. one frozen by a sphere touch, and only for the
            // safe-interrupt program id.
            if (programId == _schedProgramIdSafeInterrupt && timeoutJob.Paused)
            {
                timeoutJob.Unpause();
            }
        }

        private void HandleOnActionBegin(int arg1, BaseActionParam arg2)
        {
        }

        protected override void OnEnd()
        {
            // Base teardown runs first; the countdown is then killed only if still running, and
            // every handler from OnStart is removed.
            base.OnEnd();
            ScheduledEnhancedTraining.Instance.IterationsUIMessageEnabled = false;

            if (!timeoutJob.Completed)
            {
                timeoutJob.Kill();
            }

            ScheduledEnhancedTraining.Instance.OnIterationIncrease -= OnIterationIncrease;
			gameEvents.Unsubscribe(classId);
            actionController.OnActionBegin -= HandleOnActionBegin;
            commandScheduler.OnProgramSet -= HandleOnProgramSet;
            sphereTouchDetector.OnTouchCallback -= OnSphereTouch;
          
        }




        private void OnKickEvent(GameEvent gameEvent, object eventParam)
		{
		}

		private void OnSphereTouch(float arg1, float arg2)
		{
            // Any touch freezes the countdown; the touch values are ignored. It resumes on the
            // next iteration increase or the safe-interrupt program.
            timeoutJob.Pause();
		}

		private void OnIterationIncrease(int obj)
		{
            timeoutJob.Unpause();
		}


        private System.Collections.IEnumerator CoTimeout()
        {
            // Yields before each decrement, so time starts dropping on the next frame; 60 s at 60
            // frames per second runs out after about 3600 frames.
            while (_timeout > 0f)
            {
                yield return null;

                _timeout -= Time.deltaTime;

                if (OnUpdateTimer != null)
                {
                    OnUpdateTimer(_timeout);
                }
            }

            // Reached only when time runs out; a killed job never gets here, so OnEnd raises no
            // Failure.
            ScheduledEnhancedTraining.Instance.CompleteAllExtraKicks();
            gameEvents.NotifyEventAsSystem(GameEvent.Failure);
            yield break;

        }
    }
}
