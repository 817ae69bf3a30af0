/*
 * A ten-pin challenge that keeps the inherited 40-second countdown. Unlike the basket, crossbar
 * and free-kick modes, it adds no time on success, so the whole session runs on that one
 * countdown.
 */
using UnityEngine;
using FootballManagement;
using Multiplayer;
using Match = Multiplayer.Match;
using Utils;

namespace GameModes
{
    public class MultiplayerTenpinsGameModeData : MultiplayerChallengeGameModeData
    {
        public static int classId = "MultiplayerTenpinsGameModeData".GetHashCode();
        public MultiplayerTenpinsGameModeData(Match match, int startLevel, int maxLevel, int retry)
            : base(match, ChallengeType.TENPINCHALLENGE, startLevel, maxLevel, retry)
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
			// Only the shared scoring and level-up run here; the timeout is left untouched.
			base.OnEndIteration(status);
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
