/*
 * Wraps a server slot for local use: Slot passes through the slot's profile id, status and dates,
 * and reads or writes five numeric counters held in a decoded data buffer. SlotData owns that
 * buffer reader, building a version-1 reader over the server data's raw buffer each time it
 * decodes. Slot creates its SlotData in Init and re-imports the server slot data into it on
 * DecodeObject.
 */
using UnityEngine;

namespace Multiplayer
{
	public class Slot : LocalShallowObject<ServerSlot>
	{
		public Slot(ServerSlot serverSlot) : base(serverSlot) { }

		private ServerSlot serverSlot
		{
			get { return serverObject; }
			set { serverObject = value; }
		}

		private SlotData _slotData;

		/// <summary>
		/// DecodeObject below calls Import on this instance, so it needs Init to have created it
		/// first.
		/// </summary>
		protected override void Init(ServerSlot serverSlot)
		{
			_slotData = new SlotData(serverSlot.slotData);
		}

		public override void DecodeObject()
		{
			_slotData.Import(serverSlot.slotData);
		}

		public string profileId
		{
			get { return serverSlot.profileId; }
		}

		public ServerSlotStatus status
		{
			get { return serverSlot.status; }
		}

		public string creationDate
		{
			get { return serverSlot.created; }
		}

		public string lastUpdatedDate
		{
			get { return serverSlot.updated; }
		}

		public SlotDataBufferReader data
		{
			get { return _slotData.buffer; }
		}

		public int Occasion
		{
			get { return data.value1; }
			// Counters are stored as 16-bit values; the cast truncates, so setting 40000 reads
			// back as -25536.
			set { data.value1 = (short)value; }
		}
		public int Success
		{
			get { return data.value2; }
			set { data.value2 = (short)value; }
		}
		public int Failure
		{
			get { return data.value3; }
			set { data.value3 = (short)value; }
		}
		public int PlayerGoal
		{
			get { return data.value4; }
			set { data.value4 = (short)value; }
		}
		public int OpponentGoal
		{
			get { return data.value5; }
			set { data.value5 = (short)value; }
		}
	}

	public class SlotData : LocalShallowObject<ServerBaseData>
	{
		private SlotDataBufferReader _bufferReader;

		public SlotData(ServerBaseData serverBaseData) : base(serverBaseData) { }

		public override void DecodeObject()
		{
			// Each decode makes a new reader, so a reader taken earlier from buffer keeps the old
			// data.
			_bufferReader = new SlotDataBufferReader_v1(serverObject.buffer);
		}

		public SlotDataBufferReader buffer
		{
			get { return _bufferReader; }
		}
	}
}
