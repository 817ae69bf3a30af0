using UnityEngine;

/// <summary>
/// The game's analytics events. No analytics service is joined here: each event is recorded in the
/// log.
/// </summary>
public static class MetricsEvents
{
	public static void PostPurchaseItem(string id, string category, int level)
	{
		Debug.Log("[METRICS] PurchaseItem id=" + id + " category=" + category + " level=" + level);
	}
}
