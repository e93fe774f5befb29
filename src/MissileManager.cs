/*
 * Singleton that owns the live missiles. CreateMissile loads the missile prefab, attaches a
 * MissileBehaviour, configures a new MissileObject and adds it to the list, and Update steps every
 * listed missile each frame. A missile removes itself through KillMissile when it explodes or
 * reaches the end of its path.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissileManager : Singleton<MissileManager> 
{
	private readonly string PROP_PATH ;
	
	private List<MissileObject> mList ;
	
	public MissileManager()
	{
		PROP_PATH = "Effect/Prop/FeiDan/FeiDan" ;
		
		mList = new List<MissileObject>() ;
	}
	
	/// <summary>
	/// Only forgets the missiles; their GameObjects are not released here.
	/// </summary>
	public virtual void Release()
	{
		mList.Clear() ;
	}
	
	public virtual void Update(float deltaTime)
	{
		// Count is re-read on each pass. If a missile removes itself during its own Update, the
		// next missile shifts into index i and is skipped until the next frame.
		for( int i = 0 ; i < mList.Count; i ++ ) 
		{
			if( mList[i] != null )
				mList[i].Update( deltaTime ) ;
		}
	}
	
	public virtual void CreateMissile( float speed, Vector3 offset, Vector3 createPos, Quaternion rot, List<MissileObject.MissilePath> checkPointList ) 
	{
		// Nothing is created when the route is null or when the prefab fails to load.
		if( checkPointList == null )
			return ;
		
		//loadResource
		GameObject obj = ObjectLoader.LoadGameObject( PROP_PATH ) ;
		
		//check 
		if( !obj )
		{
			Debug.LogError( "Missing prop-" + PROP_PATH ) ;
			return ;
		}
		
		//Bind owner and init.
		MissileBehaviour behaviour = obj.AddComponent<MissileBehaviour>() ;
		MissileObject newObj = new MissileObject() ;
		
		//set transform.
		obj.transform.position = createPos ;
		obj.transform.rotation = rot ;	

		// Order matters here. SetBehaviour must come before Ready, because Ready's Apply writes
		// the transform only when a behaviour is bound. SetCheckPoint must run before the first
		// Update, which reads the last waypoint.
		behaviour.SetObject( newObj ) ;
		newObj.SetStartPos( createPos, rot ) ;
		newObj.SetBehaviour( behaviour ) ;
		newObj.SetCheckPoint( offset, checkPointList ) ;
		newObj.SetMissileSpeed( speed ) ;
		newObj.Ready() ;	
		
		//playSound and add.
		Singleton<SoundManager>.Instance().PlaySound(global::ESndGameSound.Prop_FeiDanFaShe);
		mList.Add( newObj ) ;
		
		//statistics missile count
		AchievementCollector.Instance().IncAndSyncAchieveData( EAchvDataType.DT_UseMissileCnt, 1 );
	}
	
	public virtual void KillMissile( MissileObject obj )
	{
		if( mList.Contains( obj ) )
			mList.Remove( obj ) ;
	}

}
