/*
 * Starts gold-mode matches. GoldChanllengeForPage assembles the challenge data for a map, and
 * ChallengeGoldMode ends any running match, switches the main menu to Gold mode and begins the new
 * match through DoGold. GoldMatchResult scales the coins won.
 */
using System;

[Serializable]
public class GoldModeManager : Singleton<GoldModeManager>
{
  [NonSerialized]
  private const string GOLD_MODE_PATH = "GoldForStart";

  public GoldModeManager()
  {
  }

  public virtual ChanllengeData GoldChanllengeForPage(int matchType, int mapId)
  {
    CareerData career_data = QuickMatchManager.Instance().GetCareer(matchType);
    ChanllengeData cd = new ChanllengeData();
    cd.mType = 3;
    cd.ccd = career_data.GetCareerChildData(mapId);
    // The career child data obtained here is edited in place to force the forward direction and
    // director 4.
    cd.ccd.mIsForward = true;
    cd.ccd.mDirectorId = 4;
    cd.levelData = Singleton<LevelDataManager>.Instance().GetData(mapId);
    return cd;
  }

  public virtual void ChallengeGoldMode(ChanllengeData cd)
  {
    GoldModeManager goldModeManager = this;
    if (Singleton<GameCtrlManager>.Instance().GetCurMode() != EGameCtrlMode.NotPlaying)
      Singleton<GameCtrlManager>.Instance().AbortNowMatch();
    Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetMode(EGameCtrlMode.Gold);
    goldModeManager.DoGold(cd);
  }

  public virtual int GoldMatchResult(int getCoin)
  {
    // Coins are multiplied by 10 and doubled again when the raid car is the selected car: 7 gives
    // 70, or 140.
    int coin = getCoin * 10;
    return RaidManager.Instance().GetCarId() != GarageManager.Instance().GetSelectedCarId() ? coin : coin * 2;
  }

  private void DoGold(ChanllengeData cd)
  {
    GameCtrlData ctrlData = new GameCtrlData();
    GoldGameData goldData = new GoldGameData();
    goldData.mTotalLap = 300;
    goldData.mTotalTime = 60;
    goldData.mCCD = cd.ccd;
    // The gold settings travel in the control data under the key "Gold", with 300 laps and a time
    // of 60 fixed here.
    ctrlData.SetObject("Gold", goldData); 
    LevelData data = cd.levelData;
    // A refused match is only logged with its level ID; the Gold mode set earlier stays in place.
    if (!Singleton<GameCtrlManager>.Instance().BeginNewMatch(data, ctrlData))
      UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Cant start Match-", data.GetLevelID()));
  }

  public virtual void ShowMatchToast(CareerChildData ccd)
  {
    if (ccd == null)
      return;
    SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1161));
  }
}
