/*
 * Shows a game mode's price and toggles the whole object on or off. Awake disables only this
 * component.
 */
using UnityEngine;

namespace Multiplayer
{
public class UIGameModeBuyContainer : MonoBehaviour
{
	[SerializeField]UILabel priceLabel;
	// Use this for initialization
	void Awake ()
	{
		enabled=false;
	}

	public void ActivatePrice(bool activate,float price=0)
	{
		priceLabel.text = price.ToString();
		gameObject.SetActive(activate);
	}
}
}
