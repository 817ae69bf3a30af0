namespace Multiplayer.Policy
{
	/// <summary>
	/// Base of every P_* policy, made with the operation's name and whether it reads or writes
	/// server data.
	/// </summary>
	public abstract class OperationPolicy
	{
		public OperationPolicy(string name, PolicyType type)
		{
		}
	}
}
