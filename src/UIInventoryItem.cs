using UnityEngine;

/// <summary>
/// One item of the closet, as its grid cell shows it: the closet entry it was made from and
/// whether it is worn.
/// </summary>
public class UIInventoryItem : MonoBehaviour
{
	public UIInventoryManager InventoryManagerScript { get; set; }
	public int ItemID { get; set; }
	public string ItemName { get; set; }
	public int Quantity { get; set; }
	public string Description { get; set; }
	public bool IsEquipped { get; set; }
	public string uiSpriteName;
}
