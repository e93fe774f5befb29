/*
 * Gives the track indicator objects one shared material mirrored to the race direction and scrolls
 * its texture each frame. LoadIndicator prepares the objects tagged ZhiShi and then those tagged
 * LuBiao. Update animates only the ZhiShi material, and OnEndScene drops it so Update stops.
 */
using UnityEngine;
using System;

[Serializable]
public class IndicatorManager
{
  private readonly string INDICATOR_PATH;

  [NonSerialized]
  private static IndicatorManager mInstance = null;

  private GameObject mIndicatorObj;

  private Material mCurrentIndicatorMaterial;

  private Vector2 mAnimOffset;

  public IndicatorManager()
  {
    INDICATOR_PATH = "Indicator/";
  }

  public static IndicatorManager Instance()
  {
    if (mInstance == null)
      mInstance = new IndicatorManager();

    return mInstance;
  }

  public virtual void OnEndScene()
  {
    if (Boo.Lang.Runtime.RuntimeServices.ToBool(mCurrentIndicatorMaterial))
      mCurrentIndicatorMaterial = null;
    mAnimOffset = Vector2.zero;
  }

  public virtual void LoadIndicator(string levelName)
  {
    IndicatorManager indicatorManager = this;
    if (string.IsNullOrEmpty(levelName))
      return;
    GameObject[] obs = GameObject.FindGameObjectsWithTag("ZhiShi");
    if (obs == null || 0 == ((Array)obs).Length)
      DebugLog.Log("Missing Indicator");
    else
    {
      // Reading render.material gives the first renderer its own material instance; assigning that
      // to every tagged renderer below makes them all scroll together.
      MeshRenderer render = obs[0].GetComponent<MeshRenderer>();
      if (!render)
      {
        DebugLog.Error("Missing Indicator Matrial");
        // Returning here also skips the LuBiao setup below, whereas finding no tagged objects does
        // not.
        return;
      }
      mAnimOffset = Vector2.zero;
      Material mtl = render.material;
      // The x scale is -1 when the level runs forward and 1 otherwise, which mirrors the texture
      // to match.
      mtl.mainTextureScale = new Vector2((float)(!Singleton<LevelManager>.Instance().IsForward() ? 1 : -1), (float)1);
      mtl.mainTextureOffset = mAnimOffset;
      for (int i = 0; i < ((Array)obs).Length; i++)
      {
        render = obs[i].GetComponent<MeshRenderer>();
        if (!render)
        {
          continue;
        }
        render.material = mtl;
      }
      mCurrentIndicatorMaterial = mtl;
    }
    indicatorManager.UpdateLuBiao();
  }

  public virtual void Update(float deltaTime)
  {
    // Without a stored material Update returns at once, so a scene without indicators gets no
    // animation.
    if (!mCurrentIndicatorMaterial)
      return;
    // The offset falls by 2 per second of deltaTime; at 0.02 s a frame it moves 0.04.
    mAnimOffset.x -= deltaTime * 2;
    if (mAnimOffset.x > 1f)
      mAnimOffset.x -= 1f;
    mCurrentIndicatorMaterial.mainTextureOffset = mAnimOffset;
  }

  private void UpdateLuBiao()
  {
    GameObject[] obs = GameObject.FindGameObjectsWithTag("LuBiao");
    if (obs == null || 0 == ((Array)obs).Length)
      DebugLog.Error("Missing Indicator");
    else
    {
      MeshRenderer render = obs[0].GetComponent<MeshRenderer>();
      if (!render)
        DebugLog.Error("Missing LuBiao Matrial");
      else
      {
        Material mtl = render.material;
        mtl.mainTextureScale = new Vector2((float)(!Singleton<LevelManager>.Instance().IsForward() ? 1 : -1), (float)1);
        for (int i = 0; i < ((Array)obs).Length; i++)
        {
          render = obs[i].GetComponent<MeshRenderer>();
          if (!render)
          {
            continue;
          }
          render.material = mtl;
        }
      }
    }
  }
}
