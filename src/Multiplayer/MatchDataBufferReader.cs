/*
 * Version-neutral view of match data as four ints, four shorts and four bytes.
 */
using UnityEngine;

namespace Multiplayer
{
    public abstract class MatchDataBufferReader :
        DataBufferReader
    {

        public MatchDataBufferReader(DataBuffer buffer)
            :
            base(buffer)
        {
        }

        /// <summary>
        /// These defaults read as zero and ignore writes. A versioned subclass overrides only the
        /// fields that its layout has.
        /// </summary>
        public virtual int value1 {get{return 0;}set{}}
        public virtual int value2 {get{return 0;}set{}}
        public virtual int value3 {get{return 0;}set{}}
        public virtual int value4 {get{return 0;}set{}}
        public virtual short value5 {get{return 0;}set{}}
        public virtual short value6 {get{return 0;}set{}}
        public virtual short value7 {get{return 0;}set{}}
        public virtual short value8 {get{return 0;}set{}}
        public virtual byte value9 {get{return 0;}set{}}
        public virtual byte value10 {get{return 0;}set{}}
        public virtual byte value11 {get{return 0;}set{}}
        public virtual byte value12 {get{return 0;}set{}}

    }

}
