/*
 * Leaderboard entry for one profile: win, draw and lose counts, points, rank, and created and
 * updated timestamps. The shorter constructors set the numbers they omit to 0 and the timestamps
 * to the current time. DeepClone copies through the copy constructor.
 */
namespace Multiplayer
{
	public class ServerLeaderboardRecord : ServerObject<ServerLeaderboardRecord>
	{
		public const string		LEADERBOARD_RECORD_ID 						= "lb-record-id";

		private ServerProfile	_profile;
		private int				_win;
		private int				_draw;
		private int				_lose;
		private int				_points;
		private int				_rank;
        private string _created;
        private string _updated;

		public ServerLeaderboardRecord(ServerProfile profile)
			: this(profile, 0, 0, 0, 0, 0, string.Empty, string.Empty)
		{
		}

		public ServerLeaderboardRecord(ServerProfile profile, int win, int draw, int lose, int points)
			: this(profile, win, draw, lose, points, 0, string.Empty, string.Empty)
		{
		}

		public ServerLeaderboardRecord(ServerProfile profile, int win, int draw, int lose, int points, int rank)
			: this(profile, win, draw, lose, points, rank, string.Empty, string.Empty)
		{
		}

		public ServerLeaderboardRecord(ServerProfile profile, 
                                       int win, 
                                       int draw, 
                                       int lose, 
                                       int points, 
                                       int rank,
                                       string created,
                                       string updated)
			: base(LEADERBOARD_RECORD_ID)
		{
			_profile = profile;
			_win = win;
			_draw = draw;
			_lose = lose;
			_points = points;
			_rank = rank;
            // A null or empty timestamp is replaced by the current local time in year-month-day,
            // 24-hour form, so a record built without timestamps is stamped at construction.
            _created = !string.IsNullOrEmpty(created) ? created : System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            _updated = !string.IsNullOrEmpty(updated) ? updated : System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}

		/// <summary>
		/// Chains through the one-argument constructor only to set id and profile. The counts and
		/// timestamps that constructor sets are then overwritten with other's values. The profile
		/// is passed along as it is, so the clone refers to the same ServerProfile instance as
		/// other.
		/// </summary>
		public ServerLeaderboardRecord(ServerLeaderboardRecord other)
			: this(other.profile)
		{
			_win = other.win;
			_draw = other.draw;
			_lose = other.lose;
			_points =other.points;
			_rank = other.rank;
            _created = other.created;
            _updated = other.updated;
		}

		/// <summary>
		/// Has no setter, so a record's profile is fixed at construction.
		/// </summary>
		public ServerProfile profile
		{
			get { return _profile; }
		}
		
		public int win
		{
			get { return _win; }
			set { _win = value; }
		}
		
		public int draw
		{
			get { return _draw; }
			set { _draw = value; }
		}
		
		public int lose
		{
			get { return _lose; }
			set { _lose = value; }
		}
		
		public int points
		{
			get { return _points; }
			set { _points = value; }
		}
		
		public int rank
		{
			get { return _rank; }
			set { _rank = value; }
		}

        public string created
        {
            get { return _created; }
        }

        public string updated
        {
            get { return _updated; }
        }

		public override bool compliant
		{
			get { return true; }
		}

		public override ServerLeaderboardRecord DeepClone()
		{
			return new ServerLeaderboardRecord(this);
		}
	}
}
