using UnityEngine;

/// <summary>
/// The action button of the multiplayer sidebar: its text and whether it shows.
/// </summary>
public class UIMultiplayerButton : MonoBehaviour
{
	[SerializeField] UILabel buttonLabel;

	public string ButtonText
	{
		set { buttonLabel.text = value; }
	}

	public void Activate(bool val)
	{
		gameObject.SetActive(val);
	}
}
