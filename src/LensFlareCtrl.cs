/*
 * Attaches flare prefabs under a car model's two rear RedStar nodes. Each frame it then sets their
 * LensFlare brightness from the current state and from their distance along the player camera's
 * view direction. Update does nothing until CreateCtrl has run. Destroy removes the created
 * objects, after which Update returns early again. While the state is Shadow, new states are held
 * back until EndState applies them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum ELENS_STATE
{
	Normal = 0,												// 通常状态
	SuiDao = 1,												// 隧道中
	Shadow = 2												// 隧道外的阴影
}

[Serializable]
public class LensFlareCtrl
{
	[NonSerialized]
	private static readonly string[] REDSTAR_PATH = {"RRear_", "LRear_"};		// 控制类挂接车坐标的位置集合
	
	[NonSerialized]
	private const float	MIN_DIST = 5.5f;									// 参考距离
	[NonSerialized]
	private const float	NORMAL_MIN_LENS_BRIGHTNESS = 0.1f;					// 普通状态下的最小亮度
	[NonSerialized]
	private const float NORMAL_MAX_LENS_BRIGHTNESS = 0.2f;					// 普通状态下的最大亮度
	[NonSerialized]
	private const float	SUIDAO_MIN_LENS_BRIGHTNESS = 0.3f;					// 在隧道时的最小亮度
	[NonSerialized]
	private const float SUIDAO_MAX_LENS_BRIGHTNESS = 0.4f;					// 在隧道时的最大亮度
	[NonSerialized]
	private const float	SHADOW_MIN_LENS_BRIGHTNESS = 0.6f;					// 隧道阴影出时的最小亮度
	[NonSerialized]
	private const float SHADOW_MAX_LENS_BRIGHTNESS = 0.8f;					// 隧道阴影出时的最大亮度

	/// <summary>
	/// Selects the brightness range Update uses.
	/// </summary>
	public ELENS_STATE mLensState = ELENS_STATE.Normal;						// 控制类的状态
	/// <summary>
	/// Last state passed to UpdateState during Shadow. EndState copies it into mLensState, and it
	/// keeps its earlier value (initially Normal) if nothing arrived.
	/// </summary>
	public ELENS_STATE mNotSetState = ELENS_STATE.Normal;					// 还未设置的当前状态(隧道阴影出的状态时)
	
	public GameObject[]	mLensObj;											// 需要控制的镜头光晕对象集合
	public LensFlare[]	mLensFlares;										// 需要控制的镜头光晕集合
	/// <summary>
	/// Starts at 0 for each flare, so flares fade in from dark.
	/// </summary>
	public float[] mCurrentBrightness;										// 当前亮度, > 0时将需要控制	
	
	public virtual void CreateCtrl(Transform root)
	{
		if(!root)
			return;
		
		List<GameObject> lensObj = new List<GameObject>();
		List<LensFlare> flares = new List<LensFlare>();
		for(int i = 0; i < REDSTAR_PATH.Length; i++)
		{
			// Searches one fixed child path per prefix, once with "RRear_" and once with "LRear_".
			// A missing node is skipped, and every direct child of a found node gets its own
			// prefab instance.
			Transform tranScene = root.Find("Scene Root"+"/"+ "ROOT" +"/"+ "carbone"+"/"+ "MODE"+"/"+ 
				"carmode"+"/"+ "carbody"+"/"+ "car"+"/"+ "effect" +"/"+ REDSTAR_PATH[i] + "RedStar");
			
			if(tranScene)
			{
				Transform ft;
				GameObject obj;
				LensFlare f;
				IEnumerator ie1 =((IEnumerable)(tranScene)).GetEnumerator();
				while (ie1.MoveNext()) { Transform t=(Transform)ie1.Current;
				
					ft = t as Transform;
					obj = ObjectLoader.LoadGameObject("CarEffect/CheWeiDeng");
					if(obj)
					{
						obj.transform.parent = ft;
						obj.transform.localScale = Vector3.one;
						obj.transform.localPosition = Vector3.zero; 
						obj.transform.localRotation = Quaternion.identity;
						LayerManager.PutObj(obj, Layer.Default);
						f = obj.GetComponent<LensFlare>();
						if(f)
						{
							flares.Add(f);
						}
						lensObj.Add(obj);
					}
				}
			}
		}
		
		mLensObj = lensObj.ToArray();
		mLensFlares = flares.ToArray();
		// Sized to the flare count, not the object count.
		mCurrentBrightness = new float[flares.Count];
	}
	
	public virtual void UpdateState(ELENS_STATE state)
	{
		if(ELENS_STATE.Shadow != mLensState)									// 当前不是隧道阴影时
			mLensState = state;
		else																	// 当前状态为阴影, 则将状态先保存, 当阴影消失后会更新
			mNotSetState = state;
	}
	
	public virtual void EndState()
	{
		mLensState = mNotSetState;
	}
	
	public virtual void Update(float deltaTime)
	{
		if(mLensFlares == null || mLensObj == null)
			return;
		
		// 镜头光晕只属于玩家的相机, 故此在CameraManager中显示镜头光晕, 但实际作用还是控制函数
		PlayerCamera pc = CameraManager.Instance().GetPlayerCamera();
		if(pc == null)
			return;
		
		Camera c = pc.GetCamera();
		if(!c)
			return;
		
		// 获取当前状态的最大参数和最小参数
		float	maxBirghtness;
		float	minBirghtness;
		switch(mLensState)
		{
			case ELENS_STATE.Normal:						// 普通状态
				minBirghtness = NORMAL_MIN_LENS_BRIGHTNESS;
				maxBirghtness = NORMAL_MAX_LENS_BRIGHTNESS;
				break;
			case ELENS_STATE.SuiDao:						// 在隧道中
				minBirghtness = SUIDAO_MIN_LENS_BRIGHTNESS;
				maxBirghtness = SUIDAO_MAX_LENS_BRIGHTNESS;
				break;
			case ELENS_STATE.Shadow:						// 隧道出时的阴影
				minBirghtness = SHADOW_MIN_LENS_BRIGHTNESS;
				maxBirghtness = SHADOW_MAX_LENS_BRIGHTNESS;
				break;
			default:
				return;
		}
		
		// 更新状态
		for(int i = 0; i < mLensFlares.Length; i++)
		{
			Vector3 targetDir = mLensObj[i].transform.position - c.transform.position;
			// Despite its name, this value is the flare's distance along the camera's forward
			// axis, which is unit length. Zero or negative, meaning level with or behind the
			// camera, is replaced by MIN_DIST, which gives a ratio of 1 and the maximum
			// brightness.
			float cos = Vector3.Dot(targetDir, c.transform.forward);
			if(cos <= 0)
				cos = MIN_DIST;
			// Brightness falls off as MIN_DIST divided by distance. Example in Normal: at 11 units
			// 0.2 * 0.5 = 0.1, the minimum; at 5.5 units it is 0.2; at 2.75 units the 0.4 is
			// clamped to 0.2.
			float r = Mathf.Clamp(maxBirghtness * (MIN_DIST / cos), minBirghtness, maxBirghtness);
			
			// Eases toward the target with factor deltaTime * 2; at deltaTime 0.02 it closes 4% of
			// the gap per frame. Lerp clamps the factor to 1, so frames longer than 0.5 s jump
			// straight to the target.
			mCurrentBrightness[i] = Mathf.Lerp(mCurrentBrightness[i], r, deltaTime * 2);
			mLensFlares[i].brightness = mCurrentBrightness[i];
		}
	}
	
	/// <summary>
	/// Destroys the created objects and nulls both arrays, so Update returns early until CreateCtrl
	/// runs again.
	/// </summary>
	public virtual void Destroy()
	{
		if(mLensFlares != null)
			mLensFlares = null;
		
		if(mLensObj != null)
		{
			for(int i = 0; i < mLensObj.Length; i ++)
			{
				if(mLensObj[i])
					UnityEngine.Object.Destroy(mLensObj[i]);
			}
			
			mLensObj = null;
		}
	}
}
