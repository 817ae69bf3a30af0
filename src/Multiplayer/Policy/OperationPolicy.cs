namespace Multiplayer.Policy
{
	/// <summary>
	/// Base of every P_* policy: the operation's name and whether it reads or writes server data.
	/// </summary>
	public abstract class OperationPolicy
	{
		private string _name;
		private PolicyType _type;

		public OperationPolicy(string name, PolicyType type)
		{
			_name = name;
			_type = type;
		}

		public string name
		{
			get { return _name; }
		}

		public PolicyType type
		{
			get { return _type; }
		}
	}
}
