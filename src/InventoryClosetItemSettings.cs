/*
 * Holds item definitions as a ScriptableObject asset; UIInventoryManager reads ItemSetting to size
 * its arrays and build items, and writes isEquipped back into it when items move.
 */
using System;
using UnityEngine;

[Serializable] 
public class ItemInfo {
    public int id;
    public string itemName;
    public int quantity;
    public string spriteName;
    public string description;
    public bool isEquipped;

    public ItemInfo() {
    }
}

public class InventoryClosetItemSettings : ScriptableObject {

    [SerializeField] private ItemInfo[] itemSetting;
    
    public InventoryClosetItemSettings() {
    }
    
//--Getter & Setters-----------------------------------------------------------
    /// <summary> getter for ItemSetting </summary>
    public ItemInfo[] ItemSetting {
        get {
            return itemSetting;
        }
    }
}
