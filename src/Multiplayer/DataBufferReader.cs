/*
 * Gives typed, offset-based access to a DataBuffer whose first four bytes are a header: type at
 * byte 0, version at byte 1 and a two-byte length at bytes 2 and 3. The static helpers take the
 * buffer explicitly. The instance properties use the buffer bound by the constructor or by
 * SetDataBuffer, and subclasses reach it through the protected buffer property. Every write goes
 * through DataBuffer.Set, so each field write raises that buffer's notifications.
 */
using UnityEngine;

namespace Multiplayer
{
    public abstract class DataBufferReader
    {
        private DataBuffer _buffer = null;
        public const int DATA_OFFSET_BUFFER_TYPE = 0;
        public const int DATA_OFFSET_BUFFER_VERSION = 1;
        public const int DATA_OFFSET_BUFFER_LENGTH = 2;

        /// <summary>
        /// Leaves the buffer null. SetDataBuffer must be called before any instance property is
        /// used, or that property throws NullReferenceException.
        /// </summary>
        public DataBufferReader()
        {
        }

        public DataBufferReader(DataBuffer buffer)
        {
            SetDataBuffer(buffer);
        }

        public void SetDataBuffer(DataBuffer buffer)
        {
            // The reader does not copy the buffer, so its writes land in the caller's DataBuffer.
            // Rebinding lets one reader serve several buffers in turn.
            _buffer = buffer;
        }

        protected DataBuffer buffer {
            get{return _buffer;}
        }

        public static byte GetBufferType(DataBuffer buffer)
        {
            return GetByte(buffer, DATA_OFFSET_BUFFER_TYPE);
        }

        public static byte GetBufferVersion(DataBuffer buffer)
        {
            return GetByte(buffer, DATA_OFFSET_BUFFER_VERSION);
        }

        /// <summary>
        /// This reads the two-byte length at offset 2 but returns only its low-order byte,
        /// so lengths above 255 differ from bufferLength.
        /// </summary>
        public static byte GetBufferLength(DataBuffer buffer)
        {
            return (byte)GetInt16(buffer, DATA_OFFSET_BUFFER_LENGTH);
        }

        public byte bufferType {
            get {return GetByte(buffer, DATA_OFFSET_BUFFER_TYPE);}
            set {SetByte(value, buffer, DATA_OFFSET_BUFFER_TYPE);}
        }

        public byte bufferVersion {
            get {return GetByte(buffer, DATA_OFFSET_BUFFER_VERSION);}
            set {SetByte(value, buffer, DATA_OFFSET_BUFFER_VERSION);}
        }

        public short bufferLength {
            get {return GetInt16(buffer, DATA_OFFSET_BUFFER_LENGTH);}
            set {SetInt16(value, buffer, DATA_OFFSET_BUFFER_LENGTH);}
        }

        public static void SetByte(byte b, DataBuffer buffer, int dstOffset)
        {
            byte[] bytes = new byte[]{b};
            buffer.Set(bytes, 0, dstOffset, 1);
        }

        public static byte GetByte(DataBuffer buffer, int srcOffset)
        {
            byte[] bytes = new byte[1];
            buffer.Get(ref bytes, 0, srcOffset, 1);

            return bytes[0];
        }

        /// <summary>
        /// Multi-byte values go through Utils.ByteEncoding.hton on write and ntoh on read. A field
        /// must therefore be read back with the Get method of the same width at the same offset.
        /// </summary>
        public static void SetInt16(short i16, DataBuffer buffer, int dstOffset)
        {
            byte[] bytes = Utils.ByteEncoding.i16tob(i16);
            buffer.Set(Utils.ByteEncoding.hton(bytes), 0, dstOffset, bytes.Length);
        }

        public static short GetInt16(DataBuffer buffer, int srcOffset)
        {
            byte[] bytes = new byte[2];
            buffer.Get(ref bytes, 0, srcOffset, bytes.Length);

            return Utils.ByteEncoding.btoi16(Utils.ByteEncoding.ntoh(bytes));
        }

        public static void SetInt32(int i32, DataBuffer buffer, int dstOffset)
        {
            byte[] bytes = Utils.ByteEncoding.i32tob(i32);
            buffer.Set(Utils.ByteEncoding.hton(bytes), 0, dstOffset, bytes.Length);
        }

        /// <summary>
        /// Reads four bytes starting at srcOffset; at offset 4 that means bytes 4 to 7.
        /// </summary>
        public static int GetInt32(DataBuffer buffer, int srcOffset)
        {
            byte[] bytes = new byte[4];
            buffer.Get(ref bytes, 0, srcOffset, bytes.Length);

            return Utils.ByteEncoding.btoi32(Utils.ByteEncoding.ntoh(bytes));
        }
    }
}
