/*
 * Shows a loaded effect object through its own camera inside this control's screen area. Init
 * creates a root object at mBindPosition and, in play mode, an orthographic camera from
 * ViewportCameraManager that sits 7 units in front of the root and is turned to face it.
 * ShowEffect swaps the effect parented under the root, Release removes it, and Destroy also frees
 * the camera and the root. Draw renders the camera by hand during repaint and then draws the
 * children over it.
 */
using UnityEngine;
using System;

[Serializable]
public class UiEffectViewport : UiControl
{
    [NonSerialized]
    public const int Interval = 5;

    public bool mAutoSize = true;

    public float mFov = 33.3f;

    public float mCamerSize = 0f;

    public float mAspect = 1f;

    public Vector3 mBindPosition = Vector3.zero;

    public Vector3 mObjectPos = Vector3.zero;

    private GameObject mObject;

    private CameraObj mCamObj;

    private GameObject _rootObj;

    private Vector3 _rootPos;

    private Vector3 mCameraRot;

    public UiEffectViewport()
        : base()
    {
        // A 180 degree yaw makes the camera, placed at +7 on z from the root, look back toward it.
        mCameraRot = new Vector3(0, 180, 0);
    }

    public virtual void ShowEffect(string path)
    {
        if (String.IsNullOrEmpty(path))
        {
            return;
        }
        
        // Loading happens before the old effect is removed, so a failed load leaves the current
        // effect on show.
        GameObject effect = ObjectLoader.LoadGameObject(path);
        if (!effect)
        {
            return;
        }
        
        if (mObject)
        {
            UnityEngine.Object.Destroy(mObject);
            mObject = null;
        }
        
        // Needs _rootObj, which only exists after Init has run.
        effect.transform.parent = _rootObj.transform;
        effect.transform.localPosition = mObjectPos;
        effect.transform.localRotation = Quaternion.identity;
        mObject = effect;
    }

    public virtual void Release()
    {
        if (mObject)
        {
            UnityEngine.Object.Destroy(mObject);
            mObject = null;
        }
    }

    public virtual void Destroy()
    {
        Release();
        if (mCamObj != null)
        {
            Singleton<ViewportCameraManager>.Instance().Remove(mCamObj.GetId());
            mCamObj = null;
        }
        if (_rootObj)
        {
            UnityEngine.Object.Destroy(_rootObj);
            _rootObj = null;
        }
    }

    public override void Init()
    {
        OneShotInit();
    }

    private void OneShotInit()
    {
        // The camera marks completion; the root can already exist from an earlier call that found
        // no camera manager, in which case only the camera is retried.
        if (mCamObj != null)
        {
            return;
        }
        if (!_rootObj)
        {
            _rootObj = new GameObject("Effect_Root");
            _rootPos = mBindPosition;
            _rootObj.transform.position = _rootPos;
        }

        if (Singleton<ViewportCameraManager>.Instance() == null)
        {
            return;
        }
        else if (Application.isPlaying == true)
        {
            mCamObj = Singleton<ViewportCameraManager>.Instance()
                                             .CreateCamera("EffectCam", Camera_Type.Orthographic); 
            // Renders layers 0 to 4.
            mCamObj.SetCullingMask(1 << 0 | 1 << 1 | 1 << 2 | 1 << 3 | 1<< 4);
            mCamObj.SetAspect(mAspect);
            mCamObj.SetCameraSize(mFov);
            // Converts GUI coordinates, which start at the top, to a pixel rect that starts at the
            // bottom, against a height of 720: page y 100, control y 20 and height 200 give 720 -
            // 320 = 400.
            mCamObj.SetPixelRect(new Rect(GetParentPage().GetXF() + GetXF(), 720 - (GetParentPage().GetYF() + GetYF() + GetHeightF()), GetWidthF(), GetHeightF()));

            mCamObj.SetRotation(Quaternion.Euler(mCameraRot));
            mCamObj.SetPosition(new Vector3(0, 0, 7) + mBindPosition);
        }
    }

    protected override void Draw(UiRenderState renderState)
    {
        if ( IsVisible() )
        {
            GUI.BeginGroup(GetRect());

            if(Event.current.type == EventType.Repaint && mCamObj != null)
            {
                // The camera is rendered only on the repaint pass, into the pixel rect set in
                // OneShotInit.
                mCamObj.GetCamera().Render();
            }

            for (int i = 0; i < _ChildList.Count; i++)
            {
                _ChildList[i].Render(renderState);
            }

            GUI.EndGroup();
        }
    }
}
