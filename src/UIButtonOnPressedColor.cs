using UnityEngine;

/// <summary>
/// The colour of a button's background.
/// </summary>
public class UIButtonOnPressedColor : MonoBehaviour
{
	[SerializeField] UISprite background;

	public void SetColor(Color color)
	{
		background.color = color;
	}
}
