// UiMenu
using UnityEngine;

/// <summary>
/// A page used as a popup menu: while it holds the manager's capture, hiding or destroying it
/// releases the capture, and a left or right click outside it releases the capture and hides the
/// menu.
/// </summary>
[System.Serializable]
public class UiMenu : UiPage
{
	public UiMenu()
		: base()
	{
	}

    /// <summary>
    /// Releases the capture only when this page holds it, so another page's capture is left alone.
    /// </summary>
    public override void Hide()
    {
        if (Singleton<UiManager>.Instance().GetCapturePage() == this)
            Singleton<UiManager>.Instance().ReleaseCapturePage();

        base.Hide();
    }

    public override void DoGUI(UiGuiState guiState)
    {
        if (IsVisible() == false)
            return;
        
        UiRenderState renderState = new UiRenderState(guiState);
        // Returns before any GUI state is changed, so nothing needs restoring.
        if (Singleton<UiManager>.Instance().IsSkipEvent(this, renderState))
        {
            return;
        }


        // Each push here is undone at the end in reverse order: group, then scale, then resolution
        // state.
        if (IsScaleWithResolution())
        {
            UiScaleSetup.PushState();
            GUI.matrix = Singleton<UiManager>.Instance().GetResolutionMat();
        }

        if (_PageProperty._Scale.IsVaild())
            Singleton<UiManager>.Instance().BeginScale(_PageProperty._Scale);

        GUI.BeginGroup(GetRect());

        // All three colors are saved so the page alpha can be applied for drawing and then taken
        // back.
        Color saveClr = GUI.color;
        Color saveClrContent = GUI.contentColor;
        Color saveClrBg = GUI.backgroundColor;
        // The page alpha replaces only the alpha channel of each color; a white GUI.color with
        // _Alpha 0.5 becomes (1, 1, 1, 0.5).
        float alpha = _PageProperty._Alpha;
        Color oldColor = GUI.color;
        oldColor.a = alpha;
        GUI.color = oldColor;
        alpha = _PageProperty._Alpha;
        oldColor = GUI.contentColor;
        oldColor.a = alpha;
        GUI.contentColor = oldColor;
        alpha = _PageProperty._Alpha;
        oldColor = GUI.backgroundColor;
        oldColor.a = alpha;
        GUI.backgroundColor = oldColor;

        // Background first, so the page content draws over it.
        DrawBackground(renderState);
        DrawPage(renderState);

        GUI.color = saveClr;
        GUI.contentColor = saveClrContent;
        GUI.backgroundColor = saveClrBg;

        GUI.EndGroup();

        if (_PageProperty._Scale.IsVaild())
            Singleton<UiManager>.Instance().EndScale();

        if (IsScaleWithResolution())
            UiScaleSetup.PopState();
    }

    public override void OnDestroy()
    {
        if (Singleton<UiManager>.Instance().GetCapturePage() == this)
        {
            Singleton<UiManager>.Instance().ReleaseCapturePage();
            // As the capture page, it also hides the menu through the manager before the base
            // teardown.
            Singleton<UiManager>.Instance().HideMenu();
        }

        base.OnDestroy();
    }

    public override bool UiEvent_MouseDown(int button)
    {
        base.UiEvent_MouseDown(button);

        // Buttons 0 and 1 outside the page close the menu; every path returns false.
        if (button == 0 || button == 1)
        {
            if (!IsMouseInPage())
            {
                Singleton<UiManager>.Instance().ReleaseCapturePage();
                Singleton<UiManager>.Instance().HideMenu();
                return false;
            }
        }

        return false;
    }

    public override bool UiEvent_MouseUp(int button)
    {
        // Runs the base handling but always returns false.
        base.UiEvent_MouseUp(button);
        return false;
    }
}
