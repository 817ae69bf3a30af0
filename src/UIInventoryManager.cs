using System;
using UnityEngine;

public class UIInventoryManager : MonoBehaviour {
    
//--Serialized Private Variables-----------------------------------------------
    [SerializeField] private InventoryClosetItemSettings    m_settings;
    /// <summary>
    /// Fixed count of equip cells; the inventory array is sized to the full item list so every item
    /// fits.
    /// </summary>
    [SerializeField] private int                            m_numberOfEquipSlots;
    [SerializeField] private UIGrid                         m_inventoryGrid;
    [SerializeField] private UIGrid                         m_equippedGrid;
    [SerializeField] private GameObject                     m_itemCellPrefab;
    [SerializeField] private GameObject                     m_itemPrefab;
    [SerializeField] private UIScrollView                   m_UIScrollView;
    [SerializeField] private UIInventoryItemDescription     m_descriptionField;
    [SerializeField] private Vector3                        m_itemLocalPosition;
    [SerializeField] private Quaternion                     m_itemLocalRotation;
    [SerializeField] private Vector3                        m_itemLocalScale;
    
//--Private Variables----------------------------------------------------------
    private UIInventoryItem[]       m_equippedItems;
    private UIInventoryItem[]       m_inventoryItems;
    private Transform[]             m_equippedCells;
    private Transform[]             m_inventoryCells;
    private int                     m_inventorySize;
    
    private Action                  onUpdateUI;
//--GETTERS & SETTERS----------------------------------------------------------
    
    public Action OnUpdateUI {
        set {
            onUpdateUI = value;
        }
    }
    
//--In Progress----------------------------------------------------------------
    public Transform[] InventoryCells {
        get {
            return m_inventoryCells;
        }
    }
        
//--Unity Methods--------------------------------------------------------------
    private void Awake() {
        
        m_inventorySize = m_settings.ItemSetting.Length;
        
        m_equippedItems = new UIInventoryItem[m_numberOfEquipSlots];
        m_equippedCells = new Transform[m_numberOfEquipSlots];
        
        m_inventoryItems = new UIInventoryItem[m_inventorySize];
        m_inventoryCells = new Transform[m_inventorySize];
    }

    public UIInventoryItem[] InventoryItems {
        get {
            return m_inventoryItems;
        }
    }

    public UIInventoryItem[] EquippedItems {
        get {
            return m_equippedItems;
        }
    }

//--Public Methods-------------------------------------------------------------
    /// <summary>
    /// Create Various Cells in Equipment and Inventory.
    /// <para>Create items based on InventoryClosetItemSettings</para>
    /// </summary>
    public void createClosetInventory() {
        
        for (int i = 0; i < m_numberOfEquipSlots; i++) {
            m_equippedCells[i] = createCell(m_equippedGrid).transform;
        }
        
        // Items flagged equipped beyond the slot count are placed in the inventory instead.
        int tl_equipItems = m_numberOfEquipSlots;
        
        for (int i = 0; i < m_inventorySize; i++) {
            if (m_settings.ItemSetting[i].isEquipped) {
                if (tl_equipItems > 0) {
                    this.createEquippedItem(m_settings.ItemSetting[i]);
                    tl_equipItems--;
                }
                else {
                    this.createInventoryItem(m_settings.ItemSetting[i]);
                }
            }
            else {
                this.createInventoryItem(m_settings.ItemSetting[i]);
            }
        }
        
        // Inventory items are parented only after all cells exist; equipped items were parented as
        // they were created.
        this.insertItemsInInventoryCells();
    }
    
    /// <summary>
    /// Create a UIInventoryItem into the Equipment held UIItemSlot
    /// </summary>
    /// <param name="i_item">
    /// A <see cref="ItemInfo"/>
    /// </param>
    
    /// <returns>
    /// A <see cref="System.Boolean"/>
    /// </returns>
    public bool createEquippedItem(ItemInfo i_item) {

        // -1 means every equip slot is occupied, in which case nothing is created.
        int tl_rtn = indexEmptyEquipSlot();
        
        if (tl_rtn >= 0) {
            Transform   tp_transform        = m_equippedCells[tl_rtn];
            // The item is added to m_equippedItems even if later steps change; the slot index is
            // found by empty cell, not array position.
            Transform   tp_transformInstance= this.createItem(i_item, m_equippedItems).transform;
            
            tp_transformInstance.transform.parent = tp_transform;
            this.resetTransform(tp_transformInstance);
            
            tp_transformInstance.GetComponent<UIInventoryItem>().IsEquipped = true;
            
            return true;
        }
        else {
            return false;
        }
    }
    
    /// <summary>
    /// Assigns an item in the inventory
    /// </summary>
    public void insertItemsInInventoryCells() {
        createInventoryCells();
        assignItemsToInventoryCells();
    }
    
    /// <summary>
    /// Creates the inventory cells
    /// </summary>
    private void createInventoryCells() {
        for (int i = 0; i < m_inventorySize; i++) {
            m_inventoryCells[i] = createCell(m_inventoryGrid).transform;
        }
    }
    
    private void assignItemsToInventoryCells() {
        // Items map to cells by array index, relying on the packed array.
        for (int i = 0; i < m_inventoryItems.Length && (m_inventoryItems[i] != null); i++) {
            m_inventoryItems[i].transform.parent = m_inventoryCells[i].transform;
            resetTransform(m_inventoryItems[i].transform);
        }
    }
    
    public void createInventoryItem(ItemInfo i_item) {
        GameObject temp = this.createItem(i_item, m_inventoryItems);
        temp.GetComponent<UIInventoryItem>().IsEquipped = false;
    }
    
    public void swapItems(int i_equippedItemID, int i_inventoryItemID) {
        unequipItem(i_equippedItemID);
        equipItem(i_inventoryItemID);
        // onUpdateUI has no null check, so a callback must be set before a swap happens.
        onUpdateUI();
    }    

    public void putEquippedItemInInventory(Transform ow_transformInstance) {
        
        for (int i = 0; i < m_inventoryCells.Length; i++) {
            // If no cell is empty the transform keeps its current parent.
            if (m_inventoryCells[i].transform.childCount < 1) {
                ow_transformInstance.parent = m_inventoryCells[i].transform;
                break;
            }
        }
        onUpdateUI();
    }
     
    public bool putUnequippedItemInEquipment(Transform ow_transformInstance) {
 
        for (int i = 0; i < m_equippedCells.Length; i++) {
            if (m_equippedCells[i].transform.childCount < 1) {
                ow_transformInstance.parent = m_equippedCells[i].transform;
                onUpdateUI();
                return true;
            }
        }
            return false;
    }
    
    public void equipItem(int i_itemID) {
        
        // The runtime arrays and the settings asset are updated separately; an ID missing from
        // either is skipped there.
        int i_tempIndex = getItemIndexByID(m_inventoryItems, i_itemID);
        
        if (i_tempIndex > -1) {
            m_inventoryItems[i_tempIndex].IsEquipped = true;
            addItemToArray(m_equippedItems, m_inventoryItems[i_tempIndex]);
            removeItemFromArray(m_inventoryItems, i_tempIndex);
        }
         
        i_tempIndex = getItemSettingsIndexByID(m_settings.ItemSetting, i_itemID);
         
        if (i_tempIndex > -1) {
            m_settings.ItemSetting[i_tempIndex].isEquipped = true;
        }
    }
    
    public void unequipItem(int i_itemID) {
        
        int i_tempIndex = getItemIndexByID(m_equippedItems, i_itemID);
        
        if (i_tempIndex > -1) {
            m_equippedItems[i_tempIndex].IsEquipped = false;
            addItemToArray(m_inventoryItems, m_equippedItems[i_tempIndex]);
            removeItemFromArray(m_equippedItems, i_tempIndex);
        }
        
        i_tempIndex = getItemSettingsIndexByID(m_settings.ItemSetting, i_itemID);
         
        if (i_tempIndex > -1) {
            m_settings.ItemSetting[i_tempIndex].isEquipped = false;
        }
    }
    
    public void setDescriptionFields(UIInventoryItem i_item) {
        if (!i_item.IsEquipped) {
            // The flag passed shows whether the item can be equipped: unequipped items only when a
            // free equip slot exists.
            if (indexEmptyEquipSlot() < 0)
                m_descriptionField.setDescription(i_item, false);
            else
                m_descriptionField.setDescription(i_item, true);
        }
        else {
            m_descriptionField.setDescription(i_item, true);
        }
    }
    
    public void resetTransform(Transform ow_transformInstance) {
        ow_transformInstance.localPosition = this.m_itemLocalPosition;
        ow_transformInstance.localRotation = this.m_itemLocalRotation;
        ow_transformInstance.localScale = this.m_itemLocalScale;
    }
    
    public int indexEmptyEquipSlot() {
        for (int i = 0; i < m_numberOfEquipSlots; i++) {
            if (m_equippedCells[i].transform.childCount < 1) {
                return i;
            }
        }
        
        return -1;
    }
//--Private Methods------------------------------------------------------------
    /// <summary>
    /// Create Item prefab, with Configuration.
    /// </summary>
    /// <param name="i_item">To be created Item's Information</param>
    /// <returns>Newly Created Game Object</returns>
    private GameObject createItem(ItemInfo i_item, UIInventoryItem[] ow_itemList) {
        
        GameObject tempGameObject = createItemInList(i_item, ow_itemList);
        
        UIDragScrollView tempDragScroll = tempGameObject.GetComponent<UIDragScrollView>();
        tempDragScroll.scrollView = m_UIScrollView;
        
        return tempGameObject;
    }
    
    
    /// <summary>
    /// Create a grid that can keep items.
    /// <para>Additional Grid allows smooth movement when items are moved.</para>
    /// </summary>
    /// <param name="i_grid">Parent/Holding Grid for To be created Cell</param>
    /// <returns>Newly created Cell</returns>
    private GameObject createCell(UIGrid i_grid) {
        GameObject tempGameObject = GameObject.Instantiate(m_itemCellPrefab) as GameObject;
        
        UIDragScrollView tempDragScroll = tempGameObject.GetComponent<UIDragScrollView>();
        tempDragScroll.scrollView = m_UIScrollView;
        
        tempGameObject.transform.parent = i_grid.transform;
        this.resetTransform(tempGameObject.transform);
        
        return tempGameObject;
    }
    
    /// <summary>
    /// Create Game Object for Item, set the Scriptable Object components.
    /// <para> Insert it in an InventoryItemList component. </para>
    /// </summary>
    /// <param name="i_item">To be created Item's Information</param>
    /// <param name="ow_itemList">Item's Save and Holder Component</param>
    private GameObject createItemInList(ItemInfo i_item, UIInventoryItem[] ow_itemList) {
        GameObject tempGameObject = GameObject.Instantiate(m_itemPrefab) as GameObject;
        
        tempGameObject.GetComponent<UISprite>().spriteName = i_item.spriteName;
        
        UIInventoryItem tempUIInventoryItem = tempGameObject.GetComponent<UIInventoryItem>();
        tempUIInventoryItem.InventoryManagerScript = this;
        tempUIInventoryItem.ItemID = i_item.id;
        tempUIInventoryItem.ItemName = i_item.itemName;
        tempUIInventoryItem.Quantity = i_item.quantity;
        tempUIInventoryItem.uiSpriteName = i_item.spriteName;
        tempUIInventoryItem.Description = i_item.description;
        
        addItemToArray(ow_itemList, tempUIInventoryItem);
        
        return tempGameObject;
    }
    
    /// <summary>
    /// Spams logs the Values
    /// </summary>
    /// <param name="i_nameOfValues">Name of the Values</param>
    /// <param name="i_array">Values to be rendered</param>
    private void debugLogItemArray(string i_nameOfValues, UIInventoryItem[] i_array) {
        
        Debug.Log(i_nameOfValues + " " + Time.time);
        
        for (int i = 0; i < i_array.Length && (i_array[i] != null); i++) {
            Debug.Log(Time.time + "\n ItemID:      " + i_array[i].ItemID + 
                                  "\n Quantity:    " + i_array[i].Quantity +
                                  "\n Sprite Name: " + i_array[i].uiSpriteName +
                                  "\n Is Equipped: " + i_array[i].IsEquipped + " ");
        }
    }
    
    /// <summary>
    /// Searches UIInventoryItem ItemID Property in the given Item Arrays
    /// </summary>
    /// <param name="i_array">Array to verify from</param>
    /// <param name="i_itemID">Item to Verify belonging</param>
    /// <returns>Return List Index if condition is satisfied. -1 if not.</returns>
    public static int getItemIndexByID(UIInventoryItem[] i_array, int i_itemID) {
        
        for (int i = 0; i < i_array.Length && i_array[i] != null; i++) {
            if (i_array[i].ItemID == i_itemID) {
                return i;
            }
        }
        
        // Item not found, ItemID passed the loop
        return -1;
    }
    
    /// <summary>
    /// Searches ItemInfo ID Property in the given Item Arrays
    /// </summary>
    /// <param name="i_array">Array to verify from</param>
    /// <param name="i_itemID">Item to Verify belonging</param>
    /// <returns>Return List Index if condition is satisfied. -1 if not.</returns>
    public static int getItemSettingsIndexByID(ItemInfo[] i_array, int i_itemID) {
        for (int i = 0; i < i_array.Length && i_array[i] != null; i++) {
            if (i_array[i].id == i_itemID) {
                return i;
            }
        }
        
        // Item not found, ItemID passed the loop
        return -1;
    }
    
    /// <summary>
    /// Adds an Item in a UIInventoryItem array
    /// </summary>
    /// <param name="ow_array">Array to add Item in</param>
    /// <param name="i_item">Item to be added</param>
    public static void addItemToArray(UIInventoryItem[] ow_array, UIInventoryItem i_item) {
        int tempIndex = 0;
        // Finds the first null; if the array is full the index equals Length and the write throws.
        for (; tempIndex < ow_array.Length && ow_array[tempIndex] != null; tempIndex++);
        
        ow_array[tempIndex] = i_item;
    }
    
    public static void addTransformToArray(Transform[] ow_array, Transform i_item) {
        int tempIndex = 0;
        for (; tempIndex < ow_array.Length && ow_array[tempIndex] != null; tempIndex++);
        
        ow_array[tempIndex] = i_item;
    }
    
    /// <summary>
    /// Removes the Items at Index and do left shift documented in UIInventoryItem array.
    /// </summary>
    /// <param name="ow_array">UIInventoryItem Array for Size Reference</param>
    /// <param name="i_index">Target Index to remove.</param>
    public static void removeItemFromArray(UIInventoryItem[] ow_array, int i_index) {
        // Shifts later entries left to keep the array packed, then clears the last slot.
        for (int i = i_index; i < ow_array.Length - 1; i++) {
            ow_array[i] = ow_array[i + 1];
        }
        
        ow_array[ow_array.Length - 1] = null;
    }
}
