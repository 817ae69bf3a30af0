/*
 * A timed basket challenge that starts with 30 seconds instead of the inherited 40. It adds 2
 * seconds after each successful iteration, once the shared scoring and level-up have run.
 */
using UnityEngine;
using FootballManagement;
using Multiplayer;
using Match = Multiplayer.Match;

namespace GameModes
{
    public class MultiplayerBasketGameModeData : MultiplayerChallengeGameModeData
    {
		private const float startTimeout = 30.0f;
        private const float increaseTimeout = 2.0f;
        /// <summary>
        /// Hides the inherited classId; the kick-event subscription made in the base class still
        /// uses the base class's own value.
        /// </summary>
        public static int classId = "MultiplayerBasketGameModeData".GetHashCode();
		
		public MultiplayerBasketGameModeData(Match match, int startLevel, int maxLevel, int retry)
            : base(match, Utils.ChallengeType.BASKETCHALLENGE, startLevel, maxLevel, retry)
        {
			// Set through the property, so it is clamped at zero and replaces the 40 seconds the
			// base constructor stored.
			timeout   = startTimeout;
            
        }
		
		protected override int GetActionHandlerSafeInterruptProgramId()
		{
			return (int)StaticConf.CommandPrograms.Self.APPLY_ACTION;
		}
		
		protected override void OnPreload()
		{
			base.OnPreload();
		}
		
		protected override void OnStart()
		{
			base.OnStart();
		}

		protected override void OnStartIteration()
		{
			base.OnStartIteration();
		}
		
		protected override void OnEndIteration(ScheduledTraining.Status status)
		{
			base.OnEndIteration(status);
			
			// Uses this class's own 2-second constant rather than IncreaseTimeout; for example,
			// 12.5 s left plus a success gives 14.5 s.
			if (status == ScheduledTraining.Status.Successfull)
				timeout     += increaseTimeout;
		}
		
		protected override bool OnNextIteration(ScheduledTraining.Status status)
		{
			return base.OnNextIteration(status);
		}

		protected override void OnEnd()
		{	
			base.OnEnd();
		}
    }
}
