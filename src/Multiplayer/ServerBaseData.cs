/*
 * Versioned data block for server objects, holding a DataBuffer plus a dictionary of named fields.
 * DeepClone goes through the copy constructor.
 */
using System.Collections.Generic;

namespace Multiplayer
{
	public class ServerBaseData : ServerObject<ServerBaseData>
	{
		public const string FIXED_DATA_ID = "data-id";

		private int	_version;
		private int	_type;
		private DataBuffer _buffer;

		private Dictionary<string, object> _fields = new Dictionary<string, object>();

		public ServerBaseData()
			: base(FIXED_DATA_ID)
		{
		}

		/// <summary>
		/// The buffer starts as size zeroed bytes; ServerMatch and ServerProfile use version 1 with
		/// 32 bytes as their default.
		/// </summary>
		public ServerBaseData(int version, int size)
			: this(version, new byte[size])
		{
		}

		public ServerBaseData(int version, byte[] data)
			: base(FIXED_DATA_ID)
		{
			_version = version;
			_buffer = new DataBuffer(data);
		}

		public ServerBaseData(ServerBaseData other)
		{
			_version = other.version;
			_buffer = new DataBuffer(other.buffer);
			// A new dictionary is made, but its values are the same object references as in other.
			_fields = new Dictionary<string, object>(other.fields);
		}

		public int version
		{
			get { return _version; }
			set { _version = value; }
		}

		public DataBuffer buffer
		{
			get { return _buffer; }
			set { _buffer = value; }
		}

		public Dictionary<string, object> fields
		{
			get { return _fields; }
		}

		public override bool compliant
		{
			get { return true; }
		}

		public void SetField(string key, object value)
		{
            // Adds or overwrites, so a repeated key never throws here.
            if(!_fields.ContainsKey(key))
            {
                _fields.Add(key, value);
            }
			else
            {
                _fields[key] = value;
            }
		}

        public object GetField(string key, object defaultValue)
        {
			// Returns defaultValue only for a missing key; a key stored with null returns null.
			return _fields.ContainsKey(key) ? _fields[key] : defaultValue;
        }

		public override ServerBaseData DeepClone()
		{
			return new ServerBaseData(this);
		}
	}
}
