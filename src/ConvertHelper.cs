/*
 * Static parsers built in layers. The scalar parsers use the invariant culture. The array parsers
 * split on a given separator and run them on each trimmed item, and StringToColor reads its
 * channels through StringToFloatArray.
 */
using System;
using System.Globalization;
using UnityEngine;

// Text to number and colour conversions for config and markup values; text that does not parse
// gives the default.
[Serializable]
public class ConvertHelper
{
	public static int StringToInt(string text, int defaultValue)
	{
		int value;
		return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	public static uint StringToUInt(string text, uint defaultValue)
	{
		uint value;
		return uint.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	public static float StringToFloat(string text, float defaultValue)
	{
		float value;
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	public static int[] StringToIntArray(string text, int defaultValue, char separator)
	{
		// Empty text still gives one item, and a trailing separator adds another: '1,2,' gives
		// [1,2,default].
		string[] items = text.Split(separator);
		int[] values = new int[items.Length];
		for (int i = 0; i < items.Length; i++)
			values[i] = StringToInt(items[i].Trim(), defaultValue);
		return values;
	}

	public static float[] StringToFloatArray(string text, float defaultValue, char separator)
	{
		string[] items = text.Split(separator);
		float[] values = new float[items.Length];
		for (int i = 0; i < items.Length; i++)
			values[i] = StringToFloat(items[i].Trim(), defaultValue);
		return values;
	}

	// Float channels "r,g,b" or "r,g,b,a" (0..1; alpha 1 when left out).
	public static Color StringToColor(string text, Color defaultValue)
	{
		if (string.IsNullOrEmpty(text)) return defaultValue;
		// NaN as the item default marks the channels that failed to parse.
		float[] c = StringToFloatArray(text, float.NaN, ',');
		// '1,0.5,0' gives (1,0.5,0,1); two or five channels, or an unparsed one, give the default.
		if (c.Length < 3 || c.Length > 4 || Array.IndexOf(c, float.NaN) >= 0) return defaultValue;
		return new Color(c[0], c[1], c[2], c.Length == 4 ? c[3] : 1f);
	}

	// Byte channels as letter and value, e.g. "R255B255" (0..255; a channel left out is 0, alpha 255).
	public static Color StringToColorByte(string text, Color defaultValue)
	{
		if (string.IsNullOrEmpty(text)) return defaultValue;
		float[] c = { 0f, 0f, 0f, 255f };
		int i = 0;
		while (i < text.Length)
		{
			// Each letter picks a channel index; 'R255B128' gives (1,0,0.502,1).
			int channel = "RGBA".IndexOf(char.ToUpperInvariant(text[i++]));
			int start = i;
			while (i < text.Length && char.IsDigit(text[i])) i++;
			// An unknown letter, or a letter with no digits after it, rejects the whole text, as
			// in 'R255X1' or 'RG1'.
			if (channel < 0 || i == start) return defaultValue;
			// Values above 255 clamp to 255; digits too long for an int parse to 0.
			c[channel] = Mathf.Clamp(StringToInt(text.Substring(start, i - start), 0), 0, 255);
		}
		return new Color(c[0] / 255f, c[1] / 255f, c[2] / 255f, c[3] / 255f);
	}
}
