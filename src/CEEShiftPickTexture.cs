/*
 * Swaps the main-texture tiling and offset of a picked object. The picked object gets the second
 * scale/offset pair, and an object that stops being picked is put back to the first pair. Config
 * supplies a layer name, a normalized pick direction and the two pairs. Activate and each update
 * call DetectTarget, which returns unless the effect actor has a player being watched. Deactivate
 * calls ShiftTarget with null, which restores the last picked object and clears the pick.
 */
using UnityEngine;
using Boo.Lang;

// 临时：此为最低级的元素支持，仅为验证概念
[System.Serializable]
public class CEEShiftPickTexture : CoEffectElement
{
	//----------------------------------------------------------------------
	// 成员。
	private		string		mLayerName; // 选择层

	/// <summary>
	/// Pick direction, downward by default. It is normalized after reading, so only its direction
	/// matters.
	/// </summary>
	private		Vector3		mPickRay;
	
	/// <summary>
	/// Each pair packs a scale component in x and an offset component in y: TexX holds (scaleX,
	/// offsetX) and TexY holds (scaleY, offsetY).
	/// </summary>
	private		Vector2		mTexX1;
	private		Vector2		mTexY1;
	
	/// <summary>
	/// Pair applied while an object is picked; the first pair is applied when the object is
	/// released.
	/// </summary>
	private		Vector2		mTexX2;
	private		Vector2		mTexY2;
	
	/// <summary>
	/// Object that currently has the second pair applied; null when nothing is picked.
	/// </summary>
	private		GameObject	mCurrentPickObject;

	public CEEShiftPickTexture( CoEffect owner ) : base( owner )
	{
		mLayerName = string.Empty;

		mPickRay = Vector3.down;
		
		// The default (1,0) for every pair means scale 1 and offset 0 on both axes, which is the
		// unchanged mapping.
		mTexX1 = Vector2.right;
		mTexY1 = Vector2.right;
		
		mTexX2 = Vector2.right;
		mTexY2 = Vector2.right;
	}

	//----------------------------------------------------------------------
	// Method : InternalInitialize
	// Intro  : 内部初始化。
	//----------------------------------------------------------------------
	public override bool InternalInitialize( CDTable cfg , CoEffectDesc desc )
	{
		mLayerName = cfg.GetString( "LayerName" );

		CDArray ray = cfg.GetArray( "PickRay" );
		if( ray != null )
		{
			mPickRay.x = ray.GetFloat( 0 );
			mPickRay.y = ray.GetFloat( 1 );
			mPickRay.z = ray.GetFloat( 2 );
			// Normalize turns a near-zero vector into zero, so an all-zero PickRay gives no
			// direction.
			mPickRay.Normalize();
		}

		// The same two locals are reused for both pairs; each pair is overwritten only if its
		// array exists.
		CDArray texX = null;
		CDArray texY = null;

		texX = cfg.GetArray( "TexX1" );
		if( texX != null )
		{
			mTexX1.x = texX.GetFloat( 0 );
			mTexX1.y = texX.GetFloat( 1 );
		}

		texY = cfg.GetArray( "TexY1" );
		if( texY != null )
		{
			mTexY1.x = texY.GetFloat( 0 );
			mTexY1.y = texY.GetFloat( 1 );
		}

		texX = cfg.GetArray( "TexX2" );
		if( texX != null )
		{
			mTexX2.x = texX.GetFloat( 0 );
			mTexX2.y = texX.GetFloat( 1 );
		}

		texY = cfg.GetArray( "TexY2" );
		if( texY != null )
		{
			mTexY2.x = texY.GetFloat( 0 );
			mTexY2.y = texY.GetFloat( 1 );
		}

		return true;
	}

	//----------------------------------------------------------------------
	// Method : InternalUpdate
	// Intro  : 内部更新。
	//----------------------------------------------------------------------
	public override void InternalUpdate( float deltaTime )
	{
		DetectTarget();
	}

	//----------------------------------------------------------------------
	// Method : Activate
	// Intro  : 激活。
	//----------------------------------------------------------------------
	public override void Activate()
	{
		DetectTarget();
	}

	//----------------------------------------------------------------------
	// Method : Deactivate
	// Intro  : 反激活。
	//----------------------------------------------------------------------
	public override void Deactivate()
	{
		ShiftTarget( null );
	}

	//-----------------------------------------------------------------------
	// Method : DetectTarget
	// Intro  : 侦测指向目标。
	//-----------------------------------------------------------------------
	protected virtual void DetectTarget()
	{
		CoEffectActor effectActor = GetActor( mEffectActorID );
		if( effectActor == null )
		{
			return;
		}

		Player effectActorPlayer = effectActor.GetPlayer();
		if( effectActorPlayer == null || !effectActorPlayer.IsBeingWatched() )
		{
			return;
		}
	}

	//-----------------------------------------------------------------------
	// Method : ShiftTarget
	// Intro  : 切换目标物体贴图。
	//-----------------------------------------------------------------------
	protected virtual void ShiftTarget( GameObject target )
	{
		// Picking the same object again, or null twice, returns early, so textures are not
		// reapplied on every frame.
		if( target == mCurrentPickObject )
		{
			return;
		}

		if( mCurrentPickObject != null )
		{
			// The old object is restored before the new one is shifted, so at most one object
			// carries the second pair at a time.
			ShiftTexture( mCurrentPickObject , mTexX1 , mTexY1 );
		}

		if( target != null )
		{
			ShiftTexture( target , mTexX2 , mTexY2 );
		}

		mCurrentPickObject = target;
	}

	//-----------------------------------------------------------------------
	// Method : ShiftTexture
	// Intro  : 移动贴图。
	//-----------------------------------------------------------------------
	protected virtual void ShiftTexture( GameObject obj , Vector2 texX , Vector2 texY )
	{
		if( obj == null )
		{
			return;
		}

		// Reading MeshRenderer.material gives this renderer its own material instance, so the
		// change does not reach other objects sharing the material.
		MeshRenderer meshRenderer = obj.GetComponent<MeshRenderer>() as MeshRenderer;
		if( meshRenderer == null || meshRenderer.material == null )
		{
			return;
		}

		// For example, TexX (2, 0.5) and TexY (1, 0) give tiling (2, 1) and offset (0.5, 0).
		meshRenderer.material.SetTextureScale( "_MainTex" , new Vector2( texX.x , texY.x ) );
		meshRenderer.material.SetTextureOffset( "_MainTex" , new Vector2( texX.y , texY.y ) );
	}
}
