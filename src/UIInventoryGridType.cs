using UnityEngine;

/// <summary>
/// Marks a closet grid as the worn equipment or the inventory; an item's cell sits under it.
/// </summary>
public class UIInventoryGridType : MonoBehaviour
{
	public enum GridType
	{
		Equipment,
		Inventory
	}

	public GridType gridType;
}
