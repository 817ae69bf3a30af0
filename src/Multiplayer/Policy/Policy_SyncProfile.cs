/*
 * Sends a profile to the server for synchronisation when the Exec variant is used, passing every
 * callback to the profile response event. The base method is virtual and empty.
 */
using System;

namespace Multiplayer.Policy
{
	public abstract class P_SyncProfile : OperationPolicy
	{
		public P_SyncProfile(PolicyType type) : base("P_SyncProfile", type) {}
		public virtual void SyncProfile(SessionAuth auth, Profile profile, params Action<MultiplayerResponse<Profile>> [] callback) {}
	}

	public class P_SyncProfile_Exec : P_SyncProfile
	{
		public P_SyncProfile_Exec() : base(PolicyType.ReadWrite) {}
		public override void SyncProfile(SessionAuth auth, Profile profile, params Action<MultiplayerResponse<Profile>> [] callback)
		{
			var cmd = SyncProfileCommand.Create(auth, profile);
			cmd.SetOptions(CommandOpt.AutoDispose);
			for(int i = 0; i < callback.Length; i++)
				cmd.OnProfileResponse += callback[i];
			cmd.Execute();
		}
	}

	public class P_SyncProfile_NoExec : P_SyncProfile
	{
		/// <summary>
		/// Without an override, SyncProfile does nothing and none of the callbacks runs.
		/// </summary>
		public P_SyncProfile_NoExec() : base(PolicyType.ReadOnly) {}
	}
}
