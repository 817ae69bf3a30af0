using UnityEngine;

namespace UIMenu
{
	/// <summary>
	/// The closet page of the shop bar: the items of the closet settings, worn or kept, made the
	/// first time the page opens. Items move by drag and drop (UIInventoryItemDrop) or by the
	/// description's button, whose commands this page carries out.
	/// </summary>
	public class PageUIInventoryClosetContent : IMenuContent, InventoryCommandReceiverInterface
	{
		[SerializeField] UIInventoryManager inventoryManager;

		bool closetCreated;

		protected override void InternalInitialize()
		{
			inventoryManager.OnUpdateUI = UpdateGrids;
		}

		protected override void InternalActivate()
		{
			gameObject.SetActive(true);
			if (!closetCreated)
			{
				closetCreated = true;
				inventoryManager.createClosetInventory();
				UpdateGrids();
			}
		}

		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent("PageUIInventoryClosetContent");
		}

		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("PageUIInventoryClosetContent", OnTextureLoadRequestCompleted);
		}

		public void Action(InventoryActionEnum action, UIInventoryItem uiItem)
		{
			PlayClick();
			UIInventoryItemDrop drop = uiItem.GetComponent<UIInventoryItemDrop>();
			if (action == InventoryActionEnum.Equip)
			{
				if (!inventoryManager.putUnequippedItemInEquipment(uiItem.transform)) return;
				inventoryManager.equipItem(uiItem.ItemID);
				drop.restriction = UIDragDropItem.Restriction.None;
			}
			else
			{
				inventoryManager.unequipItem(uiItem.ItemID);
				inventoryManager.putEquippedItemInInventory(uiItem.transform);
				drop.restriction = UIDragDropItem.Restriction.Vertical;
			}
			inventoryManager.resetTransform(uiItem.transform);
			inventoryManager.setDescriptionFields(uiItem);
		}

		/// <summary>
		/// The cells lay their items out again after an item moved.
		/// </summary>
		void UpdateGrids()
		{
			foreach (UIGrid grid in inventoryManager.GetComponentsInChildren<UIGrid>())
			{
				grid.repositionNow = true;
			}
		}
	}
}
