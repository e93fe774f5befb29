/*
 * Builds, on the first Instance() call, a lookup from integer message keys to display strings read
 * from a CSV config, and serves them through GetString, which returns an empty string for any key
 * the table lacks.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class GameMessageManager
{
  [NonSerialized]
  private static GameMessageManager mInstance = null;

  private readonly string CONFIG_PATH = "config/GameMessage/GameMessage.csv";

  private readonly string SPECIAL_CONFIG_PATH = "config/GameMessage/GameMessage_special.csv";

  private Dictionary<int, string> mDictGameMessage;

  private GameMessageManager()
  {
    mDictGameMessage = new Dictionary<int, string>();

    LoadTable();

  }

  public static GameMessageManager Instance()
  {
    if (mInstance == null)
      mInstance = new GameMessageManager();

    return mInstance;
  }

  public virtual string GetString(int key)
  {
    return ((!mDictGameMessage.ContainsKey(key)) ? string.Empty : mDictGameMessage[key]);
  }

  private void LoadTable()
  {

    Csv csv = new Csv(CONFIG_PATH);
    if (!csv.CanRead())
      return;
    while (csv.CanRead())
    {
      int key = csv.ReadInt();
      // Each row is read as an int key followed by a string; a repeated key keeps its first text
      // and logs the key as an error.
      if (!mDictGameMessage.ContainsKey(key))
      {
        mDictGameMessage.Add(key, csv.ReadString());
      }
      else
      {
        UnityEngine.Debug.LogError(key);
      }
      csv.NextLine();
    }

    csv.Close();
    csv = null;
  }
}
