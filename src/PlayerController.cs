/*
 * Controller that PlayerCraft creates for its craft; its per-frame control step is empty.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class PlayerController : ControllerBase
{
    public PlayerController()
    {
    }

    protected override void HandleControll(float deltaTime)
    {

    }
}
