/*
 * Joins a profile to a match. The Exec variant creates the command, sets AutoDispose, subscribes
 * each callback to the match response event and executes it. The NoExec variant does nothing.
 */
using System;

namespace Multiplayer.Policy
{
	public abstract class P_JoinMatch : OperationPolicy
	{
		public P_JoinMatch(PolicyType type) : base("P_JoinMatch", type) {}
		public abstract void JoinMatch(SessionAuth auth, Match match, Profile profile, params Action<MultiplayerResponse<Match>> [] callback);
	}

	public class P_JoinMatch_Exec : P_JoinMatch
	{
		public P_JoinMatch_Exec() : base(PolicyType.ReadWrite) {}
		public override void JoinMatch(SessionAuth auth, Match match, Profile profile, params Action<MultiplayerResponse<Match>> [] callback)
		{
			var cmd = JoinMatchCommand.Create(auth, match, profile);
			cmd.SetOptions(CommandOpt.AutoDispose);
			for(int i = 0; i < callback.Length; i++)
				cmd.OnMatchResponse += callback[i];
			// Execute comes last so that the options and all the handlers are already set on the
			// command.
			cmd.Execute();
		}
	}

	public class P_JoinMatch_NoExec : P_JoinMatch
	{
		public P_JoinMatch_NoExec() : base(PolicyType.ReadOnly) {}
		public override void JoinMatch(SessionAuth auth, Match match, Profile profile, params Action<MultiplayerResponse<Match>> [] callback) {}
	}
}
