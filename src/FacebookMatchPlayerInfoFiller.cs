/*
 * Writes a player's Facebook name, team name and level into three labels.
 */
using UnityEngine;
using FootballManagement;
using calveTec.Multiplayer;

public class FacebookMatchPlayerInfoFiller : MonoBehaviour
{
	[SerializeField]
	private UILabel				m_nameLabel;
	[SerializeField]
	private UILabel				m_teamNameLabel;
	[SerializeField]
	private UILabel				m_levelLabel;
	
	public void FillLabels (MultiplayerPlayerInfo i_playerInfo)
	{
		m_nameLabel.text		= i_playerInfo.FacebookName;
		m_teamNameLabel.text	= i_playerInfo.teamName;
		// The translated short level text is joined directly to the number with no separator, so
		// level 7 shows that text followed immediately by "7".
		m_levelLabel.text 		= LanguageLabelManager.Instance().GetText("Multiplayer-LevelShortKey") + i_playerInfo.level.ToString();
	}
}
