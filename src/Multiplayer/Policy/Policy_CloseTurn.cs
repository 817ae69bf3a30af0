/*
 * Closes the current turn of a match. The Exec variant creates the command, adds each callback to
 * its match response event and then executes it. The NoExec variant ignores the call.
 */
using System;

namespace Multiplayer.Policy
{
	public abstract class P_CloseTurn : OperationPolicy
	{
		public P_CloseTurn(PolicyType type) : base("P_CloseTurn", type) {}
		public abstract void CloseTurn(SessionAuth auth, Match match, Profile profile, bool closeMatch, params Action<MultiplayerResponse<Match>> [] callback);
	}

	public class P_CloseTurn_Exec : P_CloseTurn
	{
		public P_CloseTurn_Exec() : base(PolicyType.ReadWrite) {}
		public override void CloseTurn(SessionAuth auth, Match match, Profile profile, bool closeMatch, params Action<MultiplayerResponse<Match>> [] callback)
		{
			// closeMatch is passed unchanged to the command, so a single call can also ask for the
			// whole match to be closed.
			var cmd = CloseTurnCommand.Create(auth, match, profile, closeMatch);
			cmd.SetOptions(CommandOpt.AutoDispose);
			for(int i = 0; i < callback.Length; i++)
				cmd.OnMatchResponse += callback[i];
			cmd.Execute();
		}
	}

	public class P_CloseTurn_NoExec : P_CloseTurn
	{
		public P_CloseTurn_NoExec() : base(PolicyType.ReadOnly) {}
		public override void CloseTurn(SessionAuth auth, Match match, Profile profile, bool closeMatch, params Action<MultiplayerResponse<Match>> [] callback) {}
	}
}
