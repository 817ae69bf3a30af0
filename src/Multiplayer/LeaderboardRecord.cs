/*
 * Wraps a ServerLeaderboardRecord as a local object with deep-copy semantics and adds a Profile
 * built from the record's embedded profile. The win, draw, lose, points and rank properties read
 * and write the private copy directly. The profile is rebuilt only when DecodeObject runs during
 * import.
 */
using System.Collections.Generic;

namespace Multiplayer
{
    public class LeaderboardRecord :
        LocalDeepObject<ServerLeaderboardRecord>
    {
        private Profile _profile;

        /// <summary>
        /// The profile is embedded through profile.Export(), so profile must be non-null.
        /// </summary>
        public LeaderboardRecord(Profile profile, int win, int lose, int draw, int points)
            :
            base(new ServerLeaderboardRecord(profile.Export(), win, draw, lose, points))
        {
        }

        public LeaderboardRecord(Profile profile)
            :
            base(new ServerLeaderboardRecord(profile.Export()))
        {
        }

        public LeaderboardRecord(ServerLeaderboardRecord serverLeaderboardRecord)
            :
            base(serverLeaderboardRecord)
        {
        }

        private ServerLeaderboardRecord serverLeaderboardRecord {
            set {serverObject = value;}
            get {return serverObject;}
        }

        public static LeaderboardRecord Create(ServerLeaderboardRecord serverLeaderboardRecord)
        {
            return new LeaderboardRecord(serverLeaderboardRecord);
        }

        protected override void Init(ServerLeaderboardRecord serverLeaderboardRecord)
        {
        }

        /// <summary>
        /// Runs from the base constructor right after ImportObject stores the clone, so
        /// serverLeaderboardRecord is already set. EncodeObject is not overridden, so nothing here
        /// writes _profile back on export.
        /// </summary>
        public override void DecodeObject()
        {
            _profile = new Profile(serverLeaderboardRecord.profile);
        }

        /// <summary>
        /// Scans the list in order and returns the first record whose profile serverId equals the
        /// given one. Returns null when none match or the list is empty; profile must be non-null
        /// for a non-empty list.
        /// </summary>
        public static LeaderboardRecord SearchLeaderboardRecodByProfile(List<LeaderboardRecord> records, Profile profile)
        {
            for (int i = 0; i < records.Count; ++i)
            {
                if (records[i].profile.serverId == profile.serverId)
                {
                    return records[i];
                }
            }

            return null;
        }

        public string creationDate {
            get {return serverLeaderboardRecord.created;}
        }

        public string lastUpdatedDate {
            get {return serverLeaderboardRecord.updated;}
        }

        public Profile profile {
            get {return _profile;}
        }

        public int win {
            set {serverLeaderboardRecord.win = value;}
            get {return serverLeaderboardRecord.win;}
        }

        public int draw {
            set {serverLeaderboardRecord.draw = value;}
            get {return serverLeaderboardRecord.draw;}
        }

        public int lose {
            set {serverLeaderboardRecord.lose = value;}
            get {return serverLeaderboardRecord.lose;}
        }

        public int points {
            set {serverLeaderboardRecord.points = value;}
            get {return serverLeaderboardRecord.points;}
        }

        public int rank {
            set {serverLeaderboardRecord.rank = value;}
            get {return serverLeaderboardRecord.rank;}
        }

    }
}
