/*
 * Resigns a profile from a match. The Exec variant creates the command, attaches each callback to
 * its match response event and executes it. The NoExec variant overrides the method with an empty
 * body.
 */
using System;

namespace Multiplayer.Policy
{
	public abstract class P_ResignMatch : OperationPolicy
	{
		public P_ResignMatch(PolicyType type) : base("P_ResignMatch", type) {}
		public abstract void ResignMatch(SessionAuth auth, Match match, Profile profile, params Action<MultiplayerResponse<Match>> [] callback);
	}

	public class P_ResignMatch_Exec : P_ResignMatch
	{
		public P_ResignMatch_Exec() : base(PolicyType.ReadWrite) {}
		public override void ResignMatch(SessionAuth auth, Match match, Profile profile, params Action<MultiplayerResponse<Match>> [] callback)
		{
			var cmd = ResignMatchCommand.Create(auth, match, profile);
			cmd.SetOptions(CommandOpt.AutoDispose);
			for(int i = 0; i < callback.Length; i++)
				cmd.OnMatchResponse += callback[i];
			cmd.Execute();
		}
	}

	public class P_ResignMatch_NoExec : P_ResignMatch
	{
		public P_ResignMatch_NoExec() : base(PolicyType.ReadOnly) {}
		/// <summary>
		/// The empty override means a resign request is dropped here without any reply.
		/// </summary>
		public override void ResignMatch(SessionAuth auth, Match match, Profile profile, params Action<MultiplayerResponse<Match>> [] callback) {}
	}
}
