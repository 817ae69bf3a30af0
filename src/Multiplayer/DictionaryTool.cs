using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Reads values out of the dictionaries MiniJSON gives. Every getter accepts a null dictionary
/// and then returns the default, as it does for a missing key or a null value.
/// </summary>
public static class DictionaryTool
{
	public static object GetValue(Dictionary<string, object> dict, string key, object defaultValue = null)
	{
		object value;
		if (dict == null || key == null || !dict.TryGetValue(key, out value) || value == null)
			return defaultValue;
		return value;
	}

	/// <summary>
	/// Non-string values are written with the invariant culture, so the long 200 gives "200" and
	/// the double 1.5 gives "1.5" whatever the device language.
	/// </summary>
	public static string GetValueString(Dictionary<string, object> dict, string key, string defaultValue = null)
	{
		object value = GetValue(dict, key, null);
		if (value == null)
			return defaultValue;

		string str = value as string;
		if (str != null)
			return str;

		IFormattable formattable = value as IFormattable;
		return (formattable != null) ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
	}

	/// <summary>
	/// A value of another type gives the default, like a missing one.
	/// </summary>
	public static T GetValueClass<T>(Dictionary<string, object> dict, string key, T defaultValue) where T : class
	{
		T value = GetValue(dict, key, null) as T;
		return (value != null) ? value : defaultValue;
	}
}
