/*
 * Creates a match for a profile. The Exec variant wires each callback to the command's match
 * response event before executing it, while the NoExec variant returns at once without doing
 * anything.
 */
using System;

namespace Multiplayer.Policy
{
	public abstract class P_CreateMatch : OperationPolicy
	{
		public P_CreateMatch(PolicyType type) : base("P_CreateMatch", type) {}
		public abstract void CreateMatch(SessionAuth auth, Match match, Profile profile, params Action<MultiplayerResponse<Match>> [] callback);
	}

	public class P_CreateMatch_Exec : P_CreateMatch
	{
		public P_CreateMatch_Exec() : base(PolicyType.ReadWrite) {}
		public override void CreateMatch(SessionAuth auth, Match match, Profile profile, params Action<MultiplayerResponse<Match>> [] callback)
		{
			var cmd = CreateMatchCommand.Create(auth, match, profile);
			cmd.SetOptions(CommandOpt.AutoDispose);
			// A null callback array passed explicitly would throw NullReferenceException on
			// callback.Length; passing no callbacks at all gives an empty array and skips the
			// loop.
			for(int i = 0; i < callback.Length; i++)
				cmd.OnMatchResponse += callback[i];
			cmd.Execute();
		}
	}

	public class P_CreateMatch_NoExec : P_CreateMatch
	{
		public P_CreateMatch_NoExec() : base(PolicyType.ReadOnly) {}
		public override void CreateMatch(SessionAuth auth, Match match, Profile profile, params Action<MultiplayerResponse<Match>> [] callback) {}
	}
}
