/*
 * A multiplayer training mode fixed to the ENDURANCE skill type; every lifecycle hook only
 * forwards to its base class.
 */
using UnityEngine;
using FootballManagement;
using Multiplayer;
using Match = Multiplayer.Match;
using Utils;

namespace GameModes
{
    public class MultiplayerPointsGameModeData : MultiplayerTrainGameModeData
    {
        /// <summary>
        /// A hash of the class name, kept as a static id.
        /// </summary>
        public static int classId = "MultiplayerPointsGameModeData".GetHashCode();
        /// <summary>
        /// The start level, maximum level and retry count pass through unchanged.
        /// </summary>
        public MultiplayerPointsGameModeData(Match match, int startLevel, int maxLevel, int retry)
            : base(match, SkillType.ENDURANCE, startLevel, maxLevel, retry)
        {
        }

		/// <summary>
		/// Reports APPLY_ACTION as the safe-interrupt program id, as the challenge modes shown also
		/// do.
		/// </summary>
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
