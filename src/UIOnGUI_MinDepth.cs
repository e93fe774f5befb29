/*
 * Each GUI pass sets GUI.depth to one above Int32.MinValue, then has UiManager draw its
 * OnGUI_MinDepth layer, which is painted above other GUI.
 */
using UnityEngine;
using System;

/// <summary>
/// UIManager的渲染调用
/// </summary>
[Serializable]
public class UIOnGUI_MinDepth : MonoBehaviour
{
    public virtual void Start()
    {
        useGUILayout = true;
    }

    static readonly int DEPTH = Int32.MinValue + 1;

    public virtual void OnGUI()
    {
		GUI.depth = DEPTH;
		Singleton<UiManager>.Instance().OnGUI_MinDepth();
    }
}
