using UnityEngine;
using calveTec.Multiplayer;


/// <summary>
/// Multiplayer match team info.
/// </summary>
public class MultiplayerMatchTeamInfo
{
    /// <summary>
    /// The player info.
    /// </summary>
    private MultiplayerPlayerInfo m_playerInfo;
    /// <summary>
    /// The goals.
    /// </summary>
    private int m_goals;
    /// <summary>
    /// The statistics.
    /// </summary>
	private MultiplayerPlayerStatistics m_statistics;

    /// <summary>
    /// Initializes a new instance of the <see cref="MultiplayerMatchTeamInfo"/> class.
    /// </summary>
    /// <param name="i_playerInfo">I player info.</param>
    /// <param name="i_goals">I goals.</param>
    /// <param name="i_statistics">I statistics.</param>
    public MultiplayerMatchTeamInfo(MultiplayerPlayerInfo i_playerInfo, int i_goals = 0, MultiplayerPlayerStatistics i_statistics = null)
	{
        // The team info only holds these values. goals is computed by the caller, and statistics
        // may be null when the constructor default is used.
        m_playerInfo = i_playerInfo;
        m_goals = i_goals;
		m_statistics = i_statistics;
    }

    /// <summary>
    /// The player info.
    /// </summary>
    public MultiplayerPlayerInfo playerInfo
    {
        get { return m_playerInfo; }
    }

    /// <summary>
    /// Gets the goals.
    /// </summary>
    /// <value>The goals.</value>
    public int goals
    {
        // The total for this side as summed by the caller, own goals plus those recorded in the
        // other slot. This class does no calculation.
        get { return m_goals; }
    }

    /// <summary>
    /// The statistics.
    /// </summary>
    public MultiplayerPlayerStatistics statistics
    {
        get { return m_statistics; }
    }

    /// <summary>
    /// Releases unmanaged resources and performs other cleanup operations before the
    /// <see cref="MultiplayerMatchTeamInfo"/> is reclaimed by garbage collection.
    /// </summary>
    ~MultiplayerMatchTeamInfo()
    {
        m_playerInfo = null;
        m_statistics = null;
    }
}
