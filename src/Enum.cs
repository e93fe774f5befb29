/*
 * Declares shared enumerations and callback interfaces. The enums cover message ids and result
 * codes, zones, props, effects, UI layout and other categories. The interfaces are observer
 * contracts that classes implement to receive notifications. Nothing here holds state or runs
 * code. For the enums, explicit numbers and member order fix the integer each member converts to,
 * so inserting or reordering members changes those integers for every later member.
 */
using UnityEngine;

/// <summary>
/// Values start at 1001, so default(EWEATHER_TYPE), the value of an unassigned field, is 0 and
/// matches no member.
/// </summary>
public enum EWEATHER_TYPE {
    Rain = 1001,
    Leaf = 1002,
    Yellow = 1003
}
/// <summary>
/// Numbered explicitly from BEGIN at 10000 to END at 10023; no member has 10010 to 10012, and
/// G2C_GET_ACTIVITYLIST at 10022 is the highest value below END.
/// </summary>
public enum G2C {
    BEGIN = 10000, SERVER_INFO = 10001, UPLOAD_SCORE = 10002, TOP_LIST = 10003, GET_LOTTERY_CHEST_INFO = 10004, 
    OPEN_LOTTERY_CHEST = 10005, GET_RANK_INFO = 10006, GET_CLIENT_SWITCH = 10007, G2C_UPLOAD_CHESTBAG = 10008, G2C_UPLOAD_IAP = 10009, 
    G2C_GET_RAID_INFO = 10013, G2C_GET_RANK_WINNER_LIST = 10014, G2C_EXCHANGE_CDKEY = 10015, G2C_UPLOAD_CHEST_WIN_INFO = 10016, G2C_GET_NOTICE_MSG = 10017, 
    NEW_OPEN_LOTTERY_CHEST = 10018, G2C_NEW_GET_CLIENT_SWITCH = 10019, G2C_NEW_GET_LOTTERY_CHEST_INFO = 10020, G2C_SEND_CUSTOM_SERVICE = 10021, G2C_GET_ACTIVITYLIST = 10022, 
    END = 10023
}
/// <summary>
/// MC_SUCCESS is 1 and every other code lies from 1000 to 1018, so 0 is not a named code.
/// </summary>
public enum _MsgCode {
    MC_SUCCESS = 1, MC_SERVER_INFO_FAIL = 1000, MC_UPLOAD_SCORE_FAIL = 1001, MC_TOP_LIST_FAIL = 1002, MC_OPEN_LC_NO_AWARD = 1003, 
    MC_GAME_VERSION_NOMATCH = 1004, MC_GET_CLIENT_SWITCH_FAIL = 1005, MC_GET_PROMOTE_FAIL = 1006, MC_GET_RAID_FAIL = 1007, MC_GET_RAID_ALLOW_START = 1008, 
    MC_GET_RAID_NOT_START = 1009, MC_EXCHANGE_FAIL = 1010, MC_EXCHANGE_SUCCESS = 1011, MC_EXCHANGE_TOO_MUCH = 1012, MC_EXCHANGE_USED = 1013, 
    MC_EXCHANGE_CDKEY_EXPIRED = 1014, MC_OPEN_LC_WIN_PRIZE_SUCESS = 1015, MC_OPEN_LC_WIN_PRIZE_FAIL = 1016, MC_UPLOAD_LC_WIN_PRIZE_FAIL = 1017, MC_SEND_CUSTOM_SERVICE_TOO_MUCH = 1018
}
/// <summary>
/// Implicitly numbered 0 to 4, so InvalidVersion is the value of an unassigned field.
/// </summary>
public enum _OP_TYPE {
    InvalidVersion, NoneUpdate, RemindUpdate, ForceUpdate, ForceQuit
}
public enum _SPCode {
    SP_MM = 1
}
/// <summary>
/// Members take 0 to 4 in order, which makes SOT_None the default.
/// </summary>
public enum SceneObjectType {
    SOT_None, SOT_PropGiver, SOT_PropEffector, SOT_TaskEffector, SOT_ZoneEffector
}
public enum SOEventType {
    SOET_Terminate, SOET_Trigger
}
/// <summary>
/// Implicit values run from None at 0 to HighSkyCamera at 10, so Max is 11, one past the last real
/// zone. Adding a zone just before Max raises Max with it, while inserting one earlier shifts every
/// later number.
/// </summary>
public enum ZoneType {
    None, WaterSurface, AccelerateOnce, AcceleratePersist, ResetDelay, ResetImme, MiniN2OOnce, GravityPersist, AcceleratePersistHeavy, ResetImmeTouch, 
    HighSkyCamera, Max
}
/// <summary>
/// The nonzero values are distinct powers of two, so they can be combined with bitwise OR; for
/// example, Host | AI gives 3. No [Flags] attribute is applied, so ToString on such a combination
/// prints the plain number.
/// </summary>
public enum ZoneTargetType {
    None = 0, Host = 1, AI = 2, Remote = 4
}
public enum ZoneEffectTriggerType {
    Enter, Touch
}
public enum ZoneEffectAttachType {
    ZEAT_None, ZEAT_Actor, ZEAT_Terrain
}
/// <summary>
/// Unknow is 0 and therefore the default.
/// </summary>
public enum McKeyType {
    Unknow, MovePos, PlayerLook
}
public enum UnityQuadAlign_Horizontal {
    Left, Right
}
public enum UnityQuadAlign_Vertical {
    Top, Bottom
}
/// <summary>
/// Same None = 0, Full = 1 layout as the UiCtrl and UiPage size enums below, but each is a separate
/// type, so converting between them needs an explicit cast.
/// </summary>
public enum UnityQuadSize_Horizontal {
    None, Full
}
public enum UnityQuadSize_Vertical {
    None, Full
}
public enum UiCtrlAlign_Horizontal {
    Left, Right, Center
}
public enum UiCtrlAlign_Vertical {
    Top, Bottom, Center
}
public enum UiCtrlSize_Horizontal {
    None, Full
}
public enum UiCtrlSize_Vertical {
    None, Full
}
public enum UiPageAlign_Horizontal {
    Left, Right
}
public enum UiPageAlign_Vertical {
    Top, Bottom
}
/// <summary>
/// Sixteen members with implicit values 0 to 15, from None to CenterBoth.
/// </summary>
public enum UiPageDockType {
    None, Top, Bottom, Left, Right, 
    TopLeft, TopRight, BottomLeft, BottomRight, VerticalCenter, 
    LeftVerticalCenter, RightVerticalCenter, HorizontalCenter, TopHorizontalCenter, BottomHorizontalCenter, 
    CenterBoth
}
public enum UiPageSize_Horizontal {
    None, Full
}
public enum UiPageSize_Vertical {
    None, Full
}
public enum UiPageGameKeyState {
    Down, Up
}
public enum MSG_ITEM_TYPE {
    None, Sys, Friend
}
public enum TASKSELECTION_STYLE {
    Vertical, Horizontal
}
public enum TexDrawType {
    Normal, Stretch
}
public enum UiProcessBarType {
    Horizontal_LeftToRight, Horizontal_RightToLeft, Vertical_BottomToTop, Vertical_TopToBottom
}
public enum UiScrollType {
    None, Vertical, Horizontal, Both
}
public enum UiSliderDir {
    Horizontal, Vertical
}
/// <summary>
/// Max is 5, the count of shader entries before it.
/// </summary>
public enum EUnityTexShader {
    Normal, AlphaBlend, AlphaBlend_VertexAlpha, AlphaBlend_VertexColor, Additive, 
    Max
}
/// <summary>
/// Values start at 1, so 0 is not a member.
/// </summary>
public enum TestRotate {
    InOutSine = 1, InSine = 2, OutSine = 3, UiEaseExpOut = 4, UiEaseExpInOut = 5, 
    UiEaseElasticInOut = 6
}
public enum PlayerPropertyType {
    PPT_None, PPT_AddStoreProp, PPT_MakeInvincible, PPT_BlindOthers, PPT_NotifyPropActive, 
    PPT_DeactivateProp, PPT_MakeIncollidable, PPT_NotifyAttacking
}
public enum PropForceStopCondition {
    PFSC_None = 0, PFSC_InAccel = 1
}
/// <summary>
/// Values 1, 2 and 4 are separate bits, so conditions can be OR-ed together, and PFTC_None, at 0,
/// is the empty combination.
/// </summary>
public enum PropForbidTriggerCondition {
    PFTC_None = 0, PFTC_InAccel = 1, PFTC_OneExists = 2, PFTC_MyOneExists = 4
}
public enum PropMutexType {
    PMT_None, PMT_CompatibleSelfType
}
public enum PropMutexPriority {
    PMP_Compatible, PMP_Monopolization, PMP_Overwhelming
}
public enum PropPipelineType {
    PPT_None, PPT_Aim, PPT_Process
}
public enum PropTargetType {
    PTT_None, PTT_MySelf, PTT_ToAim, PTT_RankFirst, PTT_MyRankNext, 
    PTT_All
}
public enum EWHEEL_POS {
    FRONT, REAR, LEFT, RIGHT
}
public enum EffecctActorType {
    EAT_None, EAT_SceneEffect, EAT_ScreenBillBoard, EAT_ScreenEffect, EAT_RunTimeObject, 
    EAT_PlayerCraft, EAT_PlayerCharacter, EAT_SceneObject, EAT_PlayerPet
}
/// <summary>
/// The only member is 1, so the default value 0 is unnamed.
/// </summary>
public enum EffectCameraEffectType {
    ECET_SpeedUp = 1
}
public enum EffectConditionType {
    ECT_None, ECT_HoldUpKey
}
public enum EffectCoordinateType {
    ECT_Absoluted, ECT_Relative
}
/// <summary>
/// Implicit values run from ET_None at 0 to ET_PhsHighSky at 32; adding members only at the end
/// keeps every existing number.
/// </summary>
public enum EffectElementType {
    ET_None, ET_Visible, ET_ParticleAnim, ET_SkeletonAnim, ET_Attach, 
    ET_AttachMultiClone, ET_MoveSelf, ET_MoveMultiClone, ET_Rotate, ET_PhsForce, 
    ET_PhsVel, ET_PhsFreeze, ET_AimSingle, ET_Aimed, ET_ChangeTexture, 
    ET_CameraEffect, ET_Trigger, ET_Property, ET_CreateSceneObject, ET_PlaySound, 
    ET_ZoneEffect, ET_PopupTips, ET_JumpZone, ET_Reset, ET_PhsSlowDown, 
    ET_PlayAnim, ET_CreateEffect, ET_Flash, ET_Condition, ET_CameraAnimation, 
    ET_CloneEffect, ET_ShiftPickTexture, ET_PhsHighSky
}
public enum EffectMoveTargetType {
    EMTT_ToDir, EMTT_ToActorDir, EMTT_ToPoint, EMTT_ToActorPoint, EMTT_ToActor, 
    EMTT_FOLLOWCHECKPOINT, EMTT_ToActor2
}
public enum EffectOffsetType {
    EOT_None, EOT_Space, EOT_Distance
}
public enum RAID_REQUEST_TYPE {
    RaidQuery, RaidStart
}
/// <summary>
/// Player takes the value of Real, so both names mean 0 and Player == Real is true; ToString on 0
/// may return either name.
/// </summary>
public enum PhsType {
    Real, Fake, Remote, AI, Player = Real
}
public enum UiPageSizeType {
    Normal, FullScreenWidth, FullScreenHeight, FullScreenBoth
}
/// <summary>
/// SRTOT_Player, SRTOT_SceneObject and SRTOT_Pet are bits 1, 2 and 4. SRTOT_ALL is 65535, with all
/// sixteen low bits set, so it contains each of them.
/// </summary>
public enum SceneRunTimeObjectType {
    SRTOT_None = 0, SRTOT_Player = 1, SRTOT_SceneObject = 2, SRTOT_Pet = 4, SRTOT_ALL = 65535
}
/// <summary>
/// OK is 1 and OpenLink follows at 2, so 0 is not a member.
/// </summary>
public enum PromoteMsgType {
    OK = 1, OpenLink
}
public enum POS_TYPE {
    HEAD, FACE, SUIT, CRAFT
}
public enum SystemDialogType {
    OKCANCEL, OK
}
/// <summary>
/// Each interface below declares only methods, and a class must define every method of each
/// interface it implements.
/// </summary>
public interface IActivity {
    void OnActivityAccepted(ActivityUnit unit);
    void OnActivityRefreshed(uint waitAcptCnt);
}
public interface IChest {
    void OnRefreshChest();
    void OnUploadPhoneNum();
    void OnGiveUpUploadPhoneNum();
}
public interface ICountDown {
    void CountEnd();
}
public interface IDoubleReward {
    void OnPurchaseDoubleReward(bool isFinished);
}
public interface IFragment {
    void OnChangeFragment(int curValue);
}
/// <summary>
/// Both methods have the same signatures as INotifyGameClient's, so a class implementing both
/// interfaces can satisfy them with one pair of public methods.
/// </summary>
public interface IGameClientObserver {
    void OnGameClientConnectState(EConnectState state);
    void OnGameClientDisconnected(EDisconnectReason reason);
}
/// <summary>
/// Three of the hooks take a delta time for the update, fixed update and late update calls;
/// OnNotifyGameCtrl carries an EGameCtrlNotify type along with its data.
/// </summary>
public interface IGameCtrl {
    void OnGameLoaded();
    void OnGameDestroy();
    void OnUpdate(float deltaTime);
    void OnFixedUpdate(float deltaTime);
    void OnLateUpdate(float deltaTime);
    void OnRestartMatch();
    void OnAbortMatch();
    void OnNotifyGameCtrl(EGameCtrlNotify type, GameCtrlNotifyData data);
}
public interface INotifyChat {
    void OnNewChat();
}
public interface INotifyFinishCountDown {
    void OnFinishCountDown();
    void OnFinishCountDownProcess();
}
public interface INotifyGameClient {
    void OnGameClientConnectState(EConnectState state);
    void OnGameClientDisconnected(EDisconnectReason reason);
}
public interface INotifyMatchBeginCountDown {
    void OnMatchBeginCountDown();
}
public interface INotifyPropActive {
    void OnPropActive(Player player, float propTemplateID);
}
/// <summary>
/// Every method receives the Player the race event concerns.
/// </summary>
public interface INotifyRaceHander {
    void OnRaceNewLap(Player player);
    void OnRaceFinish(Player player);
    void OnRaceShowReverseTip(Player player);
    void OnRaceHideReverseTip(Player player);
    void OnRaceResetCheckpoint(Player player);
}
public interface INotifyRaceState {
    void NRS_RaceStart();
    void NRS_RaceEnd();
    void NRS_UpdatePlayerList();
}
public interface INotifyRaceWaitTimer {
    void OnRaceWaitTimer(int userData);
}
public interface IOwnCar {
    void OnChangeCarCount(int curValue);
}
public interface IPageHideCallback {
    void OnPageShowed();
    void OnPageHidden();
}
public interface IPlayerGetPropNotify {
    void OnGetProp(int templateID);
}
public interface IPlayerUsePropNotify {
    void OnUseProp(int templateID, int targetID);
}
public interface IPropertyUpdate {
    void OnChangeProperty(int propType, int count);
}
public interface IPurchase {
    void onPurchaseSuccessed(int type);
    void onPurchaseFailed();
}
public interface IRaidMatch {
    void UpdateRaidState(G2C_GetRaidInfo info, uint msgCode);
    void OnCountDownFinished();
}
public interface IRanker {
    void UpdateRankerText(G2C_GetRankInfo info);
    void UpdateRanker(G2C_TopList lisr);
    void UpdateWinnerList(G2C_WinnerList lisr);
    void GetIMSI(string str);
    void UpdateRankScore(int result);
}
public interface ISceneObjectEvent {
    void OnEvent(SceneObject sceneObj, SOEventType @event);
}
public interface ISceneObjectTriggerNotify {
    void NotifyTrigger(SceneObject sceneObj);
}
public interface IShareWX {
    void OnFinishShare();
}
public interface ISignIn {
    void OnSignInGetAward();
    void OnSignInFinished();
}
public interface ISliderNotify {
    void OnChange(UiSlider slider);
}
public interface ITestDrive {
    void AcceptTestDrive();
}
public interface IThiefClientObserver {
    void OnThiefClientDisconnected(EDisconnectReason reason);
}
/// <summary>
/// The button and tips handlers return bool, while move, enter and leave return nothing.
/// </summary>
public interface IUiCtrlMsg {
    void OnMouseMove(Vector2 mousePos);
    void OnMouseEnter();
    void OnMouseLeave();
    bool OnMouseButtonDown(EUM_MouseButton button, Vector2 mousePos);
    bool OnMouseButtonUp(EUM_MouseButton button, Vector2 mousePos);
    bool OnShowTips(UiTipsInfo tipsInfo);
}
public interface IUiLRSelection {
    void OnChange(UiLRSelection lrs);
}
/// <summary>
/// Besides the page-level size and mouse handlers, this has one or more methods per control kind,
/// from boxes and buttons to chat boxes and touch controls. An implementer must define all of them
/// even if it reacts to only a few.
/// </summary>
public interface IUiMsg {
    void OnPageResolutionChanged(UiSize resolution, UiSize deltaSize);
    void OnPageSize(UiSize size);
    void OnPageMouseMove(Vector2 mousePos);
    bool OnPageMouseDown(int type);
    bool OnPageMouseUp(int type);
    void OnBoxPress(UiBox box, int type);
    void OnButtonClick(UiButton button, int type);
    void OnButtonDown(UiButton button, int type);
    void OnButtonUp(UiButton button, int type);
    void OnButtonExClick(UiButtonEx button, int type);
    void OnCheckBoxChanged(UiCheckBox checkbox);
    void OnComboBoxChanged(UiComboBox combobox);
    void OnMsgItemClick(MsgItem msgitem, int type);
    void OnMsgItemDoubleClick(MsgItem msgitem, int type);
    bool OnControlShowTips(UiControl ctrl, UiTipsInfo tipsInfo);
    void OnDisableChatBox(UiChatBox chatbox);
    void OnEnableChatBox(UiChatBox chatbox);
    void OnTouchCtrlDown(UiControl ctrl);
    void OnTouchCtrlUp(UiControl ctrl);
}
public interface IUiTaskSelectNotify {
    void OnTaskSelectChanged(UiTaskSelect taskSelect);
}
/// <summary>
/// Both methods take an item index; DrawItem also gets that item's UiTouchItemList.ItemState and a
/// UiRenderState.
/// </summary>
public interface IUiTouchItemListCustomView {
    UiSize GetItemSize(int index);
    void DrawItem(int index, UiTouchItemList.ItemState itemState, UiRenderState renderState);
}
/// <summary>
/// GetCount is the only member, so a data source declares only how many items exist.
/// </summary>
public interface IUiTouchItemListData {
    int GetCount();
}
public interface IUiTouchItemNotify {
    void OnSelectChanged();
    void OnClickItem();
}
public interface IUpgradeCar {
    void OnUpgradeCarLevel(int newLevel, int attrId);
}
public interface IWallet {
    void OnChangeWallet(int curValue);
    void OnChangeGem(int curValue);
    void OnExchangeGoldSuccess(int curValue);
    void OnExchangeGoldFail();
}
/// <summary>
/// Method names carry an XMObjectHost_ prefix, so they stay distinct from other methods on an
/// implementing class.
/// </summary>
public interface IXMObjectHost {
    XMTextStyle XMObjectHost_GetDefaultTextStyle();
    void XMObjectHost_OnTextBtnClick(XMObject_TextBtn textBtn, int fingerIndex);
}
public interface IComboNotify {
    void NotifyComboType(EComboType comboType, float param);
}
public interface IGoldMode {
    void CoolDown();
}
public interface IMapScroll {
    void ScrollEnd();
}
public interface IAchievement {
    void OnAchieveFinished(uint id);
    void OnAchieveAccepted(uint id);
}
public interface IActivityTimer {
    void OnTickTimeEnd(ActivityTimer timer);
}
public interface IPet {
    void OnFreePetTimeEnd();
    void OnPetUnlocked(uint petId, bool isNewPet, bool isMaxLevel);
}
public interface IPetSkillTrigger {
    void OnPetSkillTriggered(ESkillType skillType);
}
public interface ITask {
    void OnTaskFinished(uint id);
    void OnTaskAccepted(uint id);
    void OnTaskOverDue();
}
public interface ITutorial {
    void OnTutorialAction(int step);
}
public interface IUnlockAllLevel {
    void OnUnlockAllLevel();
}
