using System;
using UnityEngine;

[Serializable]
public class StandaloneLoader : LoaderBase
{
    public StandaloneLoader()
    {
    }

    /// <summary>
    /// Starts the game with the logo controller, whose page hands over to the standalone main menu.
    /// If the manager is not available, it only logs.
    /// </summary>
    public override void Load()
    {
        if (Singleton<GameCtrlManager>.Instance() == null)
        {
            Debug.LogError("Can not load GameCtrlManager");
            return;
        }
        Singleton<GameCtrlManager>.Instance().BeginNewGameCtrl(new GCLogo());
    }
}
