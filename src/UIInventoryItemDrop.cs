/*
 * Handles dragging one item between the inventory and equipment grids, keeping
 * UIInventoryManager's arrays and the settings asset in line with where the item lands. On release
 * it compares the grid type of the cell it left with the grid type of the cell it entered. From
 * that it equips, unequips, swaps with the cell's occupant, or sends the item back. Inventory
 * items may only drag vertically, while equipped items move freely.
 */
using System;
using UnityEngine;

[Serializable]
public class UIInventoryItemDrop : UIDragDropItem {
    
    private UIInventoryManager m_uiInventoryManagerScript;
    
//--Unity Methods--------------------------------------------------------------
    private void Awake() {
        // Needs a UIInventoryItem component on the same object.
        m_uiInventoryManagerScript = this.GetComponent<UIInventoryItem>().InventoryManagerScript;    

        if (this.GetComponent<UIInventoryItem>().IsEquipped) {
            this.restriction = Restriction.None;
        }
        else {
            this.restriction = Restriction.Vertical;
        }
    }
    
//--Protected Methods----------------------------------------------------------
    protected override void OnDragDropStart() {
        // createItemInList sets InventoryManagerScript only after Instantiate, and Unity runs
        // Awake during Instantiate, so the reference read in Awake can be null; it is fetched
        // again here.
        if (m_uiInventoryManagerScript == null) {
            m_uiInventoryManagerScript = this.GetComponent<UIInventoryItem>().InventoryManagerScript;
        }
        
        m_uiInventoryManagerScript.setDescriptionFields(this.gameObject.GetComponent<UIInventoryItem>());
        
        base.OnDragDropStart();
    }
    
    protected override void OnDragDropRelease(GameObject surface) {
        // Captured before the base call, which reparents the item under the drop target; this
        // keeps the cell the drag started from.
        Transform tp_sourceRef = base.mParent;
        
        base.OnDragDropRelease(surface);
        
        // A cell's parent is its grid, which carries the grid type. After the release, this item
        // already sits in the target cell.
        UIInventoryGridType.GridType tp_sourceGridType = tp_sourceRef.parent.GetComponent<UIInventoryGridType>().gridType;
        UIInventoryGridType.GridType tp_targetGridType = this.transform.parent.parent.GetComponent<UIInventoryGridType>().gridType;
        
        if (m_uiInventoryManagerScript == null) {
            m_uiInventoryManagerScript = this.GetComponent<UIInventoryItem>().InventoryManagerScript;
        }
        
        if (tp_sourceGridType == UIInventoryGridType.GridType.Equipment) { /* CHANGE FROM EQUIP TO ...? */
            if (tp_targetGridType == UIInventoryGridType.GridType.Inventory) { /* FROM EQUIP TO INVENTORY */
                    this.m_uiInventoryManagerScript.unequipItem(this.GetComponent<UIInventoryItem>().ItemID);
                    // More than one child means the target cell was already taken, so this item
                    // moves to the first empty inventory cell instead.
                    if (this.transform.parent.childCount > 1) {
                        this.m_uiInventoryManagerScript.putEquippedItemInInventory(this.transform);
                    }
                
                this.restriction = Restriction.Vertical;
            }
            else { /* FROM EQUIP TO EQUIP */
                if (this.transform.parent.childCount > 1) {
                    // Reparenting adds a child at the end, so child 0 is the earlier occupant. It
                    // goes back to the cell this item left.
                    Transform tp_swapTransform = this.transform.parent.GetChild(0);
                    tp_swapTransform.parent = tp_sourceRef;
                    this.m_uiInventoryManagerScript.resetTransform(tp_swapTransform);
                }
            }
        }
        else { /* CHANGE FROM INVENTORY */
            if (tp_targetGridType == UIInventoryGridType.GridType.Inventory) {
                // A move within the inventory is undone, and the item returns to its own cell.
                this.transform.parent = tp_sourceRef;
            }
            else {
                if (this.transform.parent.childCount > 1) {
                    Transform tp_swapTransform = this.transform.parent.GetChild(0);
                    tp_swapTransform.parent = tp_sourceRef;
                    this.m_uiInventoryManagerScript.resetTransform(tp_swapTransform);
                    
                    // The occupant is passed as the equipped item and this item as the inventory
                    // one. swapItems also calls onUpdateUI, which must already be set.
                    this.m_uiInventoryManagerScript.swapItems(tp_swapTransform.gameObject.GetComponent<UIInventoryItem>().ItemID, 
                                                        this.GetComponent<UIInventoryItem>().ItemID);
                    
                    tp_swapTransform.GetComponent<UIInventoryItemDrop>().restriction = Restriction.Vertical;
                }
                else {
                    this.m_uiInventoryManagerScript.equipItem(this.GetComponent<UIInventoryItem>().ItemID);
                }
                
                this.restriction = Restriction.None;
            }
        }
        
        // Snaps the item to the configured local pose in its cell and refreshes the description
        // for its new state.
        this.m_uiInventoryManagerScript.resetTransform(this.transform);
        this.m_uiInventoryManagerScript.setDescriptionFields(this.gameObject.GetComponent<UIInventoryItem>());
    }
}
