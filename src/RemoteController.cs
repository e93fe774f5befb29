using UnityEngine;
using System;

/// <summary>
/// Remote player contorls.
/// Also remember to call the update function.
/// </summary>
[Serializable]
public class RemoteController : ControllerBase
{
    /// <summary>
    /// Keeps the craft it was created for.
    /// </summary>
    protected CraftBase mCraftBase;

    public RemoteController(CraftBase craft)
    {
        mCraftBase = craft;
    }

    protected override void HandleControll(float deltaTime)
    {

    }
}
