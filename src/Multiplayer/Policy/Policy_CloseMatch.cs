/*
 * Closes a match through one of two interchangeable policies. The Exec variant builds a
 * close-match command, attaches every callback to its match response event and runs it. The NoExec
 * variant accepts the same call and does nothing, so no callback is ever invoked.
 */
using System;

namespace Multiplayer.Policy
{
	public abstract class P_CloseMatch : OperationPolicy
	{
		public P_CloseMatch(PolicyType type) : base("P_CloseMatch", type) {}
		public abstract void CloseMatch(SessionAuth auth, Match match, Profile profile, params Action<MultiplayerResponse<Match>> [] callback);
	}

	public class P_CloseMatch_Exec : P_CloseMatch
	{
		public P_CloseMatch_Exec() : base(PolicyType.ReadWrite) {}
		public override void CloseMatch(SessionAuth auth, Match match, Profile profile, params Action<MultiplayerResponse<Match>> [] callback)
		{
			var cmd = CloseMatchCommand.Create(auth, match, profile);
			cmd.SetOptions(CommandOpt.AutoDispose);
			for(int i = 0; i < callback.Length; i++)
				cmd.OnMatchResponse += callback[i];
			// The handlers are attached before Execute, so a response raised during or after
			// Execute reaches them.
			cmd.Execute();
		}
	}

	public class P_CloseMatch_NoExec : P_CloseMatch
	{
		public P_CloseMatch_NoExec() : base(PolicyType.ReadOnly) {}
		public override void CloseMatch(SessionAuth auth, Match match, Profile profile, params Action<MultiplayerResponse<Match>> [] callback) {}
	}
}
