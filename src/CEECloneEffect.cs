/*
 * Clone-effect element that works on a named child node of the effect actor. It reads the node
 * name, an exception list, a position offset, a scale and an axis-angle rotation from config.
 * Update and Activate walk the same chain of guards (actor, node, watched player, player craft)
 * and return at the first that fails; Update first adds the frame time to a running total.
 * Deactivate destroys any held clone, then restores each material's _Emission color from a
 * ColorData component on the node, keyed by material name.
 */
using System;
using UnityEngine;
using Boo.Lang;



[System.Serializable]
public class CEECloneEffect : CoEffectElement
{

    //----------------------------------------------------------------------
    // 成员。
    protected	string		mTargetNodeName; // 目标节点名
    /// <summary>
    /// Kept as one raw string; nothing in this class splits it.
    /// </summary>
    protected	string		mException;      // 例外节点（分号分割）
	protected	Vector3		mEffectMove;
	protected	float		mEffectScale;
	protected	Quaternion	mExtraRotation;
	protected	GameObject	mClone;
	
    
	protected	float		mThisEscapedTime;

    // 构造函数。
    public CEECloneEffect( CoEffect owner ) : base( owner )
    {
		mTargetNodeName = String.Empty;
		mException		= String.Empty;
		mEffectMove		= Vector3.zero;
		// Scale starts at 1, but InternalInitialize overwrites it with whatever the config returns
		// for EffectScale.
		mEffectScale	= 1.0f;
		mExtraRotation	= Quaternion.identity;
	}

    //----------------------------------------------------------------------
    // Method : InternalInitialize
    // Intro  : 内部初始化。
    //----------------------------------------------------------------------
    public override bool InternalInitialize( CDTable cfg , CoEffectDesc desc )
    {
		mTargetNodeName = cfg.GetString( "TargetNodeName" );
		mException		= cfg.GetString( "Exception" );

		// The three offset components are read only when an EffectMove array is present; otherwise
		// the zero default stays.
		CDArray pos = cfg.GetArray( "EffectMove" );
		if( pos != null )
		{
			mEffectMove.x = pos.GetFloat( 0 );
			mEffectMove.y = pos.GetFloat( 1 );
			mEffectMove.z = pos.GetFloat( 2 );
		}

		mEffectScale = cfg.GetFloat( "EffectScale" );

		CDArray rot = cfg.GetArray( "ExtraRotation" );
		if( rot != null )
		{
			// The array layout is axis x, y, z followed by the angle at index 3, which
			// Quaternion.AngleAxis takes in degrees. For example, [0,1,0,90] gives a 90-degree
			// turn about the up axis.
			mExtraRotation = Quaternion.AngleAxis( rot.GetFloat( 3 ), new Vector3( rot.GetFloat( 0 ), rot.GetFloat( 1 ), rot.GetFloat( 2 ) ) );
		}

        return true;
    }
    
    //----------------------------------------------------------------------
    // Method : InternalUpdate
    // Intro  : 内部更新。
    //----------------------------------------------------------------------
    public override void InternalUpdate( float deltaTime )
    {
		// Elapsed time grows before any guard, so it keeps counting even on frames where the actor
		// or node is missing.
		mThisEscapedTime += deltaTime;

		CoEffectActor effectActor = GetActor( mEffectActorID );
		if( effectActor == null || effectActor.GetActor() == null )
		{
			return;
		}

		// Transform.Find matches a direct child name or a slash-separated path under the actor's
		// root; it does not search every descendant.
		Transform    targetTrans = effectActor.GetActor().transform.Find( mTargetNodeName );
        if( targetTrans == null )
        {
            return;
        }

        GameObject targetNode		= targetTrans.gameObject;
		Player     effectActorPlayer = effectActor.GetPlayer();
		// Only a player that is being watched passes this guard.
		if( effectActorPlayer == null || !effectActorPlayer.IsBeingWatched() )
        {
            return;
        }
		
		CraftBase effectActorCraft = effectActorPlayer.GetPlayerCraft();
		if( effectActorCraft == null )
		{
			return;
		}
	}

	//----------------------------------------------------------------------
	// Method : RecordColor
	// Intro  : 记录原始颜色
	//----------------------------------------------------------------------
	protected virtual void RecordColor( GameObject targetNode )
	{
	}

	//----------------------------------------------------------------------
	// Method : Activate
	// Intro  : 激活。
	//----------------------------------------------------------------------
	public override void Activate()
	{
		CoEffectActor effectActor = GetActor( mEffectActorID );
		if( effectActor == null || effectActor.GetActor() == null )
		{
			return;
		}

		Transform    targetTrans = effectActor.GetActor().transform.Find( mTargetNodeName );
        if( targetTrans == null )
        {
            return;
        }

        GameObject targetNode		= targetTrans.gameObject;
		Player     effectActorPlayer = effectActor.GetPlayer();
		if( effectActorPlayer == null || !effectActorPlayer.IsBeingWatched() )
        {
            return;
        }

		CraftBase effectActorCraft = effectActorPlayer.GetPlayerCraft();
		if( effectActorCraft == null )
		{
			return;
		}
	}

	//----------------------------------------------------------------------
	// Method : Deactivate
	// Intro  : 反激活。
	//----------------------------------------------------------------------
	public override void Deactivate()
	{
		// 销毁克隆
		if( mClone )
		{
			// The clone is destroyed before any actor lookup, so it is released even when the
			// actor or node can no longer be found.
			UnityEngine.GameObject.Destroy( mClone );
			mClone = null;
		}

		CoEffectActor effectActor = GetActor( mEffectActorID );
		if( effectActor == null || effectActor.GetActor() == null )
		{
			return;
		}

		Transform    targetTrans = effectActor.GetActor().transform.Find( mTargetNodeName );
        if( targetTrans == null )
        {
            return;
        }
		GameObject targetNode		= targetTrans.gameObject;

		ColorData colorData = targetNode.GetComponent<ColorData>() as ColorData;
		if( colorData != null && colorData.colors != null )
		{
			// Each renderer under the node is checked, including the node's own.
			Renderer[] renderers = targetNode.GetComponentsInChildren<Renderer>() as Renderer[];
			if( renderers != null )
			{
				for( int i = 0 ; i < renderers.Length ; ++i )
				{
					Material[] materials = renderers[i].materials;
					for( int j = 0 ; j < materials.Length ; ++j )
					{
						// Materials whose shader has no _Emission property are skipped, so
						// SetColor is only called where the property exists.
						if( !materials[j].HasProperty( "_Emission" ) )
						{
							continue;
						}

						// Lookup is by exact material name; a material with no recorded color
						// keeps its current emission.
						if( colorData.colors.ContainsKey( materials[j].name ) )
						{
							materials[j].SetColor( "_Emission" , colorData.colors[materials[j].name] );
						}
					}
				}
			}
		}
	}

}
