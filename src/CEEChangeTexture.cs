/*
 * Swaps the main texture on one mesh renderer of the effect actor's object. Initialization
 * resolves a node path and a texture file through the descriptor's runtime strings. Activate finds
 * the node, loads the texture and assigns it, stopping at the first missing piece. Deactivate
 * leaves the swapped texture in place.
 */
using System;
using Boo.Lang.Runtime;

//纹理更换
[Serializable]
public class CEEChangeTexture : CoEffectElement
{
	protected string mTextureNode = null;
	protected string mTextureFile = null;

	public CEEChangeTexture(CoEffect owner)
		: base(owner)
	{
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		mTextureNode = desc.GetRTString(cfg.GetString("RunTimeNode"));//获取纹理节点
		mTextureFile = desc.GetRTString(cfg.GetString("RunTimeTexture"));//获取纹理文件
		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
	}

	public override void Activate()
	{
		CoEffectActor effectActor = GetActor(mEffectActorID);
		if (effectActor == null) return;
		UnityEngine.GameObject aimedObj = effectActor.GetActor();//GameObject
		if (aimedObj == null) return;

		UnityEngine.Transform aimedTransform = null;//选中Transform
		// A null or empty node name selects the root object itself rather than a child.
		if (mTextureNode == null || mTextureNode.Length == 0)
			aimedTransform = aimedObj.transform;//改变texture为根节点
		else
			aimedTransform = aimedObj.transform.Find(mTextureNode);//根据节点名查找并给予Transform变量
		if (aimedTransform == null) return;

		UnityEngine.MeshRenderer curRenderer = aimedTransform.gameObject.GetComponent<UnityEngine.MeshRenderer>();//从Transform节点的GameObject中获得MeshRenderer
		if (curRenderer == null) return;

		// In Unity, reading Renderer.material gives this renderer its own material instance, so
		// other objects that share the original material keep their texture.
		UnityEngine.Material curMaterial = curRenderer.material;//获得material组件
		if (curMaterial == null) return;

		UnityEngine.Texture curTexture = ObjectLoader.LoadTexture(mTextureFile);//载入Texture
		if (curTexture == null) return;

		curMaterial.SetTexture("_MainTex", curTexture);//将获得curTexture设置为_MainTex
	}

	public override void Deactivate()
	{
	}
}
