/*
 * Provides a dialog page like UiDialog built on UiPageValteLin: Show and Hide switch to ShowModal
 * and CloseModal while _IsModal is set, and these register the page with the UiManager and reset
 * the backdrop fade. DoUpdate advances the fade and DoGUI paints it, then draws the page at its
 * page alpha. When an unfocused mouse-down lands inside, DoGUI raises and focuses the page. Unlike
 * UiDialog, its DoGUI has no drag handling.
 */
using UnityEngine;


[System.Serializable]
public class UiDialogValteLin :  UiPageValteLin {	
	public bool 		_dragHoldDialog;	//是否拖住整个窗口
	public Rect			_dragRect;
	
	/// <summary>
	/// Holds the same modal and darkening behaviour as UiDialog, built on UiPageValteLin.
	/// </summary>
	public UiModalProperty 	_ModalProperty ;
	
	private bool		_IsModal ;
	private bool		_IsDraging;
	
	public UiDialogValteLin () 
	{
	
	}
	
	
	/// <summary>
	/// base.Show avoids re-entering the Show override, which would call ShowModal again.
	/// </summary>
	public virtual  void		ShowModal(  ) 
	{
		_IsModal = true;		
		Singleton<UiManager>.Instance().OpenModal(this);			
		base.Show();
	}
	
	public virtual  void  		CloseModal(  ) 
	{					
		base.Hide();
		Singleton<UiManager>.Instance().CloseModal(this);
		_IsModal = false;
		// Reset after unregistering so the next modal showing fades in from zero.
		_ModalProperty._BackDark.Reset();
	}
	
	public override  void  		Hide(  ) 
	{
		if(_IsModal)
		{
			CloseModal();
		}
		else
		{
			base.Hide();
		}
	}
	
	public override  void  		Show(  ) 
	{
		if(_IsModal)
		{
			ShowModal();
		}
		else
		{
			base.Show();
		}
	}
	
	
	/// <summary>
	/// Changes the fade's target alpha. A fade still in progress uses it from the next Tick; after
	/// the fade has finished, _CurValue stays put until CloseModal resets it.
	/// </summary>
	public virtual  void  		SetModalAlpha(  float alpha ) 
	{
		_ModalProperty._BackDark._DarkAlpha = alpha;
	}
	
	
	public override  void  		DoUpdate(  float deltaTime ) 
	{
		if(!IsVisible())
		{
			return ;
		}
		base.DoUpdate(deltaTime);
		
		if(_ModalProperty._BackDark._DarkWhenModal)
		{
			_ModalProperty._BackDark.Tick(deltaTime);
		}
	}
	
	public override  void  		DoGUI(  UiGuiState guiState ) 
	{
		if( !IsVisible() )
		{
			return;
		}
		
		UiRenderState renderState = new UiRenderState ( guiState ); 
		if(Singleton<UiManager>.Instance().IsSkipEventModal(this, renderState))
		{
			return;
		}
		string name = GetName();		
        if (!string.IsNullOrEmpty(name))
		{
			GUI.SetNextControlName( name );
			GUI.Label(new Rect(0,0,0,0), string.Empty );
		}
		
		UiDialogValteLin self = this;
		
		if(IsScaleWithResolution())
		{	
			UiScaleSetup.PushState();
			GUI.matrix = Singleton<UiManager>.Instance().GetResolutionMat();
		}	
				
		if(_PageProperty._Scale.IsVaild())
		{
			Singleton<UiManager>.Instance().BeginScale( _PageProperty._Scale);	
		}
		
		
		
		//检测焦点
		bool refreshEvent = false;
		// Tested before DrawPage, which may use the event; the page is raised and focused only
		// after the group ends.
		if(Singleton<UiManager>.Instance().GetFocusPage()!=this)
		{  	
			if(Event.current.type ==EventType.MouseDown)
			{
				UiRect mouseRect = GetUiRect();	
				if( mouseRect.IsPointInRect(Event.current.mousePosition)  )
				{
					refreshEvent = true;
				}
			}
		}
				
		
		// Called after the resolution matrix is pushed, but DrawDark swaps in the identity matrix,
		// so the backdrop still spans the whole screen.
		self.DrawDark();		
		
		Rect realRect = _GetRealRect();
		SetRect( realRect );
		GUI.BeginGroup( realRect );
		Color savedColor = GUI.color;
		Color savedContentColor = GUI.contentColor;
		Color savedBackgroudColor = GUI.backgroundColor;
		Color color = GUI.color;
		color.a = _PageProperty._Alpha;
		GUI.color = color;
		Color contentColor = GUI.contentColor;
		contentColor.a = _PageProperty._Alpha;
		GUI.contentColor = contentColor;
		Color backgroundColor = GUI.backgroundColor;
		backgroundColor.a = _PageProperty._Alpha;
		GUI.backgroundColor = backgroundColor;
		
		DrawBackground( renderState);		
		DrawPage( renderState );
		GUI.color = 		savedColor;
		GUI.contentColor = 	savedContentColor;
		GUI.backgroundColor =	savedBackgroudColor;
		GUI.EndGroup();
		
		bool gotMouseDown = false;		
		if(refreshEvent)
		{		
			Singleton<UiManager>.Instance().BringUiPageTop(this);
			Singleton<UiManager>.Instance().SetFocusPage(this);
			gotMouseDown = true;
		}
			
		
		if(_PageProperty._Scale.IsVaild())
		{
			Singleton<UiManager>.Instance().EndScale();
		}
		
		
		
		if(IsScaleWithResolution())
		{
			UiScaleSetup.PopState();
		}
		
		
		
		if(gotMouseDown)
		{
			Event.current.Use();
		}
		
		
	}
	
	void  		DrawDark(  ) 
	{
		//灰暗背景
		if(Event.current.type != EventType.Repaint)
		{
			return;
		}
		if(_IsModal && _ModalProperty._BackDark._DarkWhenModal )
		{
			float savedAlpha = GUI.color.a;
			Matrix4x4 savedMatrix = GUI.matrix ;			
			GUI.matrix = Matrix4x4.identity;
			Color color = GUI.color;
			color.a = _ModalProperty._BackDark.GetCurValue();
			GUI.color = color;
			GUI.DrawTexture( new Rect(0,0, Screen.width,Screen.height), Singleton<UiManager>.Instance().GetBlackTexture (), ScaleMode.StretchToFill , true );							
			color = GUI.color;
			color.a = savedAlpha;
			GUI.color = color;
			GUI.matrix = savedMatrix;
		}	
	}
	
	/// <summary>
	/// With _dragHoldDialog set the whole dialog rect counts; otherwise _dragRect is treated as
	/// relative to the dialog, so _dragRect (0,0,300,30) on a dialog at (100,50) tests the strip
	/// from (100,50), 300 wide and 30 high.
	/// </summary>
	bool IsMouseInDragRect()
	{
		UiRect dialogRect = null;
		if(_dragHoldDialog)
		{
			dialogRect = GetUiRect();
		}
		else
		{
			dialogRect = new UiRect(_dragRect );
			dialogRect.Offset( GetX(), GetY());
		}
		
		if(dialogRect.IsPointInRect(Event.current.mousePosition))
		{
			return true;
		}
		return false;
	}
	
	public override bool UiEvent_MouseUp(int button){
		_IsDraging = false;
		return base.UiEvent_MouseUp(button);
	}
}
