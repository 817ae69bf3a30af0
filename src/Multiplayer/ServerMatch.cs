/*
 * Match record as exchanged with the server: type, status, owner profile id, timestamps, match
 * data, and arrays of joined profiles, invited players and turns. The short constructors start a
 * RUNNING match under INVALID_MATCH_ID with no turns, so compliant stays false until an id is
 * assigned. The full constructor snapshots the given lists into arrays. The copy constructors
 * rebuild every nested profile, player, turn and match data object, and DeepClone uses them.
 */
using System.Collections.Generic;
using System;

namespace Multiplayer
{
	public class ServerMatch : ServerObject<ServerMatch>
	{
		public const string INVALID_MATCH_ID					= "invalid-match-id";
        
        private string _owner_profile_id;
        private ServerMatchStatus	_status;
        private int _type;
        private string _created;
        private string _updated;
        private ServerBaseData _matchData;
        private ServerProfile[] _join;
        private ServerPlayer[] _invite;
        private ServerTurn[] _turns;

        /// <summary>
        /// Invites are passed as null here and end up as an empty array.
        /// </summary>
        public ServerMatch(int type, params ServerProfile[] profiles)
            : this(type, new List<ServerProfile>(profiles), null)
        {
        }

        public ServerMatch(int type, ServerProfile[] profiles, ServerPlayer[] invites)
            : this(type, new List<ServerProfile>(profiles), new List<ServerPlayer>(invites))
        {
        }

        public ServerMatch(int type, List<ServerProfile> profiles, List<ServerPlayer> invites)
            : this(INVALID_MATCH_ID,
                   type,
                   ServerMatchStatus.RUNNING,
                   profiles,
                   invites,
                   null,
                   null,
                   string.Empty,
                   string.Empty,
                   string.Empty)
        {
        }

        public ServerMatch(string matchId,
                           int type,
                           ServerMatchStatus status,
                           List<ServerProfile> profiles,
                           List<ServerPlayer> invites,
                           List<ServerTurn> turns, 
                           ServerBaseData matchData,
                           string ownerProfileId,
                           string created,
                           string updated)
            : base(matchId)
        {
            _type = type;
            _status = status;
            _owner_profile_id = ownerProfileId;
            _created = !string.IsNullOrEmpty(created) ? created : DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            _updated = !string.IsNullOrEmpty(updated) ? updated : DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Match data is copied, not shared; without it the match gets version 1 and a 32-byte
            // buffer.
            _matchData = matchData != null ? new ServerBaseData(matchData) : new ServerBaseData(1, 32);
            // ToArray copies the list, so later changes to the caller's list do not reach the
            // match, but the profile, player and turn objects themselves are shared with the
            // caller.
            _join = profiles != null ? profiles.ToArray() : new ServerProfile[0];
            _invite = invites != null ? invites.ToArray() : new ServerPlayer[0];
            _turns = turns != null ? turns.ToArray() : new ServerTurn[0];
        }

        public ServerMatch(ServerMatch other)
            : this(other.id, other.status, other)
        {
        }

        /// <summary>
        /// Same deep copy, but under the given id, keeping other's status.
        /// </summary>
        public ServerMatch(string id, ServerMatch other)
            : this(id, other.status, other)
        {
        }

        /// <summary>
        /// Each joined profile, invite and turn is rebuilt through its own copy constructor, and
        /// the match data through ServerBaseData's. Owner, type and timestamps are taken over
        /// unchanged; only id and status come from the arguments.
        /// </summary>
        public ServerMatch(string id, ServerMatchStatus status, ServerMatch other)
            : base(id)
        {
            _owner_profile_id = other.ownerProfileId;
            _type = other.type;
            _status = status;
            _created = other.created;
            _updated = other.updated;
            _matchData = new ServerBaseData(other.matchData);
            _join = new ServerProfile[other.joinCount];
            for(int i = 0; i < _join.Length; i++)
            {
                _join[i] = new ServerProfile(other.GetJoinByIndex(i));
            }
            _invite = new ServerPlayer[other.inviteCount];
            for(int i = 0; i < _invite.Length; i++)
            {
                _invite[i] = new ServerPlayer(other.GetInviteByIndex(i));
            }
            _turns = new ServerTurn[other.turnsCount];
            for(int i = 0; i < _turns.Length; i++)
            {
                _turns[i] = new ServerTurn(other.GetTurnByIndex(i));
            }
        }

        public ServerMatchStatus status
		{
			get { return _status; }
		}

        public string created
        {
            get { return _created; }
        }

        public string updated
        {
            get { return _updated; }
        }

        public ServerBaseData matchData
        {
            get { return _matchData; }
        }

        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string ownerProfileId
        {
            get { return _owner_profile_id; }
            set { _owner_profile_id = value; }   
        }

		public override bool compliant
		{
			// Only the INVALID_MATCH_ID placeholder fails; any other id, including an empty
			// string, counts as compliant.
			get { return id != INVALID_MATCH_ID; }
		}

        public int joinCount
        {
            get { return _join.Length; }
        }

        /// <summary>
        /// Returns the internal array, so writes to its elements change this match.
        /// </summary>
        public ServerProfile[] joinList
        {
            get { return _join; }
        }

        public ServerProfile GetJoinByIndex(int index)
        {
            // An out-of-range index returns null instead of throwing; GetInviteByIndex and
            // GetTurnByIndex follow the same rule.
            return index >= 0 && index < _join.Length ? _join[index] : null;
        }

        public int inviteCount
        {
            get { return _invite.Length; }
        }

        public ServerPlayer[] inviteList
        {
            get { return _invite; }
        }

        public ServerPlayer GetInviteByIndex(int index)
        {
            return index >= 0 && index < _invite.Length ? _invite[index] : null;
        }

        public int turnsCount
        {
            get { return _turns.Length; }
        }

        public ServerTurn GetTurnByIndex(int index)
        {
            return index >= 0 && index < _turns.Length ? _turns[index] : null;
        }

		public override ServerMatch DeepClone()
		{
			return new ServerMatch(this);
		}
	}
}
