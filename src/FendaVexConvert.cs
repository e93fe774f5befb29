using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Text to number conversions for config and saved data.
/// </summary>
[Serializable]
public class FendaVexConvert
{
	/// <summary>
	/// The numbers of a separated list ("1,2,3"); an empty entry or one that is not a number is
	/// skipped.
	/// </summary>
	public static List<int> Convert2IntList(string text, string separator)
	{
		List<int> list = new List<int>();
		if (string.IsNullOrEmpty(text))
			return list;
		foreach (string item in text.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries))
		{
			int val;
			if (int.TryParse(item.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out val))
				list.Add(val);
		}
		return list;
	}

	public static List<float> Convert2FloatList(string text, string separator)
	{
		List<float> list = new List<float>();
		if (string.IsNullOrEmpty(text))
			return list;
		foreach (string item in text.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries))
		{
			float val;
			if (float.TryParse(item.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out val))
				list.Add(val);
		}
		return list;
	}

	/// <summary>
	/// The number in text, or defaultValue when it is not one.
	/// </summary>
	public static uint StringToUInt(string text, uint defaultValue)
	{
		uint val;
		return uint.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out val) ? val : defaultValue;
	}
}
