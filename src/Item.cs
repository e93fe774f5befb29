/*
 * A scene object loaded from the Items folder. Init loads the prefab, adds a trigger sphere of
 * radius 1 and marks it alive. Show toggles the object and its children, and Update counts elapsed
 * time to re-show it after rebornTime. Release destroys the loaded object. Subclasses decide when
 * to hide it and when to call the base Update.
 */
using UnityEngine;

public class Item
{
	readonly string SPHERE_COLLIDER;
	protected readonly string ITEM_PATH;
	
	protected SphereCollider mSphere ;
	
	protected GameObject mItem ;
	
	protected Vector3 Pos ;
	protected Transform mTransform ;
	
	protected bool mAlive ;

	protected float timePass;
	protected int mIndex ;
	
	protected float rebornTime;
	
	//extras
	protected int extraInfo ;
	
	public Item()
	{
		SPHERE_COLLIDER = "SphereCollider";
		ITEM_PATH = "Items/";		
	}
	
	public virtual void Init( string name ) 
	{
		// If the load fails, every later step is skipped, mTransform stays null and mAlive keeps
		// its default false.
		mItem = ObjectLoader.LoadGameObject( ITEM_PATH + name ) as GameObject;
		if( mItem )
		{
			mSphere = mItem.AddComponent( SPHERE_COLLIDER ) as SphereCollider;
			if( mSphere )
			{
				mSphere.isTrigger = true;
				mSphere.radius = 1.0F;
			}

			mTransform = mItem.transform;
			mAlive = true ;
		}
	}
	public virtual void SetPos(Vector3 pos)
	{
		Pos = pos;
	}
	
	public virtual void Update( float deltaTime )
	{
		timePass += deltaTime;
		// A rebornTime of -1 disables reappearing. For example, with rebornTime 3 and 1-second
		// steps, the third call shows the item and restarts the count at 0.
		if(rebornTime != -1 && timePass >= rebornTime)
		{
			timePass = 0;
			Show( true );
		}
	}
	
	public virtual void Release()
	{
		if( mSphere )
			mSphere = null;
		if( mTransform ) 
			mTransform = null;
		if( mItem )
		{
			Object.Destroy( mItem );
			mItem = null;
		}
	}
	
	protected virtual void Show( bool alive ) 
	{
		mAlive = alive ;
		if( mItem )
			mItem.SetActiveRecursively( mAlive );
	}
	
	public virtual int GetExtraInfo( )
	{ 
		return extraInfo ;
	}
}
