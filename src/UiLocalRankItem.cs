/*
 * Draws one rank row, and only during repaint events. It opens a GUI group at the control's rect,
 * so the background (drawn at its native size from the group origin), the map image (fitted into
 * mMapRect) and the owned time counter are all placed relative to the row.
 */
using UnityEngine;

[System.Serializable]
public class UiLocalRankItem : UiControl
{
    public Texture2D mBackground;

    public UiRect mMapRect;
    public Texture2D mMapImage;
    public UiTimeCount mTime;

    public UiLocalRankItem()
    {

    }

    public virtual void SetMapImage(Texture2D tex)
    {
        mMapImage = tex;
    }

    public virtual void SetMapRect(UiRect rect)
    {
        mMapRect = rect;
    }

    public override void Init()
    {
        if (mTime == null)
            mTime = new UiTimeCount();

    }

    protected override void Draw(UiRenderState renderState)
    {
        if (Event.current.type != EventType.Repaint)
            return;

        GUI.BeginGroup(GetRect());

        if (mBackground)
            GUI.DrawTexture(new Rect(0, 
			                         0, 
			                         mBackground.width, 
			                         mBackground.height), mBackground, ScaleMode.StretchToFill, true);

        if (mMapImage)
            GUI.DrawTexture(mMapRect.ToRect(), mMapImage, ScaleMode.ScaleToFit, true);

        mTime.Render(renderState);

        GUI.EndGroup();
    }
}
