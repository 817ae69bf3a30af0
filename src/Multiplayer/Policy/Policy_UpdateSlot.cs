/*
 * Updates a profile's slot in a match and can optionally close the turn or the whole match in the
 * same request. The Exec variant builds the command and attaches each callback to its match
 * response event before executing it. The NoExec variant ignores the call.
 */
using System;

namespace Multiplayer.Policy
{
	public abstract class P_UpdateSlot : OperationPolicy
	{
		public P_UpdateSlot(PolicyType type) : base("P_UpdateSlot", type) {}
		public abstract void UpdateSlot(SessionAuth auth, Match match, Profile profile, bool closeTurn, bool closeMatch, params Action<MultiplayerResponse<Match>> [] callback);
	}

	public class P_UpdateSlot_Exec : P_UpdateSlot
	{
		public P_UpdateSlot_Exec() : base(PolicyType.ReadWrite) {}
		public override void UpdateSlot(SessionAuth auth, Match match, Profile profile, bool closeTurn, bool closeMatch, params Action<MultiplayerResponse<Match>> [] callback)
		{
			// Both flags are forwarded unchanged; for example, closeTurn true with closeMatch
			// false closes the turn but asks for no match closing.
			var cmd = UpdateSlotCommand.Create(auth, match, profile, closeTurn, closeMatch);
			cmd.SetOptions(CommandOpt.AutoDispose);
			for(int i = 0; i < callback.Length; i++)
				cmd.OnMatchResponse += callback[i];
			cmd.Execute();
		}
	}

	public class P_UpdateSlot_NoExec : P_UpdateSlot
	{
		public P_UpdateSlot_NoExec() : base(PolicyType.ReadOnly) {}
		public override void UpdateSlot(SessionAuth auth, Match match, Profile profile, bool closeTurn, bool closeMatch, params Action<MultiplayerResponse<Match>> [] callback) {}
	}
}
