/*
 * Queries leaderboard records by match type, by a single profile or by a list of profiles, by rank
 * and by page. The Exec variant forwards every argument to the command and subscribes the
 * callbacks. The NoExec variant inherits the empty base method.
 */
using System;

namespace Multiplayer.Policy
{
	public abstract class P_QueryLeaderboard : OperationPolicy
	{
		public P_QueryLeaderboard(PolicyType type) : base("P_QueryLeaderboard", type) {}
		public virtual void Query(string matchType, string profileId, string[] profileIds, string rank, int page, int rows, params Action<MultiplayerResponse<LeaderboardRecord>> [] callback) {}
	}

	public class P_QueryLeaderboard_Exec : P_QueryLeaderboard
	{
		public P_QueryLeaderboard_Exec() : base(PolicyType.ReadOnly) {}
		public override void Query(string matchType, string profileId, string[] profileIds, string rank, int page, int rows, params Action<MultiplayerResponse<LeaderboardRecord>> [] callback)
		{
			var cmd = QueryLeaderboardCommand.Create(matchType, profileId, profileIds, rank, page, rows);
			cmd.SetOptions(CommandOpt.AutoDispose);
			// Null entries are skipped, so a caller may pass null for a callback it does not need.
			for(int i = 0; i < callback.Length; i++)
				if (callback[i] != null)
					cmd.OnLeaderboardResponse += callback[i];
			cmd.Execute();
		}
	}

	public class P_QueryLeaderboard_NoExec : P_QueryLeaderboard
	{
		public P_QueryLeaderboard_NoExec() : base(PolicyType.ReadWrite) {}
	}
}
