/*
 * Holds one on/off switch for tilt control and turns Input.acceleration into axis values while the
 * switch is on. Instance() lazily builds the shared object, which loads the switch from player
 * settings and mirrors it into CarController.mGravity. SetGravity changes the switch and shows a
 * toast, but only SaveGravity writes the switch back to settings.
 */
using UnityEngine;
using System;
using CarPhy;

[Serializable]
public class GravityManager
{
  #region Const Value
  [NonSerialized]
  private const string GRAVITY_KEY = "Gravity_Control";
  #endregion

  [NonSerialized]
  private static GravityManager mInstance = null;
  private readonly float mSensityvity = 0f;
  private bool mGravityState = false;

  private float mLastVertical = 0f;
  private float mLastHorizontal = 0f;

  public GravityManager()
  {
    mSensityvity = 4.5f;
    // With no stored value, tilt control starts on.
    mGravityState = PlayerSettingsManager.Instance().GetBoolean(GRAVITY_KEY, true);
    CarController.mGravity = mGravityState;
  }

  public static GravityManager Instance()
  {
    if (mInstance == null)
      mInstance = new GravityManager();
    return mInstance;
  }

  public void SetGravity(bool gravity)
  {
    mGravityState = gravity;
    if (mGravityState)
      SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1016), 2, 1000);
    else
      SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1017), 2, 1000);
    CarController.mGravity = mGravityState;
  }

  public bool GetGravity()
  {
    return mGravityState;
  }

  public void SaveGravity()
  {
    PlayerSettingsManager.Instance().SetBoolean(GRAVITY_KEY, mGravityState);
    PlayerSettingsManager.Instance().Save();
  }

  public float Vertical()
  {
    // Tilted again to front direction
    if (!mGravityState)
      return 0;
    // With acceleration.z = -0.2, the result is 0.2 × 4.5 = 0.9, then clamped to
    // ±CarController.forward.
    return Mathf.Clamp(-Input.acceleration.z * mSensityvity, -CarController.forward, CarController.forward);
  }

  public float Horizontal()
  {
    // Tilted again to left direction
    if (!mGravityState)
      return 0;
    return Mathf.Clamp(Input.acceleration.x * mSensityvity, -CarController.rotate, CarController.rotate);
  }

  public float GetRawHorizontal()
  {
    if (!mGravityState)
      return 0;
    // The raw axes skip the sensitivity factor and are clamped to ±1.
    return Mathf.Clamp(Input.acceleration.x, -1.0f, 1.0f);
  }

  public float GetRawVertical()
  {
    if (!mGravityState)
      return 0;
    return Mathf.Clamp(-Input.acceleration.z, -1.0f, 1.0f);
  }
}
