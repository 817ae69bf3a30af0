using System.Collections.Generic;
using UnityEngine;
using FootballManagement;

/// <summary>
/// A consumable button of one type (drinks or medikits): the consumable, how many the main player
/// owns, and an animation that calls for it.
/// </summary>
public class UIConsumableWithCountGrid : MonoBehaviour
{
	[SerializeField] UILabel countLabel;
	[SerializeField] Animation timedAnimation;

	List<ConsumableData> consumables = new List<ConsumableData>();
	System.Action<ConsumableData> onPressed;

	public void SetCosumables(ConsumableType type)
	{
		consumables = ManagementDataManager.GetInstance().GetConsumablesByType(type);
		UpdateAllCount();
	}

	/// <summary>
	/// As SetCosumables, for a button with no title: a press (OnClick) hands the consumable to onPressed.
	/// </summary>
	public void SetCosumablesWithoutTitle(ConsumableType type, System.Action<ConsumableData> onPressed)
	{
		SetCosumables(type);
		this.onPressed = onPressed;
		EventDelegate.Add((GetComponent<UIButton>() ?? gameObject.AddComponent<UIButton>()).onClick, OnPressed);
	}

	void OnPressed()
	{
		onPressed(GetConsumable());
	}

	/// <summary>
	/// The consumable the button uses: the first of its type, or null when there is none.
	/// </summary>
	public ConsumableData GetConsumable()
	{
		return consumables.Count > 0 ? consumables[0] : null;
	}

	public void UpdateAllCount()
	{
		for (int i = 0; i < consumables.Count; i++)
		{
			UpdateCount(consumables[i].ID);
		}
	}

	public void UpdateCount(string id)
	{
		ConsumableData shown = GetConsumable();
		if (shown != null && shown.ID == id)
		{
			int count;
			ManagementDataManager.GetInstance().MainPlayer.Data.consumables.TryGetValue(id, out count);
			countLabel.text = count.ToString();
		}
	}

	public void StartTimedAnimations()
	{
		timedAnimation.Play();
	}

	public void StopTimedAnimations()
	{
		timedAnimation.Stop();
	}
}
