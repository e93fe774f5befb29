/*
 * Loads an XML config from Resources and turns BaseXml's string getters into typed values. The
 * constructor keeps mDoc only when the asset exists and parses; a parse error sets it to null and
 * logs the path with the message. Each typed getter passes text from GetAttrib, GetChildAttrib,
 * GetChildData or GetData through a parser that returns the caller's default on failure. The array
 * getters split on commas and parse each trimmed item.
 */
using System;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// A config XML file from Resources (path without extension), read through BaseXml's cursor with
/// typed getters: a missing or unreadable value gives the default. Arrays are comma separated.
/// </summary>
[Serializable]
public class ConfigXml : BaseXml
{
	public ConfigXml(string path)
	{
		TextAsset asset = Resources.Load(path) as TextAsset;
		if (asset == null) return;
		try
		{
			mDoc = new XmlDocument();
			mDoc.LoadXml(asset.text);
		}
		catch (XmlException e)
		{
			mDoc = null;
			DebugLog.Error(path + ": " + e.Message);
		}
	}

	static int ToInt(string text, int defaultValue)
	{
		int value;
		// The invariant culture makes parsing the same on every device locale.
		// NumberStyles.Integer allows a sign and surrounding spaces but no group separator, so
		// '1,000' gives the default.
		return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	static uint ToUInt(string text, uint defaultValue)
	{
		uint value;
		return uint.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	static float ToFloat(string text, float defaultValue)
	{
		float value;
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	static string[] Split(string text)
	{
		// Empty text gives a zero-length array, where Split would give one empty item that parses
		// to the default.
		return text.Length == 0 ? new string[0] : text.Split(',');
	}

	public virtual int GetAttrib_Int(string name, int defaultValue = 0) { return ToInt(GetAttrib(name), defaultValue); }
	public virtual uint GetAttrib_UInt(string name, uint defaultValue = 0) { return ToUInt(GetAttrib(name), defaultValue); }
	public virtual float GetAttrib_Float(string name, float defaultValue = 0f) { return ToFloat(GetAttrib(name), defaultValue); }

	public virtual string GetAttrib_String(string name, string defaultValue = "")
	{
		// Tests the attribute on mMain, so one that is present but empty returns an empty string,
		// not the default.
		return HasAttrib(mMain, name) ? GetAttrib(name) : defaultValue;
	}

	public virtual int[] GetAttrib_IntArray(string name, int defaultValue)
	{
		string[] items = Split(GetAttrib(name));
		int[] values = new int[items.Length];
		for (int i = 0; i < items.Length; i++)
			values[i] = ToInt(items[i].Trim(), defaultValue);
		return values;
	}

	public virtual float[] GetAttrib_FloatArray(string name, float defaultValue)
	{
		string[] items = Split(GetAttrib(name));
		float[] values = new float[items.Length];
		for (int i = 0; i < items.Length; i++)
			values[i] = ToFloat(items[i].Trim(), defaultValue);
		return values;
	}

	public virtual int GetChildAttrib_Int(string name, int defaultValue = 0) { return ToInt(GetChildAttrib(name), defaultValue); }
	public virtual float GetChildAttrib_Float(string name, float defaultValue = 0f) { return ToFloat(GetChildAttrib(name), defaultValue); }
	public virtual int GetChildData_Int(int defaultValue = 0) { return ToInt(GetChildData().Trim(), defaultValue); }
	public virtual int GetData_Int(int defaultValue = 0) { return ToInt(GetData().Trim(), defaultValue); }
	public virtual uint GetData_UInt(uint defaultValue = 0) { return ToUInt(GetData().Trim(), defaultValue); }
	public virtual float GetData_Float(float defaultValue = 0f) { return ToFloat(GetData().Trim(), defaultValue); }
}
