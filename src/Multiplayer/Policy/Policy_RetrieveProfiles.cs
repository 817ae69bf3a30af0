/*
 * Retrieves a page of the profiles tied to the session's authentication. The Exec variant runs the
 * command with each callback subscribed to the profile response event. The NoExec variant inherits
 * the empty base body.
 */
using System;

namespace Multiplayer.Policy
{
	public abstract class P_RetrieveProfiles : OperationPolicy
	{
		public P_RetrieveProfiles(PolicyType type) : base("P_RetrieveProfiles", type) {}
		public virtual void GetProfiles(SessionAuth auth, int page, int rows, params Action<MultiplayerResponse<Profile>> [] callback) {}
	}

	public class P_RetrieveProfiles_Exec : P_RetrieveProfiles
	{
		public P_RetrieveProfiles_Exec() : base(PolicyType.ReadOnly) {}
		public override void GetProfiles(SessionAuth auth, int page, int rows, params Action<MultiplayerResponse<Profile>> [] callback)
		{
			// Only the session, the page and the row count go to the command, so results depend on
			// the authenticated session alone.
			var cmd = RetrieveProfilesCommand.Create(auth, page, rows);
			cmd.SetOptions(CommandOpt.AutoDispose);
			for(int i = 0; i < callback.Length; i++)
				cmd.OnProfileResponse += callback[i];
			cmd.Execute();
		}
	}

	public class P_RetrieveProfiles_NoExec : P_RetrieveProfiles
	{
		public P_RetrieveProfiles_NoExec() : base(PolicyType.ReadWrite) {}
	}
}
