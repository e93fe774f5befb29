/*
 * Loads in-app gem purchase offers from an XML config into a dictionary keyed by IAP code and
 * answers queries over them. The constructor only creates the empty dictionary, so Initialize must
 * run before the queries return anything. GetValidCfgList filters to unlocked offers, and
 * GetTheFitableMeal picks an offer by comparing a gem shortfall with each offer's Describe value.
 */
using System.Collections;
using System.Collections.Generic;
using System;

[Serializable]
public class GemCfg
{
  public uint mIAPCode;

  public EGemState mState;

  public int mDescribe;

  public string mPriceDesc;

  public string mDecountDesc;

  public string mDecountCntDesc;

  public string mGemBgPath;

  public string mPayBgPath;

  public GemCfg()
  {
    // Offers start locked unless the config's state attribute sets otherwise; the strings start
    // empty so a missing child node leaves no null.
    mState = EGemState.State_Lock;
    mPriceDesc = string.Empty;
    mDecountDesc = string.Empty;
    mDecountCntDesc = string.Empty;
    mGemBgPath = string.Empty;
    mPayBgPath = string.Empty;
  }
}


[Serializable]
public class GemCfgManager
{
  [NonSerialized]
  private static GemCfgManager mInstance = null;

  private readonly string GEM_CFG_PATH = "config/GemCfg/GemCfg";

  protected Dictionary<uint, GemCfg> mGemCfgDic;

  public GemCfgManager()
  {
    mGemCfgDic = new Dictionary<uint, GemCfg>();
  }

  public static GemCfgManager Instance()
  {
    if (mInstance == null)
      mInstance = new GemCfgManager();

    return mInstance;
  }

  public virtual void Initialize()
  {
    GemCfgManager gemCfgManager = this;
    gemCfgManager.LoadGemCfg();
  }

  public virtual List<GemCfg> GetValidCfgList()
  {
    List<GemCfg> validList = new List<GemCfg>();
    IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(mGemCfgDic.Values);
    while (enumerator.MoveNext())
    {
      object e;
      GemCfg cfg = (GemCfg)((((e = enumerator.Current) is GemCfg) ? e : Boo.Lang.Runtime.RuntimeServices.Coerce(e, typeof(GemCfg))));
      // Only unlocked entries are kept, in a new list on each call, in the dictionary's
      // enumeration order.
      if (cfg != null && cfg.mState == EGemState.State_Unlock)
      {
        validList.Add(cfg);
        UnityScript.Lang.UnityRuntimeServices.Update(enumerator, cfg);
      }
    }
    return validList;
  }

  public virtual Dictionary<uint, GemCfg> GetGemCfgDic()
  {
    // Returns the live dictionary, so a caller's changes show up in every other query.
    return mGemCfgDic;
  }

  /// <summary>
  /// Walks the offers in enumeration order and returns the IAP code of the first whose Describe is
  /// at least deltaGem, otherwise the last one seen, or 0 when there are none. Example: offers (iap
  /// 1, Describe 60) then (iap 2, Describe 300) with deltaGem 100 skip the first and return 2;
  /// deltaGem 500 also returns 2.
  /// </summary>
  public virtual int GetTheFitableMeal(int deltaGem)
  {
    int lastFitId = 0;
    IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(mGemCfgDic.Values);
    while (enumerator.MoveNext())
    {
      object e;
      GemCfg cfg = (GemCfg)((((e = enumerator.Current) is GemCfg) ? e : Boo.Lang.Runtime.RuntimeServices.Coerce(e, typeof(GemCfg))));
      if (deltaGem <= cfg.mDescribe)
      {
        return (int)cfg.mIAPCode;
      }
      lastFitId = (int)cfg.mIAPCode;
      UnityScript.Lang.UnityRuntimeServices.Update(enumerator, cfg);
    }
    return lastFitId;
  }


  private void LoadGemCfg()
  {
    ConfigXml gemCfgXml = new ConfigXml(GEM_CFG_PATH);
    if (!gemCfgXml.IsValid())
      return;
    if (!gemCfgXml.FindNode("GEMCFG"))
      return;
    if (!gemCfgXml.IntoNode())
      return;
    while (gemCfgXml.FindNode("ELEM"))
    {
      // Missing attributes read as 0, and an element whose iap is 0 is skipped entirely.
      uint iap = gemCfgXml.GetAttrib_UInt("iap", 0u);
      uint state = gemCfgXml.GetAttrib_UInt("state", 0u);
      // The iap check is evaluated before IntoNode, so a zero-iap element is never entered
      // and needs no matching OutNode.
      if (iap != 0u && gemCfgXml.IntoNode())
      {
        GemCfg cfg = new GemCfg();
        cfg.mIAPCode = iap;
        cfg.mState = (EGemState)(int)state;
        if (gemCfgXml.FindNode("Describe"))
          cfg.mDescribe = gemCfgXml.GetData_Int();
        if (gemCfgXml.FindNode("PriceDesc"))
          cfg.mPriceDesc = gemCfgXml.GetData();
        if (gemCfgXml.FindNode("DecountDesc"))
          cfg.mDecountDesc = gemCfgXml.GetData();
        if (gemCfgXml.FindNode("DecountCnt"))
          cfg.mDecountCntDesc = gemCfgXml.GetData();
        if (gemCfgXml.FindNode("PayTexture"))
          cfg.mPayBgPath = gemCfgXml.GetData();
        if (gemCfgXml.FindNode("BGTexture"))
          cfg.mGemBgPath = gemCfgXml.GetData();
        // Dictionary.Add throws on a repeated IAP code, which ends the load part-way.
        mGemCfgDic.Add(cfg.mIAPCode, cfg);
        // Leaves the element entered above, pairing with its IntoNode.
        gemCfgXml.OutNode();
      }
    }
  }
}
