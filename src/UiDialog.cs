//UI,模态对话框类
using UnityEngine;
/// <summary>
/// Drives the fade of the dark backdrop behind a modal dialog: Tick moves a progress value from 0
/// toward 1 over _DarkTime seconds, and GetCurValue gives the alpha DrawDark paints with.
/// </summary>
[System.Serializable]
public  class   UiBackDark {	
	public bool 		_DarkWhenModal ;	//对话框暗化
	public float		_DarkAlpha;	
	public float 		_DarkTime;	
	
	private float 		_ProcessDark ;
	private float 		_CurValue;
	
	public UiBackDark(){
		_DarkWhenModal = false;
		_DarkAlpha = 0.5f;
		_DarkTime = 0.5f;
		_ProcessDark = 0;
		_CurValue = 0;
	}
	
	public UiBackDark( UiBackDark  other) 
	{		
		_DarkWhenModal = other._DarkWhenModal;
		_DarkAlpha = other._DarkAlpha;
		_DarkTime = other._DarkTime;
		_ProcessDark = other._ProcessDark;
		_CurValue = other._CurValue;
		
	}
	
	/// <summary>
	/// Called from CloseModal so the next modal showing fades in again from zero.
	/// </summary>
	public virtual  void  		Reset( ) 
	{
		_ProcessDark = 0;
		_CurValue = 0;
	}
	
	public virtual  float  		GetCurValue(  ) 
	{
		return _CurValue;
	}
	
	public virtual  bool  		IsFinish(  ) 
	{
		if(_ProcessDark < 1.0f)
		{
			return false;			
		}
		return true;
	}
	
	public virtual  void  		Tick(  float deltaTime ) 
	{
		if(IsFinish())
		{
			return ;
		}
		
		// With _DarkTime 0.5 and deltaTime 0.1, progress rises 0.2 a tick and IsFinish is true
		// after five ticks; the last step can pass 1. Once finished, Tick returns early, so
		// _CurValue stays fixed until Reset.
		_ProcessDark += deltaTime/_DarkTime;
		_CurValue = MathExf.EaseLinear(0,_DarkAlpha,_ProcessDark);		
	}
	
}


[System.Serializable]
public class  UiModalProperty  {	
	public UiBackDark 	_BackDark;
	
	public UiModalProperty()
	{
		_BackDark = new UiBackDark();
	}
	
	/// <summary>
	/// Assigns the reference, so both properties share one UiBackDark and ticking or resetting
	/// through either affects both.
	/// </summary>
	public UiModalProperty( UiModalProperty  other  ) 
	{
		_BackDark = other._BackDark;
	}
}


[System.Serializable]
public class UiDialog :  UiPage {	
	public bool 		_DragHoldDialog;	//是否拖住整个窗口
	public UiModalProperty 	_ModalProperty ;											//模态对话框属性
	
	private bool		_IsModal ;
	private bool		_IsDraging;
	
	public UiDialog () 
	{
	}
			
	public virtual  bool  		IsModal(  )    
	{
			return _IsModal;
	}
	
	
	/// <summary>
	/// Calls base.Show, not Show, because the Show override routes back here while _IsModal is true
	/// and would recurse.
	/// </summary>
	public virtual  void  		ShowModal(  ) 
	{
				_IsModal = true;			
				Singleton<UiManager>.Instance().OpenModal(this);			
				base.Show();
	}
	
	/// <summary>
	/// Uses base.Hide for the same reason; the backdrop is reset last so a later modal showing
	/// fades in again.
	/// </summary>
	public virtual  void  		CloseModal(  ) 
	{					
				base.Hide();
				Singleton<UiManager>.Instance().CloseModal(this);
				_IsModal = false;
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
	
	
	public override  void  		DoUpdate(  float deltaTime ) 
	{
		if(!IsVisible())
		{
			return ;
		}
		base.DoUpdate(deltaTime);
		
		// Keyed on _DarkWhenModal alone, so the fade advances even while the dialog is visible but
		// not modal; DrawDark paints it only when modal.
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
        // A zero-size empty label carries the dialog's name as the next control name, so Unity's
        // named-control calls such as GUI.FocusControl can address it.
        if (!string.IsNullOrEmpty(name))
		{
			GUI.SetNextControlName( name );
			GUI.Label(new Rect(0,0,0,0), string.Empty );
		}
		
		// Drawn before the page so the dialog paints over its own backdrop.
		DrawDark();
						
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
		// Checked before DrawPage because a control inside may use the mouse-down, which in Unity
		// turns its type into Used; raising and focusing happen after the group closes.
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
		
		Rect realRect = _GetRealRect();
		SetRect( realRect );
		GUI.BeginGroup( realRect );		
		// The three GUI colours take the page alpha only while the background and page draw, and
		// are restored before EndGroup.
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
		
		
		if(_DragHoldDialog)
		{
			
			if(Event.current.type == EventType.MouseDown )
			{
				if(Event.current.button == 0 || Event.current.button == 1)
				{
					if(IsMouseInPage())  //如果鼠标按下在拖动窗体上
					{
						if(Event.current.button == 0 && IsMouseInDragRect())
						{
							_IsDraging = true;
						}
						Singleton<UiManager>.Instance().SetCapturePage(this, Event.current.mousePosition, (EUM_MouseButton)Event.current.button);
						gotMouseDown = true;						
					}
				}
			}
			
					
			if( Event.current.type == EventType.MouseDrag )
			{
				// Moves only while this page holds a left-button capture that started a drag;
				// mouse-up clears _IsDraging and releases capture.
				if( (Singleton<UiManager>.Instance().GetCapturePage()== this) && 
				    (Singleton<UiManager>.Instance().GetCapturePage_Btn()== EUM_MouseButton.Left) && 
				    _IsDraging )
				{
					UiRect dialogRect = null;
						dialogRect = GetUiRect();										
						
						Vector2 delta = Singleton<UiManager>.Instance().GetMouseDelta();
						float dX = (delta.x);
						float dY = (delta.y);
						// The rect is shifted by the manager's mouse delta truncated to whole
						// pixels (2.7 becomes 2), and the move applies only if the mouse still
						// lies inside the shifted rect.
						dialogRect.Offset( (int)dX , (int)dY );
						if(dialogRect.IsPointInRect(Event.current.mousePosition))
						{
							SetX( (int)(dX + GetX()));
							SetY( (int)(dY + GetY()));
							
							//屏幕吸附
							Rect actRect = new Rect();					
							actRect= GetRect(); //实际Rect
							// Keeps at least half the dialog on screen; actRect.x - GetX() is the
							// gap between the drawn and stored x. With width 200, actRect.x -140
							// and GetX -150, the gap is 10 and SetX stores -110.
							if(actRect.x < -actRect.width*0.5f)
							{
								SetX((int)(-actRect.width*0.5f  -  (actRect.x - GetX())));	
							}
							else if(actRect.x > Screen.width - actRect.width*0.5f)
							{
								SetX( (int )(Screen.width - actRect.width*0.5f - (actRect.x - GetX())));
							}
							
							
							if(actRect.y < -actRect.height*0.5f)
							{
								SetY((int)(-actRect.height*0.5f  -  (actRect.y - GetY())));	
							}
							else if(actRect.y > Screen.height - actRect.height*0.5f)
							{
								SetY( (int )(Screen.height - actRect.height*0.5f - (actRect.y - GetY())));
							}
							
							
							
							gotMouseDown = true;
						}	
					
				}
				
			}
			
		}
			
		
		if(_PageProperty._Scale.IsVaild())
		{
			Singleton<UiManager>.Instance().EndScale();
		}
		
		if(IsScaleWithResolution())
		{
			UiScaleSetup.PopState();
		}
		
		// Marks the event Used so GUI code later in this pass treats it as handled.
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
		// The identity matrix lets the black texture cover the whole screen under any resolution
		// or scale matrix; the earlier matrix and alpha are restored afterwards.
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
	
	bool IsMouseInDragRect()
	{
		UiRect dialogRect = null;
		dialogRect = GetUiRect();
		if(dialogRect.IsPointInRect(Event.current.mousePosition))
		{
			return true;
		}
		return false;
	}
	
	public override bool UiEvent_MouseUp(int button){
		_IsDraging = false;
		
		bool result = base.UiEvent_MouseUp(button);
		
		if(Singleton<UiManager>.Instance().GetCapturePage()== this)
		{
				          Singleton<UiManager>.Instance().ReleaseCapturePage();	
		}
		
		return result;
	}
}
