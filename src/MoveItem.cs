/*
 * An Item that slides from a start point to an end point, set up from a MoveItemPoint plus a
 * separate effect prefab. While alive, each Update moves the item, and reaching or passing the end
 * hides it and returns it to the start. While hidden, the base reborn timer re-shows it. Kill
 * shows the effect at the item's position and hides the item, and the effect is turned off again
 * once its animation stops.
 */
using UnityEngine;

public class MoveItem : Item 
{
	//移动点
	private Vector3 EndPos ;
	//方向
	private Vector3 moveDirection;
	
	//刷新特效
	private GameObject effectObj ;
	
	//速度
	public float moveSpeed;
	//循环
	public float cycle;
	
	private bool bk ;
	public MoveItem()
	{
		if( bk ) return ;
		
		EndPos = Vector3.zero;
		moveDirection = Vector3.zero;
		bk = true ;
	}
	public MoveItem( string name, MoveItemPoint mp, int index, string tag, string nameEx)
	{
		if( bk ){;}
		else
		{
			EndPos = Vector3.zero;
			moveDirection = Vector3.zero;
			bk = true ;
		}
		
		mIndex = index ;
		// Init must succeed before Update, Reset or Kill run, because all three use mTransform
		// without a check.
		base.Init(name);
		
		// Without a point, positions and direction stay zero and rebornTime stays 0.
		if(mp != null)
		{
			Pos = mp.GetStartPos();
			EndPos = mp.GetEndPos();
			moveDirection = mp.GetDirection();
			moveSpeed = mp.GetSpeed();
			rebornTime = mp.GetRebornTime();
		}

		if( mItem )
			mItem.layer = 21;
		
		effectObj = ObjectLoader.LoadGameObject(ITEM_PATH + nameEx) as GameObject;
		if( effectObj )
		{
			effectObj.transform.rotation = Quaternion.LookRotation(moveDirection);
			effectObj.SetActiveRecursively(false);
		}
		
		if( mTransform )
		{
			mTransform.position = Pos;
			mTransform.rotation = Quaternion.LookRotation(moveDirection);
		}
		
		if( mItem )
		{
			// The attached MoveItemControl carries the same index as mIndex.
			MoveItemControl mic = mItem.AddComponent(typeof(MoveItemControl)) as MoveItemControl ;
			if( mic )
				mic.SetIndex( index ) ;
		}

	}
	
	public override void Update (float deltaTime)
	{
		if(mAlive)
		{
			// An effect that is still active once the item is alive again is switched off, and the
			// item is moved back to the start.
			if( effectObj && effectObj.active )
			{
				effectObj.SetActiveRecursively(false);
				Reset();
			}
			
			// moveDirection is not normalised, so its length scales the speed.
			mTransform.position += moveSpeed * moveDirection * deltaTime;
			// Reaching within 1 unit of the end, or moving past it, hides the item and returns it
			// to start until reborn.
			if( ( EndPos -  mTransform.position ).sqrMagnitude < 1 || Vector3.Dot( EndPos - mTransform.position, moveDirection ) < 0 )
			{
				Show( false );
				Reset();
			}
		}
		else 
		{
			base.Update( deltaTime ) ;
			// Whenever the effect's animation is not playing, the effect is deactivated and the
			// item is returned to the start; this repeats on every hidden frame.
			if( effectObj && !effectObj.animation.isPlaying )
			{
				effectObj.SetActiveRecursively(false);
				Reset();
			}
		}
	}
	
	public override void Release ()
	{
		if( effectObj ) 
			Object.Destroy( effectObj ) ;
		
		effectObj = null ;
		
		base.Release ();
	}
	
	public virtual void Kill( ) 
	{
		if( effectObj )
		{
			// The effect appears where the item is at the moment Kill is called, before the item
			// hides.
			effectObj.transform.position = mTransform.position;
			effectObj.SetActiveRecursively(true);
		}
		
		Show( false );
	}
	
	public virtual void Reset()
	{
		mTransform.position = Pos;
	}
}
