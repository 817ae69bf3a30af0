/*
 * A free-kick challenge with a 30-second start that gains 2.1 seconds per successful iteration;
 * the rest of its behaviour comes from the base challenge mode.
 */
using UnityEngine;
using FootballManagement;
using Multiplayer;
using Match = Multiplayer.Match;
using Utils;

namespace GameModes
{
    public class MultiplayerFreekickGameModeData : MultiplayerChallengeGameModeData
    {
        private const float defaultTimeout = 30.0f;
        private const float increaseTimeout = 2.100f;
        public static int classId = "MultiplayerFreekickGameModeData".GetHashCode();
		
        public MultiplayerFreekickGameModeData(Match match, int startLevel, int maxLevel, int retry)
            : base(match, ChallengeType.FREEKICKCHALLENGE, startLevel, maxLevel, retry)
        {
            // Assigned after the base constructor stored 40, and clamped at zero by the property.
            timeout     = MultiplayerFreekickGameModeData.defaultTimeout;
            
            // Stored in the base class, so IncreaseTimeout returns 2.1; three successes add 6.3 s.
            SetIncreaseTimeout(MultiplayerFreekickGameModeData.increaseTimeout);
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
			// Runs the shared scoring first, then extends the countdown.
			base.OnEndIteration(status);
			
			if (status == ScheduledTraining.Status.Successfull)
				timeout     += IncreaseTimeout;
		}
		
		protected override bool OnNextIteration(ScheduledTraining.Status status)
		{
			return base.OnNextIteration(status);
		}		
    }
}
