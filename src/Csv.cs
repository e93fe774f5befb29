using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads a comma separated table from a TextAsset under Resources (the path given with or without
/// ".csv"). Every non-empty line is a row, read left to right: ReadX takes the next cell, NextLine
/// moves to the next row. A cell may be quoted ("a, b" with "" for a quote). Missing or empty
/// number cells read as the default.
/// </summary>
[Serializable]
public class Csv
{
	List<List<string>> mRows = new List<List<string>>();
	int mRow = 0;
	int mCol = 0;

	public Csv(string path)
	{
		if (path.EndsWith(".csv", StringComparison.OrdinalIgnoreCase))
			path = path.Substring(0, path.Length - 4);
		TextAsset asset = Resources.Load(path) as TextAsset;
		if (asset != null)
			Parse(asset.text);
	}

	void Parse(string text)
	{
		List<string> row = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool quoted = false;
		// A quoted cell keeps its spaces (texts such as "Clear reward: " are joined to values);
		// only the spaces around the quotes and in unquoted cells are trimmed.
		int kept = -1;
		for (int i = 0; i <= text.Length; i++)
		{
			char c = i < text.Length ? text[i] : '\n';
			if (quoted && i < text.Length)
			{
				if (c != '"') cell.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') { cell.Append(c); i++; }
				else { quoted = false; kept = cell.Length; }
			}
			else if (c == '"') { quoted = true; if (cell.ToString().Trim().Length == 0) cell.Length = 0; }
			else if (c == ',') { row.Add(Cell(cell, kept)); cell.Length = 0; kept = -1; }
			else if (c == '\n')
			{
				row.Add(Cell(cell, kept));
				cell.Length = 0;
				kept = -1;
				if (row.Count > 1 || row[0].Trim().Length > 0) mRows.Add(row);
				row = new List<string>();
			}
			else cell.Append(c);
		}
	}

	static string Cell(StringBuilder cell, int kept)
	{
		string s = cell.ToString();
		return kept < 0 ? s.Trim() : s.Substring(0, kept) + s.Substring(kept).Trim();
	}

	public virtual bool CanRead()
	{
		return mRow < mRows.Count;
	}

	public virtual void NextLine()
	{
		mRow++;
		mCol = 0;
	}

	public virtual void Close()
	{
		mRows.Clear();
		mRow = 0;
		mCol = 0;
	}

	// The next cell of the current row, or null past its end.
	string NextCell()
	{
		if (mRow >= mRows.Count || mCol >= mRows[mRow].Count) return null;
		return mRows[mRow][mCol++];
	}

	double ReadNumber(double defaultValue)
	{
		double value;
		string cell = NextCell();
		return double.TryParse(cell, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	public virtual string ReadString()
	{
		return NextCell() ?? string.Empty;
	}

	public virtual int ReadInt()
	{
		return (int)ReadNumber(0);
	}

	public virtual uint ReadUInt()
	{
		return (uint)ReadNumber(0);
	}

	public virtual float ReadFloat(float defaultValue = 0f)
	{
		return (float)ReadNumber(defaultValue);
	}

	// Two cells: x then y.
	public virtual Vector2 ReadVector2()
	{
		float x = ReadFloat();
		return new Vector2(x, ReadFloat());
	}
}
