using System;
using UnityEngine;

/// <summary>
/// A computer car's controller: always drives, at mBanlanceSpeedPercent of its car's speed; when
/// it falls behind the host it catches up by the behind percent.
/// </summary>
[Serializable]
public class TraceAIController : ControllerBase
{
	protected CraftBase mCraftBase;
	public float mBanlanceSpeedPercent = 1f;
	protected float mBehindPercent;

	public TraceAIController(CraftBase craft)
	{
		mCraftBase = craft;
	}

	public virtual void SetBehindPercent(float percent)
	{
		mBehindPercent = percent;
	}

	protected override void HandleControll(float deltaTime)
	{
		mIsUpKeyDown = true;
		if (mCraftBase == null || mCraftBase.GetCarAi() == null) return;
		float scale = mBanlanceSpeedPercent;
		Player me = mCraftBase.GetPlayer();
		Player host = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if (me != null && host != null && host != me && me.GetRaceInfo() != null && host.GetRaceInfo() != null
			&& me.GetRaceInfo().GetRestDistance() > host.GetRaceInfo().GetRestDistance())
			scale *= 1 + mBehindPercent;
		mCraftBase.GetCarAi().SpeedScale = scale;
	}
}
