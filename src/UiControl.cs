/*
 * Implements the base control for a Unity IMGUI interface. Each control holds a rectangle local to
 * its parent, visibility, alpha and a list of child controls, and keeps references to its owning
 * page and an optional parent control. Startup or AddChild ties a control to its page, lets a
 * subclass build children through CreateChild, starts those children, then records the starting
 * rectangle and initialises the animations. Each frame DoUpdate advances animations depth-first,
 * while Render reads the current GUI event to detect size changes on Layout and to apply rotation,
 * scale, movement and fade on Repaint before drawing children inside a GUI group. Hit testing
 * walks children from last to first, and resolution and size events are pushed down the whole
 * tree.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// UI控件基类
/// </summary>
[Serializable]
public class UiControl : IUiCtrlMsg
{
    /// <summary>
    /// 控件名称
    /// </summary>
    public string _Name ;
    /// <summary>
    /// Position and size are local: the default Draw opens a GUI group on this rectangle, so a
    /// child's coordinates are offsets from its parent's top-left corner, and GetGlobalRect adds
    /// the ancestors back in.
    /// </summary>
    public float _PosX ;
    public float _PosY ;
    public float _Width ;
    public float _Height ;
    /// <summary>
    /// These integer offsets are added in GetMaskRect after the rectangle has gone through the
    /// scale matrix, so they are in scaled units; for example a mask offset X of -4 moves the
    /// mask's left edge four scaled units to the left.
    /// </summary>
    public int _MaskOffsetX ;
    public int _MaskOffsetY ;
    public int _MaskOffsetWidth ;
    public int _MaskOffsetHeight ;

    /// <summary>
    /// 控件透明度，取值为0~1
    /// </summary>
    public float _Alpha ;
    /// <summary>
    /// 控件是否可见
    /// </summary>
    public bool mIsVisible ;
    /// <summary>
    /// 控件是否可用
    /// </summary>
    public bool mIsEnable ;
    /// <summary>
    /// 控件属性数据
    /// </summary>
    public UiCtrlProperty _Property ;
    /// <summary>
    /// 控件提示数据
    /// </summary>
    public UiTipsInfo _TipsInfo ;
    /// <summary>
    /// 透视角度缩放数据
    /// </summary>
    public PivotRotateAndScale _PivotRotateAndScale ;
    /// <summary>
    /// 控件淡入淡出动画数据
    /// </summary>
    public FadeAnimInfo _FadeAnimInfo ;
    /// <summary>
    /// 自动旋转角度数据
    /// </summary>
    public AutoRotate _AutoRotate ;
    /// <summary>
    /// 缩放动画数据
    /// </summary>
    public ScaleAnim _ScaleAnim ;
    /// <summary>
    /// 移动动画数据
    /// </summary>
    public MoveAnim _MoveAnim ;
    /// <summary>
    /// 淡入淡出动画数据
    /// </summary>
    public FadeAnimEx _FadeAnimEx ;
    /// <summary>
    /// 滚动时偏移数据
    /// </summary>
    public Vector2 _ScrollOffset ;

    /// <summary>
    /// UI消息接收器
    /// </summary>
    private IUiMsg _UiMsg ;

    /// <summary>
    /// 控件的父亲（页面）
    /// </summary>
    private UiPage _parent ;
    /// <summary>
    /// When set, GetGlobalRect and IsRealVisible walk up through this control instead of going
    /// straight to the page; SetParent(UiControl) also copies the page from it.
    /// </summary>
    private UiControl _parentCtrl ;

    /// <summary>
    /// UI坐标转换器
    /// </summary>
    private UiPosTransform mPosTransform ;

    /// <summary>
    /// 控件的孩子列表
    /// </summary>
    protected List<UiControl> _ChildList ;

    /// <summary>
    /// 控件关联的用户数据
    /// </summary>
    private int _UserData ;

    /// <summary>
    /// 状态栈数据，arpg中用到，记录上一次操作状态
    /// </summary>
    [Serializable]
    public class SaveState
    {
        /// <summary>
        /// Baseline rectangle written by DoInit, SaveState_CurPosition and each Layout pass of a
        /// visible control; DoCheckChangePosition compares the current width and height against it
        /// to detect a size change.
        /// </summary>
        public Rect _Position ;

        public SaveState()
        {
            _Position = new Rect(0, 0, 0, 0);
        }

        public SaveState(SaveState other)
        {
            this._Position = other._Position;
        }
    }

    protected SaveState _SaveState ;

    /// <summary>
    /// Every nested animation and state object is created here, so Render, DoInit and DoUpdate can
    /// use them without null checks; user data starts at -1, alpha at 1, and the control starts
    /// visible and enabled.
    /// </summary>
    public UiControl()
    {
        // default value
        _Name = string.Empty;
        _Alpha = 1.0f;
        mIsVisible = true;
        mIsEnable = true;
        _Property = new UiCtrlProperty();
        _TipsInfo = new UiTipsInfo();
        _ChildList = new List<UiControl>();
        _UserData = -1;

        _PivotRotateAndScale = new PivotRotateAndScale();
        _FadeAnimInfo = new FadeAnimInfo();
        _AutoRotate = new AutoRotate();
        _ScaleAnim = new ScaleAnim();
        _MoveAnim = new MoveAnim();
        _FadeAnimEx = new FadeAnimEx();

        _SaveState = new SaveState();
    }

    /// <summary>
    /// Property, tips and every animation object are rebuilt through their own copy constructors,
    /// so later edits to them do not reach other. Alpha, scroll offset, parent page, parent
    /// control, message receiver, position transform and children are not taken from other: the
    /// copy starts with alpha 1, no parents and an empty child list.
    /// </summary>
    public UiControl(UiControl other)
    {
        // default value
        _Name = string.Empty;
        _Alpha = 1.0f;
        mIsVisible = true;
        mIsEnable = true;
        _Property = new UiCtrlProperty();
        _TipsInfo = new UiTipsInfo();
        _ChildList = new List<UiControl>();
        _UserData = -1;

        this._Name = other._Name;
        this._PosX = other._PosX;
        this._PosY = other._PosY;
        this._Width = other._Width;
        this._Height = other._Height;
        this._MaskOffsetX = other._MaskOffsetX;
        this._MaskOffsetY = other._MaskOffsetY;
        this._MaskOffsetWidth = other._MaskOffsetWidth;
        this._MaskOffsetHeight = other._MaskOffsetHeight;

        this.mIsVisible = other.mIsVisible;
        this.mIsEnable = other.mIsEnable;
        this._Property = new UiCtrlProperty(other._Property);
        this._TipsInfo = new UiTipsInfo(other._TipsInfo);

        this._UserData = other._UserData;

        _PivotRotateAndScale = new PivotRotateAndScale(other._PivotRotateAndScale);
        _FadeAnimInfo = new FadeAnimInfo(other._FadeAnimInfo);
        _AutoRotate = new AutoRotate(other._AutoRotate);
        _ScaleAnim = new ScaleAnim(other._ScaleAnim);
        _MoveAnim = new MoveAnim(other._MoveAnim);
        _FadeAnimEx = new FadeAnimEx(other._FadeAnimEx);

        // SaveState holds a Rect, a value type, so the copy gets its own baseline rectangle.
        _SaveState = new SaveState(other._SaveState);
    }

    /// <summary>
    /// 获取控件的孩子列表
    /// </summary>
    /// <returns>控件的孩子列表</returns>
    public virtual List<UiControl> GetChildList() { return _ChildList; }

    /// <summary>
    /// 播放缩放动画
    /// </summary>
    public virtual void PlayScaleAnim()
    {
        // Only the flag is set: elapsed time and segment index carry on from where they were, so a
        // scale animation paused by this flag alone resumes rather than restarts.
        _ScaleAnim.mPlay = true;
    }
    /// <summary>
    /// 停止缩放动画
    /// </summary>
    public virtual void StopScaleAnim()
    {
        // Reset after clearing the flag rewinds time and segment index, so the next PlayScaleAnim
        // starts from the first keyframe.
        _ScaleAnim.mPlay = false;
        _ScaleAnim.Reset();
    }
    /// <summary>
    /// 缩放动画状态重置
    /// </summary>
    public virtual void ResetScaleAnim()
    {
        _ScaleAnim.Reset();
    }

    /// <summary>
    /// 播放淡入淡出动画
    /// </summary>
    public virtual void PlayFadeAnim()
    {
        // Play only raises the flag and keeps the elapsed time; StopFadeAnim is the call that
        // rewinds the fade to its start values.
        _FadeAnimInfo.Play();
    }
    /// <summary>
    /// 停止淡入淡出动画
    /// </summary>
    public virtual void StopFadeAnim()
    {
        _FadeAnimInfo.Stop();
    }

    /// <summary>
    /// 设置透视中心点
    /// </summary>
    /// <param name="pivot">透视中心点</param>
    /// <remarks>
    /// 透视中心点参考控件左上角的位置
    /// </remarks>
    public virtual void SetPivotPos(Vector2 pivot)
    {
        // Render overwrites the pivot with the control's centre on every repaint while
        // _AlwaysCenter is true, which is the default, so a pivot set here only lasts if that flag
        // has been cleared.
        if (_PivotRotateAndScale != null)
            _PivotRotateAndScale._Pivot = pivot;
    }

    /// <summary>
    /// 设置控件旋转角度
    /// </summary>
    /// <param name="angle">旋转角度</param>
    public virtual void SetPivotRotate(float angle)
    {
        // While the AutoRotate animation plays, Render replaces this angle with the accumulated
        // rotation on every repaint.
        if (_PivotRotateAndScale != null)
            _PivotRotateAndScale._Angle = angle;
    }
    /// <summary>
    /// 获取控件旋转角度
    /// </summary>
    /// <returns>旋转角度</returns>
    public virtual float GetPivotRotate()
    {
        // The null branch returns 0, the same as the default angle of a new PivotRotateAndScale.
        return (_PivotRotateAndScale != null) ? _PivotRotateAndScale._Angle : 0;
    }

    /// <summary>
    /// 设置控件缩放
    /// </summary>
    /// <param name="x">水平方向</param>
    /// <param name="y">竖直方向</param>
    public virtual void SetPivotScale(float x, float y)
    {
        SetPivotScale(new Vector2(x, y));
    }
    /// <summary>
    /// 设置控件缩放
    /// </summary>
    /// <param name="scale">缩放值</param>
    public virtual void SetPivotScale(Vector2 scale)
    {
        // While the scale animation plays, Render replaces this value with the animation's current
        // scale on every repaint.
        if (_PivotRotateAndScale != null)
            _PivotRotateAndScale._Scale = scale;
    }
    /// <summary>
    /// 获取控件缩放
    /// </summary>
    /// <returns>缩放值，其x和y分量代表水平和竖直方向的缩放值</returns>
    public virtual Vector2 GetPivotScale()
    {
        // Falls back to Vector2.one, which leaves the control unscaled, when no rotate-and-scale
        // data exists.
        return (_PivotRotateAndScale != null) ? _PivotRotateAndScale._Scale : Vector2.one;
    }

    /// <summary>
    /// 设置滚动偏移
    /// </summary>
    /// <param name="offset">偏移值</param>
    public virtual void SetScrollOffset(Vector2 offset)
    {
        _ScrollOffset = offset;
    }

    /// <summary>
    /// 添加子控件
    /// </summary>
    /// <param name="ctrl">子控件</param>
    public virtual void AddChild(UiControl ctrl)
    {
        // The parent must be set before Internal_Startup so the child can copy the page and its
        // coordinate transform; the child is appended last, which makes it drawn after its
        // siblings and hit-tested before them. The list does not check for duplicates.
        ctrl.SetParent(this);
        ctrl.Internal_Startup();
        _ChildList.Add(ctrl);
    }

    /// <summary>
    /// 设置控件的alpha值
    /// </summary>
    /// <param name="a">控件的alpha值</param>
    public virtual void SetAlpha(float a)
    {
        _Alpha = a ;
    }

    /// <summary>
    /// 添加多个子控件
    /// </summary>
    /// <param name="ctrlList">控件列表</param>
    public virtual void AddChild(UiControl[] ctrlList)
    {
        // Each control goes through the single-control AddChild in array order, so the last
        // element ends up topmost for drawing and hit testing.
        for (int i = 0; i < ctrlList.Length; i++)
        {
            AddChild(ctrlList[i]);
        }
    }

    /// <summary>
    /// 摘除子控件
    /// </summary>
    /// <param name="ctrl">指定摘除的节点。</param>
    public virtual void DeleteChild(UiControl ctrl)
    {
        // A typed null is needed because SetParent(null) would be ambiguous between the UiPage and
        // UiControl overloads; with null the UiControl overload clears only the parent control and
        // keeps the page and message receiver.
        UiControl tmp = null;

        ctrl.SetParent(tmp);
        // List.Remove removes only the first matching entry and does nothing if the control is not
        // in this list.
        _ChildList.Remove(ctrl);
    }

    /// <summary>
    /// 清除所有子控件
    /// </summary>
    public virtual void ClearChild()
    {
        // Unlike DeleteChild, this does not clear the children's parent references; it only
        // empties the list.
        _ChildList.Clear();
    }

    /// <summary>
    /// 设置控件的名称
    /// </summary>
    /// <param name="name">控件的名称</param>
    public virtual void SetName(string name)
    {
        _Name = name;
    }

    /// <summary>
    /// 获取控件的名称
    /// </summary>
    /// <returns>控件的名称</returns>
    public virtual string GetName()
    {
        return _Name;
    }

    /// <summary>
    /// 设置控件的位置
    /// </summary>
    /// <param name="x">控件的x位置</param>
    /// <param name="y">控件的y位置</param>
    public virtual void SetPos(float x, float y)
    {
        // Going through SetX and SetY lets subclasses that override those setters react to every
        // position change.
        SetX(x);
        SetY(y);
    }
    /// <summary>
    /// 设置控件的位置
    /// </summary>
    /// <param name="pos">控件的位置点</param>
    public virtual void SetPos(Vector2 pos)
    {
        SetX(pos.x);
        SetY(pos.y);
    }
    /// <summary>
    /// 设置控件的位置
    /// </summary>
    /// <param name="offset">控件的位置偏移值</param>
    public virtual void SetPos(UiOffset offset)
    {
        SetX(offset.x);
        SetY(offset.y);
    }
    /// <summary>
    /// 获取控件的位置
    /// </summary>
    /// <returns>控件的位置</returns>
    public virtual Vector2 GetPos()
    {
        return new Vector2(GetX(), GetY());
    }

    /// <summary>
    /// 获取控件的位置与大小
    /// </summary>
    /// <returns>控件的位置与大小</returns>
    public virtual Rect GetRect()
    {
        // The result is local to the parent group, not screen space; use GetGlobalRect for the
        // accumulated position.
        return new Rect(GetX(), GetY(), GetWidth(), GetHeight());
    }

    /// <summary>
    /// 获取控件的位置与大小
    /// </summary>
    /// <returns>控件的位置与大小</returns>
    public virtual UiRect GetUiRect()
    {
        // Each value is truncated toward zero by the int cast, so for example an x of 12.9 becomes
        // 12 and -1.5 becomes -1.
        return new UiRect((int)GetX(), (int)GetY(), (int)GetWidth(), (int)GetHeight());
    }

    /// <summary>
    /// 获取镂空区域
    /// </summary>
    /// <returns>镂空区域</returns>
    public virtual Rect GetMaskRect()
    {
        // Starting from the global rectangle, both the origin and the width-height pair are passed
        // through the UiManager scale matrix, and then the mask offsets are added. With a matrix
        // that only scales by 2, a global rect (10, 20, 100, 50) and offsets (-5, -5, 10, 10) give
        // (15, 35, 210, 110).
        Rect rtn = GetGlobalRect();
        Vector2 originPos = Singleton<UiManager>.Instance().GetScaleMatrix().MultiplyPoint3x4(new Vector3(rtn.x, rtn.y));
        Vector2 actualSize = Singleton<UiManager>.Instance().GetScaleMatrix().MultiplyPoint3x4(new Vector3(rtn.width, rtn.height));
        rtn.x = originPos.x;
        rtn.y = originPos.y;
        rtn.width = actualSize.x;
        rtn.height = actualSize.y;
        rtn.x = rtn.x + _MaskOffsetX;
        rtn.y = rtn.y + _MaskOffsetY;
        rtn.width = rtn.width + _MaskOffsetWidth;
        rtn.height = rtn.height + _MaskOffsetHeight;

        return rtn;
    }

    /// <summary>
    /// 获取控件在屏幕中的位置与大小
    /// </summary>
    /// <returns>控件在屏幕中的位置与大小</returns>
    public virtual Rect GetGlobalRect()
    {
        Rect rect;
        // Positions add up recursively: with a page at (100, 50), a top control at (10, 10) and
        // its child at (5, 5), the top control is at (110, 60) and the child at (115, 65). Width
        // and height are never scaled here.
        if (_parentCtrl != null)
        {
            Rect rt = _parentCtrl.GetGlobalRect();
            rect = new Rect(rt.x + GetX(), rt.y + GetY(),
                        GetWidth(), GetHeight());
        }
        else
        {
            // With neither a parent control nor a page, the local rectangle is returned unchanged,
            // which is the same as treating the page origin as (0, 0).
            if (!_parent)   //某些特殊情况下GetGlobalRect比Render的时机还早
                rect = GetRect();

            else
                rect = new Rect(GetX() + _parent.GetX(), GetY() + _parent.GetY(),
                        GetWidth(), GetHeight());
        }
        return rect;
    }

    /// <summary>
    /// 设置控件的位置与大小
    /// </summary>
    /// <param name="x">控件的x位置</param>
    /// <param name="y">控件的y位置</param>
    /// <param name="width">控件的宽度</param>
    /// <param name="height">控件的高度</param>
    public virtual void SetRect(float x, float y, float width, float height)
    {
        SetX(x);
        SetY(y);
        SetWidth(width);
        SetHeight(height);
    }
    /// <summary>
    /// 设置控件的位置与大小
    /// </summary>
    /// <param name="rect">控件的位置与大小</param>
    public virtual void SetRect(Rect rect)
    {
        SetX(rect.x);
        SetY(rect.y);
        SetWidth(rect.width);
        SetHeight(rect.height);
    }
    /// <summary>
    /// 设置控件的位置与大小
    /// </summary>
    /// <param name="rect">控件的位置与大小</param>
    public virtual void SetRect(UiRect rect)
    {
        SetX(rect.x);
        SetY(rect.y);
        SetWidth(rect.width);
        SetHeight(rect.height);
    }

    /// <summary>
    /// 设置控件的x位置
    /// </summary>
    /// <param name="x">x位置</param>
    public virtual void SetX(float x)
    {
        _PosX = x;
    }
    /// <summary>
    /// 设置控件的y
    /// </summary>
    /// <param name="y">y位置</param>
    public virtual void SetY(float y)
    {
        _PosY = y;
    }
    /// <summary>
    /// 设置控件的宽度
    /// </summary>
    /// <param name="width">控件的宽度</param>
    public virtual void SetWidth(float width)
    {
        _Width = width;
    }
    /// <summary>
    /// 设置控件的高度
    /// </summary>
    /// <param name="height">控件的高度</param>
    public virtual void SetHeight(float height)
    {
        _Height = height;
    }

    /// <summary>
    /// 获取控件的x位置
    /// </summary>
    /// <returns>控件的x位置</returns>
    public virtual float GetX()
    {
        return _PosX;
    }
    public virtual float GetXF()
    {
        return (float)_PosX;
    }
    /// <summary>
    /// 获取控件的y位置
    /// </summary>
    /// <returns>控件的y位置</returns>
    public virtual float GetY()
    {
        return _PosY;
    }

    public virtual float GetYF()
    {
        return (float)_PosY;
    }

    /// <summary>
    /// 获取控件的宽度
    /// </summary>
    /// <returns>控件的宽度</returns>
    public virtual float GetWidth()
    {
        return _Width;
    }

    public virtual float GetWidthF()
    {
        return (float)_Width;
    }

    public virtual float GetActualWidth()
    {
        // The width is truncated to an int before conversion, so 99.7 is converted as 99;
        // mPosTransform is only set once Startup or Internal_Startup has run with a page.
        return mPosTransform.GetWidth((int)_Width);
    }



    /// <summary>
    /// 获取控件的高度
    /// </summary>
    /// <returns>控件的高度</returns>
    public virtual float GetHeight()
    {
        return _Height;
    }

    public virtual float GetHeightF()
    {
        return (float)_Height;
    }

    public virtual float GetActualHeight()
    {
        return mPosTransform.GetHeight((int)_Height); 
            
    }

    /// <summary>
    /// 设置页面的父亲，即所属页面
    /// </summary>
    /// <param name="page">页面</param>
    public virtual void SetParent(UiPage page)
    {
        // If the message receiver is still the old page (or both are null), it follows the control
        // to the new page; a receiver installed through SetMsg that differs from the page is kept.
        bool bSame = false;

        if (_UiMsg == _parent)
            bSame = true;

        _parent = page;

        if (bSame)
            _UiMsg = _parent;
    }

    public virtual UiPage GetParentPage()
    {
        return _parent;
    }

    public virtual void SetParent(UiControl ctrl)
    {
        // For a non-null parent control, the page is copied from it and the receiver is replaced
        // by that page, overriding any receiver set through SetMsg; a null argument clears only
        // the parent control.
        _parentCtrl = ctrl;

        if (_parentCtrl != null)
        {
            _parent = _parentCtrl.GetParentPage();
            _UiMsg = _parent;
        }
    }

    public virtual UiControl GetParentCtrl()
    {
        return _parentCtrl;
    }

    /// <summary>
    /// 设置UI消息接收器
    /// </summary>
    /// <param name="msg">UI消息接收器</param>
    public virtual void SetMsg(IUiMsg msg)
    {
        this._UiMsg = msg;
    }

    /// <summary>
    /// 获取UI消息接收器
    /// </summary>
    /// <returns>UI消息接收器</returns>
    public virtual IUiMsg GetUiMsg()
    {
        return _UiMsg;
    }

    /// <summary>
    /// 设置控件的可见性
    /// </summary>
    /// <param name="show">是否显示</param>
    public virtual void SetVisible(bool show)
    {
        // Routing through Show and Hide lets subclasses that override them react when visibility
        // changes through this setter.
        if (show)
            Show();
        else
            Hide();
    }
    /// <summary>
    /// 显示
    /// </summary>
    public virtual void Show()
    {
        this.mIsVisible = true ;
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    public virtual void Hide()
    {
        this.mIsVisible = false;
    }
    /// <summary>
    /// 获取控件可见性
    /// </summary>
    /// <returns>控件可见性</returns>
    public virtual bool IsVisible()
    {
        return this.mIsVisible ;
    }

    /// <summary>
    /// 获取带完整路径的控件可见性
    /// </summary>
    /// <returns>控件及其父级是否都可见</returns>
    public virtual bool IsRealVisible()
    {
        // A control counts as shown only if it and every ancestor control are visible; the topmost
        // control then defers to its page's IsVisible, and a control with neither parent is
        // treated as visible.
        if (!IsVisible())
            return false;

        if (GetParentCtrl() != null)
        {
            UiControl ctrl = GetParentCtrl();
            return ctrl.IsRealVisible();
        }
        else if (GetParentPage())
        {
            UiPage page = GetParentPage();
            return page.IsVisible();
        }

        return true;
    }

    /// <summary>
    /// 设置控件的可用性
    /// </summary>
    /// <param name="enable">可用性</param>
    public virtual void Enable(bool enable)
    {
        this.mIsEnable = enable;
    }
    /// <summary>
    /// 获取控件的可用性
    /// </summary>
    /// <returns>控件的可用性</returns>
    public virtual bool IsEnable()
    {
        return this.mIsEnable ;
    }

    /// <summary>
    /// 获取UI坐标转换器
    /// </summary>
    /// <returns>UI坐标转换器</returns>
    public virtual UiPosTransform GetPosTransform()
    {
        return mPosTransform;
    }

    /// <summary>
    /// 设置控件的用户数据
    /// </summary>
    /// <param name="data">用户数据</param>
    public virtual void SetUserData(int data)
    {
        _UserData = data;
    }
    /// <summary>
    /// 获取控件的用户数据
    /// </summary>
    /// <returns>控件的用户数据</returns>
    public virtual int GetUserData()
    {
        return _UserData;
    }

    /// <summary>
    /// 控件是否穿透鼠标
    /// </summary>
    /// <returns>是否穿透</returns>
    public virtual bool IsPenetrateMouse()
    {
        // A penetrating control fails PointOnThis, so GetPointTopCtrl skips it and, because
        // children are only searched after their parent is hit, its whole subtree as well.
        return _Property._PenetrateMouse;
    }
    /// <summary>
    /// 设置控件是否穿透鼠标
    /// </summary>
    /// <param name="val">穿透与否</param>
    public virtual void SetPenetrateMouse(bool val)
    {
        _Property._PenetrateMouse = val;
    }

    /// <summary>
    /// 控件是否捕获鼠标
    /// </summary>
    /// <returns>是否捕获鼠标</returns>
    public virtual bool IsCaptureMouse()
    {
        return _Property._CaptureMouse;
    }
    /// <summary>
    /// 设置控件是否捕获鼠标
    /// </summary>
    /// <param name="val">控件是否捕获鼠标</param>
    public virtual void SetCaptureMouse(bool val)
    {
        _Property._CaptureMouse = val;
    }

    /// <summary>
    /// 控件启动
    /// </summary>
    /// <param name="uipage">控件所属页面</param>
    public virtual void Startup(UiPage uipage)
    {
        // The page must be non-null, since its coordinate transform is read at once. Children
        // created by CreateChild are started with the same page before this control's DoInit, so
        // each child's baseline rectangle and animations are ready before the parent's Init hook
        // runs.
        _parent = uipage ;
        mPosTransform = _parent.GetPosTransform();

        CreateChild();
        for (int i = 0; i < _ChildList.Count; i++)
        {
            _ChildList[i].Startup(uipage);
        }

        DoInit();
    }

    /// <summary>
    /// 控件内部启动
    /// </summary>
    private void Internal_Startup()
    {
        // Reached from AddChild after SetParent(this); if the parent control has no page yet, the
        // transform is not set and the children are started with a null page.
        if (_parent)
            mPosTransform = _parent.GetPosTransform();

        CreateChild();
        for (int i = 0; i < _ChildList.Count; i++)
        {
            _ChildList[i].Startup(_parent);
        }

        DoInit();
    }

    /// <summary>
    /// 控件初始化操作
    /// </summary>
    protected virtual void DoInit()
    {
        // The current rectangle becomes the baseline for the first DoCheckChangePosition, so a
        // size set before startup is not reported as a change; the animations are initialised
        // before the subclass Init hook.
        _SaveState._Position = GetRect();

        _FadeAnimInfo.Init();
        _ScaleAnim.Init();
        _MoveAnim.Init();
        _FadeAnimEx.Init();

        Init();
    }

    /// <summary>
    /// 检查控件坐标或宽高是否因屏幕分辨率改变而自动变化
    /// </summary>
    public virtual void DoCheckChangePosition()
    {
        // Only a width or height change fires the event; a move just updates the baseline. With a
        // saved size of 100x50 and a current size of 150x50, the delta is (50, 0) and the old size
        // is (100, 50), both truncated to ints.
        Rect lastpos = _SaveState._Position;
        Rect newpos = GetRect();
        if (lastpos.width != GetWidth() || lastpos.height != GetHeight())
        {
            int dx = (int)(GetWidth() - lastpos.width);
            int dy = (int)(GetHeight() - lastpos.height);

            UiSize osz = new UiSize((int)lastpos.width, (int)lastpos.height);
            UiSize nsz = new UiSize(dx, dy);

            this.UiEvent_OnSizeChanged(nsz, osz);
        }
        _SaveState._Position = newpos;
    }

    /// <summary>
    /// 保存控件当前位置至_SaveState中，以备恢复至原状态的需要
    /// </summary>
    protected virtual void SaveState_CurPosition()
    {
        // Resetting the baseline here means the next Layout pass reports no size change for edits
        // made before this call.
        _SaveState._Position = GetRect();
    }

    /// <summary>
    /// 渲染控件
    /// </summary>
    /// <param name="renderState">渲染状态</param>
    public virtual void Render(UiRenderState renderState)
    {
        // A hidden control skips everything, including the Layout check, so a size change made
        // while hidden is reported on the first Layout after it is shown again.
        if (mIsVisible == false)
            return;

        // IMGUI sends a Layout event before Repaint, so size changes are detected and handled
        // before the control is painted.
        if (Event.current.type == EventType.Layout)
            DoCheckChangePosition();

        if (Event.current.type == EventType.Repaint)
        {
            // The origin uses the position from before the move animation updates it later in this
            // repaint, so rotation and scale pivot on the previous frame's position.
            Vector2 transformOrigin = new Vector2((GetRect().x), (GetRect().y));

            // For example, a 100x40 control gets the pivot (50, 20), which is then added to its
            // top-left corner.
            if (_PivotRotateAndScale._AlwaysCenter)
                _PivotRotateAndScale._Pivot = new Vector2(GetWidthF() / 2, GetHeightF() / 2);

            transformOrigin += _PivotRotateAndScale._Pivot;

            if (_AutoRotate.mPlay)
                _PivotRotateAndScale._Angle = _AutoRotate.GetAngles();

            if (_ScaleAnim.mPlay)
                _PivotRotateAndScale._Scale = _ScaleAnim.GetCurrentScale();

            // The keyframe position is written into the control's own position, so it stays after
            // the animation stops and replaces any position set by code while it runs.
            if (_MoveAnim.mPlay)
                SetPos(_MoveAnim.GetCurrentPos());

            // The rotation and scale are pushed only on Repaint, and the matching PopState at the
            // end of this method is gated on the same event-type test.
            UiRender.PushState();
            UiRender.RotateAroundPivot(_PivotRotateAndScale._Angle, transformOrigin);
            UiRender.ScaleAroundPivot(_PivotRotateAndScale._Scale, transformOrigin);

            // The two-value fade takes precedence: the keyframe fade only drives alpha when the
            // two-value fade is not playing.
            if (_FadeAnimInfo.mPlay)
                SetAlpha(_FadeAnimInfo.GetCurAlpha());
            else if (_FadeAnimEx.mPlay)
                SetAlpha(_FadeAnimEx.GetCurAlpha());
        }

        // Unlike the transform step, the hooks and Draw run for every event type, so input
        // handling in subclasses sees each event.
        BeforeDraw();

        bool bChangeColor = false;
        Color colorValue = new Color();
        Color contentColorValue = new Color();
        Color backgroundColorValue = new Color();
        // Colours are tinted only when the control's own alpha differs from exactly 1; the page
        // alpha is then multiplied in, so 0.5 on a page at 0.8 gives 0.4 for the GUI colour,
        // content colour and background colour.
        if (_Alpha != 1.0f)
        {
            float a = _Alpha;
            if (GetParentPage() != null)
                a = GetParentPage().GetAlpha() * _Alpha;

            colorValue = GUI.color;
            contentColorValue = GUI.contentColor;
            backgroundColorValue = GUI.backgroundColor;

            float colorAlpha = a;
            var guiColor = GUI.color;
            guiColor.a = colorAlpha;
            GUI.color = guiColor;
            float contentAlpha = a;
            var guiContentColor = GUI.contentColor;
            guiContentColor.a = contentAlpha;
            GUI.contentColor = guiContentColor;
            float backgroundAlpha = a;
            var guiBackgroundColor = GUI.backgroundColor;
            guiBackgroundColor.a = backgroundAlpha;
            GUI.backgroundColor = guiBackgroundColor;

            bChangeColor = true;
        }

        // The saved colours are restored right after Draw and before AfterDraw, so the tint
        // reaches this control and its children but not siblings drawn later.
        Draw(renderState);
        if (bChangeColor)
        {
            GUI.color = colorValue;
            GUI.contentColor = contentColorValue;
            GUI.backgroundColor = backgroundColorValue;
        }

        AfterDraw();

        // Pops the rotation and scale pushed at the start of this Repaint.
        if (Event.current.type == EventType.Repaint)
            UiRender.PopState();
    }

    /// <summary>
    /// 判断坐标点是否在控件上面
    /// </summary>
    /// <param name="point">坐标点</param>
    /// <returns>在控件上面的情况</returns>
    public virtual bool PointOnThis(Vector2 point)
    {
        // The point is first converted by the page's coordinate transform and then tested against
        // the global rectangle, so this needs the transform set during startup.
        if (!IsVisible())
            return false;
        if (IsPenetrateMouse())
            return false;
        point = mPosTransform.GetVector2(point);
        return GetGlobalRect().Contains(point);
    }
    /// <summary>
    /// 获取鼠标下面的控件
    /// </summary>
    /// <param name="point">坐标点</param>
    /// <returns>鼠标下控件</returns>
    public virtual UiControl GetPointTopCtrl(Vector2 point)
    {
        if (PointOnThis(point))
        {
            if (_ChildList.Count > 0)
            {
                // Children are searched from last to first, the reverse of drawing order, so when
                // children A and B overlap and B was added later, B is returned; a child can only
                // be found inside its parent's rectangle.
                for (int i = _ChildList.Count - 1; i >= 0; i--)
                {
                    if (_ChildList[i].IsVisible())
                    {
                        UiControl ctrl = _ChildList[i].GetPointTopCtrl(point);
                        if (ctrl != null)
                            return ctrl;
                    }

                }
            }
            return this;
        }

        return null;
    }

    /// <summary>
    /// 鼠标移动事件
    /// </summary>
    /// <param name="point">坐标点</param>
    public virtual void UiEvent_MouseMove(Vector2 point)
    {
        // Only forwards to the OnMouseMove hook; deciding which control gets the event is left to
        // the caller.
        OnMouseMove(point);
    }

    /// <summary>
    /// 鼠标进入事件
    /// </summary>
    public virtual void UiEvent_MouseEnter()
    {
        // Tips are shown only if both the control's OnShowTips and the receiver's
        // OnControlShowTips return true; because &= on bool does not short-circuit, the receiver
        // is still asked when the control has already declined.
        if (_TipsInfo.IsEnable())
        {
            bool bres = OnShowTips(_TipsInfo);

            if (GetMsg() != null)
                bres &= GetMsg().OnControlShowTips(this, _TipsInfo);

            if (bres)
                Singleton<UiManager>.Instance().ShowTips(_TipsInfo);
        }

        OnMouseEnter();
    }
    /// <summary>
    /// 鼠标离开事件
    /// </summary>
    public virtual void UiEvent_MouseLeave()
    {
        // Tips are hidden whenever the mouse leaves, whether or not this control showed them.
        Singleton<UiManager>.Instance().HideTips();
        OnMouseLeave();
    }

    /// <summary>
    /// 页面改变大小事件
    /// </summary>
    /// <param name="deltaSize">页面改变后和原始页面的大小差</param>
    public virtual void UiEvent_OnPageChangedSize(UiSize deltaSize)
    {
        // Alignment shifts position by the page's size change: with a delta of (200, 100), a
        // right-aligned control at x 500 moves to 700, a centred one gains 100, and a
        // bottom-aligned one gains 100 on y; Full sizing also adds 200 to the width or 100 to the
        // height.
        if (UiCtrlAlign_Horizontal.Right == _Property._ResolutionSetting._AlignHorizontal)
        {
            SetX(GetX() + deltaSize.width);
        }

        if (UiCtrlAlign_Horizontal.Center == _Property._ResolutionSetting._AlignHorizontal)
        {
            SetX(GetX() + deltaSize.width / 2);
        }

        if (UiCtrlAlign_Vertical.Bottom == _Property._ResolutionSetting._AlignVertical)
        {
            SetY(GetY() + deltaSize.height);
        }

        if (UiCtrlAlign_Vertical.Center == _Property._ResolutionSetting._AlignVertical)
        {
            SetY(GetY() + deltaSize.height / 2);
        }

        if (UiCtrlSize_Horizontal.Full == _Property._ResolutionSetting._SizeHorizontal)
        {
            SetWidth(GetWidth() + deltaSize.width);
        }

        if (UiCtrlSize_Vertical.Full == _Property._ResolutionSetting._SizeVertical)
        {
            SetHeight(GetHeight() + deltaSize.height);
        }

        // The hook runs after this control's own adjustment, and each child then receives the same
        // page delta, not the change in this control's size.
        OnChangeResolution();
        for (int i = 0; i < _ChildList.Count; i++)
        {
            _ChildList[i].UiEvent_OnPageChangedSize(deltaSize);
        }
    }
    /// <summary>
    /// 大小改变事件
    /// </summary>
    /// <param name="deltaSize">大小改变的偏移量</param>
    /// <param name="oldSize">改变前的大小</param>
    public virtual bool UiEvent_OnSizeChanged(UiSize deltaSize, UiSize oldSize)
    {
        // The own hook runs first, then every child gets the same delta and old size, even if the
        // child's size is unchanged; the result is always true.
        OnSizeChanged();
        for (int i = 0; i < _ChildList.Count; i++)
        {
            _ChildList[i].UiEvent_OnSizeChanged(deltaSize, oldSize);
        }

        return true;
    }

    /// <summary>
    /// 创建孩子
    /// </summary>
    public virtual void CreateChild()
    {
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public virtual void Init()
    {
    }
    /// <summary>
    /// 绘制
    /// </summary>
    /// <param name="renderState">渲染状态</param>
    protected virtual void Draw(UiRenderState renderState)
    {
        // The group clips children to this rectangle and makes their coordinates relative to its
        // top-left corner; later children are drawn over earlier ones.
        GUI.BeginGroup(GetRect());
        for (int i = 0; i < _ChildList.Count; i++)
        {
            _ChildList[i].Render(renderState);
        }
        GUI.EndGroup();

    }

    /// <summary>
    /// 自定义绘制，显示之前
    /// </summary>
    protected virtual void BeforeDraw()
    {
    }

    /// <summary>
    /// 自定义绘制，显示之后
    /// </summary>
    protected virtual void AfterDraw()
    {
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="deltaTime">时间差</param>
    public virtual void DoUpdate(float deltaTime)
    {
        // A hidden control returns before anything else, so its children's updates and all its
        // animations freeze until it is shown again.
        if (!IsVisible())
            return;

        for (int i = 0; i < _ChildList.Count; i++)
        {
            _ChildList[i].DoUpdate(deltaTime);
        }

        // Animations advance after the children and before Tick, so Tick sees this frame's
        // animation values; Render applies them at the next repaint.
        _FadeAnimInfo.Update(deltaTime);
        _AutoRotate.Update(deltaTime);
        _ScaleAnim.Update(deltaTime);
        _MoveAnim.Update(deltaTime);
        _FadeAnimEx.Update(deltaTime);

        // Tick is the per-frame hook for subclasses and runs only while the control is visible.
        Tick(deltaTime);
    }

    /// <summary>
    /// 自定义逻辑
    /// </summary>
    /// <param name="deltaTime">时间差</param>
    public virtual void Tick(float deltaTime)
    {
    }

    /// <summary>
    /// 屏幕分辨率改变事件
    /// </summary>
    public virtual void OnChangeResolution()
    {
    }

    /// <summary>
    /// 大小改变事件
    /// </summary>
    protected virtual void OnSizeChanged()
    {
    }

    /// <summary>
    /// 获取消息处理接收器
    /// </summary>
    /// <returns>消息处理接收器</returns>
    protected virtual IUiMsg GetMsg()
    {
        // Returns the same receiver as GetUiMsg, set by SetMsg or by the SetParent overloads.
        return _UiMsg;
    }

    /// <summary>
    /// 鼠标移动
    /// </summary>
    /// <param name="mousePos">鼠标当前位置</param>
    public virtual void OnMouseMove(Vector2 mousePos)
    {
    }

    /// <summary>
    /// 鼠标进入一个控件
    /// </summary>
    public virtual void OnMouseEnter()
    {
    }

    /// <summary>
    /// 鼠标离开一个控件
    /// </summary>
    public virtual void OnMouseLeave()
    {
    }

    /// <summary>
    /// 鼠标按键按下
    /// </summary>
    /// <param name="button">鼠标按键</param>
    /// <param name="mousePos">鼠标当前位置</param>
    /// <returns>是否处理</returns>
    public virtual bool OnMouseButtonDown(EUM_MouseButton button, Vector2 mousePos)
    {
        // The default handler claims every button press by returning true; subclasses return false
        // to leave an event unhandled.
        return true;
    }

    /// <summary>
    /// 鼠标按键松开
    /// </summary>
    /// <param name="button">鼠标按键</param>
    /// <param name="mousePos">鼠标当前位置</param>
    /// <returns>是否处理</returns>
    public virtual bool OnMouseButtonUp(EUM_MouseButton button, Vector2 mousePos)
    {
        return true;
    }

    /// <summary>
    /// 显示提示事件
    /// </summary>
    /// <param name="tipsInfo">提示信息</param>
    /// <returns>是否显示提示</returns>
    public virtual bool OnShowTips(UiTipsInfo tipsInfo)
    {
        // Returning false here suppresses the tip even if the receiver would allow it.
        return true;
    }

    /// <summary>
    /// 显示恢复事件
    /// </summary>
    public virtual void OnProcessResume()
    {
        // Resume and pause spread through the whole subtree, since each child's handler calls its
        // own children in turn.
        OnChildProcessResume();
    }

    /// <summary>
    /// 显示停止事件
    /// </summary>
    public virtual void OnProcessPause()
    {
        OnChildProcessPause();
    }

    /// <summary>
    /// 控件析构事件
    /// </summary>
    public virtual void OnBeforeDestroy()
    {
    }

    /// <summary>
    /// 停止孩子控件
    /// </summary>
    protected virtual void OnChildProcessPause()
    {
        // Children are paused in list order, each passing the call on to its own children.
        for (int i = 0; i < _ChildList.Count; i++)
        {
            _ChildList[i].OnProcessPause();
        }
    }

    /// <summary>
    /// 恢复孩子控件
    /// </summary>
    protected virtual void OnChildProcessResume()
    {
        for (int i = 0; i < _ChildList.Count; i++)
        {
            _ChildList[i].OnProcessResume();
        }
    }

    /// <summary>
    /// 添加控件运动动作
    /// </summary>
    /// <param name="action">运动动作</param>
    public virtual void RunUiAction(UiAction action)
    {
        // The action is registered with this control as its target, which is also what
        // StopAllActions looks up.
        UiActionManager.Instance().AddUiAction(action, this, false);
    }

    /// <summary>
    /// 停止所有动作
    /// </summary>
    public virtual void StopAllActions()
    {
        // Removes every action registered for this control, whichever call added it.
        UiActionManager.Instance().RemoveUiActionByTarget(this);
    }



    #region 进场变换动画数据
    /// <summary>
    /// 透视角度缩放，以防需要设置控件旋转和缩放的情况
    /// </summary>
    [Serializable]
    public class PivotRotateAndScale
    {
        /// <summary>
        /// With _AlwaysCenter true, Render recomputes _Pivot as the control's centre on every
        /// repaint; _Pivot is an offset from the control's top-left, and _Scale and _Angle are
        /// applied around that point.
        /// </summary>
        public bool _AlwaysCenter;
        public Vector2 _Pivot;//透视中心点
        public Vector2 _Scale;//缩放
        public float _Angle;//旋转角度

        public PivotRotateAndScale()
        {
            // The defaults centre the pivot, leave the scale at one and start with no rotation, so
            // a control without animations draws untransformed.
            _AlwaysCenter = true;
            _Pivot = Vector2.zero;
            _Scale = Vector2.one;
            _Angle = 0;
        }

        public PivotRotateAndScale(PivotRotateAndScale other)
        {
            this._AlwaysCenter = other._AlwaysCenter;
            this._Pivot = other._Pivot;
            this._Scale = other._Scale;
            this._Angle = other._Angle;
        }
    }

    /// <summary>
    /// 淡入淡出动画
    /// </summary>
    [Serializable]
    public enum EFADE_ANIMATION
    {
        /// <summary>
        /// None disables the two-value fade's updates, Fade interpolates across each period, and
        /// Flash jumps straight to the target value when each period ends.
        /// </summary>
        None, Fade, Flash
    };
    /// <summary>
    /// A two-value fade that ping-pongs: each period runs from the current start value to the
    /// current target, and at the end of the period the two are swapped, so a looping fade goes
    /// back and forth between mFrom and mTo.
    /// </summary>
    [Serializable]
    public class FadeAnimInfo
    {
        public bool mPlay ;
        /// <summary>
        /// 是否循环播放
        /// </summary>
        public bool mLoop ;
        /// <summary>
        /// 起始值
        /// </summary>
        public float mFrom ;
        /// <summary>
        /// 终止值
        /// </summary>
        public float mTo ;
        /// <summary>
        /// 是否依赖于时间变化
        /// </summary>
        public bool mDependTime ;
        /// <summary>
        /// 总计花费时间
        /// </summary>
        public float mTime ;
        /// <summary>
        /// 动画类型
        /// </summary>
        public EFADE_ANIMATION mAnimType ;
        /// <summary>
        /// 时间缩放倍数
        /// </summary>
        public float mSpeedMul ;
        /// <summary>
        /// 已经过去的时间
        /// </summary>
        private float mTimePass ;
        /// <summary>
        /// 当前值
        /// </summary>
        private float mCurrentValue ;
        /// <summary>
        /// 来自哪里
        /// </summary>
        private float mFromValue ;
        /// <summary>
        /// 到哪里
        /// </summary>
        private float mTargetValue ;

        public FadeAnimInfo()
        {

            // Both end values default to 1, so a fade left at its defaults keeps the control fully
            // opaque.
            mFrom = 1;
            mTo = 1;
            mDependTime = true;
            mTime = 1;
            mAnimType = EFADE_ANIMATION.None;
            mSpeedMul = 1;

            mCurrentValue = 1;
            mFromValue = mFrom;
        }

        public FadeAnimInfo(FadeAnimInfo other)
        {
            this.mPlay = other.mPlay;
            this.mLoop = other.mLoop;
            this.mFrom = other.mFrom;
            this.mTo = other.mTo;
            this.mDependTime = other.mDependTime;
            this.mTime = other.mTime;
            this.mAnimType = other.mAnimType;
            this.mSpeedMul = other.mSpeedMul;

            // The play flag is copied, but the running values start at mFrom and elapsed time
            // starts at zero.
            this.mCurrentValue = this.mFrom;
            this.mFromValue = this.mFrom;
            this.mTargetValue = this.mTo;
        }

        /// <summary>
        /// 初始化动画
        /// </summary>
        public virtual void Init()
        {
            // Sets the fade back to running from mFrom toward mTo, but leaves the elapsed time and
            // the play flag as they are.
            this.mCurrentValue = mFrom;
            this.mFromValue = mFrom;
            this.mTargetValue = mTo;
        }
        /// <summary>
        /// 停止动画
        /// </summary>
        public virtual void Stop()
        {
            // Unlike Init, this also clears the play flag and elapsed time, so the next Play
            // starts a full period from mFrom.
            this.mPlay = false;
            this.mCurrentValue = mFrom;
            this.mFromValue = mFrom;
            this.mTargetValue = mTo;
            this.mTimePass = 0;
        }
        /// <summary>
        /// 开始动画
        /// </summary>
        public virtual void Play()
        {
            this.mPlay = true;
        }
        /// <summary>
        /// 帧事件
        /// </summary>
        /// <param name="deltaTime">时间差</param>
        public virtual void Update(float deltaTime)
        {
            // Nothing moves while the type is None or the fade is not playing, so the current
            // alpha is held.
            if (EFADE_ANIMATION.None == mAnimType)
                return;

            if (!this.mPlay)
                return;

            float dt = deltaTime;

            // A zero delta is replaced by the fixed timestep only when mDependTime is false; when
            // it is true the step stays zero and the fade does not advance.
            if (dt == 0)
                dt = mDependTime ? deltaTime : Time.fixedDeltaTime;

            // The speed multiplier scales time, not the length of the period: with mTime 1 and
            // mSpeedMul 2, a period lasts half a second.
            mTimePass += dt * mSpeedMul;

            this.DoAnim();

            // Example with mFrom 1, mTo 0, mTime 2 and steps of 0.5: after 1 second the alpha is
            // 0.5, at 2 seconds it is 0, and the direction then swaps so a looping fade climbs
            // back to 1. The swap also happens when not looping, so a later Play without Stop runs
            // in reverse.
            if (mTimePass >= mTime)
            {
                if (!this.mLoop)
                    this.mPlay = false;

                this.DoChange();

                mTimePass = 0;
            }
        }
        /// <summary>
        /// 获取当前透明度
        /// </summary>
        /// <returns>当前透明度</returns>
        public virtual float GetCurAlpha()
        {
            return this.mCurrentValue;
        }

        /// <summary>
        /// 交换起始与结束值
        /// </summary>
        private void DoChange()
        {
            // Each end toggles between the two configured values; if mFrom equals mTo, the swap
            // changes nothing.
            mFromValue = (mFromValue != mFrom) ? (mFrom) : (mTo);
            mTargetValue = (mTargetValue != mTo) ? (mTo) : (mFrom);
        }

        /// <summary>
        /// 执行动画操作
        /// </summary>
        private void DoAnim()
        {
            switch (mAnimType)
            {
                case EFADE_ANIMATION.Fade:
                    // DoAnim runs before the end-of-period check, and Mathf.Lerp clamps its factor
                    // to 1, so the last step of a period lands exactly on the target even when the
                    // elapsed time overshoots mTime.
                    this.mCurrentValue = Mathf.Lerp(mFromValue, mTargetValue, mTimePass / mTime);
                    break;
                case EFADE_ANIMATION.Flash:
                    // Flash holds the current value for the whole period and only jumps to the
                    // target at its end; with looping and two different values, the alpha
                    // alternates between them once per period.
                    if (mTimePass >= mTime)
                        this.mCurrentValue = mTargetValue;
                    break;
            }
        }
    }

    /// <summary>
    /// 自动旋转数据
    /// </summary>
    [Serializable]
    public class AutoRotate
    {
        /// <summary>
        /// 每次调用旋转的角度
        /// </summary>
        public float mAnglePerFrame ;
        /// <summary>
        /// 是否依赖于时间变化
        /// </summary>
        public bool mDependTime ;
        /// <summary>
        /// 是否播放
        /// </summary>
        public bool mPlay ;

        /// <summary>
        /// 已经旋转的总角度
        /// </summary>
        private float mTotalAngle ;

        /// <summary>
        /// The accumulated angle is not copied and starts at zero in each new instance.
        /// </summary>
        public AutoRotate() { mDependTime = true; }

        public AutoRotate(AutoRotate other)
        {
            this.mAnglePerFrame = other.mAnglePerFrame;
            this.mDependTime = other.mDependTime;
            this.mPlay = other.mPlay;
        }
        public virtual void Reset() { mTotalAngle = 0; }

        public virtual float GetAngles() { return mTotalAngle; }

        public virtual void Update(float deltaTime)
        {
            float dt = deltaTime;
            if (!mDependTime && dt == 0)
                dt = Time.fixedDeltaTime;

            // The angle grows by a fixed amount per update with a positive delta, whatever the
            // size of that delta; when mDependTime is false, a zero delta is replaced by the fixed
            // timestep and so still counts as one step.
            if (mPlay && dt > 0)
            {
                mTotalAngle += mAnglePerFrame;
                // The angle wraps only once it goes past 360: 350 plus 20 gives 370, which becomes
                // 10, while exactly 360 is kept until the next step. Negative angles are not
                // wrapped.
                if (mTotalAngle > 360)
                    mTotalAngle = mTotalAngle % 360;
            }
        }
    }

    /// <summary>
    /// 进场移动动画数据
    /// </summary>
    [Serializable]
    public class MoveAnimData
    {
        /// <summary>
        /// 位置
        /// </summary>
        public Vector2 mPosition;
        /// <summary>
        /// 时间
        /// </summary>
        public float mTime;

    }

    /// <summary>
    /// 进场移动动画
    /// </summary>
    [Serializable]
    public class MoveAnim
    {
        /// <summary>
        /// 是否播放
        /// </summary>
        public bool mPlay;

        /// <summary>
        /// 否循环播放
        /// </summary>
        public bool mIsLoop;

        /// <summary>
        /// 是否依赖于时间变化
        /// </summary>
        public bool mDependTime;

        /// <summary>
        /// 变换数据列表
        /// </summary>
        public List<MoveAnimData> mList;

        /// <summary>
        /// 最后一关键帧需要的时间
        /// </summary>
        float mTotalTime;
        /// <summary>
        /// 当前值
        /// </summary>
        Vector2 mCurPos;

        /// <summary>
        /// Elapsed time and the index of the segment where the keyframe search starts; the index is
        /// rewound by Init, and the time is only reset when the track passes its last keyframe.
        /// </summary>
        float mTimePass;
        int mCurrentIndex;

        public MoveAnim()
        {
            mDependTime = true;
            mList = new List<MoveAnimData>();
        }

        public MoveAnim(MoveAnim other)
        {
            this.mPlay = other.mPlay;
            this.mIsLoop = other.mIsLoop;
            this.mDependTime = other.mDependTime;

            // A new list is built, but it holds the same keyframe objects as other's list, so
            // changing a keyframe's fields through one copy changes the other as well.
            mList = new List<MoveAnimData>();
            this.mList.AddRange(other.mList.ToArray());

            // With no keyframes, the position defaults to (1, 1), and Update never changes it.
            if (mList.Count == 0)
            {
                mCurPos = Vector2.one;
                mTotalTime = 0;
            }
            else
            {
                mCurPos = mList[0].mPosition;
                mTotalTime = mList[mList.Count - 1].mTime;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public virtual void Init()
        {
            // Keyframes are assumed to be in ascending time order: the first gives the start
            // position and the last one's time is the length of the track.
            if (mList.Count == 0)
            {
                mCurPos = Vector2.one;
                mTotalTime = 0;
            }
            else
            {
                mCurPos = mList[0].mPosition;
                mTotalTime = mList[mList.Count - 1].mTime;
            }
            mCurrentIndex = 0;
        }

        /// <summary>
        /// 获取当前的位置
        /// </summary>
        /// <returns>当前的位置</returns>
        public virtual Vector2 GetCurrentPos() { return mCurPos; }

        /// <summary>
        /// 帧更新
        /// </summary>
        /// <param name="deltaTime">距离上一次调用的时间</param>
        public virtual void Update(float deltaTime)
        {
            if (!mPlay)
                return;

            if (mList.Count == 0)
                return;

            // The track only wraps once the time exceeds the last keyframe, so the end position is
            // shown for at least one update; when not looping, this update still steps from the
            // start, but with mPlay false Render no longer applies it.
            if (mTimePass > mTotalTime)
            {
                if (!mIsLoop)
                    mPlay = false;
                Init();

                mTimePass = 0;
            }

            float dt = deltaTime;
            // Unlike the two-value fade, mDependTime false always replaces the delta with the
            // fixed timestep, so each update advances by the same amount whatever the real frame
            // time.
            if (!mDependTime)
                dt = Time.fixedDeltaTime;

            float per = 0;
            mTimePass += dt;
            // Before the first keyframe's time the first position is held, and from the last
            // keyframe's time onward the last position is held.
            if (mTimePass <= mList[0].mTime)
            {
                mCurPos = mList[0].mPosition;
            }
            else if (mTimePass >= mList[mList.Count - 1].mTime)
            {
                mCurPos = mList[mList.Count - 1].mPosition;
            }
            else
            {
                // The search starts from the last segment found, which works while time only moves
                // forward; Init rewinds the index when the track restarts.
                for (int i = mCurrentIndex; i < mList.Count; i++)
                {
                    if (mTimePass >= mList[i].mTime && mTimePass < mList[i + 1].mTime)
                    {
                        mCurrentIndex = i;
                        // Example with keyframes (0,0) at 0 s, (100,0) at 1 s and (100,50) at 2 s:
                        // at 1.5 s the segment is 1, per is 0.5, and the position is (100, 25).
                        per = (mTimePass - mList[i].mTime) / (mList[i + 1].mTime - mList[i].mTime);
                        mCurPos = Vector2.Lerp(mList[i].mPosition, mList[i + 1].mPosition, per);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 进场缩放动画数据
    /// </summary>
    [Serializable]
    public class ScaleAnimData
    {
        /// <summary>
        /// 缩放值
        /// </summary>
        public Vector2 mScale;
        /// <summary>
        /// 时间
        /// </summary>
        public float mTime;

    }

    /// <summary>
    /// 进场缩放动画
    /// </summary>
    [Serializable]
    public class ScaleAnim
    {
        /// <summary>
        /// 是否播放
        /// </summary>
        public bool mPlay;
        /// <summary>
        /// 否循环播放
        /// </summary>
        public bool mIsLoop;
        /// <summary>
        /// 是否依赖于时间变化
        /// </summary>
        public bool mDependTime;
        /// <summary>
        /// 变换数据列表
        /// </summary>
        public List<ScaleAnimData> mList;

        /// <summary>
        /// 最后一关键帧需要的时间
        /// </summary>
        float mTotalTime;
        /// <summary>
        /// 当前值
        /// </summary>
        Vector2 mCurScale;

        /// <summary>
        /// Same roles as in the movement track; Reset clears both values, while Init leaves them
        /// alone.
        /// </summary>
        float mTimePass;
        int mCurrentIndex;

        public ScaleAnim()
        {
            mDependTime = true;
            mList = new List<ScaleAnimData>();
        }

        public ScaleAnim(ScaleAnim other)
        {
            this.mPlay = other.mPlay;
            this.mIsLoop = other.mIsLoop;
            this.mDependTime = other.mDependTime;

            mList = new List<ScaleAnimData>();
            this.mList.AddRange(other.mList.ToArray());

            if (mList.Count == 0)
            {
                mCurScale = Vector2.one;
                mTotalTime = 0;
            }
            else
            {
                mCurScale = mList[0].mScale;
                mTotalTime = mList[mList.Count - 1].mTime;
            }
        }

        /// <summary>
        /// Reset leaves the current scale at zero until the next Update recomputes it from the
        /// keyframes.
        /// </summary>
        public virtual void Reset()
        {
            mCurrentIndex = 0;
            mTimePass = 0;
            mCurScale = Vector2.zero;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public virtual void Init()
        {
            // Unlike the movement and keyframe fade tracks, this does not rewind the segment index
            // or elapsed time; DoInit calls it only to set the start scale and track length.
            if (mList.Count == 0)
            {
                mCurScale = Vector2.one;
                mTotalTime = 0;
            }
            else
            {
                mCurScale = mList[0].mScale;
                mTotalTime = mList[mList.Count - 1].mTime;
            }
        }

        /// <summary>
        /// 获取当前的缩放值
        /// </summary>
        /// <returns>当前的缩放值</returns>
        public virtual Vector2 GetCurrentScale() { return mCurScale; }

        /// <summary>
        /// 帧更新
        /// </summary>
        /// <param name="deltaTime">距离上一次调用的时间</param>
        public virtual void Update(float deltaTime)
        {
            if (!mPlay)
                return;

            if (mList.Count == 0)
                return;

            // On wrap the overshoot is kept instead of restarting at zero: with a 2-second track
            // and an elapsed time of 2.1, the next pass starts at 0.1 plus this update's delta.
            if (mTimePass > mTotalTime)
            {
                if (!mIsLoop)
                    mPlay = false;
                mCurrentIndex = 0;
                mTimePass -= mTotalTime;
            }

            float dt = deltaTime;
            if (!mDependTime)
                dt = Time.fixedDeltaTime;

            float per = 0;
            mTimePass += dt;
            if (mTimePass <= mList[0].mTime)
            {
                mCurScale = mList[0].mScale;
            }
            else if (mTimePass >= mList[mList.Count - 1].mTime)
            {
                mCurScale = mList[mList.Count - 1].mScale;
            }
            else
            {
                // Same segment search and interpolation as the movement track, applied to the x
                // and y scale.
                for (int i = mCurrentIndex; i < mList.Count; i++)
                {
                    if (mTimePass >= mList[i].mTime && mTimePass < mList[i + 1].mTime)
                    {
                        mCurrentIndex = i;
                        per = (mTimePass - mList[i].mTime) / (mList[i + 1].mTime - mList[i].mTime);
                        mCurScale = Vector2.Lerp(mList[i].mScale, mList[i + 1].mScale, per);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 关键帧淡入淡出数据
    /// </summary>
    [Serializable]
    public class FadeAnimData
    {
        /// <summary>
        /// 透明度
        /// </summary>
        public float mAlpha;
        /// <summary>
        /// 时间
        /// </summary>
        public float mTime;
    }

    /// <summary>
    /// 关键帧淡入淡出动画
    /// </summary>
    [Serializable]
    public class FadeAnimEx
    {
        /// <summary>
        /// 是否播放
        /// </summary>
        public bool mPlay;

        /// <summary>
        /// 否循环播放
        /// </summary>
        public bool mIsLoop;

        /// <summary>
        /// 是否依赖于时间变化
        /// </summary>
        public bool mDependTime;

        /// <summary>
        /// 变换数据列表
        /// </summary>
        public List<FadeAnimData> mList;

        /// <summary>
        /// 最后一关键帧需要的时间
        /// </summary>
        float mTotalTime;

        /// <summary>
        /// 当前透明度值
        /// </summary>
        float mCurAlpha;

        /// <summary>
        /// Elapsed time of the keyframe fade, reset to zero when the track wraps.
        /// </summary>
        float mTimePass;
        /// <summary>
        /// 当前索引
        /// </summary>
        int mCurrentIndex;

        public FadeAnimEx()
        {
            mDependTime = true;
            mList = new List<FadeAnimData>();
        }

        public FadeAnimEx(FadeAnimEx other)
        {
            this.mPlay = other.mPlay;
            this.mIsLoop = other.mIsLoop;
            this.mDependTime = other.mDependTime;

            mList = new List<FadeAnimData>();
            this.mList.AddRange(other.mList.ToArray());

            if (mList.Count == 0)
            {
                // With no keyframes the alpha defaults to 0, and because Update returns early on
                // an empty list it stays 0.
                mCurAlpha = 0;
                mTotalTime = 0;
            }
            else
            {
                mCurAlpha = mList[0].mAlpha;
                mTotalTime = mList[mList.Count - 1].mTime;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public virtual void Init()
        {
            if (mList.Count == 0)
            {
                mCurAlpha = 0;
                mTotalTime = 0;
            }
            else
            {
                mCurAlpha = mList[0].mAlpha;
                mTotalTime = mList[mList.Count - 1].mTime;
            }

            mCurrentIndex = 0;
        }

        /// <summary>
        /// 获取当前的透明度值
        /// </summary>
        /// <returns>当前的透明度值</returns>
        public virtual float GetCurAlpha() { return mCurAlpha; }

        /// <summary>
        /// 帧更新
        /// </summary>
        /// <param name="deltaTime">距离上一次调用的时间</param>
        public virtual void Update(float deltaTime)
        {
            if (!mPlay)
                return;

            if (mList.Count == 0)
                return;

            // Wraps like the movement track: Init rewinds the segment and alpha to the first
            // keyframe, the time restarts at zero, and a non-looping fade clears its play flag.
            if (mTimePass > mTotalTime)
            {
                if (!mIsLoop)
                    mPlay = false;
                Init();

                mTimePass = 0;
            }

            float dt = deltaTime;
            if (!mDependTime)
                dt = Time.fixedDeltaTime;

            float per = 0;
            mTimePass += dt;
            if (mTimePass <= mList[0].mTime)
            {
                mCurAlpha = mList[0].mAlpha;
            }
            else if (mTimePass >= mList[mList.Count - 1].mTime)
            {
                mCurAlpha = mList[mList.Count - 1].mAlpha;
            }
            else
            {
                for (int i = mCurrentIndex; i < mList.Count; i++)
                {
                    if (mTimePass >= mList[i].mTime && mTimePass < mList[i + 1].mTime)
                    {
                        mCurrentIndex = i;
                        per = (mTimePass - mList[i].mTime) / (mList[i + 1].mTime - mList[i].mTime);
                        // Example with alpha 1 at 0 s and alpha 0 at 2 s: at 0.5 s per is 0.25 and
                        // the alpha is 0.75.
                        mCurAlpha = Mathf.Lerp(mList[i].mAlpha, mList[i + 1].mAlpha, per);
                    }
                }
            }
        }
    }

    #endregion
}
