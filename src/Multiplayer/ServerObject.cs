/*
 * Base for server-side records: holds a settable string id that defaults to
 * INVALID_SERVER_OBJECT_ID, and requires each subclass to define compliant.
 */
namespace Multiplayer
{
    public abstract class ServerObject<T> : DeepCloneable<T>
    {
		public const string INVALID_SERVER_OBJECT_ID 	= "invalid-server-object-id";

		private string _id;

		public ServerObject()
			: this(INVALID_SERVER_OBJECT_ID)
		{
		}

		public ServerObject(string id)
		{
			_id = id;
		}

		public string id
		{
			get { return _id; }
			set { _id = value; }
		}
		
		public abstract bool compliant
		{
			get;
		}
	}
}
