/*
 * Fades the alpha of every assigned material's _Diffuse color on each frame, based on the angle
 * between this object's forward direction and the camera's.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class LightController : MonoBehaviour
{
	public Camera mCamera;
	public Material[] mMaterials;

	public virtual void SetCamera(Camera camera)
	{
		mCamera = camera;
	}
	
	public virtual void SetMaterials(Material[] materials)
	{
		mMaterials = materials;
	}
	
	public virtual void  Update()
	{ 
		if (!mCamera || mMaterials == null) return;
		for (int i = 0; i < this.mMaterials.Length; i++)
		{
			if (mMaterials[i].HasProperty("_Diffuse"))
			{
				Color color = mMaterials[i].GetColor("_Diffuse");
				float angle = Vector3.Angle(transform.forward, mCamera.transform.forward) - 88;
				// Lerp clamps its factor, so angles up to 88 degrees give alpha 0 and angles from
				// 108 give 1; at 98 degrees, 10 / 20 gives 0.5.
				color.a = Mathf.Lerp(0, 1.0f, angle / 20.0f);
				mMaterials[i].SetColor("_Diffuse", color);
			}
		}
	}
}
