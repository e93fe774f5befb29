/*
 * Drives a small-map camera that follows one target transform and draws a marker on layer 8 for
 * each player's craft. BeginFollow configures the camera and builds the markers. Update moves
 * every marker onto its craft and places the camera over the target. EndFollow drops the camera
 * and the target and destroys the markers. Markers are matched to players by ID, so a player added
 * later gets no marker until RebuildPlayerIcon runs again.
 */
using System;
using UnityEngine;

[Serializable]
public class SmallMapCamera
{
    /// <summary>
    /// Pairs a player ID with a marker transform; Delete destroys the marker's GameObject only when
    /// one exists.
    /// </summary>
    [Serializable]
    public class PlayerIcon
    {
        public int mPlayerID;
        public Transform SignObj;

        public virtual void Delete()
        {
            if (SignObj) UnityEngine.Object.Destroy(SignObj.gameObject);
        }
    }

    public Vector3 mNextRight;
    public Vector3 mDir;
    public Vector3 mUp;
    public Vector3 mRight;
    public Vector3 mTargetLocation;
    public float mRotAngle;
    public float mHeight;
    public float mDelayCoef;
    private Transform mTargetObject;
    private Camera mCamera;
    private Transform mCameraTransform;
    private PlayerIcon[] mPlayerIcon;

    public SmallMapCamera()
    {
        mNextRight = Vector3.right;
        mDir = Vector3.down;
        mUp = Vector3.forward;
        mRight = Vector3.right;
        mTargetLocation = Vector3.zero;
        mRotAngle = 1.4f;
        mHeight = 10f;
        mDelayCoef = 0.03f;
    }

    public virtual bool IsBeginFollow()
    {
        return mCamera && mTargetObject;
    }

    public virtual void BeginFollow(Camera camera, Transform target)
    {
        this.Attach(camera, target);
    }

    public virtual void EndFollow()
    {
        this.Detach();
    }

    public virtual Camera GetCamera()
    {
        return mCamera;
    }

    /// <summary>
    /// Destroys any old markers, then makes one entry per player in the order PlayerManager returns
    /// them. The followed craft gets the object loaded from Ui/Square, and the others get
    /// Ui/Circle. A player whose craft has no native transform still gets an entry, but it keeps ID
    /// 0 and a null SignObj.
    /// </summary>
    public virtual void RebuildPlayerIcon()
    {
        this.DelAllPlayerIcon();
        mPlayerIcon = null;
        Player[] allPlayerArray = PlayerManager.Instance().GetAllPlayerArray();
        if ((allPlayerArray != null) && (allPlayerArray.Length > 0))
        {
            mPlayerIcon = new PlayerIcon[allPlayerArray.Length];
            GameObject iconObj = null;
            for (int i = 0; i < allPlayerArray.Length; i++)
            {
                mPlayerIcon[i] = new PlayerIcon();
                Transform native = allPlayerArray[i].GetPlayerCraft().GetNative();
                if (!native)
                {
                    continue;
                }
                if (native == mTargetObject)
                {
                    iconObj = ObjectLoader.LoadGameObject("Ui/Square");
                }
                else
                {
                    iconObj = ObjectLoader.LoadGameObject("Ui/Circle");
                }
                // Layer 8 is the only layer Attach lets the small-map camera render, so this puts
                // the marker on that camera.
                LayerManager.PutObj(iconObj, 8);
                mPlayerIcon[i].mPlayerID = allPlayerArray[i].GetPlayerId();
                mPlayerIcon[i].SignObj = iconObj.transform;
                mPlayerIcon[i].SignObj.position = native.position;
                mPlayerIcon[i].SignObj.rotation = native.rotation;
            }
        }
    }

    /// <summary>
    /// Hides the first matching marker rather than destroying it. ID 0 is ignored, since 0 is the
    /// default ID of entries that have no marker.
    /// </summary>
    public virtual void DeletePlayerSign(uint playerId)
    {
        if ((playerId != 0) && (mPlayerIcon != null))
        {
            for (int i = 0; i < mPlayerIcon.Length; i++)
            {
                if (mPlayerIcon[i].mPlayerID == (int)playerId)
                {
                    mPlayerIcon[i].SignObj.gameObject.SetActiveRecursively(false);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Does nothing if either argument is null. Otherwise sets a perspective camera that renders
    /// only layer 8. Depth 2 draws it after cameras of lower depth, and clearing only depth keeps
    /// their image beneath it.
    /// </summary>
    private void Attach(Camera camera, Transform target)
    {
        if (camera == null) return;
        if (target == null) return;
        mCamera = camera;
        mCamera.cullingMask = (int)LayerManager.CreateInclusiveMask(new int[] { 8 });
        mCamera.fieldOfView = 130f;
        mCamera.nearClipPlane = 0.3f;
        mCamera.farClipPlane = 100f;
        mCamera.renderingPath = RenderingPath.UsePlayerSettings;
        mCamera.orthographic = false;
        mCamera.depth = 2f;
        float width = 0.1525f;
        float height = 0.106944443f;
        height = 0.16111112f;
        // The aspect is worked out for a 1200 by 720 screen: (1200 × 0.1525) / (720 × 0.16111112)
        // = 183 / 116 ≈ 1.578.
        mCamera.aspect = (1200f * width) / (720f * height);
        mCamera.cullingMask = (int)LayerManager.CreateInclusiveMask(new int[] { 8 });
        // The viewport runs from x 0.0033 to 0.1558 and from y 0.6875 (0.8486111 − 0.16111112) up
        // to 0.8486, a box near the top-left of the screen.
        mCamera.rect = new Rect(0.00333333341f, 0.8486111f - height, width, height);
        mCamera.clearFlags = CameraClearFlags.Depth;
        mCamera.enabled = true;
        mTargetObject = target;
        mCameraTransform = mCamera.transform;
        // This must run after mTargetObject is set, because RebuildPlayerIcon compares each craft
        // against it to choose the marker.
        this.RebuildPlayerIcon();
    }

    /// <summary>
    /// The direction vectors go back to their constructor values only when a target was attached.
    /// The camera itself keeps the settings that Attach gave it.
    /// </summary>
    private void Detach()
    {
        if (mTargetObject)
        {
            mDir = Vector3.down;
            mUp = Vector3.forward;
            mRight = Vector3.right;
            mTargetObject = null;
        }
        if (mCamera)
        {
            mCamera = null;
        }
        if (mCameraTransform)
        {
            mCameraTransform = null;
        }
        if (mPlayerIcon != null)
        {
            this.DelAllPlayerIcon();
            mPlayerIcon = null;
        }
    }

    public virtual void Update()
    {
        if (mTargetObject == null) return;
        if (mCamera == null) return;
        Player[] allPlayerArray = PlayerManager.Instance().GetAllPlayerArray();
        Vector3 temp = Vector3.zero;
        if ((allPlayerArray != null) && (allPlayerArray.Length > 0))
        {
            for (int i = 0; i < allPlayerArray.Length; i++)
            {
                Transform native = allPlayerArray[i].GetPlayerCraft().GetNative();
                if (!native)
                {
                    continue;
                }
                PlayerIcon playerIcon = this.GetPlayerIcon(allPlayerArray[i].GetPlayerId());
                if (playerIcon != null)
                {
                    // temp keeps the craft's forward direction for the camera step below.
                    temp = native.TransformDirection(Vector3.forward);
                    playerIcon.SignObj.position = native.position;
                    float y = playerIcon.SignObj.position.y + 0.5f;
                    Vector3 position = playerIcon.SignObj.position;
                    position.y = y;
                    playerIcon.SignObj.position = position;
                    playerIcon.SignObj.rotation = Vector3ToQuaternionDeRoll(native.forward, 0);
                } 
                if (native == mTargetObject)
                {
                    // With deltaPitch 90 the camera looks down from the craft's heading, and its
                    // up axis points along that heading. For a level craft, stepping back 50 along
                    // forward puts the camera 50 units above the target, and then 0.5 more is
                    // added.
                    mCameraTransform.rotation = Vector3ToQuaternionDeRoll(temp, 90f);
                    mCameraTransform.position = mTargetObject.transform.position + (mCameraTransform.forward * -50f);
                    float cameraY = mCameraTransform.position.y + 0.5f;
                    Vector3 cameraPosition = mCameraTransform.position;
                    cameraPosition.y = cameraY;
                    mCameraTransform.position = cameraPosition;
                }
            }
        }
    }

    /// <summary>
    /// Returns a yaw about world up followed by a pitch about the turned right axis, so the result
    /// never rolls; deltaPitch degrees are added to the pitch. Angles within one degree of 0 or π
    /// snap to those values, and NaN falls back to 0. Example: dir (1, 0, 1) gives yaw acos(0.707)
    /// = +45 degrees and pitch 0.
    /// </summary>
    public static Quaternion Vector3ToQuaternionDeRoll(Vector3 dir, float deltaPitch)
    {
        float yaw = 0f;
        float pitch = 0f;
        Vector3 vector = dir;
        vector.Normalize();
        float upAngle = (float)Math.Acos((double)Vector3.Dot(vector, Vector3.up));
        // A direction within 0.01 rad of straight up has no usable horizontal part, so it becomes
        // an upward pitch of −90 degrees with yaw 0.
        if (float.IsNaN(upAngle) || (upAngle <= 0.01f))
        {
            pitch = -1.5707964f;
        }
        else
        {
            Vector3 flat = vector;
            flat.y = 0f;
            flat.Normalize();
            yaw = (float)Math.Acos((double)Vector3.Dot(flat, Vector3.forward));
            if (float.IsNaN(yaw))
            {
                yaw = 0f;
            }
            else if (yaw <= 0.017453292f)
            {
                yaw = 0f;
            }
            else if (yaw >= 3.1241395f)
            {
                yaw = 3.1415927f;
            }
            else if (Vector3.Cross(Vector3.forward, flat).y < 0f)
            {
                yaw = -yaw;
            }
            pitch = (float)Math.Acos((double)Vector3.Dot(flat, vector));
            if (float.IsNaN(pitch))
            {
                pitch = 0f;
            }
            else if (pitch <= 0.017453292f)
            {
                pitch = 0f;
            }
            else if (pitch >= 3.1241395f)
            {
                pitch = 3.1415927f;
            }
            else if (vector.y > 0f)
            {
                pitch = -pitch;
            }
        }
        Quaternion yawRotation = Quaternion.AngleAxis((yaw / 3.1415927f) * 180f, Vector3.up);
        Quaternion pitchRotation = Quaternion.AngleAxis(((pitch / 3.1415927f) * 180f) + deltaPitch, Vector3.right);
        return (yawRotation * pitchRotation);
    }

    /// <summary>
    /// Returns the first entry with the given ID, or null when there are no entries or none match.
    /// </summary>
    public virtual PlayerIcon GetPlayerIcon(int playerID)
    {
        if ((mPlayerIcon != null) && (mPlayerIcon.Length > 0))
        {
            for (int i = 0; i < mPlayerIcon.Length; i++)
            {
                if (mPlayerIcon[i].mPlayerID == playerID)
                {
                    return mPlayerIcon[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Destroys each marker but leaves the array in place; both callers set mPlayerIcon to null
    /// afterward.
    /// </summary>
    public virtual void DelAllPlayerIcon()
    {
        if ((mPlayerIcon != null) && (mPlayerIcon.Length > 0))
        {
            for (int i = 0; i < mPlayerIcon.Length; i++)
            {
                mPlayerIcon[i].Delete();
            }
        }
    }
}
