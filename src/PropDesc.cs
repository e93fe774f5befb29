/*
 * Carries the parameters for creating one prop. PropManager.CreateProp looks up mTemplateID, and
 * Prop.Initialize copies the pipeline state, executor and target from this object.
 */
using System;

[Serializable]
public class PropDesc 
{
	/// <summary>道具模板ID</summary>
	public int mTemplateID;
	
	/// <summary>初始流水线状态</summary>
	public int mInitialPipelineState;
	
	/// <summary>发起者类型:0:玩家取得道具1:固定发射带</summary>
	public int mExecutorType;
	
	/// <summary>发起者ID</summary>
	public int mExecutorID;
	
	/// <summary>追踪类型:0:发起者自己1:目标玩家2:赛道点3:RaceRoute路线编号</summary>
	public int mTargetType;
	
	/// <summary>追踪的目标ID</summary>
	public int mTargetID;
	
	public PropDesc()
	{
		mExecutorType = 0;
		mTargetType = 0;
	}
}
