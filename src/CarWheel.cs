/*
 * CarWheel spins a car model's wheel transforms according to its speed. CoEffectDesc holds a
 * template id plus typed runtime parameter maps whose getters return defaults when a key is
 * missing. CarWheel looks up four wheel nodes under a fixed path inside the craft once, at
 * construction. Each UpdateWheels call then rolls every wheel it found around its local X axis by
 * speed / 10, front and rear alike.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CarWheel
{
	/// <summary>
	/// The wheel arrays stay null here, so UpdateWheels does nothing for an instance built this
	/// way.
	/// </summary>
	public CarWheel()
	{
		mWheelRotation 		= 35.0f;
		mCarObject 			= null;
		mWheelTrans 		= null;
		mFWheels 			= null;
		mRWheels 			= null;
    }

    /// <summary>
    /// Wheels are searched only here. Missing nodes leave null entries, which the turn and run
    /// methods skip.
    /// </summary>
    public CarWheel(CraftObject carObject)
    {
		mWheelRotation		= 35.0f;
        mCarObject			= carObject;
        FindWheels();
    }

    public virtual void SetCurSpeed(float speed)
    {
        // The speed is truncated toward zero; for example, 12.7 becomes 12, giving 1.2 after the
        // division by 10.
        mFowardDegreesPerSecond = (int)speed;
    }

    public virtual void SetWheelRotation(float rotation)
    {
        mWheelRotation = rotation;
    }

    /// <summary>
    /// The roll per call is speed / 10 and is not scaled by deltaTime; for example, speed 50 gives
    /// an angle of 5 on every call.
    /// </summary>
    public virtual void UpdateWheels(float speed, float deltaTime)
    {
        SetCurSpeed(speed);
        if (mFWheels != null)
        {
            // The bound is the name table's length, which equals mFWheels' length because
            // FindWheels sizes the array from it.
            for (int i = 0; i < FrontWheels.Length; ++i)
            {
                TurnWheels(mFWheels[i], deltaTime);
            }
        }
        if (mRWheels != null)
        {
            for (int inx = 0; inx < RearWheels.Length; ++inx)
            {
                RunWheels(mRWheels[inx], deltaTime);
            }    
        }
    }

    private void TurnWheels(Transform trans, float deltaTime)
    {
        if (!trans) return;
        float tag = 0;
        if( InputManager.Instance().GetGameKeyDown( EGameKey.Left ) )
        {
            tag = -1.0f;
        }
        if(InputManager.Instance().GetGameKeyDown(EGameKey.Right))
        {
            tag = 1.0f;
        }
        trans.RotateAroundLocal(Vector3.right, mFowardDegreesPerSecond / 10.0f);
    }

    private void RunWheels(Transform trans, float deltaTime)
    {
        if (!trans) return;
        trans.RotateAroundLocal(Vector3.right, mFowardDegreesPerSecond / 10.0f);
    }

	/// <summary>
	/// Finds the wheels.
	/// 查找车轮
	/// </summary>
	private void FindWheels()
	{
		if (mCarObject == null)
			return;

        // If the wheel root is absent, both arrays stay null.
        mWheelTrans = mCarObject.FindNode(WHEEL_PATH);
		if (!mWheelTrans) return;

		int inx = 0;
		mFWheels = new Transform[FrontWheels.Length];
		for (inx = 0; inx < FrontWheels.Length; ++inx)
		{
            // For example, the left front wheel is looked up at WHEEL_PATH + "/Wheel_LF".
            mFWheels[inx] = mCarObject.FindNode(WHEEL_PATH + "/" + FrontWheels[inx]);
		}

		mRWheels = new Transform[RearWheels.Length];
		for (inx = 0; inx < RearWheels.Length; ++inx)
		{
            mRWheels[inx] = mCarObject.FindNode(WHEEL_PATH + "/" + RearWheels[inx]);
		}
    }

    private CraftObject mCarObject;
    
    /// <summary>
    /// Stored as an int, so fractional speeds are dropped before the division by 10.
    /// </summary>
    private int mFowardDegreesPerSecond;
	private float mWheelRotation;

	private Transform mWheelTrans;
	private Transform[] mFWheels;
	private Transform[] mRWheels;

	[System.NonSerialized]
	private const string WHEEL_PATH = "Scene Root/ROOT/carbone/MODE/carmode/carbody/car/Wheel";

	[System.NonSerialized]
	private const string WHEEL_LF	= "Wheel_LF";
	[System.NonSerialized]
	private const string WHEEL_RF	= "Wheel_RF";
	[System.NonSerialized]
	private const string WHEEL_LR	= "Wheel_LR";
	[System.NonSerialized]
	private const string WHEEL_RR	= "Wheel_RR";
	
	/// <summary>
	/// Array order fixes the indices: 0 is left, 1 is right, for front and rear alike.
	/// </summary>
	[System.NonSerialized]
	private static readonly string[] FrontWheels	= { WHEEL_LF, WHEEL_RF };
	[System.NonSerialized]
	private static readonly string[] RearWheels		= { WHEEL_LR, WHEEL_RR };

}

[System.Serializable]
public class CoEffectDesc
{
	/// <summary>
	/// All five maps are created here, so the getters never see a null map.
	/// </summary>
	public CoEffectDesc()
	{
		mRTParamInt			= new Dictionary<string, int>();
		mRTParamUInt		= new Dictionary<string, uint>();
		mRTParamFloat		= new Dictionary<string, float>();
		mRTParamVector		= new Dictionary<string, Vector3>();
		mRTParamString		= new Dictionary<string, string>();
	}

	public virtual int					GetRTInt(string key)
	{
		// A null or empty key returns 0 instead of throwing. A missing key also returns 0, so it
		// cannot be told apart from a stored 0.
		if (string.IsNullOrEmpty(key))
			return 0;
		
		if (!mRTParamInt.ContainsKey(key))
			return 0;
		
		return mRTParamInt[key];
	}
	
	public virtual uint					GetRTUInt(string key)
	{
		if (string.IsNullOrEmpty(key))
			return 0;
		
		if (!mRTParamUInt.ContainsKey(key))
			return 0;
		
		return mRTParamUInt[key];
	}
	
	public virtual float				GetRTFloat(string key)
	{
		if (string.IsNullOrEmpty(key))
			return 0;
		
		if (!mRTParamFloat.ContainsKey(key))
			return 0;
		
		return mRTParamFloat[key];
	}
	
	/// <summary>
	/// Vector3.zero is the default for a missing or empty key.
	/// </summary>
	public virtual Vector3				GetRTVector(string key)
	{
		if (string.IsNullOrEmpty(key))
			return Vector3.zero;
		
		if (!mRTParamVector.ContainsKey(key))
			return Vector3.zero;
		
		return mRTParamVector[key];
	}
	
	public virtual string				GetRTString(string key)
	{
		// Unlike the numeric getters, the default here is null.
		if (string.IsNullOrEmpty(key))
			return null;
		
		if (!mRTParamString.ContainsKey(key))
			return null;
		
		return mRTParamString[key];
	}
	
	public int							mTemplateID;
	/// <summary>
	/// Public fields, filled directly by callers.
	/// </summary>
	public Dictionary<string, int>		mRTParamInt;
	public Dictionary<string, uint>		mRTParamUInt;
	public Dictionary<string, float>	mRTParamFloat;
	public Dictionary<string, Vector3>	mRTParamVector;
	public Dictionary<string, string>	mRTParamString;
}
