/*
 * A modal dialog with a logo and a text label; ShowMsg sets the text first and then shows the
 * dialog modally.
 */
using UnityEngine;

[System.Serializable]
public class UipBlockDialog : UiDialog
{
    public UiLabel mText;
    public UiBox mLogo;

    protected override void CreateChild()
    {
        AddControl(mLogo);
        AddControl(mText);
    }

    public virtual void ShowMsg(string text)
    {
        mText.SetText(text);
        base.ShowModal();
    }
}
