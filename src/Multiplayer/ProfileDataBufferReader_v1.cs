/*
 * Lays out version-1 profile data after the four-byte header: ten single-byte fields at offsets 4
 * to 13, then two 32-bit team ids. Byte fields are stored as they are. The team ids go through the
 * 32-bit helpers and their byte-order conversion. Like the other readers, it works directly on the
 * bound buffer.
 */
using System;

namespace Multiplayer
{
    public class ProfileDataBufferReader_v1 :
        ProfileDataBufferReader
    {
        public const int DATA_OFFSET_LOCAL_ID = 4;
        public const int DATA_OFFSET_LEVEL = 5;
        public const int DATA_OFFSET_CONTROL = 6;
        public const int DATA_OFFSET_TECHNIQUE = 7;
        public const int DATA_OFFSET_VISION = 8;
        public const int DATA_OFFSET_POWER = 9;
        public const int DATA_OFFSET_ENDURANCE = 10;
        public const int DATA_OFFSET_TEAM_REL = 11;
        public const int DATA_OFFSET_COACH_REL = 12;
        /// <summary>
        /// The byte fields end at offset 13, and no property here covers bytes 14 to 16.
        /// </summary>
        public const int DATA_OFFSET_FANS_REL = 13;
        /// <summary>
        /// teamId1 covers bytes 17 to 20 and teamId2 covers bytes 21 to 24, so the buffer needs at
        /// least 25 bytes.
        /// </summary>
        public const int DATA_OFFSET_TEAM_ID_1 = 17;
        public const int DATA_OFFSET_TEAM_ID_2 = 21;

        public ProfileDataBufferReader_v1(DataBuffer buffer)
            :
            base(buffer)
        {

        }

        public override byte localId {
            get {return GetByte(this.buffer, DATA_OFFSET_LOCAL_ID);}
            set {SetByte(value, this.buffer, DATA_OFFSET_LOCAL_ID);}
        }

        /// <summary>
        /// Keeps the same error-level Obsolete marker as the base. The byte at offset 5 can
        /// therefore be reached only by calling GetByte or SetByte directly.
        /// </summary>
        [System.Obsolete("This method is deprecated, don't use it. Get the level from profile.level", true)]
        public override byte level {
            get {return GetByte(this.buffer, DATA_OFFSET_LEVEL);}
            set {SetByte(value, this.buffer, DATA_OFFSET_LEVEL);}
        }

        public override byte control {
            get {return GetByte(this.buffer, DATA_OFFSET_CONTROL);}
            set {SetByte(value, this.buffer, DATA_OFFSET_CONTROL);}
        }

        public override byte technique {
            get {return GetByte(this.buffer, DATA_OFFSET_TECHNIQUE);}
            set {SetByte(value, this.buffer, DATA_OFFSET_TECHNIQUE);}
        }

        public override byte vision {
            get {return GetByte(this.buffer, DATA_OFFSET_VISION);}
            set {SetByte(value, this.buffer, DATA_OFFSET_VISION);}
        }

        public override byte power {
            get {return GetByte(this.buffer, DATA_OFFSET_POWER);}
            set {SetByte(value, this.buffer, DATA_OFFSET_POWER);}
        }

        public override byte endurance {
            get {return GetByte(this.buffer, DATA_OFFSET_ENDURANCE);}
            set {SetByte(value, this.buffer, DATA_OFFSET_ENDURANCE);}
        }

        public override byte teamRel {
            get {return GetByte(this.buffer, DATA_OFFSET_TEAM_REL);}
            set {SetByte(value, this.buffer, DATA_OFFSET_TEAM_REL);}
        }

        public override byte coachRel {
            get {return GetByte(this.buffer, DATA_OFFSET_COACH_REL);}
            set {SetByte(value, this.buffer, DATA_OFFSET_COACH_REL);}
        }

        public override byte fansRel {
            get {return GetByte(this.buffer, DATA_OFFSET_FANS_REL);}
            set {SetByte(value, this.buffer, DATA_OFFSET_FANS_REL);}
        }

        /// <summary>
        /// Written with SetInt32 and read with GetInt32, so the byte-order conversion is applied
        /// the same way in both directions.
        /// </summary>
        public override int teamId1 {
            get {return GetInt32(this.buffer, DATA_OFFSET_TEAM_ID_1);}
            set {SetInt32(value, this.buffer, DATA_OFFSET_TEAM_ID_1);}
        }

        public override int teamId2 {
            get {return GetInt32(this.buffer, DATA_OFFSET_TEAM_ID_2);}
            set {SetInt32(value, this.buffer, DATA_OFFSET_TEAM_ID_2);}
        }
    }
}
