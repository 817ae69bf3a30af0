using System.Globalization;
using UnityEngine;

/// <summary>
/// The multiplayer score in the training HUD: the points, the multiplier of the next success and
/// the seconds a success adds to the clock.
/// </summary>
public class MultiplayerInGameScore : MonoBehaviour
{
	[SerializeField] UILabel scoreLabel;
	[SerializeField] UILabel multiplierLabel;
	[SerializeField] UILabel bonusTimeLabel;

	public void Initialize(int score, float bonusTime)
	{
		SetValue(score, 1);
		bonusTimeLabel.text = "+" + bonusTime.ToString("0.#", CultureInfo.InvariantCulture) + "s";
	}

	public void SetValue(int score, int multiplier)
	{
		scoreLabel.text = score.ToString();
		multiplierLabel.text = "x" + multiplier;
	}
}
