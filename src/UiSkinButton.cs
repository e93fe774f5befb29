using UnityEngine;

/// <summary>
/// Data holder pairing a GUI skin with button text.
/// </summary>
[System.Serializable]
public class UiSkinButton
{
    //GUI skin used for all controls that render themselves to the GUI Panel
    public GUISkin   _useGuiSkin = null;     

    //! Button show text
    public  string          _text;
}
