using UnityEngine;

[System.Serializable]
public class CareerLevelData
{
    public int mAiCount;			// Ai数量
    public int[]	mAiCarList;		// AI车辆ID列表
    public int[]	mAiCharaList;	// AI角色ID列表
    public float[]	mAiSpeed;		// AI前后速度差, 按序号
    public float[]  mAiBehindAdd;	// AI在后速度增加, 按行数
}

[System.Serializable]
public class CareerChildData
{
    public int	mCareerLevel;		// 生涯等级
    public int	mChildId;			// 事件ID
	public int mRecommandScores;//推荐评分
    /// <summary>
    /// Whether the player must start facing forward.
    /// </summary>
    public bool mIsForward=false;		// 是否需要初始向前                    
    public int mStartAtPoint=0;		// 玩家的初始点
    public bool mIsLock = true;		// 锁定状态
    public int mMapId;			// 地图ID
    public string mMapName;		// 地图名称
    public string mMapDesc;		// 地图描述
	
	public int mMatchType;		// 比赛模式类型
	public int mLap;			// 圈数, 普通模式和 排位模式 用
    /// <summary>
    /// Time-trial limits, three values per event.
    /// </summary>
    public float[]	mTime = new float[3];			// 超时时间, 计时赛用
	/// <summary>
	/// Chase mode: index 0 is the condition distance, index 1 the reward distance.
	/// </summary>
	public int[]	mLeadDistance = new int[2];	// 追逃模式用, 0：条件距离，1：奖励距离
	

    public CareerLevelData mCareerLevelData = null;		// AI配置数据
	
	/// <summary>
	/// Number of reward types held in mReward.
	/// </summary>
	public int		mRewardCount;	// 奖励类型数量
	public int[]	mReward;		// 奖励类型集合
	
	public int		mDirectorId;	// 过场动作ID
	public string	mMapTexturePath;// 比赛退出时截取的地图图片路径
	
	public int		mDispatchGiftType;	// 赛事免费赠送奖励类型
    public int mRecommendCar=0;
    public int mRecommendCharacter=0;
    /// <summary>
    /// Not public, so Unity serialization skips it and it starts false on load.
    /// </summary>
    bool mIsDispatched = false; // 是否已经发放免费赠送奖励

    public virtual void SetGiftDispatched(bool dispatched)
    {
        mIsDispatched = dispatched;
    }

    public virtual bool IsDispatchedGift()
    {
        return mIsDispatched;
    }
}
