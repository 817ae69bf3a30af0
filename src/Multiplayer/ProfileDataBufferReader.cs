/*
 * Version-neutral view of a profile buffer: one-byte id and attribute fields plus two 32-bit team
 * ids.
 */
using UnityEngine;

namespace Multiplayer
{
    public abstract class ProfileDataBufferReader :
        DataBufferReader
    {

        public ProfileDataBufferReader(DataBuffer buffer)
            :
            base(buffer)
        {
        }

        /// <summary>
        /// These read as zero and ignore writes until a versioned subclass overrides them.
        /// </summary>
        public virtual byte localId {get{return 0;}set{}}
        /// <summary>
        /// The true flag makes any use of level a compile error rather than a warning.
        /// </summary>
        [System.Obsolete("This method is deprecated, don't use it. Get the level from profile.level", true)]
        public virtual byte level {get{return 0;}set{}}
        public virtual byte control {get{return 0;}set{}}
        public virtual byte technique {get{return 0;}set{}}
        public virtual byte vision {get{return 0;}set{}}
        public virtual byte power {get{return 0;}set{}}
        public virtual byte endurance {get{return 0;}set{}}
        public virtual byte teamRel {get{return 0;}set{}}
        public virtual byte coachRel {get{return 0;}set{}}
        public virtual byte fansRel {get{return 0;}set{}}
        public virtual int teamId1 {get{return 0;}set{}}
        public virtual int teamId2 {get{return 0;}set{}}

    }
}
