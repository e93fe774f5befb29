/*
 * Builds a vertical menu of UiButtonEx rows from the serialized _CommandList, one button per Cmd
 * with its name as text and its command number as user data. CreateChild creates and styles the
 * buttons, then lays them out. A left click is mapped back to the button's index and passed to
 * DoMenuCommand. If that returns true, the menu closes through UiManager.HideMenu when it is the
 * current menu, or hides itself otherwise.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class UiCommandMenu : UiMenu
{
	[System.Serializable]
	public class Cmd
	{
		public	string	mName;
		public	int		mCmd;
	}
	
	public	UiSize			_Border; 
	public	int				_ItemHeight;
	public	int				_ItemSpace;
	
	public	Color			_ItemNormalColor;
	public	Color			_ItemMouseOverColor;
	public	Color			_ItemMouseClickColor;
	public	int				_ItemTextFontSize;		
	public	FontStyle		_ItemTextFontStyle;
	public	TextAnchor		_ItemTextAlignment;
	public	RectOffset		_ItemContainOffset;
	
	public 	List<Cmd> 				_CommandList;
	
	/// <summary>
	/// Runs parallel to _CommandList: CreateChild adds one button per command in order, and
	/// SetCommand and DoMeneuButton rely on matching indexes.
	/// </summary>
	private List<UiButtonEx>		_CmdBtnList;
	
	public UiCommandMenu()
	{
		_ItemHeight				= 18; 
		_ItemNormalColor		= Color.black;
		_ItemMouseOverColor		= Color.black;
		_ItemMouseClickColor	= Color.black;		
		_ItemTextFontStyle		= FontStyle.Normal;
		_ItemTextAlignment		= TextAnchor.MiddleLeft;
		
		_CommandList			= new List<Cmd>();
		_CmdBtnList				= new List<UiButtonEx>();
	}

	protected override void CreateChild()
	{
		for( int i = 0; i < _CommandList.Count; i++ )
		{
			UiButtonEx cmdBtn = new UiButtonEx();
			_CmdBtnList.Add(cmdBtn);
			AddControl(cmdBtn);
			
			cmdBtn.Init();
			cmdBtn.SetText(_CommandList[i].mName);
			cmdBtn.SetUserData(_CommandList[i].mCmd);
			cmdBtn.SetTextColor(_ItemNormalColor, _ItemMouseOverColor, _ItemMouseClickColor);
			cmdBtn.SetItemFont(_ItemTextFontSize, _ItemTextFontStyle, _ItemTextAlignment);
			cmdBtn.SetAutoFitSize(false);
		}
		
		MakeupMenuItem();
	}
	
	//
	// Adjust the button's gui-rect to fit the size.
	//
	protected virtual void MakeupMenuItem()
	{
		// width accumulates the vertical position from the top border _Border.height, while height
		// holds the left inset _Border.width. E.g. a 4x3 border, 18-pixel items and three visible
		// buttons in a 100-wide menu place buttons at x=4 and y=3, 21 and 39, each 92 wide.
		int width	= _Border.height;
		int height	= _Border.width;
		int buttonWidth	= GetWidth() - _Border.width * 2;
		
		for(int i = 0; i < _CmdBtnList.Count; ++i)
		{
			UiButtonEx button = _CmdBtnList[i];			
			// Hidden buttons are skipped and take no row.
			if( button.IsVisible() == false )
				continue;			
			button.SetX(height);
			button.SetY(width);
			button.SetWidth(buttonWidth);
			button.SetHeight(_ItemHeight);
			width += _ItemHeight;
		}
		// Height is set only when the menu has none; the example gives 57 + 3 = 60.
		if( GetHeight() == 0 )
			SetHeight(width + _Border.height);
	}
	
	protected virtual void SetCommand(int index, int cmd)
	{
		// Out-of-range indexes are ignored; otherwise the stored command and the button's user
		// data change together.
		if( index >= 0 && index < _CommandList.Count )
		{
			_CommandList[index].mCmd = cmd;
		    _CmdBtnList[index].SetUserData(cmd);
		}
	}
	
	//
	// Find the corresponding button is clicked.
	//
	protected virtual void DoMeneuButton(UiButtonEx button)
	{
		for(int i = 0; i < _CmdBtnList.Count; ++i)
		{
			if( _CmdBtnList[i] == button )
			{
				// The command passed is the button's user data, which CreateChild and SetCommand
				// keep equal to mCmd.
				if(DoMenuCommand(i, button.GetUserData()))
				{
					if(Singleton<UiManager>.Instance().GetCurMenu() == this)
					   Singleton<UiManager>.Instance().HideMenu();
					else
					   Hide();
				}
				break;
			}
		}
	}
	
	protected virtual bool DoMenuCommand(int index, int cmd)
	{
		// Subclasses override this; returning true closes the menu, false keeps it open.
		return true;
	}
	
	public override void OnButtonExClick(UiButtonEx button, int type)
	{
		// Click types other than 0 are ignored.
		if( type == 0) // LButton Clicked
			DoMeneuButton(button);
	}
}
