/*
 * Keeps values of any type under string keys in one dictionary and reads them back converted to
 * the asked type. The setters store boxed values, so a key set as a float can be read with GetInt.
 * The getters convert through Convert with the invariant culture. A value that is not IConvertible
 * also reads as 0 or false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Named parameters handed to anim-cameras, game modes and scene objects. A missing key reads as
/// 0, false or null.
/// </summary>
[Serializable]
public class ParamTable
{
	Dictionary<string, object> mParams = new Dictionary<string, object>();

	public virtual bool HasParam(string key)
	{
		return mParams.ContainsKey(key);
	}

	public virtual object GetObject(string key)
	{
		object value;
		return mParams.TryGetValue(key, out value) ? value : null;
	}

	public virtual void SetObject(string key, object value) { mParams[key] = value; }
	public virtual void SetInt(string key, int value) { mParams[key] = value; }
	public virtual void SetUInt(string key, uint value) { mParams[key] = value; }
	public virtual void SetFloat(string key, float value) { mParams[key] = value; }
	public virtual void SetBool(string key, bool value) { mParams[key] = value; }

	public virtual int GetInt(string key)
	{
		object value = GetObject(key);
		// Converts through long, then truncates without an overflow check; a stored 3.7f rounds to
		// 4, and a stored non-numeric string throws FormatException.
		return value is IConvertible ? unchecked((int)Convert.ToInt64(value, CultureInfo.InvariantCulture)) : 0;
	}

	public virtual uint GetUInt(string key)
	{
		object value = GetObject(key);
		return value is IConvertible ? unchecked((uint)Convert.ToInt64(value, CultureInfo.InvariantCulture)) : 0u;
	}

	public virtual float GetFloat(string key)
	{
		object value = GetObject(key);
		return value is IConvertible ? Convert.ToSingle(value, CultureInfo.InvariantCulture) : 0f;
	}

	public virtual bool GetBool(string key)
	{
		object value = GetObject(key);
		return value is IConvertible && Convert.ToBoolean(value, CultureInfo.InvariantCulture);
	}
}
