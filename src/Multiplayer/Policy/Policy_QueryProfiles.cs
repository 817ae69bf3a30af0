/*
 * Looks up profiles by player id, a single profile id, a list of profile ids, a Facebook id or a
 * level, page by page. The Exec variant builds and runs the command with the callbacks attached.
 * The NoExec variant keeps the empty base method.
 */
using System;

namespace Multiplayer.Policy
{
	public abstract class P_QueryProfiles : OperationPolicy
	{
		public P_QueryProfiles(PolicyType type) : base("P_QueryProfiles", type) {}
		public virtual void GetProfiles(string playerId, string profileId, string[] profileIds, string facebookId, string level, int page, int rows, params Action<MultiplayerResponse<Profile>> [] callback) {}
	}

	public class P_QueryProfiles_Exec : P_QueryProfiles
	{
		public P_QueryProfiles_Exec() : base(PolicyType.ReadOnly) {}
		public override void GetProfiles(string playerId, string profileId, string[] profileIds, string facebookId, string level, int page, int rows, params Action<MultiplayerResponse<Profile>> [] callback)
		{
			// Every filter is passed through unchanged, so any combination the caller sets, nulls
			// included, goes to the command as it stands.
			var cmd = QueryProfilesCommand.Create(playerId, profileId, profileIds, facebookId, level, page, rows);
			cmd.SetOptions(CommandOpt.AutoDispose);
			for(int i = 0; i < callback.Length; i++)
				cmd.OnProfileResponse += callback[i];
			cmd.Execute();
		}
	}

	public class P_QueryProfiles_NoExec : P_QueryProfiles
	{
		public P_QueryProfiles_NoExec() : base(PolicyType.ReadWrite) {}
	}
}
