using UnityEngine;

/// \details You need to add this file in your game to use the inventory system.
/// 
/// <summary>
/// InventoryItem represent an object in the game. The item transports the information the inventory system uses over the game items for several uses.
/// 
/// </summary>
[System.Serializable]
public class InventoryItem : ScriptableObject
{
    [SerializeField]
    private string m_nameKey;

    [SerializeField]
    private string m_atlasName;

    [SerializeField]
    private string m_atlasIcon;

    [SerializeField]
    private string m_descriptionKey;

    [SerializeField]
    private Vector2 m_offsetUV;

    private PrizeCommand m_command;

    private int m_itemNameHash;

    /// <summary>
    /// The hash is recalculated from the new name key so lookups by itemNameHash match it.
    /// </summary>
    public void Initialize(string i_itemName,
        string i_atlasName,
        string i_atlasIcon,
        string i_keyDescription,
        float i_uvOffsetX,
        float i_uvOffsetY,
        ref PrizeCommand ow_command)
    {
        m_nameKey = i_itemName;
        m_atlasName = i_atlasName;
        m_atlasIcon = i_atlasIcon;
        m_descriptionKey = i_keyDescription;
        m_offsetUV.x = i_uvOffsetX;
        m_offsetUV.y = i_uvOffsetY;
        m_command = ow_command;
        CalculateItemHashName();
    }

    /// <summary>
    /// Copies every field from the other item; the command reference is shared, not cloned.
    /// </summary>
    public void CopyInitializer(InventoryItem i_other)
    {
        m_nameKey = i_other.m_nameKey;
        m_atlasName = i_other.m_atlasName;
        m_atlasIcon = i_other.m_atlasIcon;
        m_descriptionKey = i_other.m_descriptionKey;
        m_offsetUV.x = i_other.m_offsetUV.x;
        m_offsetUV.y = i_other.m_offsetUV.y;
        m_command = i_other.m_command;
        CalculateItemHashName();
    }

    /// <summary>
    /// Clears the strings but keeps the UV offset and command. Hashing the empty key gives the hash
    /// of string.Empty.
    /// </summary>
    public void Initialize()
    {
        m_nameKey = string.Empty;
        m_atlasIcon = string.Empty;
        m_atlasName = string.Empty;
        m_descriptionKey = string.Empty;
        CalculateItemHashName();
    }


    /// <summary>
    /// A null key leaves the previous hash in place. The hash is not serialized, so it must be
    /// recalculated after loading.
    /// </summary>
    public void CalculateItemHashName()
    {
        if (m_nameKey != null)
            m_itemNameHash = m_nameKey.GetHashCode();
    }

    /// Name of the item used to read from Localization system
    public string nameKey
    {
        get
        {
            return m_nameKey;
        }
    }
    public string atlasIcon
    {
        get
        {
            return m_atlasIcon;
        }
    }    
    public string descriptionKey
    {
        get
        {
            return m_descriptionKey;
        }
    }
    public PrizeCommand command
    {
        get
        {
            return m_command;
        }
        set
        {
            m_command = value;
        }
    }
    public int itemNameHash
    {
        get
        {
            return m_itemNameHash;
        }
    }

}
