using System;

namespace Multiplayer
{
	/// <summary>
	/// One profile's part of a turn. A slot has no id of its own; it is found by its profile id.
	/// </summary>
	public class ServerSlot : ServerObject<ServerSlot>
	{
		private string _profileId;
		private ServerSlotStatus _status;
		private ServerBaseData _slotData;
		private string _created;
		private string _updated;

		public ServerSlot(string profileId, ServerSlotStatus status, ServerBaseData slotData)
			: this(profileId, status, slotData, string.Empty, string.Empty)
		{
		}

		public ServerSlot(string profileId, ServerSlotStatus status, ServerBaseData slotData, string created, string updated)
		{
			_profileId = profileId;
			_status = status;
			// Default slot data is version 1 with a 16-byte zeroed buffer; given data is copied.
			_slotData = slotData != null ? new ServerBaseData(slotData) : new ServerBaseData(1, 16);
			_created = !string.IsNullOrEmpty(created) ? created : DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			_updated = !string.IsNullOrEmpty(updated) ? updated : DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}

		public ServerSlot(ServerSlot other)
			: base(other.id)
		{
			_profileId = other.profileId;
			_status = other.status;
			_slotData = new ServerBaseData(other.slotData);
			_created = other.created;
			_updated = other.updated;
		}

		public string profileId
		{
			get { return _profileId; }
		}

		public ServerSlotStatus status
		{
			get { return _status; }
		}

		public ServerBaseData slotData
		{
			get { return _slotData; }
		}

		public string created
		{
			get { return _created; }
		}

		public string updated
		{
			get { return _updated; }
		}

		public override bool compliant
		{
			get { return !string.IsNullOrEmpty(_profileId); }
		}

		public override ServerSlot DeepClone()
		{
			return new ServerSlot(this);
		}
	}
}
