/*
 * Fetches matches filtered by id, profile, type and status lists, page by page. The Exec variant
 * turns the profile overload into the general one and sends a single command. The NoExec variant
 * inherits both empty base overloads, so neither of them does anything.
 */
using System;

namespace Multiplayer.Policy
{
	public abstract class P_QueryMatches : OperationPolicy
	{
		public P_QueryMatches(PolicyType type) : base("P_QueryMatches", type) {}
		/// <summary>
		/// Both overloads are virtual with empty bodies, so a subclass that overrides neither of
		/// them ignores every query.
		/// </summary>
		public virtual void GetMatches(Profile profile, ServerMatchStatus [] statuses, ServerMatchStatus [] profileStatuses, int page, int rows, params Action<MultiplayerResponse<Match>> [] callback) {}
		public virtual void GetMatches(string matchId, string profileId, string matchType, ServerMatchStatus [] statuses, ServerMatchStatus [] profileStatuses, int page, int rows, params Action<MultiplayerResponse<Match>> [] callback) {}
	}

	public class P_QueryMatches_Exec : P_QueryMatches
	{
		public P_QueryMatches_Exec() : base(PolicyType.ReadOnly) {}
		public override void GetMatches(Profile profile, ServerMatchStatus [] statuses, ServerMatchStatus [] profileStatuses, int page, int rows, params Action<MultiplayerResponse<Match>> [] callback)
		{
			// Match id and match type become null and only profile.serverId is used; a null
			// profile throws NullReferenceException. The call goes to the general overload below,
			// which builds and runs the command.
			GetMatches(null, profile.serverId, null, statuses, profileStatuses, page, rows, callback);
		}
		public override void GetMatches(string matchId, string profileId, string matchType, ServerMatchStatus [] statuses, ServerMatchStatus [] profileStatuses, int page, int rows, params Action<MultiplayerResponse<Match>> [] callback)
		{
			var cmd = QueryMatchesCommand.Create(matchId, profileId, matchType, statuses, profileStatuses, page, rows);
			cmd.SetOptions(CommandOpt.AutoDispose);
			for(int i = 0; i < callback.Length; i++)
				cmd.OnMatchResponse += callback[i];
			cmd.Execute();
		}
	}

	public class P_QueryMatches_NoExec : P_QueryMatches
	{
		public P_QueryMatches_NoExec() : base(PolicyType.ReadWrite) {}
	}
}
