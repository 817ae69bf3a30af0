/*
 * Writes a player's occasion, success and failure counts into three labels as plain integer text.
 */
using UnityEngine;

public class FacebookMatchPlayerStatisticsFiller : MonoBehaviour
{
	[SerializeField]
	private UILabel					m_occasion;
	[SerializeField]
	private UILabel					m_success;
	[SerializeField]
	private UILabel					m_failure;
	
	public void FillLabels (MultiplayerPlayerStatistics i_playerStatistics)
	{
		m_occasion.text				= i_playerStatistics.Occasion.ToString();
		m_success.text				= i_playerStatistics.Success.ToString();
		m_failure.text				= i_playerStatistics.Failure.ToString();
	}
}
