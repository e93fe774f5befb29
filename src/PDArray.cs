using System;
using System.Collections.Generic;
using System.Globalization;

// A list of values inside a PDTable (numbers or nested tables).
[Serializable]
public class PDArray
{
	List<object> mValues = new List<object>();

	public virtual int GetCount()
	{
		return mValues.Count;
	}

	public virtual float GetFloat(int index)
	{
		object value = index >= 0 && index < mValues.Count ? mValues[index] : null;
		return value is IConvertible ? Convert.ToSingle(value, CultureInfo.InvariantCulture) : 0f;
	}

	// The table at index, or null when it is out of range or not a table.
	public virtual PDTable GetTable(int index)
	{
		return index >= 0 && index < mValues.Count ? mValues[index] as PDTable : null;
	}

	public virtual PDTable AddTable()
	{
		PDTable table = new PDTable();
		mValues.Add(table);
		return table;
	}
}
