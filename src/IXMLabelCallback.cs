using System;

/// <summary>
/// Listens to a rich-text label: told when one of its text buttons is clicked.
/// </summary>
public interface IXMLabelCallback
{
	void XMLabel_OnTextBtnClick(UIXMLabel label, XMObject_TextBtn textBtn, int fingerIndex);
}
