using System.Collections.Generic;

namespace Multiplayer
{
	public class Turn : LocalShallowObject<ServerTurn>
	{
		public Turn(ServerTurn serverTurn) : base(serverTurn) { }

		private ServerTurn serverTurn
		{
			get { return serverObject; }
			set { serverObject = value; }
		}

		private List<Slot> _slots;

		/// <summary>
		/// Slots are created empty here and filled only when DecodeObject runs.
		/// </summary>
		protected override void Init(ServerTurn obj)
		{
			_slots = new List<Slot>();
		}

		public override void DecodeObject()
		{
			UpdateSlots(serverTurn);
		}

		/// <summary>
		/// Rebuilds every Slot from the server turn, so Slot references taken before a decode go
		/// stale.
		/// </summary>
		private void UpdateSlots(ServerTurn serverTurn)
		{
			_slots.Clear();
			for (int i = 0; i < serverTurn.slotsCount; i++)
			{
				ServerSlot serverSlot = serverTurn.GetSlotByIndex(i);
				Slot slot = new Slot(serverSlot);
				_slots.Add(slot);
			}
		}

		/// <summary>
		/// Returns the first slot for the id, or null when the profile has no slot in this turn.
		/// </summary>
		public Slot GetSlotByProfileId(string profileId)
		{
			for (int i = 0; i < _slots.Count; i++)
				if (_slots[i].profileId == profileId) return _slots[i];
			return null;
		}

		public Slot GetSlotByIndex(int index)
		{
			return index >= 0 && index < _slots.Count ? _slots[index] : null;
		}

		public int slotsCount
		{
			get { return _slots.Count; }
		}

		/// <summary>
		/// Joined means the slot is ACTIVE or UPDATED; a RESIGNED, WAITING or CLOSED slot counts as
		/// not joined.
		/// </summary>
		public bool IsJoinedBy(Profile profile)
		{
			return IsJoinedBy(profile.serverId);
		}

		public bool IsJoinedBy(string profileId)
		{
			Slot slot = GetSlotByProfileId(profileId);
			return slot != null ? (slot.status == ServerSlotStatus.ACTIVE || slot.status == ServerSlotStatus.UPDATED) : false;
		}

		public bool IsResignedBy(Profile profile)
		{
			return IsResignedBy(profile.serverId);
		}

		public bool IsResignedBy(string profileId)
		{
			Slot slot = GetSlotByProfileId(profileId);
			return slot != null ? (slot.status == ServerSlotStatus.RESIGNED) : false;
		}

		/// <summary>
		/// Counts come from the server turn, not the decoded slot list, so they can differ until
		/// DecodeObject has run.
		/// </summary>
		public int GetSlotsCountByStatus(ServerSlotStatus status)
		{
			return serverTurn.GetSlotsCountByStatus(status);
		}

		/// <summary>
		/// A profile can join only if the profile is server compliant and has not already joined the turn
		/// </summary>
		public bool IsJoinableBy(Profile profile)
		{
			return profile.serverCompliant && !IsJoinedBy(profile);
		}

		/// <summary>
		/// A profile can resign only if the profile is server compliant and has not already resigned
		/// </summary>
		public bool IsResignableBy(Profile profile)
		{
			return profile.serverCompliant && !IsResignedBy(profile);
		}

		/// <summary>
		/// UPDATED or CLOSED counts as played; a profile without a slot counts as not played and so
		/// as able to play.
		/// </summary>
		public bool IsPlayedBy(Profile profile)
		{
			Slot slot = GetSlotByProfileId(profile.serverId);
			return slot != null ? (slot.status == ServerSlotStatus.UPDATED || slot.status == ServerSlotStatus.CLOSED) : false;
		}

		/// <summary>
		/// A turn is playable if :
		/// - The turn is active or running
		/// - Not every slot has been updated or resigned
		/// </summary>
		public bool IsPlayable()
		{
			// E.g. 3 slots with 1 updated and 1 resigned is still playable, since 3 > 2.
			return (this.status == ServerTurnStatus.ACTIVE || this.status == ServerTurnStatus.RUNNING) && slotsCount > (GetSlotsCountByStatus(ServerSlotStatus.UPDATED) + GetSlotsCountByStatus(ServerSlotStatus.RESIGNED));
		}

		/// <summary>
		/// True only when this profile is the single remaining ACTIVE slot, e.g. 3 slots, 2
		/// updated, this one active.
		/// </summary>
		public bool IsLastPlayer(Profile profile)
		{
			Slot slot = GetSlotByProfileId(profile.serverId);
			return slot != null ? slot.status == ServerSlotStatus.ACTIVE && activeSlots == 1 : false;
		}

		/// <summary>
		/// A turn is closeable by all players when all players have played.
		/// </summary>
		public bool IsCloseable()
		{
			// Played slots include resigned ones, so a turn where everyone resigned is also
			// closeable.
			return (this.status == ServerTurnStatus.ACTIVE || this.status == ServerTurnStatus.RUNNING) && slotsCount == playedSlots;
		}

		/// <summary>
		/// A turn is playable by the specified profile only if its slot status is neither updated nor closed
		/// </summary>
		public bool IsPlayableBy(Profile profile)
		{
			return !IsPlayedBy(profile);
		}

		/// <summary>
		/// Win by forfeit needs this slot ACTIVE or UPDATED, exactly one ACTIVE slot, and every
		/// other slot resigned, e.g. 4 slots with 3 resigned. If this slot is UPDATED, the one
		/// ACTIVE slot must be another player's.
		/// </summary>
		public bool ForfaitWinBy(Profile profile)
		{
			Slot slot = GetSlotByProfileId(profile.serverId);
			return slot != null ? (slot.status == ServerSlotStatus.ACTIVE || slot.status == ServerSlotStatus.UPDATED) && activeSlots == 1 && resignedSlots == slotsCount -1 : false;
		}

		/// <summary>
		/// Resigned slots count as played, matching the condition in IsPlayable.
		/// </summary>
		public int playedSlots
		{
			get { return GetSlotsCountByStatus(ServerSlotStatus.UPDATED) + GetSlotsCountByStatus(ServerSlotStatus.RESIGNED); }
		}

		public int activeSlots
		{
			get { return GetSlotsCountByStatus(ServerSlotStatus.ACTIVE); }
		}

		public int updatedSlots
		{
			get { return GetSlotsCountByStatus(ServerSlotStatus.UPDATED); }
		}

		public int resignedSlots
		{
			get { return GetSlotsCountByStatus(ServerSlotStatus.RESIGNED); }
		}

		public int waitingSlots
		{
			get { return GetSlotsCountByStatus(ServerSlotStatus.WAITING); }
		}

		public string turnId
		{
			get { return serverTurn.id; }
		}

		public ServerTurnStatus status
		{
			get { return serverTurn.status; }
		}

		public string creationDate
		{
			get { return serverTurn.created; }
		}

		public string lastUpdatedDate
		{
			get { return serverTurn.updated; }
		}
	}
}
