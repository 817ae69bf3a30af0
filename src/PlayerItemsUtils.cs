using UnityEngine;

public static class PlayerItemsUtils
{
	/// <summary>
	/// The money price of a level of something bought level by level: it grows with the square of
	/// the level, from k * 1000 / maxLevel² at level 1 to k * 1000 at maxLevel, rounded to tens.
	/// </summary>
	public static int ProgressiveMoneyPriceByLevel(float k, int level, int maxLevel)
	{
		float share = (float)level / maxLevel;
		return Mathf.RoundToInt(k * 100f * share * share) * 10;
	}
}
