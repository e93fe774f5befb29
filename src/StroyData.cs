/*
 * Holds one level's talk entry: character, name, story and end text.
 */
using System;

[Serializable]
public class StroyData
{
	public int mLevelId;

	public string mCharactorPath;

	public string mCharName;

	public string mStroyText;

	public string mEndText;
}
