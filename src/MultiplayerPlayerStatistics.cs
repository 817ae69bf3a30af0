/*
 * Holds five counts for one player, set once by the constructor and read through get-only
 * properties, so no value changes after creation.
 */
using UnityEngine;

public class MultiplayerPlayerStatistics {

	private int m_occasion;
	private int m_success;
	private int m_failure;
	private int m_playerGoal;
	private int m_opponentGoal;


	/// <summary>
	/// Each argument is stored as given, with no check on range or on how success and failure
	/// relate to occasion.
	/// </summary>
	public MultiplayerPlayerStatistics (int i_occasion, int i_success, int i_failure, int i_playerGoal, int i_opponentGoal) {
		m_occasion = i_occasion;
		m_success = i_success;
		m_failure = i_failure;
		m_playerGoal = i_playerGoal;
		m_opponentGoal = i_opponentGoal;
	}

	public int Occasion {
		get { return m_occasion; }
	}

	public int Success {
		get { return m_success; }
	}

	public int Failure {
		get { return m_failure; }
	}

	public int PlayerGoal {
		get { return m_playerGoal; }
	}

	public int OpponentGoal {
		get { return m_opponentGoal; }
	}

	~MultiplayerPlayerStatistics () {
	}
}
