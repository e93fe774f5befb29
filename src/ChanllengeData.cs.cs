/*
 * Holds one challenge's logic data: two integer type fields plus optional career-child and level
 * data references, both null by default.
 */
using UnityEngine;


/// <summary>
/// Challenge data.单局挑战的逻辑数据
/// </summary>
[System.Serializable]
public class ChanllengeData
{
    /// <summary>
    /// 挑战类型//生涯则对应生涯关卡,,b比赛时，对应在比赛列表中的第几个
    /// </summary>
    public int mType;
    /// <summary>
    /// 挑战的类型对应+
    /// </summary>
    public int mathcType;

    public CareerChildData ccd = null;
    public LevelData levelData = null;

}
