/*
 * Asks for a page of random profiles, leaving out one profile id and optionally filtering by
 * level. The Exec variant sends the command with the callbacks attached to its profile response
 * event. The NoExec variant inherits the empty method.
 */
using System;

namespace Multiplayer.Policy
{
	public abstract class P_QueryRandomProfiles : OperationPolicy
	{
		public P_QueryRandomProfiles(PolicyType type) : base("P_QueryRandomProfiles", type) {}
		public virtual void GetProfiles(string excludeProfileId, string level, bool disableAlreadyInvited, int page, int rows, params Action<MultiplayerResponse<Profile>> [] callback) {}
	}

	public class P_QueryRandomProfiles_Exec : P_QueryRandomProfiles
	{
		public P_QueryRandomProfiles_Exec() : base(PolicyType.ReadOnly) {}
		public override void GetProfiles(string excludeProfileId, string level, bool disableAlreadyInvited, int page, int rows, params Action<MultiplayerResponse<Profile>> [] callback)
		{
			// disableAlreadyInvited is passed as given; nothing in this method filters the
			// profiles itself.
			var cmd = QueryRandomProfilesCommand.Create(excludeProfileId, level, disableAlreadyInvited, page, rows);
			cmd.SetOptions(CommandOpt.AutoDispose);
			for(int i = 0; i < callback.Length; i++)
				cmd.OnProfileResponse += callback[i];
			cmd.Execute();
		}
	}

	public class P_QueryRandomProfiles_NoExec : P_QueryRandomProfiles
	{
		public P_QueryRandomProfiles_NoExec() : base(PolicyType.ReadWrite) {}
	}
}
