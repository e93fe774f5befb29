/*
 * Parses a text resource into MoveItemPoint records. Load scans for a line starting with FishPos
 * whose value after the equals sign gives the record count. It then reads non-blank lines as
 * space-separated fields: index, name, start, end and direction as {x,y,z}, then reborn time and
 * speed. ReadItem consumes one field from the front of mCurReadString into mItemString and each
 * typed reader builds on it, so fields must be read in file order. The reader stays open until
 * Close is called.
 */
using UnityEngine;
using System;
using System.IO;
using System.Globalization;


public class MoveItemPointReader
{
	protected StringReader mStringReader = null;
	protected string mCurReadString = null;
	protected string mItemString = null;
	public virtual void Close()
	{
		if(mStringReader != null)
		{
			mStringReader.Close();
			mStringReader = null;
		}
	}
	
	public virtual MoveItemPoint[] Load( string path )
	{
		TextAsset mTextAsset = Resources.Load( path, typeof(TextAsset) ) as TextAsset ;
		if( !mTextAsset )
			return null ;
		
		//  读取文件
		try
		{
			mStringReader = new StringReader( mTextAsset.text );
		}
		catch(Exception e)
		{
			Debug.LogError( e.Message );
			return null;
		}
			
		string readString = null ;
		int count = 0 ;
		int index = 0;
		while(mStringReader.Peek() != -1)
		{
			readString = mStringReader.ReadLine();
			//没有要读的字符了就退出
			if(null == readString)
			{
				break;
			}
			//标记路点坐标在文件中的结束点
			if(readString.StartsWith("FishPos"))
			{
				// A FishPos line without an equals sign is skipped and the scan goes on.
				index = readString.IndexOf("=");
				if(-1 == (index))
				{
					continue;
				}
				readString = readString.Remove(0, index + 1);
				readString = readString.Trim();
				// A non-numeric count throws FormatException, which is not caught here and leaves
				// Load.
				count = Convert.ToInt32(readString, 10);
				break;
			}
		}
	
		// Load returns null when there is no FishPos line or when the count is zero or less.
		if(count <= 0)
		{
			return null;
		}
		
		MoveItemPoint[] mp = new MoveItemPoint[count];
		int curIndex = 0;
		while(mStringReader.Peek() != -1)
		{
			mCurReadString = mStringReader.ReadLine();
			//没有要读的字符了就退出
			if(null == mCurReadString)
			{
				break;
			}
			if(mCurReadString.Trim().Length == 0)
			{
				continue;
			}
			int fishIndex = ReadInt();
			// Records must come with indices 0, 1, 2 in order, and a line with any other index is
			// skipped. For example, indices 0, 2, 1 fill slot 0, then fill slot 1 from the third
			// line, leaving slot 2 null, so callers must check each entry.
			if(curIndex != fishIndex)
			{
				continue;
			}
			mp[curIndex] = new MoveItemPoint();
			mp[curIndex].mIndex = fishIndex;
			mp[curIndex].mName = string.Copy(ReadString());
			mp[curIndex].mStartPos = ReadVector();
			mp[curIndex].mEndPos = ReadVector();
			mp[curIndex].mDirection = ReadVector();
			mp[curIndex].mReborn = ReadFloat();
			mp[curIndex].mSpeed = ReadFloat();
			curIndex+=1;
		}
		return mp;
	}
	protected virtual void ReadItem()
	{
		// From "3 Box {1,2,3}", the field is "3" and "Box {1,2,3}" remains. With no space, the
		// whole remainder becomes the field but stays in place, so the next read returns it again.
		// A leading space gives an empty field and drops that space.
		int index = mCurReadString.IndexOf(" ");
		if(-1 == index)
		{
			mItemString = mCurReadString;
		}
		else if(0 == index)
		{
			mCurReadString = mCurReadString.Remove(0, 1);
			mItemString = string.Empty;
		}
		else
		{
			char[] buffer = new char[index];
			mCurReadString.CopyTo(0, buffer, 0, index);
			mItemString = new string(buffer);
			mCurReadString = mCurReadString.Remove(0, index + 1);
		}
	}
	protected virtual float ReadFloat()
	{
		ReadItem();
		// An empty field gives 0, and unparseable text is logged and also gives 0.
		if(mItemString.Length <= 0)
		{
			return 0;
		}
		float fValue = 0;
		try
		{
			fValue = Convert.ToSingle(mItemString, CultureInfo.InvariantCulture);
		}
		catch(Exception e)
		{
			Debug.LogError(e.Message);
			fValue = 0;
		}
		return fValue;
	}
	
	protected virtual int ReadInt()
	{
		ReadItem();
		if(mItemString.Length <= 0)
		{
			return 0;
		}
		int nValue = 0;
		try
		{
			nValue = Convert.ToInt32(mItemString, 10);
		}
		catch(Exception e)
		{
			Debug.LogError(e.Message);
			nValue = 0;
		}
		return nValue;
	}
	
	protected virtual string ReadString()
	{
		ReadItem();
		return mItemString;
	}

	protected virtual Vector3 ReadVector()
	{
		ReadItem();
		Vector3 vec = Vector3.zero;
		mItemString = mItemString.TrimStart('{');
		mItemString = mItemString.TrimEnd('}');
		string[] vecString = mItemString.Split(',');
		// Anything other than three components gives the zero vector. Vectors must contain no
		// spaces, because ReadItem splits fields on spaces.
		if(3 != vecString.Length)
			return vec;
		// A bad component is logged, and the components not yet parsed stay at 0.
		try
		{
			// Convert uses the invariant culture, so a period is the decimal separator
			// regardless of locale.
			vec.x = Convert.ToSingle(vecString[0], CultureInfo.InvariantCulture);
			vec.y = Convert.ToSingle(vecString[1], CultureInfo.InvariantCulture);
			vec.z = Convert.ToSingle(vecString[2], CultureInfo.InvariantCulture);
		}
		catch(Exception e)
		{
			Debug.LogError(e.Message);
		}
		return vec;
	}
	
	protected virtual int[] ReadIntArray()
	{
		ReadItem();
		mItemString = mItemString.TrimStart('{');
		mItemString = mItemString.TrimEnd('}');
		int[] arrint = null;
		string[] arrString =  mItemString.Split(',');
		if(arrString.Length <= 0)
			return arrint;
		arrint = new int[arrString.Length];

		// On a parse error the array is returned with that entry and all later entries left at 0.
		try
		{
			for(int index = 0; index < arrString.Length; index++)
			{
				arrint[index] = Convert.ToInt32(arrString[index], 10);
			}
		}
		catch(Exception e)
		{
			Debug.LogError(e.Message);
		}
		return arrint;
	}
}
