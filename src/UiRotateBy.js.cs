/*
 * Rotates a control by a fixed angle relative to its rotation at start. StartWithTarget reads the
 * current rotation, and Update sets it plus the angle scaled by progress. Only the X values reach
 * the control. Reverse builds a rotation by the negated X angle with the same duration.
 */
using System;

[Serializable]
public class UiRotateBy : UiIntervalAction
{
	/// <summary>
	/// Total angle added over the whole action.
	/// </summary>
	protected float mAngleX;
	/// <summary>
	/// Control's rotation when the action started.
	/// </summary>
	protected float mStartAngleX;
	//not use currently
	protected float mAngleY;
	protected float mStartAngleY;

	//------------------------------------------------------------
	//! Constructor
	//------------------------------------------------------------
	public UiRotateBy() {}
	
	//------------------------------------------------------------
	//! Create
	//------------------------------------------------------------
	public static UiRotateBy Create(float d, float deltaAngle)
	{
		UiRotateBy pRotateBy;
		pRotateBy = new UiRotateBy();
		pRotateBy.InitWithDuration(d, deltaAngle);
		return pRotateBy;
	}

	public static UiRotateBy Create(float d, float deltaAngleX, float deltaAngleY)
	{
		UiRotateBy pRotateBy;
		
		pRotateBy = new UiRotateBy();
		pRotateBy.InitWithDuration(d, deltaAngleX, deltaAngleY);
		return pRotateBy;
	}

	//------------------------------------------------------------
	//! InitWithDuration
	//------------------------------------------------------------
	public virtual bool InitWithDuration(float d, float deltaAngleX, float deltaAngleY)
	{
		if(base.InitWithDuration(d))
		{
			mAngleX = deltaAngleX;
			mAngleY = deltaAngleY;
			return true;
		}	
		return false;
	}

	public virtual bool InitWithDuration(float d, float deltaAngle)
	{
		// The single-angle form stores the same angle for both axes.
		return InitWithDuration(d, deltaAngle, deltaAngle);
	}

	//------------------------------------------------------------
	//! StartWithTarget
	//------------------------------------------------------------
	public override void StartWithTarget(UiControl target)
	{
		base.StartWithTarget(target);
		
		//Store Original Angle
		mStartAngleX = target.GetPivotRotate();
		// Both start angles come from the same pivot rotation value.
		mStartAngleY = target.GetPivotRotate();
	}

	//------------------------------------------------------------
	//! Update
	//------------------------------------------------------------
	public override void Update(float deltaTime)
	{
		if(mTarget != null)
			mTarget.SetPivotRotate(mStartAngleX + mAngleX * deltaTime);
	}

	//------------------------------------------------------------
	//! Recerse
	//------------------------------------------------------------
	public override UiFiniteTimeAction Reverse()
	{
		UiRotateBy pRotateOpp;
		
		//mAngleX is same to mAngleY
		pRotateOpp = Create(mDuration, -mAngleX, -mAngleX);

		return pRotateOpp;
	}
}
