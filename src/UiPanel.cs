using System;
using System.Collections.Generic;

using UnityEngine;
using System.Xml.Serialization;
/********************************************/
/**
 * @brief
 */
[System.Serializable]
public class UiPanel : UiControl
{
    //控件列表 [不序列化此字段]
    protected List<UiControl> _ControlList;
    public UiPanel()
    {
        _ControlList = new List<UiControl>();
    }
    /**
    * @brief 添加控件.
    *
    * Do something.
    *
    * @param[in] ctrl 控件
    * @return 
    * @see 
    * @warning 
    */
    public virtual void AddControl(UiControl ctrl)
    {
        // The second SetParent call takes the page that owns this panel, so the child gets both
        // its parent control and its page.
        ctrl.SetParent(this);
        ctrl.SetParent(this.GetParentPage());
        _ControlList.Add(ctrl);
    }
    /**
    * @brief 添加控件.
    *
    * Do something.
    *
    * @param[in] ctrl 控件组
    * @return 
    * @see 
    * @warning 
    */
    public virtual void AddControl(UiControl[] ctrlList)
    {
        for (int i = 0; i < ctrlList.Length; ++i)
            AddControl(ctrlList[i]);
    }
    /**
     * @brief 删除控件.
     *
     * Do something.
     *
     * @param[in] ctrl 控件
     * @return 
     * @see 
     * @warning 
     */
    public virtual void DelControl(UiControl ctrl)
    {
        // Typed null locals choose the page overload and the control overload of SetParent, which
        // clears both links before removal.
        UiPage page = null;
        ctrl.SetParent(page);
        UiControl parent = null;
        ctrl.SetParent(parent);
        _ControlList.Remove(ctrl);
    }
    public override void CreateChild()
    {}
    /**
    * @brief 初始化.
    *
    * Do something.
    *
    * @param 
    * @return 
    * @see 
    * @warning 
    */
    public override void Init()
    {
        //创建开头.
        CreateChild();
        //初始化.
        for (int i = 0; i < _ControlList.Count; i++)
        {
            // Children are started with this panel's page, after CreateChild has had the chance to
            // add them.
            _ControlList[i].Startup(this.GetParentPage());
        }
    }
    /**
    * @brief 渲染.
    *
    * Do something.
    *
    * @param 
    * @return 
    * @see 
    * @warning 
    */
    override protected void Draw(UiRenderState renderState)
    {
        // Children draw inside this group, so their rects are relative to the panel's top-left
        // corner.
        GUI.BeginGroup(GetRect());
        for (int i = 0; i < _ControlList.Count; i++)
        {
            _ControlList[i].Render(renderState);
        }
        GUI.EndGroup();
    }
    /**
    * @brief 逻辑.
    *
    * Do something.
    *
    * @param[in] deltaTime 时间
    * @return 
    * @see 
    * @warning 
    */
    override public void Tick(float deltaTime)
    {
        for (int i = 0; i < _ControlList.Count; i++)
        {
            _ControlList[i].Tick(deltaTime);
        }
    }
}

/**end UTF-8 s**/
