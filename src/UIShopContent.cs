using System;
using UnityEngine;

/// <summary>
/// The widgets a shop page shows: the item's labels, the browse arrows, the buy buttons with their
/// currency sprites and the old price of a discount. A press on a button runs the delegate the
/// shown page set.
/// </summary>
public class UIShopContent : MonoBehaviour
{
	public UILabel labelLevelItem;
	public UILabel labelCurrentItem;
	public UILabel labelItemValue;
	public UILabel labelItemDesc;
	public UILabel labelOr;
	public ButtonShop buttonNext;
	public ButtonShop buttonPreviouse;
	public ButtonShop buttonBuyMoney;
	public ButtonShop buttonBuyGold;
	public SalesTicket salesTicket;
	public UIWidget statistic;
	public UISprite spriteMoney;
	public UISprite spriteGold;

	public Action onButtonBuyWithGoldPressed;
	public Action onButtonBuyWithMoneyPressed;
	public Action onButtonNextPressed;
	public Action onButtonPreviousPressed;

	float xPaddingLabel = 10.0f;

	void Awake()
	{
		EventDelegate.Add(buttonBuyMoney.onClick, OnBuyWithMoneyPressed);
		EventDelegate.Add(buttonBuyGold.onClick, OnBuyWithGoldPressed);
		EventDelegate.Add(buttonNext.onClick, OnNextPressed);
		EventDelegate.Add(buttonPreviouse.onClick, OnPreviousPressed);
	}

	void OnBuyWithMoneyPressed() { Run(onButtonBuyWithMoneyPressed); }
	void OnBuyWithGoldPressed() { Run(onButtonBuyWithGoldPressed); }
	void OnNextPressed() { Run(onButtonNextPressed); }
	void OnPreviousPressed() { Run(onButtonPreviousPressed); }

	static void Run(Action pressed)
	{
		if (pressed != null) pressed();
	}

	/// <summary>
	/// Centres the price label and its currency sprite as a pair around x = 0.
	/// </summary>
	public void AdjustSpriteOnLabel(UILabel label, UISprite sprite)
	{
		if (label != null && sprite != null)
		{
			label.transform.localPosition = new Vector3(-(sprite.localSize.x / 2.0f) - (xPaddingLabel / 2.0f), label.transform.localPosition.y, label.transform.localPosition.z);
			sprite.transform.localPosition = new Vector3((xPaddingLabel / 2.0f) + label.localSize.x / 2.0f, sprite.transform.localPosition.y, sprite.transform.localPosition.z);
		}
	}
}
