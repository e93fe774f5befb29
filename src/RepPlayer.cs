using UnityEngine;
using System;
using Object = UnityEngine.Object;

/// <summary>
/// Player player. You have to init it mannual and call
/// the update function per frame.
/// only appear when finished race
/// </summary>
[Serializable]
public class RepPlayer : Player
{
    public RepPlayer(int id)
        : base(id)
    {
    }

    public override bool IsReplay()
    {
        return true;
    }

    /// <summary>
    /// Shadow replay players never update items.
    /// </summary>
    protected override void UpdateProp()
    {
        return;
    }

    /// <summary>
    /// Being a shadow excludes this player as an aim target in AiPlayer.
    /// </summary>
    public override bool IsShadow()
    {
        return true;
    }
}
