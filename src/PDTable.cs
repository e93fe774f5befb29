using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// A table of named values (numbers, strings, objects, nested arrays) that configures effects,
/// director keys and UI elements. A missing key reads as 0, an empty string or null.
/// </summary>
[Serializable]
public class PDTable
{
	Dictionary<string, object> mValues = new Dictionary<string, object>();

	public virtual bool HasValue(string key)
	{
		return mValues.ContainsKey(key);
	}

	public virtual object GetObject(string key)
	{
		object value;
		return mValues.TryGetValue(key, out value) ? value : null;
	}

	public virtual int GetInt(string key)
	{
		object value = GetObject(key);
		return value is IConvertible ? Convert.ToInt32(value, CultureInfo.InvariantCulture) : 0;
	}

	public virtual float GetFloat(string key)
	{
		object value = GetObject(key);
		return value is IConvertible ? Convert.ToSingle(value, CultureInfo.InvariantCulture) : 0f;
	}

	public virtual string GetString(string key)
	{
		object value = GetObject(key);
		return value == null ? string.Empty : value.ToString();
	}

	public virtual PDArray GetArray(string key)
	{
		return GetObject(key) as PDArray;
	}

	public virtual void SetObject(string key, object value)
	{
		mValues[key] = value;
	}

	public virtual void SetInt(string key, int value)
	{
		mValues[key] = value;
	}

	public virtual void SetFloat(string key, float value)
	{
		mValues[key] = value;
	}

	public virtual void SetString(string key, string value)
	{
		mValues[key] = value;
	}

	public virtual PDArray AddArray(string key)
	{
		PDArray array = new PDArray();
		mValues[key] = array;
		return array;
	}

	// Copies every entry of the hashtable, its keys as text.
	public virtual void AddFromHashtable(Hashtable table)
	{
		foreach (DictionaryEntry entry in table)
			mValues[entry.Key.ToString()] = entry.Value;
	}
}
