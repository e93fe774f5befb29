/*
 * Rotates a control to an absolute angle the shorter way round. StartWithTarget reduces the
 * current rotation to within one turn and computes a difference limited to ±180 degrees. Update
 * adds that difference, scaled by progress, to the reduced start angle. Only the X values reach
 * the control.
 */
using System;

[Serializable]
public class UiRotateTo : UiIntervalAction
{
	/// <summary>
	/// Destination angle as passed to Create.
	/// </summary>
	protected float mDstAngleX;
	protected float mStartAngleX;
	/// <summary>
	/// Signed turn applied over the action, within [−180, 180].
	/// </summary>
	protected float mDiffAngleX;

	protected float mDstAngleY;
	protected float mStartAngleY;
	protected float mDiffAngleY;

	//------------------------------------------------------------
	//! Constructor
	//------------------------------------------------------------
	public UiRotateTo() {}

	//------------------------------------------------------------
	//! Create
	//------------------------------------------------------------
	public static UiRotateTo Create(float d, float deltaAngle)
	{
		UiRotateTo pRotateTo;
		
		pRotateTo = new UiRotateTo();
		// The single-angle form uses the same destination for both axes.
		pRotateTo.InitWithDuration(d, deltaAngle);
		
		return pRotateTo;
	}

	public static UiRotateTo Create(float d, float deltaAngleX, float deltaAngleY)
	{
		UiRotateTo pRotateTo;
		
		pRotateTo = new UiRotateTo();
		pRotateTo.InitWithDuration(d, deltaAngleX, deltaAngleY);
		
		return pRotateTo;
	}

	//------------------------------------------------------------
	//! InitWithDuration
	//------------------------------------------------------------
	public virtual bool InitWithDuration(float d, float deltaAngleX, float deltaAngleY)
	{
		if(base.InitWithDuration(d))
		{
			mDstAngleX = deltaAngleX;
			mDstAngleY = deltaAngleY;
			return true;
		}	
		return false;
	}

	public virtual bool InitWithDuration(float d, float deltaAngle)
	{
		return InitWithDuration(d, deltaAngle, deltaAngle);
	}

	//------------------------------------------------------------
	//! startWithTarget
	//------------------------------------------------------------
	public override void StartWithTarget(UiControl target)
	{
		base.StartWithTarget(target);
		
		// Calculate X
		mStartAngleX = target.GetPivotRotate();
		// C#'s % keeps the sign of the left operand, so both branches reduce into (−360, 360).
		// Example: 400 gives 40 and −400 gives −40.
		if (mStartAngleX > 0)
			mStartAngleX = mStartAngleX % 360.0f;
		else
			mStartAngleX  = mStartAngleX % -360.0f;
			
		mDiffAngleX = mDstAngleX - mStartAngleX;
		
		// Example: start 350 with destination 10 gives −340, which becomes 20, so the control
		// turns 20 degrees forward rather than 340 back.
		if (mDiffAngleX > 180)
			mDiffAngleX -= 360;
		
		if (mDiffAngleX < -180)
			mDiffAngleX += 360;
		
		// Calculate Y: It's duplicated from calculate X since the rotation wrap should be the same
		mStartAngleY = target.GetPivotRotate();
		if (mStartAngleY > 0)
			mStartAngleY = mStartAngleY % 360.0f;
		else
			mStartAngleY  = mStartAngleY % -360.0f;
			
		mDiffAngleY = mDstAngleY - mStartAngleY;
		
		if (mDiffAngleY > 180)
			mDiffAngleY -= 360;
		
		if (mDiffAngleY < -180)
			mDiffAngleY += 360;
	}

	//------------------------------------------------------------
	//! Update
	//------------------------------------------------------------
	public override void Update(float deltaTime)
	{
		if(mTarget != null)
			mTarget.SetPivotRotate(mStartAngleX + mDiffAngleX * deltaTime) ;
	}
}
