/*
 * Stores a display name given at construction and returns it unchanged.
 */
using UnityEngine;
using System;

[Serializable]
public class KeyCodeData
{
  private string mDisplayName = null;
  public KeyCodeData(string displayName)
  {
    this.mDisplayName = displayName;
  }

  public string GetDisplayName()
  {
    return mDisplayName;
  }
}
