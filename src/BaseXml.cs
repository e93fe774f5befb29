using System;
using System.Xml;

/// <summary>
/// Walks an XML document with a cursor, in the manner of a markup reader: a current ("main")
/// element inside a parent, and a child position inside the main element. FindNode moves the main
/// position to the next sibling of that name, FindChildNode the child position to the next child
/// of that name (finding the root first when nothing is current), IntoNode steps into the main
/// element (its child position becomes the main one), OutNode steps back out.
/// </summary>
[Serializable]
public class BaseXml
{
	protected XmlDocument mDoc;
	protected XmlElement mParent;
	protected XmlElement mMain;
	protected XmlElement mChild;

	public virtual bool IsValid()
	{
		return mDoc != null && mDoc.DocumentElement != null;
	}

	// The next element named name (any name when null) under parent after the given one.
	static XmlElement NextElement(XmlNode parent, XmlNode after, string name)
	{
		for (XmlNode node = after == null ? parent.FirstChild : after.NextSibling; node != null; node = node.NextSibling)
		{
			XmlElement element = node as XmlElement;
			if (element != null && (name == null || element.Name == name))
				return element;
		}
		return null;
	}

	public virtual bool FindNode(string name)
	{
		if (!IsValid()) return false;
		XmlElement element = NextElement(mParent != null ? (XmlNode)mParent : mDoc, mMain, name);
		if (element == null) return false;
		mMain = element;
		mChild = null;
		return true;
	}

	public virtual bool FindChildNode(string name)
	{
		if (mMain == null && !FindNode(null)) return false;
		XmlElement element = NextElement(mMain, mChild, name);
		if (element == null) return false;
		mChild = element;
		return true;
	}

	public virtual bool IntoNode()
	{
		if (mMain == null) return false;
		mParent = mMain;
		mMain = mChild;
		mChild = null;
		return true;
	}

	public virtual bool OutNode()
	{
		if (mParent == null) return false;
		mChild = mMain;
		mMain = mParent;
		mParent = mParent.ParentNode as XmlElement;
		return true;
	}

	public virtual bool FindAndEnterNode(string name)
	{
		return FindChildNode(name) && IntoNode();
	}

	public virtual void ResetPos()
	{
		mParent = null;
		mMain = null;
		mChild = null;
	}

	public virtual void Close()
	{
		ResetPos();
		mDoc = null;
	}

	// Text and attributes of the main and the child element; empty when absent.
	public virtual string GetData()
	{
		return mMain != null ? mMain.InnerText : string.Empty;
	}

	public virtual string GetAttrib(string name)
	{
		return mMain != null ? mMain.GetAttribute(name) : string.Empty;
	}

	public virtual string GetChildData()
	{
		return mChild != null ? mChild.InnerText : string.Empty;
	}

	public virtual string GetChildAttrib(string name)
	{
		return mChild != null ? mChild.GetAttribute(name) : string.Empty;
	}

	protected virtual bool HasAttrib(XmlElement element, string name)
	{
		return element != null && element.HasAttribute(name);
	}
}
