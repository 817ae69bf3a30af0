using System;

namespace Multiplayer.Policy
{
	public abstract class P_PushRegistration : OperationPolicy
	{
		public P_PushRegistration(PolicyType type) : base("P_PushRegistration", type) {}
		public virtual void Register(Player player, SessionAuth auth, string clientToken, string countryCode, params Action<MultiplayerResponse<Player>> [] callback) {}
	}

	public class P_PushRegistration_Exec : P_PushRegistration
	{
		public P_PushRegistration_Exec() : base(PolicyType.ReadOnly) {}
		public override void Register(Player player, SessionAuth auth, string clientToken, string countryCode, params Action<MultiplayerResponse<Player>> [] callback)
		{
		#if UNITY_IPHONE || UNITY_IOS
			string serverToken = null;
			string apnsToken = clientToken;
		#else
			string serverToken = clientToken;
			string apnsToken = null;
		#endif
			var cmd = UpdatePlayerPushCommand.Create(auth, player, apnsToken, serverToken, countryCode);
			cmd.SetOptions(CommandOpt.AutoDispose);
			for(int i = 0; i < callback.Length; i++)
				if (callback[i] != null)
					cmd.OnPlayerResponse += callback[i];
			cmd.Execute();
		}
	}

	public class P_PushRegistration_NoExec : P_PushRegistration
	{
		public P_PushRegistration_NoExec() : base(PolicyType.ReadWrite) {}
	}
}
