/*
 * Drives a car object through a Rigidbody and keeps it on ground found by raycasts. AttachObject
 * binds a transform and looks up four wheel probe children, a main collider child and the
 * Rigidbody, returning false if any is absent. Update turns steering input into yaw, while
 * FixedUpdate applies a ramping drive force and a slip brake, then snaps the car's height to the
 * ground below and, on a hit, blends pitch toward the angle the wheel probes report. Roll is set
 * to zero after each rotation write.
 */
using UnityEngine;

[System.Serializable]
public class CarPhysics
{
    public const string COLLISION_NAME = "collision_";
    public const string COLLIDER_NAME = "collider";

    public const float CAR_LAND_INTERVAL = 0.3f;	/*车辆离地间隔（相对于接触地面的下降高度，数值越大，车子下坠越明显）*/
    /// <summary>
    /// A layer mask, not a layer index: the ground and wheel rays only hit objects on layer 20.
    /// </summary>
    public static readonly int PICK_LAYER = 1 << 20;		/*车辆接触地面的射线层次Layer*/
    public const float CAR_RAY_MIN_DISTANCE = 0;				/*车辆碰撞射线最小长度*/
    public const float CAR_RAY_MAX_DISTANCE = 10;			/*车辆碰撞射线最大长度*/
    /// <summary>
    /// Checked against the Rigidbody's speed to stop the power ramp, and also the value mCurPower
    /// jumps to once that speed is passed.
    /// </summary>
    public int MAX_SPEED = 80;							/*车辆移动速度*/

    public const float HEIGHT_TIME = 1.0f;	/*车辆由下坠状态平缓过渡到地面所用时间，数值越大下的坠越慢*/
    public float ROTATE_TIME = 0.15f;	/*车辆转到地面倾斜方向的平缓时间，数值越大车子转到倾斜角度所用时间越长*/


    public float mAngleSpeed = 0.5f;

    //////////////////////////////////////////////////////////////////////////
    private Transform mTransAttach;
    private bool mStayAndWait = true;
    private CarPhyController mControlBase;
    private CarWheelCollision mCarWheels;
    private Collider mMainCollider;
    private Rigidbody mRigidBody;

    private float vAxis = 0;
    private float hAxis = 0;
    private float moveSpeed = 0;
    private CarPhyTable mCarPhyParam;	//移动属性

    private Vector3 mCurDirection = Vector3.zero;
    private Vector3 mVelocity = Vector3.zero;

    /// <summary>
    /// Ray distance from the car origin to the ground found by CanPickGround, or -1 when nothing
    /// was hit.
    /// </summary>
    private float mCurHeight = 0;
    //位置
    private float mHeightTimePass = 0;	//逐渐下坠时间

    //角度
    private Vector3 mTargetRotation = Vector3.zero;
    private Vector3 mOldTargetRotation = Vector3.zero;
    private float mRotationTimePass = 0;

    private float mCurPower = 0;
    //////////////////////////////////////////////////////////////////////////

    public CarPhysics()
    {
        mStayAndWait = false;
    }

    public virtual void SetPhyTable(CarPhyTable table)
    {
        this.mCarPhyParam = table;
    }
    /// <summary>
    /// Must run before Update or FixedUpdate, since it sets the transform they use. It builds a
    /// fresh wheel set and seeds yaw and both pitch values from the current pose, so the first
    /// blend starts where the car already is.
    /// </summary>
    public virtual bool AttachObject(Transform trans)
    {
        mTransAttach = trans;
        mCarWheels = new CarWheelCollision();

        mCurDirection = mTransAttach.eulerAngles;
        mTargetRotation = mTransAttach.eulerAngles;
        mOldTargetRotation = mTransAttach.eulerAngles;

        return Process_FindNode();
    }
    public virtual void SetController(CarPhyController controller) { mControlBase = controller; }
    /// <summary>
    /// Needs AttachObject and SetController first, because the transform and controller are used
    /// here without checks.
    /// </summary>
    public virtual void Update(float deltaTime)
    {
        if (mStayAndWait)
            return;

        UpdateSmoothedMovementDirection(deltaTime);
        // Yaw is written in local angles, then roll is cleared in world angles, so steering on a
        // slope leaves no sideways tilt.
        Vector3 localAngles = mTransAttach.localEulerAngles;
        localAngles.y = mCurDirection.y;
        mTransAttach.localEulerAngles = localAngles;
        Vector3 angles = mTransAttach.eulerAngles;
        angles.z = 0;
        mTransAttach.eulerAngles = angles;
    }
    public virtual void FixedUpdate(float deltaTime)
    {
        if (mRigidBody == null || mTransAttach == null || mControlBase == null)
        {
            Debug.Log("No rigid");
            return;
        }

        {
            // Power climbs by 20 per second while speed is at or under MAX_SPEED; for example, 0.5
            // s of 0.02 s steps adds 10. Above the limit it is set straight to MAX_SPEED.
            if (mRigidBody.velocity.magnitude <= this.MAX_SPEED)
                mCurPower += 20 * deltaTime;
            else
                mCurPower = MAX_SPEED;
            
            // Multiplying by mass keeps the resulting acceleration the same for any body mass.
            Vector3 forward = (mTransAttach.forward * mControlBase.GetForward() * mRigidBody.mass);

            {
                mRigidBody.AddForce(forward * mCurPower);
            }
            
            // Any slip angle above 15 degrees is treated as 90. Mathf.Sin takes radians, so the
            // angle is converted from degrees before it is passed.
            float angle = Vector3.Angle(mTransAttach.forward, mRigidBody.velocity);
            if ( angle > 15)
                angle = 90;

            {
                Debug.DrawLine(mTransAttach.position, mTransAttach.position + mRigidBody.velocity, Color.yellow);
                // The brake acts against the whole velocity, not just its sideways part. At 10
                // degrees of slip it uses sin(10°) ≈ 0.17 of it, and past 15 degrees it uses all
                // of it.
                mRigidBody.AddForce(-mRigidBody.velocity * Mathf.Sin(angle * Mathf.Deg2Rad));
            }

            
            mVelocity = mRigidBody.velocity;
        }

        RaycastPick(deltaTime);
        UpdateDirection(deltaTime);
    }
    #region Process_Control
    private void UpdateSmoothedMovementDirection(float deltaTime)
    {
        //水平移动
        Vector3 forwardMove = mTransAttach.forward;

        Vector3 leftMove = new Vector3(forwardMove.z, 0, -forwardMove.x);
        Vector3 targetDirection = Vector3.zero;

        float horizontalAdjust = mControlBase.GetRotation();

        targetDirection += ((leftMove + forwardMove));

        //转动方向
        float rotation = mAngleSpeed * deltaTime * horizontalAdjust;

        // A Lerp with factor deltaTime from y to y + 45·input adds 45·input·deltaTime, so full
        // input turns 45 degrees per second, which is 0.9 degrees in a 0.02 s frame. Lerp clamps
        // the factor at 1, so a single frame turns at most 45 degrees.
        mCurDirection.y = Mathf.Lerp(mCurDirection.y, mCurDirection.y + 45 * horizontalAdjust, deltaTime);
    }
    private void UpdateDirection(float deltaTime)
    {
        mRotationTimePass += deltaTime;
        // The factor rises from 0 to 1 over ROTATE_TIME and is applied to the already-moved value.
        // The blend therefore speeds up and lands exactly on the target; with 0.02 s steps that
        // happens on the eighth step.
        mOldTargetRotation.x = Mathf.Lerp(mOldTargetRotation.x, mTargetRotation.x, mRotationTimePass / ROTATE_TIME);

        Vector3 angles = mTransAttach.eulerAngles;
        angles.x = mOldTargetRotation.x;
        mTransAttach.eulerAngles = angles;
        angles = mTransAttach.eulerAngles;
        angles.z = 0;
        mTransAttach.eulerAngles = angles;
    }
    #endregion

    #region Process_Raycast
    private void RaycastPick(float deltaTime)
    {
        //射线发射器与地面的距离
        if (CanPickGround(deltaTime))
        {
            // Pitch is only recomputed while the centre ray hits ground; in the air the last
            // target stays and the blend keeps moving toward it.
            CalculateRotation();
        }
    }
    private void CalculateRotation()
    {
        mCarWheels.BeginPick();

        Vector3 targetRotation = mCarWheels.GetTargetRotation();

        // A changed target restarts the blend clock and resumes from the previous target value,
        // not from the pitch currently shown.
        if(mTargetRotation != targetRotation)
        {
            mOldTargetRotation = mTargetRotation;
            mTargetRotation = targetRotation;
            mRotationTimePass = 0;
        }
        
        mCarWheels.EndPick();
    }
    #endregion

    #region Process_Compute
    private bool CanPickGround(float deltaTime)
    {
        if (!mTransAttach)
            return false;

        Vector3 origin = mTransAttach.position;
        RaycastHit hitInfo = new RaycastHit();

        Vector3 direction = mTransAttach.TransformDirection(Vector3.down);
        if (Physics.Raycast(origin, direction, out hitInfo, CAR_RAY_MAX_DISTANCE, PICK_LAYER))
        {
            mCurHeight = hitInfo.distance;
            {
                Vector3 nextPos = new Vector3();
                // The car is snapped so it sits CAR_LAND_INTERVAL above the hit point; for
                // example, ground at y=2 puts the car at y=2.3. Only the y part of the vector is
                // used.
                nextPos = new Vector3(0, CAR_LAND_INTERVAL + hitInfo.point.y, 0);
                Vector3 position = mTransAttach.position;
                position.y = nextPos.y;
                mTransAttach.position = position;
            }

            return true;
        }
        else
        {
            // With no ground in range, height is left to the Rigidbody.
            mCurHeight = -1;
        }

        return false;
    }
    #endregion

    #region Init
    private bool Process_FindNode()
    {
        if (!mTransAttach)
        {
            return false;
        }

        // Probes are looked up as collision_F, collision_B, collision_L and collision_R; each
        // missing one is logged before the combined check below fails.
        for (int i = 0; i < CarWheelCollision.WHEEL_LIST.Length; ++i)
        {
            mCarWheels.mWheelPicks[i].mTransform = FindNode((COLLISION_NAME + CarWheelCollision.WHEEL_POS_NAME_LIST[i]));
            if (!mCarWheels.mWheelPicks[i].mTransform)
                Debug.LogError("COLLISION_NAME" + CarWheelCollision.WHEEL_POS_NAME_LIST[i]);
        }

        if(!ExistCollision())
        {
            Debug.LogError("Missing Collision Define");
            return false;
        }

        // The main collider must sit on a direct child named collider; the empty second argument
        // adds nothing to that path.
        mMainCollider = FindCollider(COLLIDER_NAME, string.Empty);

        if (!mMainCollider)
        {
            Debug.LogError("Missing Main Collider Define");
            return false;
        }

        if (!FindRigidbody())
        {
            Debug.LogError("Missing Rigidbody Define");
            return false;
        }

        return true;
    }

    private bool FindRigidbody()
    {
        if (!mTransAttach)
        {
            return false;
        }

        mRigidBody = mTransAttach.GetComponent(typeof(Rigidbody)) as Rigidbody;

        if (!mRigidBody)
            return false;

        return true;
    }

    private bool ExistCollision()
    {
        return (mCarWheels.IsVaild());
    }

    private Transform FindNode(string path)
    {
        if (!mTransAttach || string.IsNullOrEmpty(path))
        {
            return null;
        }

        // Transform.Find searches children by name or slash-separated path, not the object itself.
        return mTransAttach.Find(path);
    }

    private Collider FindCollider(string path, string str)
    {
        if (!mTransAttach)
        {
            return null;
        }

        Transform childTrans = FindNode(path + str);
        if (!childTrans)
        {
            Debug.LogError("path + str " + path + str);
            return null;
        }

        Collider collider = childTrans.GetComponent<Collider>();
        if (!collider)
        {
            Debug.LogError("GetComponent" + path + str);
            return null;
        }

        return collider;
    }
    #endregion
}
