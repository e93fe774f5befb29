/*
 * Loads loading-screen and lose-screen hint lines from two CSV configs when the singleton is
 * created, and hands out one at random. Loading tips are also grouped by a category column (1, 2
 * or 3), so a caller can ask for a category or pass 0 for any tip.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class HelpTipsManager
{
  private readonly string LOADING_TIPS_CONFIG = "config/loading.csv";

  private readonly string LOSE_TIPS_CONFIG = "config/lose.csv";

  [NonSerialized]
  private static HelpTipsManager mInstance = null;

  private Dictionary<int, string[]> mLoadingTips;

  private List<string> mAllLoadingTips;

  private List<string> mLoseTips;

  public HelpTipsManager()
  {
    HelpTipsManager helpTipsManager = this;
    LOADING_TIPS_CONFIG = "config/loading.csv";
    LOSE_TIPS_CONFIG = "config/lose.csv";
    mLoadingTips = new Dictionary<int, string[]>();
    mAllLoadingTips = new List<string>();
    mLoseTips = new List<string>();
    helpTipsManager.LoadConfig();
  }

  public static HelpTipsManager Instance()
  {
    if (mInstance == null)
      mInstance = new HelpTipsManager();

    return mInstance;
  }

  /// <summary>
  /// Random.Range with int bounds excludes the upper bound, so with 5 tips the index is 0 to 4, and
  /// an empty pool yields an empty string. Type 0 draws from all tips, a registered category from
  /// its own array, and any other type returns empty.
  /// </summary>
  public virtual string GetLoadingTips(int type)
  {
    int index = UnityEngine.Random.Range(0, mAllLoadingTips.Count);
    string tips;
    if (type == 0)
      tips = ((0 == mAllLoadingTips.Count || index > mAllLoadingTips.Count - 1) ? string.Empty : mAllLoadingTips[index]);
    else if (mLoadingTips.ContainsKey(type))
    {
      index = UnityEngine.Random.Range(0, ((Array)mLoadingTips[type]).Length);
      tips = ((0 == mLoadingTips.Count || index > ((Array)mLoadingTips[type]).Length - 1) ? string.Empty : mLoadingTips[type][index]);
    }
    else
      tips = string.Empty;
    return tips;
  }

  public virtual string GetLoseTips()
  {
    int index = UnityEngine.Random.Range(0, mLoseTips.Count);
    return (0 == mLoseTips.Count || index > mLoseTips.Count - 1) ? string.Empty : mLoseTips[index];
  }

  private void LoadConfig()
  {
    HelpTipsManager helpTipsManager = this;
    Csv csv = new Csv(LOADING_TIPS_CONFIG);
    helpTipsManager.LoadLoadingTips(csv);
    // Each file is closed before the next one is opened.
    csv.Close();
    csv = null;
    csv = new Csv(LOSE_TIPS_CONFIG);
    helpTipsManager.LoadLoseTips(csv);
    csv.Close();
    csv = null;
  }

  private void LoadLoseTips(Csv csv)
  {
    if (csv == null)
      return;
    if (!csv.CanRead())
      return;
    while (csv.CanRead())
    {
      // Only the first column of each lose row is used.
      mLoseTips.Add(csv.ReadString());
      csv.NextLine();
    }
  }

  private void LoadLoadingTips(Csv csv)
  {
    if (csv == null)
      return;
    if (!csv.CanRead())
      return;
    List<string> normalList = new List<string>();
    List<string> vipList = new List<string>();
    List<string> careerList = new List<string>();
    while (csv.CanRead())
    {
      string tips = csv.ReadString();
      int state = csv.ReadInt();
      // Rows with any other category value still join the all-tips list, just no category.
      int num = state;
      if (num == 1)
        normalList.Add(tips);
      else if (num == 2)
        vipList.Add(tips);
      else if (num == 3)
        careerList.Add(tips);
      mAllLoadingTips.Add(tips);
      csv.NextLine();
    }
    // Once the file is readable, all three categories are added, possibly empty. An unreadable
    // file leaves them absent, and types 1 to 3 then return empty.
    mLoadingTips.Add(1, normalList.ToArray());
    mLoadingTips.Add(2, vipList.ToArray());
    mLoadingTips.Add(3, careerList.ToArray());
  }
}
