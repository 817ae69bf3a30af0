/// <summary>
/// Holds one multiplayer match as seen by the local player: both teams' info, the match state and
/// the underlying server match object. The teams are fixed at construction, while the state and the
/// match have setters. Every holder of the same instance therefore sees any change made through
/// them.
/// </summary>
public class MultiplayerMatchInfo
{
    //fields
    private MultiplayerMatchTeamInfo m_player;
    private MultiplayerMatchTeamInfo m_opponent;
    private MultiplayerMatchStateEnum m_matchStateEnum;

	private Multiplayer.Match match;

    //ctor
    public MultiplayerMatchInfo(MultiplayerMatchTeamInfo i_player, MultiplayerMatchTeamInfo i_opponent, MultiplayerMatchStateEnum i_matchStateEnum,Multiplayer.Match imatch)
    {
        m_player = i_player;
        m_opponent = i_opponent;
        m_matchStateEnum = i_matchStateEnum;
		match = imatch;
    }

    //public methods
    public MultiplayerMatchTeamInfo player
    {
        get
        {
            return m_player;
        }
    }

    public MultiplayerMatchTeamInfo opponent
    {
        get
        {
            return m_opponent;
        }
    }

    public MultiplayerMatchStateEnum matchStateEnum
    {
        get
        {
            return m_matchStateEnum;
        }
        // The row controller reads this value when pressed, so changing it here alters the state
        // that row records as seen.
        set
        {
            m_matchStateEnum = value;
        }
    }

	public Multiplayer.Match Match
	{
		get
		{
			return match;
		}
		set
		{
			match = value;
		}
	}

    ~MultiplayerMatchInfo()
    {
        m_player = null;
        m_opponent = null;
    }
}
