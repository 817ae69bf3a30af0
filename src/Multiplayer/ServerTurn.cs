using System;

namespace Multiplayer
{
	public class ServerTurn : ServerObject<ServerTurn>
	{
		private ServerTurnStatus _status;
		private ServerSlot[] _slots;
		private string _created;
		private string _updated;

		public ServerTurn(string turnId, ServerTurnStatus status, ServerSlot[] slots)
			: this(turnId, status, slots, string.Empty, string.Empty)
		{
		}

		/// <summary>
		/// Null slots become an empty array; the given slots are kept by reference.
		/// </summary>
		public ServerTurn(string turnId, ServerTurnStatus status, ServerSlot[] slots, string created, string updated)
			: base(turnId)
		{
			_status = status;
			_slots = slots != null ? slots : new ServerSlot[0];
			_created = !string.IsNullOrEmpty(created) ? created : DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			_updated = !string.IsNullOrEmpty(updated) ? updated : DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}

		/// <summary>
		/// Deep copy: every slot, and its data, is copied.
		/// </summary>
		public ServerTurn(ServerTurn other)
			: base(other.id)
		{
			_status = other.status;
			_created = other.created;
			_updated = other.updated;
			_slots = new ServerSlot[other.slotsCount];
			for (int i = 0; i < _slots.Length; i++)
			{
				_slots[i] = new ServerSlot(other.GetSlotByIndex(i));
			}
		}

		public ServerTurnStatus status
		{
			get { return _status; }
		}

		public string created
		{
			get { return _created; }
		}

		public string updated
		{
			get { return _updated; }
		}

		public int slotsCount
		{
			get { return _slots.Length; }
		}

		public ServerSlot GetSlotByIndex(int index)
		{
			// Out of range gives null instead of throwing.
			return index >= 0 && index < _slots.Length ? _slots[index] : null;
		}

		/// <summary>
		/// The first slot of the profile, or null when the profile has no slot in this turn.
		/// </summary>
		public ServerSlot GetSlotByProfileId(string profileId)
		{
			for (int i = 0; i < _slots.Length; i++)
			{
				if (_slots[i].profileId == profileId)
					return _slots[i];
			}
			return null;
		}

		public int GetSlotsCountByStatus(ServerSlotStatus status)
		{
			int count = 0;
			for (int i = 0; i < _slots.Length; i++)
			{
				if (_slots[i].status == status)
					count++;
			}
			return count;
		}

		public override bool compliant
		{
			get { return !string.IsNullOrEmpty(id) && id != INVALID_SERVER_OBJECT_ID; }
		}

		public override ServerTurn DeepClone()
		{
			return new ServerTurn(this);
		}
	}
}
