/*
 * Starts the standalone main controller when the GameCtrlManager has no current or pending
 * controller; otherwise the loader's own GameObject destroys itself, so it acts only once.
 */
using System;
using UnityEngine;

[Serializable]
public class StandaloneMainLoader : MonoBehaviour
{
    public StandaloneMainLoader()
    {
    }

    public virtual void Awake()
    {
        if (Singleton<GameCtrlManager>.Instance().GetCurGameCtrl() == null && Singleton<GameCtrlManager>.Instance().GetNextGameCtrl() == null)
        {
            Singleton<GameCtrlManager>.Instance().BeginNewGameCtrl(new GCStandaloneMain());
        }
        else
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
}
