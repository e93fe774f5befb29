/*
 * Defines one message list entry as a UI control that holds a head box and rank, name and score
 * labels, and draws them over a background texture. The copy constructors build new child widgets
 * and nine-slicing objects but share the texture references with the source. CreateChild adds the
 * child fields as children, so they must be set first. SetText and SetTitle write straight into
 * the labels, and the entry also carries an id, a read flag and a click flag for callers to track.
 */
using System;
using UnityEngine;
/// <summary>
/// 消息项
/// </summary>
[Serializable]
public class MsgItem : UiControl
{
	public MsgItem ()
	{
		if (cc)
			return;
		_type = MSG_ITEM_TYPE.None;
		_title = string.Empty;
		guiStyle = new GUIStyle();
		cc = true;
	}
	
	public MsgItem (MsgItem other) : base(other)
	{
		// The title, id and click flag are not taken from other, so a copy reports an empty title
		// from GetTitle even though its message label holds the source's text.
		if (!cc)
		{
			_type = MSG_ITEM_TYPE.None;
			_title = string.Empty;
			guiStyle = new GUIStyle();
			cc = true;
		}
		// Each child is created with new, so the copy holds its own widget objects rather than the
		// source's.
		_msg = new UiLabel(other._msg);
		_rank = new UiLabel(other._rank); 
		_score =new UiLabel(other._score); 
		_head = new UiBox(other._head) ;
		
		_OnBtnTexture = other._OnBtnTexture;
		_mBgNormal = other._mBgNormal;
		_mBgHover = other._mBgHover;
		_mBgOnNormal = other._mBgOnNormal;
		_mBgDisable = other._mBgDisable;
		_nineSlicing = new NineSlicing (other._nineSlicing);
		_mAutoSize = other._mAutoSize;
		_mAutoFocusOut = other._mAutoFocusOut;
		_type = other._type;
	}
	
	/// <summary>
	/// Same copy as the one-argument constructor, except the read flag is taken from read instead
	/// of starting false.
	/// </summary>
	public MsgItem (MsgItem other, bool read) : base(other)
	{
		if (!cc)
		{
			_type = MSG_ITEM_TYPE.None;
			_title = string.Empty;
			guiStyle = new GUIStyle();
			cc = true;
		}
		_msg = new UiLabel(other._msg);
		_rank = new UiLabel(other._rank); 
		_score =new UiLabel(other._score); 
		_head = new UiBox(other._head) ;

		_OnBtnTexture = other._OnBtnTexture;
		_mBgNormal = other._mBgNormal;
		_mBgHover = other._mBgHover;
		_mBgOnNormal = other._mBgOnNormal;
		_mBgDisable = other._mBgDisable;
		_nineSlicing = new NineSlicing (other._nineSlicing);
		_mAutoSize = other._mAutoSize;
		_mAutoFocusOut = other._mAutoFocusOut;		
		_read = read;
		_type = other._type;
	}
	
	public virtual int GetId ()
	{
		return _mId;
	}
	
	public virtual void SetId (int id)
	{
		_mId = id;
	}
	
	public virtual bool GetRead()
	{
		return _read;
	}
	
	public virtual void SetRead(bool read)
	{
		_read = read;
	}
	
	public virtual bool GetClick ()
	{
		return _click;
	}
	
	public virtual void SetClick(bool click)
	{
		_click = click;
	}
	
	public virtual string GetTitle ()
	{
		return _title;
	}
	
	public virtual void SetTitle (string text)
	{
		_title = text;
		// SetTitle keeps _title and the message label in step, while SetText later overwrites the
		// label and leaves _title unchanged.
		_msg.SetText(_title);
	}

	/// <summary>
	/// 创建子节点
	/// </summary>
	public override void CreateChild ()
	{
		AddChild(_head);
		AddChild(_msg);
		AddChild(_rank);
		AddChild(_score);
	}
	
	public virtual void Read ()
	{
		_read = true;
	}
	
	public virtual void SetText (string rank, string name, string score)
	{		
		_msg.SetText(name);
		_rank.SetText(rank);
		_score.SetText(score);
	}

	protected override void Draw (UiRenderState renderState)
	{
		
		// Painting happens only on repaint events, and layout and input events return without
		// drawing.
		if(Event.current.type != EventType.Repaint)
			return;
		Rect rect = GetRect();
		// A disabled entry uses _OnBtnTexture and an enabled one uses _mBgNormal; if the matching
		// texture is missing, no background is drawn but the children still are.
		if(_OnBtnTexture && !IsEnable())
		{
			if(_nineSlicing.mUseNineSlicing)
				UiDraw.DrawNineSlicingTexture(rect, _OnBtnTexture, _nineSlicing);
			else
				GUI.DrawTexture(rect, _OnBtnTexture, ScaleMode.StretchToFill, true);
		}
		else if(IsEnable() && _mBgNormal)
		{
			if(_nineSlicing.mUseNineSlicing)
				UiDraw.DrawNineSlicingTexture(rect, _mBgNormal, _nineSlicing);
			else
				GUI.DrawTexture(rect, _mBgNormal, ScaleMode.StretchToFill, true);
		}
		// Inside the group, child rects are relative to the entry's top-left corner rather than
		// the screen.
		GUI.BeginGroup(rect);
			_msg.Render(renderState);
			_rank.Render(renderState);
			_score.Render(renderState);
			_head.Render(renderState);
		GUI.EndGroup();		
	}

	bool cc = false;
	public UiLabel _rank = null;
	public UiLabel _msg = null;
	public UiLabel _score = null;
	public UiBox _head = null;
	public Texture2D _OnBtnTexture = null;
	public Texture2D _mBgNormal = null;
	public Texture2D _mBgHover = null;
	public  Texture2D _mBgOnNormal = null;
	public  Texture2D _mBgDisable = null;
	public NineSlicing _nineSlicing;
	public MSG_ITEM_TYPE _type = MSG_ITEM_TYPE.None;
	public bool _mAutoSize = false;
	public bool _mAutoFocusOut = false;
	public Vector2 _ScrollPos = new Vector2(0f,0f);
	int _mId = 0;
	bool _read = false;
	string _title = string.Empty;
	bool _click = false;
	GUIStyle guiStyle = null;
};//public class MsgItem : UiControl
