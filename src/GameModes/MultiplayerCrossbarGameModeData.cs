/*
 * A crossbar challenge that keeps the inherited 40-second start and adds the inherited
 * IncreaseTimeout, 2 seconds unless changed, after each successful iteration; every other hook
 * defers to the base class.
 */
using UnityEngine;
using FootballManagement;
using Multiplayer;
using Match = Multiplayer.Match;

namespace GameModes
{
    public class MultiplayerCrossbarGameModeData : MultiplayerChallengeGameModeData
    {
        public static int classId = "MultiplayerCrossbarGameModeData".GetHashCode();
        public MultiplayerCrossbarGameModeData(Match match, int startLevel, int maxLevel, int retry)
            : base(match, Utils.ChallengeType.CROSSBARCHALLENGE, startLevel, maxLevel, retry)
        {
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
			// Base scoring and level-up run first, then time is added; for example, 10 s left
			// becomes 12 s.
			base.OnEndIteration(status);
			
			if (status == ScheduledTraining.Status.Successfull)
				timeout += IncreaseTimeout;
		}
		
		protected override bool OnNextIteration(ScheduledTraining.Status status)
		{
			return base.OnNextIteration(status);
		}
    }
}
