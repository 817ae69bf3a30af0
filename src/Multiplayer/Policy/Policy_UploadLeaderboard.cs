/*
 * Uploads leaderboard records for a profile, optionally tied to a match and a match type. The Exec
 * variant normalises the match id, creates the command, subscribes the callbacks that are not null
 * and runs it. The NoExec variant inherits the empty base method, so nothing is uploaded.
 */
using System;
using System.Collections.Generic;

namespace Multiplayer.Policy
{
	public abstract class P_UploadLeaderboard : OperationPolicy
	{
		public P_UploadLeaderboard(PolicyType type) : base("P_UploadLeaderboard", type) {}
		public virtual void Upload(SessionAuth auth, string profileId, string matchId, string matchType, List<LeaderboardRecord> records, params Action<MultiplayerResponse<LeaderboardRecord>> [] callback) {}
	}

	public class P_UploadLeaderboard_Exec : P_UploadLeaderboard
	{
		public P_UploadLeaderboard_Exec() : base(PolicyType.ReadWrite) {}
		public override void Upload(SessionAuth auth, string profileId, string matchId, string matchType, List<LeaderboardRecord> records, params Action<MultiplayerResponse<LeaderboardRecord>> [] callback)
		{
			// A match id equal to either of the two listed strings is sent as null, so those
			// records are uploaded without a match; any other value, null included, is passed
			// through unchanged.
			var cmd = UploadLeaderboardCommand.Create(auth, profileId, 
				(matchId == "invalid-match-id" || matchId == "invalid-server-object-id") ? null : matchId, 
				matchType, records);
			cmd.SetOptions(CommandOpt.AutoDispose);
			// Null callbacks are skipped, so only the real handlers are attached to the
			// leaderboard response event.
			for(int i = 0; i < callback.Length; i++)
				if (callback[i] != null)
					cmd.OnLeaderboardResponse += callback[i];
			cmd.Execute();
		}
	}

	public class P_UploadLeaderboard_NoExec : P_UploadLeaderboard
	{
		public P_UploadLeaderboard_NoExec() : base(PolicyType.ReadOnly) {}
	}
}
