using UnityEngine;

/// <summary>
/// A shop button with its label: the label shows the price (or, once locked, that the item is
/// bought), its alpha greys the button out.
/// </summary>
public class ButtonShop : UIButton
{
	[SerializeField] UILabel label;
	[SerializeField] string lockedKey = "StampBoughtKey";

	public float alpha
	{
		get { return label.alpha; }
		set { label.alpha = value; }
	}

	public void SetLabelText(string text)
	{
		label.text = text;
	}

	public UILabel GetLabel()
	{
		return label;
	}

	public void LockButton()
	{
		isEnabled = false;
		label.text = LanguageLabelManager.Instance().GetText(lockedKey);
	}
}
