/*
 * Holds a serialized array of InventoryItem assets and gives them their prize behavior. Initialize
 * first refreshes each item's cached name hash, then attaches a prize command to thirteen specific
 * items. Lookups by hash or by identifier scan the array in order and return the first match, or
 * null if none matches. SetCommands finds its items through those cached hashes, so it must run
 * after the refresh. Both the static keys below and the items' hashes come from string.GetHashCode
 * at runtime, so they agree within one run but are not meant to be stored.
 */
using UnityEngine;

public class InventoryItemsInitializer:ScriptableObject
{
    // Array of InventoryItems with data to initialize InventoryItems during game

    [SerializeField]
    InventoryItem[] m_items;

    // Initialize tha array with data and Calculate HashNames of the strings
    // Set receive and shoot actions on all the objects from the list (InventoryItems)
    public void Initialize()
    {
        // Throws if m_items is null. An item whose nameKey is null keeps its previous hash,
        // because CalculateItemHashName skips null names.
        foreach (InventoryItem item in m_items)
        {
            item.CalculateItemHashName();
        }

        // Must follow the hash refresh, since every lookup in SetCommands compares against
        // itemNameHash.
        SetCommands();
    }

    /// <summary>
    /// Gives direct access to the array with its normal bounds checks. The setter swaps the asset
    /// reference without recomputing its hash or attaching a command.
    /// </summary>
    public InventoryItem this[int index]
    {
        get
        {
            return m_items[index];
        }
        set
        {
            m_items[index] = value;
        }
    }

    public int GetItemsAmount()
    {
        return m_items.Length;
    }

    /// <summary>
    /// Compares hashes only, so two items whose names hash equally resolve to the earlier one in
    /// the array.
    /// </summary>
    public InventoryItem GetItemByHashCode(int hashcode)
    {
        InventoryItem item=null;
        foreach (InventoryItem listItem in m_items)
        {
            if (listItem.itemNameHash == hashcode)
            {
                item = listItem;
                break;
            }
        }
        return item;
    }

    /// <summary>
    /// Hashes the identifier and searches by that hash. For example, "SkillPower10" finds the item
    /// whose nameKey is "SkillPower10". A null identifier throws.
    /// </summary>
    public InventoryItem GetItemById(string identifier)
    {
        return GetItemByHashCode(identifier.GetHashCode());
    }

    /// <summary>
    /// Builds a fresh param and command pair for each of the thirteen keys and overwrites the
    /// matching item's command. If a key has no item, the lookup returns null and the assignment
    /// throws, so the remaining items get no command.
    /// </summary>
    void SetCommands()
    {
        InventoryItem item;

        //ITEM_SKILL_CONTROL10
        ItemSkillPrizeCommandParam pskillcontrol10Par = new ItemSkillPrizeCommandParam();
        ItemSkillPrizeCommand psc = new ItemSkillPrizeCommand();
        // Finds the item keyed "SkillControl10" through its precomputed hash.
        item = GetItemByHashCode(m_itemSkillControlPrize10);
        
        // The amount of 10 reaches ItemSkillPrizeCommand.Execute, which calls
        // GrantControlBonus(10) for CONTROL.
        pskillcontrol10Par.Amount = m_itemSkillControlPrize10Amount;
        pskillcontrol10Par.Skill = Utils.SkillType.CONTROL;
        // Execute casts param back to ItemSkillPrizeCommandParam, so the param type must match the
        // command type.
        psc.SetParam(pskillcontrol10Par);

        // Replaces any command set earlier through InventoryItem.Initialize.
        item.command = psc;

        //ITEM_SKILL_ENDURANCE10
        ItemSkillPrizeCommandParam pskillendurancePar = new ItemSkillPrizeCommandParam();
        ItemSkillPrizeCommand pEndurancec = new ItemSkillPrizeCommand();
        // Same pattern as above: the ENDURANCE skill leads to GrantEnduranceBonus(10).
        item = GetItemByHashCode(m_itemSkillEndurancePrize10);

        pskillendurancePar.Amount = m_itemSkillEndurancePrize10Amount;
        pskillendurancePar.Skill = Utils.SkillType.ENDURANCE;
        pEndurancec.SetParam(pskillendurancePar);

        item.command = pEndurancec;

        //ITEM_SKILL_POWER10
        ItemSkillPrizeCommandParam pSkillpowerPar = new ItemSkillPrizeCommandParam();
        ItemSkillPrizeCommand pSkillpowerc = new ItemSkillPrizeCommand();
        // The POWER skill leads to GrantPowerBonus(10).
        item = GetItemByHashCode(m_itemSkillPowerPrize10);

        pSkillpowerPar.Amount = m_itemSkillPowerPrize10Amount;
        pSkillpowerPar.Skill = Utils.SkillType.POWER;
        pSkillpowerc.SetParam(pSkillpowerPar);

        item.command = pSkillpowerc;

        //ITEM_SKILL_TECHNIQUE10
        ItemSkillPrizeCommandParam pSkilltechPar = new ItemSkillPrizeCommandParam();
        ItemSkillPrizeCommand pSkilltechc= new ItemSkillPrizeCommand();
        // The TECHNIQUE skill leads to GrantTechniqueBonus(10).
        item = GetItemByHashCode(m_itemSkillTechniquePrize10);

        pSkilltechPar.Amount = m_itemSkillTechniquePrize10Amount; //for item skill technique_10
        pSkilltechPar.Skill = Utils.SkillType.TECHNIQUE;
        pSkilltechc.SetParam(pSkilltechPar);

        item.command = pSkilltechc;

        //ITEM_SKILL_VISION10
        ItemSkillPrizeCommandParam pSkillVisionPar = new ItemSkillPrizeCommandParam();
        ItemSkillPrizeCommand pSkillVisionc = new ItemSkillPrizeCommand();
        // The VISION skill leads to GrantVisionBonus(10).
        item = GetItemByHashCode(m_itemSkillVisionPrize10);

        pSkillVisionPar.Amount = m_itemSkillVisionPrize10Amount; //for item skill vision_10
        pSkillVisionPar.Skill = Utils.SkillType.VISION;
        pSkillVisionc.SetParam(pSkillVisionPar);

        item.command = pSkillVisionc;

        //ITEM_STRONGEST_TEAM_ATTACK
        ItemStrongestTeamCommandParam pStrengTeamAttPar = new ItemStrongestTeamCommandParam();
        // Strongest-team commands act on the main player's club, not on the player.
        ItemStrongestTeamCommand pStrengTeamAttc = new ItemStrongestTeamCommand();
        item = GetItemByHashCode(m_itemStrongestTeamAttack);

        pStrengTeamAttPar.Amount = m_itemStrongestTeamAttackAmount; //for item strongest team attack
        // ATTACK makes Execute call Club.GrantAttackBonus(2).
        pStrengTeamAttPar.Property = ItemTeamProperty.ATTACK;
        pStrengTeamAttc.SetParam(pStrengTeamAttPar);

        item.command = pStrengTeamAttc;

        //ITEM_STRONGEST_TEAM_DEFENSE
        ItemStrongestTeamCommandParam pStrengTeamDefPar = new ItemStrongestTeamCommandParam();
        ItemStrongestTeamCommand pStrengTeamDefc = new ItemStrongestTeamCommand();
        item = GetItemByHashCode(m_itemStrongestTeamDefense);

        pStrengTeamDefPar.Amount = m_itemStrongestTeamDefenseAmount; //for item strongest team defense
        // DEFENSE makes Execute call Club.GrantDefenseBonus(2).
        pStrengTeamDefPar.Property = ItemTeamProperty.DEFENSE;
        pStrengTeamDefc.SetParam(pStrengTeamDefPar);

        item.command = pStrengTeamDefc;

        //ITEM_STRONGEST_TEAM_OVERALL
        ItemStrongestTeamCommandParam pStrengTeamOverallPar = new ItemStrongestTeamCommandParam();
        ItemStrongestTeamCommand pStrengTeamOverallc = new ItemStrongestTeamCommand();
        item = GetItemByHashCode(m_itemStrongestTeamOverall);

        pStrengTeamOverallPar.Amount = m_itemStrongestTeamOverallAmount; //for item strongest team overall
        // OVERALL makes Execute grant both the attack and the defense bonus with the same amount,
        // so 1 each.
        pStrengTeamOverallPar.Property = ItemTeamProperty.OVERALL;
        pStrengTeamOverallc.SetParam(pStrengTeamOverallPar);

        item.command = pStrengTeamOverallc;
        
        //ITEM_OPPORTUNITIES_ATTACK
        ItemOpportunitiesCommandParam pOpportAttPar = new ItemOpportunitiesCommandParam();
        // Opportunities commands act on the player through GrantOpportunitiesAttack, Defense or
        // Overall.
        ItemOpportunitiesCommand pOpportAttc = new ItemOpportunitiesCommand();
        item = GetItemByHashCode(m_itemOpportunitiesAttack);

        pOpportAttPar.Amount = m_itemOpportunitiesAttackAmount; //for item opportunities attack
        pOpportAttPar.Property = ItemTeamProperty.ATTACK;
        pOpportAttc.SetParam(pOpportAttPar);

        item.command = pOpportAttc;

        //ITEM_OPPORTUNITIES_DEFENSE
        ItemOpportunitiesCommandParam pOpportDefPar = new ItemOpportunitiesCommandParam();
        ItemOpportunitiesCommand pOpportDefc = new ItemOpportunitiesCommand();
        item = GetItemByHashCode(m_itemOpportunitiesDefense);

        pOpportDefPar.Amount = m_itemOpportunitiesDefenseAmount; //for item opportunities defense
        pOpportDefPar.Property = ItemTeamProperty.DEFENSE;
        pOpportDefc.SetParam(pOpportDefPar);

        item.command = pOpportDefc;

        //ITEM_OPPORTUNITIES_PLAY
        ItemOpportunitiesCommandParam pOpportPlayPar = new ItemOpportunitiesCommandParam();
        ItemOpportunitiesCommand pOpportPlayc = new ItemOpportunitiesCommand();
        item = GetItemByHashCode(m_itemOpportunitiesPlay);

        pOpportPlayPar.Amount = m_itemOpportunitiesPlayAmount; //for item opportunities play
        // The play item uses OVERALL, which calls GrantOpportunitiesOverall(1).
        pOpportPlayPar.Property = ItemTeamProperty.OVERALL;
        pOpportPlayc.SetParam(pOpportPlayPar);

        item.command = pOpportPlayc;

        //ITEM_SKILLFEAT_POWER5
        ItemFeatPrizeCommandParam pSkillpowerFeatPar = new ItemFeatPrizeCommandParam();
        ItemFeatPrizeCommand pSkillpowerFeatc = new ItemFeatPrizeCommand();

        // Looks up the key hashed from "powerFeat".
        item = GetItemByHashCode(m_itemPowershot);

        pSkillpowerFeatPar.Amount = m_itemCurveshotAmount; //for item skillfeat power
        // For POWER_FEAT, ItemFeatPrizeCommand.Execute calls GrantSingleUsePowerShot with a fixed
        // 5 and never reads Amount.
        pSkillpowerFeatPar.Skill = Utils.SkillType.POWER_FEAT;
        pSkillpowerFeatc.SetParam(pSkillpowerFeatPar);

        item.command = pSkillpowerFeatc;

        //ITEM_SKILLFEAT_TECHNIQUE_5
        ItemFeatPrizeCommandParam pSkillTechniquePar = new ItemFeatPrizeCommandParam();
        ItemFeatPrizeCommand pSkillTechniquec = new ItemFeatPrizeCommand();

        // Looks up the key hashed from "techniqueFeat".
        item = GetItemByHashCode(m_itemCurveshot);

        pSkillTechniquePar.Amount = m_itemPowershotAmount;
        // For TECHNIQUE_FEAT, Execute calls GrantSingleUseCurveShot with a fixed 5.
        pSkillTechniquePar.Skill = Utils.SkillType.TECHNIQUE_FEAT;
        pSkillTechniquec.SetParam(pSkillTechniquePar);

        item.command = pSkillTechniquec;
    }

    /// <summary>
    /// Static readonly keys are hashed once when the class is first used, before any instance
    /// method runs. Each key is paired with the Amount that SetCommands passes on.
    /// </summary>
    static readonly int m_itemSkillControlPrize10 = "SkillControl10".GetHashCode();
    static readonly int m_itemSkillControlPrize10Amount = 10;
    static readonly int m_itemSkillEndurancePrize10 = "SkillEndurance10".GetHashCode();
    static readonly int m_itemSkillEndurancePrize10Amount = 10;
    static readonly int m_itemSkillPowerPrize10 = "SkillPower10".GetHashCode();
    static readonly int m_itemSkillPowerPrize10Amount = 10;
    static readonly int m_itemSkillTechniquePrize10 = "SkillTechnique10".GetHashCode();
    static readonly int m_itemSkillTechniquePrize10Amount = 10;
    static readonly int m_itemSkillVisionPrize10 = "SkillVision10".GetHashCode();
    static readonly int m_itemSkillVisionPrize10Amount = 10;

    /// <summary>
    /// Team-level prizes use smaller amounts: 2 for attack or defense, and 1 for the overall
    /// variants.
    /// </summary>
    static readonly int m_itemStrongestTeamAttack = "StrongestTeamAttack".GetHashCode();
    static readonly int m_itemStrongestTeamAttackAmount = 2;
    static readonly int m_itemStrongestTeamDefense = "StrongestTeamDefense".GetHashCode();
    static readonly int m_itemStrongestTeamDefenseAmount = 2;
    static readonly int m_itemStrongestTeamOverall = "StrongestTeamOverall".GetHashCode();
    static readonly int m_itemStrongestTeamOverallAmount = 1;
    static readonly int m_itemOpportunitiesAttack = "OpportunitiesAttack".GetHashCode();
    static readonly int m_itemOpportunitiesAttackAmount = 2;
    static readonly int m_itemOpportunitiesDefense = "OpportunitiesDefense".GetHashCode();
    static readonly int m_itemOpportunitiesDefenseAmount = 2;
    static readonly int m_itemOpportunitiesPlay = "OpportunitiesPlay".GetHashCode();
    static readonly int m_itemOpportunitiesPlayAmount = 1;

    /// <summary>
    /// These key strings must equal the nameKey of the items in m_items, or SetCommands cannot find
    /// them.
    /// </summary>
    static readonly int m_itemCurveshot = "techniqueFeat".GetHashCode();
    static readonly int m_itemCurveshotAmount = 1;
    static readonly int m_itemPowershot = "powerFeat".GetHashCode();
    static readonly int m_itemPowershotAmount = 1;
    
}
