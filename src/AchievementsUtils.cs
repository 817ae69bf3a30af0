/*
 * Maps an achievement identifier to an icon name by testing prefixes and suffixes in a fixed
 * order, then maps that icon name to a tint.
 */
using UnityEngine;

/// <summary>
/// The icon of an achievement (by the kind its identifier names) and the icon's colour.
/// </summary>
public static class AchievementsUtils
{
	public static string GetAchievementIcon(string identifier)
	{
		if (identifier.StartsWith("Buy")) return "achievement_shop";
		if (identifier.StartsWith("Max") || identifier.StartsWith("CompleteTrainig")) return "achievement_skill";
		// && binds tighter than ||, so this means Obtain, or Complete but not Complete10.
		// CompleteTrainig names were already caught by the line above, and Complete10Seasons falls
		// through to career.
		if (identifier.StartsWith("Obtain") || identifier.StartsWith("Complete") && !identifier.StartsWith("Complete10")) return "achievement_feat";
		if (identifier.StartsWith("Hires") || identifier.EndsWith("MaxLevel")) return "achievement_staff";
		if (identifier.StartsWith("EarnMoney")) return "achievement_money";
		if (identifier.EndsWith("Relationship")) return "achievement_relation";
		return "achievement_career";
	}

	public static Color GetIconColor(string icon)
	{
		switch (icon)
		{
		case "achievement_shop": return new Color(0.95f, 0.6f, 0.2f);
		case "achievement_skill": return new Color(0.3f, 0.6f, 0.95f);
		case "achievement_feat": return new Color(0.7f, 0.4f, 0.9f);
		case "achievement_staff": return new Color(0.36f, 0.74f, 0.22f);
		case "achievement_money": return new Color(1f, 0.78f, 0.2f);
		case "achievement_relation": return new Color(0.9f, 0.35f, 0.45f);
		// Any other name, including achievement_career, gets white.
		default: return Color.white;
		}
	}
}
