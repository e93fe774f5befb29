/*
 * Turns marked-up text into a flat list of elements. Plain characters are gathered into text
 * elements, while tags such as <name attr="v"/> or <name>value</name> are built by
 * XMElementFactory and filled through ParseAttr and ParseValue. BeginParse walks a ParseParam
 * cursor over the text. Each sub-parser works on a copy of the cursor and writes it back with
 * SetResult only on success. So a failed tag leaves the cursor just after the '<', which is then
 * kept as a plain character. Line breaks are dropped, and the list holds the last result until the
 * next BeginParse or ClearParse.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class XMParser
{
	[System.Serializable]
	public class ParseParam
	{
		//Data
		private string mText;
		/// <summary>
		/// Index into mText. It may move past the end; reads are guarded by IsValidPos.
		/// </summary>
		private int mCurPos;	//current char.

		//method
		public ParseParam(string text, int pos)
		{
			this.mText = text;
			this.mCurPos = pos;
		}

		public ParseParam(ParseParam other)
		{
			this.mText = other.mText;
			this.mCurPos = other.mCurPos;
		}

		public virtual void SetResult(ParseParam other)
		{
			this.mText = other.mText;
			this.mCurPos = other.mCurPos;
		}

		public virtual bool IsValidPos()
		{
			// Null or empty text has length 0, so no position is valid and BeginParse's loop never
			// runs.
			return this.mCurPos >= 0 && this.mCurPos < this.GetTextLength();
		}

		public virtual char GetCurChar()
		{
			// Reading outside the text returns char 0 instead of throwing. Callers compare against
			// real characters, so such a read never matches.
			return ( this.IsValidPos() ? this.mText[this.mCurPos] : (char)0 );
		}

		public virtual string GetText()
		{
			return this.mText;
		}

		public virtual int GetTextLength()
		{
			return !string.IsNullOrEmpty(mText) ? mText.Length : 0;
		}

		public virtual int GetCurPos()
		{
			return this.mCurPos;
		}

		public virtual void SetCurPos(int pos)
		{
			this.mCurPos = pos;
		}

		public virtual void StepNextPos()
		{
			this.mCurPos++;
		}

		public virtual void StepPos(int step)
		{
			this.mCurPos += step;
		}

		public virtual bool StringEqual(string tag, bool ignoreCase)
		{
			// True when the text at the cursor starts with tag, comparing tag.Length characters
			// with or without case.
			return ( string.Compare(mText, mCurPos, tag, 0, tag.Length, ignoreCase)==0 );
		}
	}

	[System.Serializable]
	public class AttrPair
	{
		//Data
		private string mName;
		private string mValue;

		//method
		public AttrPair(string name, string val)
		{
			this.mName = name;
			this.mValue = val;
		}

		public virtual string GetName()
		{
			return this.mName;
		}

		public virtual string GetValue()
		{
			return this.mValue;
		}
	}

	//Special Character
	protected static readonly char LF_CHAR = '\n';
	protected static readonly char CR_CHAR = '\r';
	/// <summary>
	/// Backslash escapes the next character; only a backslash, '&lt;' or '&gt;' can be escaped.
	/// </summary>
	protected static readonly char BELL_CHAR = '\\';	//escape character

	protected static readonly char BEGIN_TAG_CHAR = '<';
	protected static readonly char END_F_TAG_CHAR = '/';
	protected static readonly char END_TAG_CHAR = '>';
	protected static readonly char ATTR_EQU_CHAR = '=';
	protected static readonly char ATTR_CAN_CHAR = '\"';
	/// <summary>
	/// Tag and attribute names are runs of letters, digits and this underscore.
	/// </summary>
	protected static readonly char NAME_CHAR_UNDERLINE = '_';

	//Data
	protected string mText;
	protected XMTextStyle mCurTextStyle;
	/// <summary>
	/// The text element that currently receives plain characters. It is reset whenever a tag
	/// element is added, so "ab&lt;x/&gt;cd" yields a text element "ab", the x element, then a new
	/// text element "cd".
	/// </summary>
	protected XMElement_Text mCurTextXMElement;
	protected List<XMElement> mElementList;

	//method
	public XMParser()
	{
		this.mText = string.Empty;
		this.mCurTextStyle = null;
		this.mCurTextXMElement = null;
		this.mElementList = new List<XMElement>();
	}

	public virtual List<XMElement> GetElementList()
	{
		return this.mElementList;
	}

	public virtual void ClearParse()
	{
		this.mCurTextStyle = null;
		this.mCurTextXMElement = null;
		this.mElementList.Clear();
	}

	public virtual void SetText(string text)
	{
		this.mText = text;
	}

	public virtual void BeginParse()
	{
		// Clearing first makes repeated calls replace the list rather than append to it.
		this.ClearParse();

		if( string.IsNullOrEmpty(mText) )
			return ;
		
		// Any exception logs and clears the list, so no partial result is left behind.
		try
		{
			ParseParam parseParam = new ParseParam(mText, 0);
			XMElement element = null;
			while( parseParam.IsValidPos() )
			{
				//parse tag
				if( parseParam.GetCurChar()==BEGIN_TAG_CHAR )
				{
					parseParam.StepNextPos();
					element = ParseTag(parseParam);
					if(element != null)
						AddNewXMElement(element);
					else
						AddNormalCharacter(BEGIN_TAG_CHAR);
				}
				else if( parseParam.GetCurChar()==BELL_CHAR )
				{
					parseParam.StepNextPos();
					char cVal = ReadBellCharacter(parseParam);
					// Zero means the backslash was not followed by an escapable character. The
					// backslash is dropped and the next character is read normally, so "\a" yields
					// "a".
					if( cVal != 0 )
						AddNormalCharacter(cVal);
				}
				else if( parseParam.GetCurChar()==LF_CHAR || parseParam.GetCurChar()==CR_CHAR )
				{
					parseParam.StepNextPos();
				}
				else 
				{
					//add normal character
					AddNormalCharacter( parseParam.GetCurChar() );
					parseParam.StepNextPos();
				}
			}
		}
		catch(System.Exception e)
		{
			DebugLog.Error(e);
			ClearParse();
		}
	}

	//Tag format: <...../> ; <...>value</...>
	private XMElement ParseTag(ParseParam parseParam)
	{
		// Works on a copy, so parseParam moves only when a complete tag is accepted.
		ParseParam curNormal = new ParseParam(parseParam);

		//read name
		SkipWhiteSpace(curNormal);
		string name = ReadName(curNormal); 
		// Whitespace after '<' is allowed, but a name must follow, so "<>" or "< /x>" stays as
		// plain text.
		if( !IsValidPos(curNormal) || string.IsNullOrEmpty(name) )
			return null;

		//create element
		XMElement element = XMElementFactory.CreateXMElement(name);
		if(element == null)
			return null;

		// Builds "</name" without the '>', so whitespace may sit between the name and the closing
		// '>'.
		string endtag = string.Empty;
		endtag += BEGIN_TAG_CHAR;
		endtag += END_F_TAG_CHAR;
		endtag += name;

		while( IsValidPos(curNormal) )
		{
			SkipWhiteSpace(curNormal);
			if( !IsValidPos(curNormal) )
			{
				return null;
			}
			else if( curNormal.GetCurChar()==END_F_TAG_CHAR )
			{
				//.../>
				curNormal.StepNextPos();
				if( !IsValidPos(curNormal) || curNormal.GetCurChar()!=END_TAG_CHAR )
					return null;

				curNormal.StepNextPos();
				parseParam.SetResult(curNormal);
				return element;	
			}
			else if( curNormal.GetCurChar()==END_TAG_CHAR )
			{
				//...><...>...
				curNormal.StepNextPos();
				// The value is everything up to the first "</name", with escapes resolved and line
				// breaks removed. Nested tags are not parsed and reach element.ParseValue as raw
				// characters. If no end tag exists, the cursor runs off the text and the tag
				// fails.
				string value = ParseValue(curNormal, endtag);
				if( !IsValidPos(curNormal) )
					return null;

				element.ParseValue(value);
				// The end tag is matched case-sensitively, so "<b>x</B>" fails.
				if( curNormal.StringEqual(endtag, false) )
				{
					curNormal.StepPos(endtag.Length);
					SkipWhiteSpace(curNormal);

					// Past the end, GetCurChar gives 0, so a missing final '>' fails the tag.
					if( curNormal.GetCurChar()==END_TAG_CHAR )
					{
						curNormal.StepNextPos();
						parseParam.SetResult(curNormal);
						return element;
					}
					else
					{
						return null;
					}
				}
				else
				{
					return null;
				}
			}
			else
			{
				// Anything other than '/' or '>' must be a valid attribute; one malformed
				// attribute rejects the whole tag.
				AttrPair pair = ParseAttr(curNormal);
				if(pair == null)
					return null;

				element.ParseAttr(pair.GetName(), pair.GetValue());
			}
		}
		
		parseParam.SetResult(curNormal);
		return element;
	}

	private string ParseValue(ParseParam parseParam, string endTag)
	{
		// ReadText consumes the end tag when found. Stepping back by its length leaves the cursor
		// on "</name" for ParseTag to check.
		string valStr = ReadText(parseParam, false, endTag, false);
		if( parseParam.IsValidPos() )
			parseParam.StepPos( -endTag.Length );
		return valStr;
	}

	/// <summary>
	/// Accepts name = "value", with whitespace allowed around '='. Only double quotes delimit
	/// values. The value ends at the next '"' and cannot contain one, since a quote is not
	/// escapable.
	/// </summary>
	private AttrPair ParseAttr(ParseParam parseParam)
	{
		ParseParam curNormal = new ParseParam(parseParam);

		SkipWhiteSpace(curNormal);
		string name = ReadName(curNormal);
		if( !IsValidPos(curNormal) || string.IsNullOrEmpty(name) )
			return null;

		SkipWhiteSpace( curNormal );
		if( !curNormal.IsValidPos() || curNormal.GetCurChar()!=ATTR_EQU_CHAR )
			return null;

		curNormal.StepNextPos();
		SkipWhiteSpace( curNormal );
		if( !curNormal.IsValidPos() || curNormal.GetCurChar()!=ATTR_CAN_CHAR )
			return null;

		curNormal.StepNextPos();
		string endtag = string.Empty;
		endtag += ATTR_CAN_CHAR;

		string val = ReadText(curNormal, false, endtag, false);

		parseParam.SetResult(curNormal);
		return new AttrPair(name, val);
	}

	private string ReadName(ParseParam parseParam)
	{
		string text = parseParam.GetText();
		int curPos = parseParam.GetCurPos();

		string name = string.Empty;

		int len = 0;
		// Scans the longest run of name characters. For example, "font size" gives "font" with the
		// cursor left on the space. When nothing matches, the cursor stays put and an empty string
		// comes back.
		for(int i=curPos; IsValidPos(text, i) && (char.IsLetterOrDigit(text[i]) || text[i]==NAME_CHAR_UNDERLINE); i++, len++)
		{
			//do nothing...
		}
		if( len > 0 )
		{
			name = text.Substring(curPos, len);	
			parseParam.SetCurPos(curPos + len);
		}

		return name;
	}

	private string ReadText(ParseParam parseParam, bool trimWhiteSpace, string endTag, bool caseInsensitive)
	{
		string text = string.Empty;
		char cVal;

		if( !trimWhiteSpace )
		{
			// Collects characters until endTag matches at the cursor or the text ends, resolving
			// escapes and dropping line breaks.
			while( parseParam.IsValidPos() && !parseParam.StringEqual(endTag, caseInsensitive) )
			{
				if( parseParam.GetCurChar() == BELL_CHAR )
				{
					parseParam.StepNextPos();
					cVal = ReadBellCharacter(parseParam);
					if( cVal != 0 )
						text += cVal;
				}
				else if( parseParam.GetCurChar() == LF_CHAR || parseParam.GetCurChar() == CR_CHAR )
				{
					parseParam.StepNextPos();
				}
				else
				{
					text += parseParam.GetCurChar();
					parseParam.StepNextPos();
				}
			}
		}
		else
		{
			bool hasWhiteSpace = false;

			this.SkipWhiteSpace(parseParam);
			while( parseParam.IsValidPos() && !parseParam.StringEqual(endTag, caseInsensitive) )
			{
				if( IsWhiteSpace( parseParam.GetCurChar() ) )
				{
					hasWhiteSpace = true;
					parseParam.StepNextPos();
				}
				else if( hasWhiteSpace )
				{
					//include one white space
					text += ' ';
					hasWhiteSpace = false;
				}

				if( parseParam.GetCurChar() == BELL_CHAR )
				{
					parseParam.StepNextPos();
					cVal = ReadBellCharacter(parseParam);
					if( cVal != 0 )
						text += cVal;
				}
				else if( parseParam.GetCurChar() == LF_CHAR || parseParam.GetCurChar() == CR_CHAR )
				{
					parseParam.StepNextPos();
				}
				else
				{
					text += parseParam.GetCurChar();
					parseParam.StepNextPos();
				}
			}
		}

		// Steps over endTag only when it was found. At the end of the text the cursor stays
		// invalid, which callers use to detect a missing terminator.
		if( parseParam.IsValidPos() )
			parseParam.StepPos( endTag.Length );
		return text;
	}

	private char ReadBellCharacter(ParseParam parseParam)
	{
		// Returns 0 without moving when the character is not escapable, leaving it to be read as
		// ordinary text.
		if( !parseParam.IsValidPos() )
		{
			return (char)0;
		}
		else if( parseParam.GetCurChar()==BELL_CHAR )
		{
			parseParam.StepNextPos();
			return BELL_CHAR;
		}
		else if( parseParam.GetCurChar()==BEGIN_TAG_CHAR )
		{
			parseParam.StepNextPos();
			return BEGIN_TAG_CHAR;
		}
		else if( parseParam.GetCurChar()==END_TAG_CHAR )
		{
			parseParam.StepNextPos();
			return END_TAG_CHAR;
		}
		else
		{
			return (char)0;
		}
	}



	private bool IsWhiteSpace(char c)
	{
		bool bRet = char.IsWhiteSpace(c);
		if( !bRet )
			bRet = ( c == LF_CHAR );
		if( !bRet )
			bRet = ( c == CR_CHAR );
		return bRet;
	}

	private int SkipWhiteSpace(string text, int beginIndex)
	{
		for(; IsValidPos(text, beginIndex) && IsWhiteSpace( text[beginIndex] ); beginIndex++)
		{
		}
		return beginIndex;
	}

	private void SkipWhiteSpace(ParseParam parseParam)
	{
		while( parseParam.IsValidPos() && IsWhiteSpace( parseParam.GetCurChar() ) )
			parseParam.StepNextPos();
	}

	private bool IsValidPos(string text, int pos)
	{
		return ( pos>=0 && pos<text.Length );
	}

	private bool IsValidPos(ParseParam parseParam)
	{
		return ( parseParam.GetCurPos()>=0 && parseParam.GetCurPos()<parseParam.GetTextLength() );
	}

	
	//Atom builder
	private bool Atom_AddXMElement(XMElement element)
	{
		// Null elements are ignored, and the false result tells AddNewXMElement not to reset the
		// current text element.
		if(element == null)
			return false;

		mElementList.Add(element);
		return true;
	}

	//builder
	private void AddNewXMElement(XMElement element)
	{
		if( Atom_AddXMElement( element ) )
		{
			mCurTextXMElement = null;
		}
	}

	private void AddNormalCharacter(char c)
	{
		//check AddTextElement
		if(mCurTextXMElement == null)
		{
			// A new text element is added to the list when created, so later characters go into
			// that same list entry. If the factory does not return an XMElement_Text, the
			// character is dropped.
			XMElement element = XMElementFactory.CreateXMElement( XMElement.EType.Text );
			mCurTextXMElement = element as XMElement_Text;
			if(mCurTextXMElement != null)
			{
				//Atom_AddXMElement
				Atom_AddXMElement(mCurTextXMElement);
			}
		}

		if(mCurTextXMElement != null)
			mCurTextXMElement.AddCharacter(c);
	}

}
