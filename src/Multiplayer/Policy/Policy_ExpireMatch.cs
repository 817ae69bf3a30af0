/*
 * Expires a match on behalf of a profile. The Exec variant builds the command, attaches every
 * callback to its match response event and runs it. The NoExec variant leaves the match untouched.
 */
using System;

namespace Multiplayer.Policy
{
	public abstract class P_ExpireMatch : OperationPolicy
	{
		public P_ExpireMatch(PolicyType type) : base("P_ExpireMatch", type) {}
		public abstract void ExpireMatch(SessionAuth auth, Match match, Profile profile, params Action<MultiplayerResponse<Match>> [] callback);
	}

	public class P_ExpireMatch_Exec : P_ExpireMatch
	{
		public P_ExpireMatch_Exec() : base(PolicyType.ReadWrite) {}
		public override void ExpireMatch(SessionAuth auth, Match match, Profile profile, params Action<MultiplayerResponse<Match>> [] callback)
		{
			var cmd = ExpireMatchCommand.Create(auth, match, profile);
			cmd.SetOptions(CommandOpt.AutoDispose);
			for(int i = 0; i < callback.Length; i++)
				cmd.OnMatchResponse += callback[i];
			cmd.Execute();
		}
	}

	public class P_ExpireMatch_NoExec : P_ExpireMatch
	{
		public P_ExpireMatch_NoExec() : base(PolicyType.ReadOnly) {}
		/// <summary>
		/// Nothing is sent and no callback runs, so callers waiting on a callback get no reply.
		/// </summary>
		public override void ExpireMatch(SessionAuth auth, Match match, Profile profile, params Action<MultiplayerResponse<Match>> [] callback) {}
	}
}
