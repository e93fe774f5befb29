/*
 * Draws a player row made of a background, a ping number and a name inside the control's
 * rectangle, rendering the three parts directly during repaint events only.
 */
using UnityEngine;
[System.Serializable]
public class UiPlayerRank : UiControl
{
	public UiBox 		_backgroundImage;
	public UiNumber		_pingImage;
    public UiLabel 		_playerName;
	
	public UiPlayerRank()
	{
	}
	
	public virtual void SetPingValue(int val)
	{
		_pingImage.SetCurValue(val);
	}
	
	public virtual void SetPlayerName(string name)
	{
		_playerName.SetText(name);
	}
	
	protected override void Draw( UiRenderState renderState )
    {
		// Layout and input events return here without drawing anything.
		if (Event.current.type != EventType.Repaint)
			return;
		
		GUI.BeginGroup( GetRect() );
		
        //背景
        _backgroundImage.Render( renderState );
		
        //网速
		_pingImage.Render( renderState );
		
		//玩家名字
		_playerName.Render(renderState);
		
        GUI.EndGroup();
    }
}
