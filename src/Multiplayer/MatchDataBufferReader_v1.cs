/*
 * Lays out version-1 match data after the four-byte header: four 32-bit values, then four 16-bit
 * values, then four single bytes, packed with no gaps. Each property reads or writes its slot in
 * the bound buffer directly. Nothing is cached, and each write notifies the buffer's listeners.
 */
namespace Multiplayer
{
    public class MatchDataBufferReader_v1 :
        MatchDataBufferReader
    {

        /// <summary>
        /// Each offset steps by the width of the field before it. value1 to value4 take 4 bytes
        /// each over bytes 4 to 19, value5 to value8 take 2 each over 20 to 27, and value9 to
        /// value12 take one each over 28 to 31. The buffer must therefore hold at least 32 bytes.
        /// </summary>
        public const int DATA_OFFSET_VALUE_1 = 4;
        public const int DATA_OFFSET_VALUE_2 = 8;
        public const int DATA_OFFSET_VALUE_3 = 12;
        public const int DATA_OFFSET_VALUE_4 = 16;
        public const int DATA_OFFSET_VALUE_5 = 20;
        public const int DATA_OFFSET_VALUE_6 = 22;
        public const int DATA_OFFSET_VALUE_7 = 24;
        public const int DATA_OFFSET_VALUE_8 = 26;
        public const int DATA_OFFSET_VALUE_9 = 28;
        public const int DATA_OFFSET_VALUE_10 = 29;
        public const int DATA_OFFSET_VALUE_11 = 30;
        public const int DATA_OFFSET_VALUE_12 = 31;

        public MatchDataBufferReader_v1(DataBuffer buffer)
            :
            base(buffer)
        {

        }

        public override int value1 {
            get {return GetInt32(this.buffer, DATA_OFFSET_VALUE_1);}
            set {SetInt32(value, this.buffer, DATA_OFFSET_VALUE_1);}
        }

        public override int value2 {
            get {return GetInt32(this.buffer, DATA_OFFSET_VALUE_2);}
            set {SetInt32(value, this.buffer, DATA_OFFSET_VALUE_2);}
        }

        public override int value3 {
            get {return GetInt32(this.buffer, DATA_OFFSET_VALUE_3);}
            set {SetInt32(value, this.buffer, DATA_OFFSET_VALUE_3);}
        }

        public override int value4 {
            get {return GetInt32(this.buffer, DATA_OFFSET_VALUE_4);}
            set {SetInt32(value, this.buffer, DATA_OFFSET_VALUE_4);}
        }

        /// <summary>
        /// A short at offset 20 covers bytes 20 and 21, which is why value6 starts at 22.
        /// </summary>
        public override short value5 {
            get {return GetInt16(this.buffer, DATA_OFFSET_VALUE_5);}
            set {SetInt16(value, this.buffer, DATA_OFFSET_VALUE_5);}
        }

        public override short value6 {
            get {return GetInt16(this.buffer, DATA_OFFSET_VALUE_6);}
            set {SetInt16(value, this.buffer, DATA_OFFSET_VALUE_6);}
        }

        public override short value7 {
            get {return GetInt16(this.buffer, DATA_OFFSET_VALUE_7);}
            set {SetInt16(value, this.buffer, DATA_OFFSET_VALUE_7);}
        }

        public override short value8 {
            get {return GetInt16(this.buffer, DATA_OFFSET_VALUE_8);}
            set {SetInt16(value, this.buffer, DATA_OFFSET_VALUE_8);}
        }

        /// <summary>
        /// Single bytes are stored as they are, with no byte-order conversion.
        /// </summary>
        public override byte value9 {
            get {return GetByte(this.buffer, DATA_OFFSET_VALUE_9);}
            set {SetByte(value, this.buffer, DATA_OFFSET_VALUE_9);}
        }

        public override byte value10 {
            get {return GetByte(this.buffer, DATA_OFFSET_VALUE_10);}
            set {SetByte(value, this.buffer, DATA_OFFSET_VALUE_10);}
        }

        public override byte value11 {
            get {return GetByte(this.buffer, DATA_OFFSET_VALUE_11);}
            set {SetByte(value, this.buffer, DATA_OFFSET_VALUE_11);}
        }

        public override byte value12 {
            get {return GetByte(this.buffer, DATA_OFFSET_VALUE_12);}
            set {SetByte(value, this.buffer, DATA_OFFSET_VALUE_12);}
        }

    }
}
