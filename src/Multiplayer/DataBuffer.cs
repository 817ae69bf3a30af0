/*
 * Holds a byte array that readers address by offset, copying blocks in and out with
 * Buffer.BlockCopy. Every Set with a non-null source first runs the OnDataWasSet hook and then
 * raises the OnSet event with the written offset and count. This lets subclasses and listeners see
 * each write.
 */
using System;

namespace Multiplayer
{
    public class DataBuffer :
        DeepCloneable<DataBuffer>
    {
        private byte[] _data = null;

        public DataBuffer(int size)
            :
            base()
        {
            _data = new byte[size];
        }

        /// <summary>
        /// Keeps the caller's array itself, so later changes to that array show through this
        /// buffer.
        /// </summary>
        public DataBuffer(byte[] data)
            :
            base()
        {
            _data = data;
        }

        public DataBuffer(DataBuffer other)
            :
            base()
        {
            // Copy allocates a fresh array, so the new buffer shares no bytes with the old one.
            // OnSet subscribers are not carried over.
            other.Copy(out _data);
        }

        public event Action<int, int> OnSet;

        public int Length {
            get { return _data.Length; }
        }

        public void Copy(out byte[] dstData)
        {
            dstData = new byte[_data.Length];
            Buffer.BlockCopy(_data,0,dstData,0,_data.Length);
        }

        public void Get(ref byte[] dstData, int dstOffset, int srcOffset, int count)
        {
            Buffer.BlockCopy(_data,srcOffset,dstData,dstOffset,count);
        }

        public void Set(byte[] srcData, int srcOffset, int dstOffset, int count)
        {
            // A null source is ignored and raises neither notification. Offsets or counts outside
            // either array make BlockCopy throw.
            if (srcData != null)
            {
                Buffer.BlockCopy(srcData,srcOffset,_data,dstOffset,count);
                OnDataWasSet(dstOffset, count);
                RaiseOnSet(dstOffset, count);
            }
        }

        protected virtual void OnDataWasSet(int dstOffset, int count)
        {
        }

        private void RaiseOnSet(int dstOffset, int count)
        {
            if (OnSet != null)
            {
                OnSet(dstOffset,count);
            }
        }

        public override DataBuffer DeepClone()
        {
            return new DataBuffer(this);
        }

        public static string ConvertToBase64(DataBuffer data)
        {
            byte[] bytes = null;
            data.Copy(out bytes);
            return Convert.ToBase64String(bytes);
        }
    }
}
