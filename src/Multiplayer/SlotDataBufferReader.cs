/*
 * Version-neutral view of slot data as six 16-bit values.
 */
using UnityEngine;

namespace Multiplayer
{
    public abstract class SlotDataBufferReader :
        DataBufferReader
    {

        public SlotDataBufferReader(DataBuffer buffer)
            :
            base(buffer)
        {
        }

        /// <summary>
        /// Each reads zero and drops writes unless a versioned subclass overrides it.
        /// </summary>
        public virtual short value1 {get{return 0;}set{}}
        public virtual short value2 {get{return 0;}set{}}
        public virtual short value3 {get{return 0;}set{}}
        public virtual short value4 {get{return 0;}set{}}
        public virtual short value5 {get{return 0;}set{}}
        public virtual short value6 {get{return 0;}set{}}

    }

}
