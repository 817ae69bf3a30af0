/// <summary>
/// A closet command: Execute carries out what was set on it.
/// </summary>
public interface InventoryCommandInterface
{
	void Execute();
}

/// <summary>
/// What a closet command acts on: Action does the action to the item.
/// </summary>
public interface InventoryCommandReceiverInterface
{
	void Action(InventoryActionEnum action, UIInventoryItem uiItem);
}

public enum InventoryActionEnum
{
	Equip,
	Unequip
}
