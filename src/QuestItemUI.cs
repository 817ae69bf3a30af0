using UnityEngine;

/// <summary>
/// A row of the ticket quest checklist: the quest's title and how far it is.
/// </summary>
public class QuestItemUI : MonoBehaviour
{
	[SerializeField] UILabel titleLabel;
	[SerializeField] UILabel goalLabel;

	public string TitleQuestText { get; set; }
	public TicketQuestGoal GoalQuest { get; set; }

	public void Init()
	{
		titleLabel.text = TitleQuestText;
		UpdateUI();
	}

	public void UpdateUI()
	{
		goalLabel.text = GoalQuest.ToString() + (GoalQuest.Count >= GoalQuest.Target ? " " + LanguageLabelManager.Instance().GetText("TicketQuestDone") : "");
	}
}
