using System.Collections.Generic;
using UnityEngine;
using FootballManagement;
using UIMenu;

/// <summary>
/// The staff of a staff shop page: one row per staff type with its hired level, and the page's
/// labels for the level shown (the first type's). The levels are the main player's.
/// </summary>
public class UIStaffFiller : UIGridFiller
{
	readonly List<StaffType> staffTypes = new List<StaffType>();
	readonly List<UILabel> rows = new List<UILabel>();

	public void Init()
	{
		foreach (GameObject elem in elemsGameObject) Destroy(elem);
		elemsGameObject.Clear();
		staffTypes.Clear();
		rows.Clear();
	}

	public void AddStaffElem(StaffType staffType, GameObject icon, UILabel labelCurrentItem, UILabel labelItemValue, UILabel labelLevelItem)
	{
		GameObject elem = AddElem();
		elem.name = staffType.ToString();
		if (icon != null) icon.transform.parent = elem.transform;
		staffTypes.Add(staffType);
		rows.Add(elem.AddComponent<UILabel>());
		UpdateRow(rows.Count - 1);
		labelCurrentItem.text = LanguageLabelManager.Instance().GetText(staffTypes[0].ToString());
	}

	public int GetLevelIntStaffType(StaffType staffType)
	{
		int level;
		ManagementDataManager.GetInstance().MainPlayer.Data.staffLevels.TryGetValue(staffType.ToString(), out level);
		return level;
	}

	public void IncreaseLevel(StaffType staffType)
	{
		ManagementDataManager.GetInstance().MainPlayer.Data.SetStaffLevel(staffType.ToString(), GetLevelIntStaffType(staffType) + 1);
		int row = staffTypes.IndexOf(staffType);
		if (row >= 0) UpdateRow(row);
	}

	/// <summary>
	/// The labels for level curLevel of a table of maxLen levels, price being the level's entry:
	/// the staff's name, its level (MAX for the table's last), and what the level gives or, while
	/// it is locked, why.
	/// </summary>
	public void UpdateAllElem(UILabel labelItemValue, UILabel labelLevelItem, StaffPrice price, UILabel labelCurrentItem, int curLevel, int maxLen)
	{
		LanguageLabelManager texts = LanguageLabelManager.Instance();
		string staff = staffTypes.Count > 0 ? staffTypes[0].ToString() : string.Empty;
		labelCurrentItem.text = texts.GetText(staff);
		labelLevelItem.text = curLevel < maxLen - 1 ? texts.GetText("Level " + (curLevel + 1)) : "MAX";
		labelItemValue.text = price.CanUnlock() ? texts.GetText(staff + "Desc") : LockReason(price);
		for (int i = 0; i < rows.Count; i++) UpdateRow(i);
	}

	static string LockReason(StaffPrice price)
	{
		LanguageLabelManager texts = LanguageLabelManager.Instance();
		bool byLevel = price.lockType == StaffPrice.StaffPriceLockType.Level || price.lockType == StaffPrice.StaffPriceLockType.Both;
		if (byLevel && ManagementDataManager.GetInstance().MainPlayer.Data.Stats.Level < price.unlockLevel)
		{
			return texts.GetText("StaffLockLevel").Replace("<level>", price.unlockLevel.ToString());
		}
		return texts.GetText("StaffLockRanking").Replace("<ranking>", texts.GetText(price.unlockRanking.ToString()));
	}

	void UpdateRow(int row)
	{
		rows[row].text = LanguageLabelManager.Instance().GetText(staffTypes[row].ToString()) + ": " + GetLevelIntStaffType(staffTypes[row]);
	}
}
