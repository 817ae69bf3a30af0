using UnityEngine;

/// <summary>
/// A row of the achievements page: icon, title and description; a completed achievement's icon
/// shows its colour, one still to do is grey. A disabled row (out of view) shows nothing.
/// </summary>
public class UIAchievement : MonoBehaviour
{
	[SerializeField] UISprite icon;
	[SerializeField] UILabel titleLabel;
	[SerializeField] UILabel descriptionLabel;
	[SerializeField] UILabel stateLabel;

	Color iconColor = Color.white;

	public void Init(Color color)
	{
		iconColor = color;
	}

	public void SetInfo(string title, string description, string spriteName)
	{
		titleLabel.text = title;
		descriptionLabel.text = description;
		icon.spriteName = spriteName;
	}

	public void UpdateColor(bool completed)
	{
		icon.color = completed ? iconColor : Color.grey;
		stateLabel.text = LanguageLabelManager.Instance().GetText(completed ? "AchievementCompleted" : "AchievementToDo");
	}

	public void SetEnabled(bool enabledRow)
	{
		icon.enabled = titleLabel.enabled = descriptionLabel.enabled = stateLabel.enabled = enabledRow;
	}
}
