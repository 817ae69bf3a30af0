/*
 * Authenticates a player through a command when the Exec variant is used, forwarding each callback
 * to the player response event. The base method is virtual with an empty body.
 */
using System;

namespace Multiplayer.Policy
{
	public abstract class P_Connect : OperationPolicy
	{
		public P_Connect(PolicyType type) : base("P_Connect", type) {}
		public virtual void Connect(Player player, SessionAuth auth, params Action<MultiplayerResponse<Player>> [] callback) {}
	}

	public class P_Connect_Exec : P_Connect
	{
		public P_Connect_Exec() : base(PolicyType.ReadOnly) {}
		public override void Connect(Player player, SessionAuth auth, params Action<MultiplayerResponse<Player>> [] callback)
		{
			var cmd = AuthPlayerCommand.Create(auth, player);
			cmd.SetOptions(CommandOpt.AutoDispose);
			for(int i = 0; i < callback.Length; i++)
				cmd.OnPlayerResponse += callback[i];
			cmd.Execute();
		}
	}

	public class P_Connect_NoExec : P_Connect
	{
		/// <summary>
		/// No override here, so Connect runs the empty base body and callbacks are dropped.
		/// </summary>
		public P_Connect_NoExec() : base(PolicyType.ReadWrite) {}
	}
}
