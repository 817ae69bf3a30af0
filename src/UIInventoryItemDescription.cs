using UnityEngine;

/// <summary>
/// The closet's description panel: the chosen item's name, description and quantity, and a button
/// that wears it or takes it off (through a closet command to the closet above it), enabled when
/// that can be done.
/// </summary>
public class UIInventoryItemDescription : MonoBehaviour
{
	[SerializeField] UILabel nameLabel;
	[SerializeField] UILabel descriptionLabel;
	[SerializeField] UILabel quantityLabel;
	[SerializeField] UIButton actionButton;
	[SerializeField] UILabel actionLabel;

	UIInventoryItem shownItem;

	void Awake()
	{
		EventDelegate.Add(actionButton.onClick, OnActionPressed);
		actionButton.isEnabled = false;
	}

	public void setDescription(UIInventoryItem item, bool canEquip)
	{
		shownItem = item;
		nameLabel.text = LanguageLabelManager.Instance().GetText(item.ItemName);
		descriptionLabel.text = LanguageLabelManager.Instance().GetText(item.Description);
		quantityLabel.text = "x" + item.Quantity;
		actionLabel.text = LanguageLabelManager.Instance().GetText(item.IsEquipped ? "InventoryUnequip" : "InventoryEquip");
		actionButton.isEnabled = canEquip;
	}

	void OnActionPressed()
	{
		InventoryCommandConcrete command = new InventoryCommandConcrete(GetComponentInParent<InventoryCommandReceiverInterface>());
		command.SetAction(shownItem.IsEquipped ? InventoryActionEnum.Unequip : InventoryActionEnum.Equip, shownItem);
		command.Execute();
	}
}
