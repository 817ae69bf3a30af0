/*
 * Lays out version-1 slot data as six 16-bit values packed two bytes apart from offset 4, so the
 * buffer needs at least 16 bytes.
 */
namespace Multiplayer
{
    public class SlotDataBufferReader_v1 :
        SlotDataBufferReader
    {

        /// <summary>
        /// value6 at offset 14 covers bytes 14 and 15, the last ones this layout uses.
        /// </summary>
        public const int DATA_OFFSET_VALUE_1 = 4;
        public const int DATA_OFFSET_VALUE_2 = 6;
        public const int DATA_OFFSET_VALUE_3 = 8;
        public const int DATA_OFFSET_VALUE_4 = 10;
        public const int DATA_OFFSET_VALUE_5 = 12;
        public const int DATA_OFFSET_VALUE_6 = 14;

        public SlotDataBufferReader_v1(DataBuffer buffer)
            :
            base(buffer)
        {

        }

        /// <summary>
        /// value1 to value3 use the literal offsets 4, 6 and 8, which equal DATA_OFFSET_VALUE_1 to
        /// DATA_OFFSET_VALUE_3. Changing one of those constants does not move these three
        /// properties.
        /// </summary>
        public override short value1 {
            get {return GetInt16(this.buffer, 4);}
            set {SetInt16(value, this.buffer, 4);}
        }

        public override short value2 {
            get {return GetInt16(this.buffer, 6);}
            set {SetInt16(value, this.buffer, 6);}
        }

        public override short value3 {
            get {return GetInt16(this.buffer, 8);}
            set {SetInt16(value, this.buffer, 8);}
        }

        public override short value4 {
            get {return GetInt16(this.buffer, DATA_OFFSET_VALUE_4);}
            set {SetInt16(value, this.buffer, DATA_OFFSET_VALUE_4);}
        }

        public override short value5 {
            get {return GetInt16(this.buffer, DATA_OFFSET_VALUE_5);}
            set {SetInt16(value, this.buffer, DATA_OFFSET_VALUE_5);}
        }

        public override short value6 {
            get {return GetInt16(this.buffer, DATA_OFFSET_VALUE_6);}
            set {SetInt16(value, this.buffer, DATA_OFFSET_VALUE_6);}
        }

    }
}
