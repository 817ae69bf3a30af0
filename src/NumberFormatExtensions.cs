using System.Globalization;

/// <summary>
/// Amounts as the menus show them: 950, 1.5K, 2M.
/// </summary>
public static class NumberFormatExtensions
{
	public static string ToStringMKVal(this int value)
	{
		if (value >= 1000000 || value <= -1000000)
		{
			return (value / 1000000f).ToString("0.#", CultureInfo.InvariantCulture) + "M";
		}
		if (value >= 1000 || value <= -1000)
		{
			return (value / 1000f).ToString("0.#", CultureInfo.InvariantCulture) + "K";
		}
		return value.ToString(CultureInfo.InvariantCulture);
	}
}
