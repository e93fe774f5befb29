/*
 * A page driven by keys read each update. A clears guest controls, refreshes the mask and shows
 * the page, and C hides it. MakeExample clears guest controls and shows the page only when a
 * UipFirstMain page exists.
 */
using UnityEngine;

[System.Serializable]
public class UipMaskExample : UiPage
{   
    public override void DoUpdate(float deltaTime)
    {      
        if (Input.GetKeyDown(KeyCode.A))
        {
            // Guest controls are cleared before the mask is refreshed and the page is shown.
            ClearGuestControl();
            RefreshMask();
            Show();
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
           
        }
               
        if (Input.GetKeyDown(KeyCode.C))
        {
            Hide();
        }
    }

    protected virtual void MakeExample()
    {
        UiPage page = UiManager.Instance().GetUiPage(typeof(UipFirstMain));

        if (page)
        {
            ClearGuestControl();
            Show();
        }
    }

}
