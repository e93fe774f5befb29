using System;
using UnityEngine;


/// <summary>
/// Per-control anchoring and stretch rules for different screen resolutions; it defaults to
/// top-left with no stretching.
/// </summary>
[Serializable]
public class UiCtrlResolution
{
    public UiCtrlAlign_Horizontal _AlignHorizontal;
    public UiCtrlAlign_Vertical   _AlignVertical;
    public UiCtrlSize_Horizontal  _SizeHorizontal;
    public UiCtrlSize_Vertical    _SizeVertical;
    
    public UiCtrlResolution()
    {
        _AlignHorizontal = UiCtrlAlign_Horizontal.Left;
        _AlignVertical = UiCtrlAlign_Vertical.Top;
        _SizeHorizontal = UiCtrlSize_Horizontal.None;
        _SizeVertical = UiCtrlSize_Vertical.None;
    }
    
    public UiCtrlResolution(UiCtrlResolution other)
    {
        _AlignHorizontal = other._AlignHorizontal;
        _AlignVertical = other._AlignVertical;
        _SizeHorizontal = other._SizeHorizontal;
        _SizeVertical = other._SizeVertical;
    }
}

[Serializable]
public class UiCtrlProperty
{
	// If this option is set true, then the mouse will penetrate this control.
	public bool _PenetrateMouse		= false;
	
	// If this option is set, then the mouse will be captured by this control. 
	public bool _CaptureMouse		= true;
	
	public UiCtrlResolution _ResolutionSetting;
	public UiCtrlProperty()
	{
	}
	
	/// <summary>
	/// _ResolutionSetting is assigned by reference, so the copy and the original share one
	/// resolution object, and changes to it affect both.
	/// </summary>
	public UiCtrlProperty(UiCtrlProperty other)
	{
		_PenetrateMouse		= other._PenetrateMouse;
		_CaptureMouse		= other._CaptureMouse;
        _ResolutionSetting  = other._ResolutionSetting;
	}
}
