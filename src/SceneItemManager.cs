/*
 * Lazily created singleton that places copies of the Item/Hinder prefab for a scene. Load opens
 * the CSV named after the scene and, for each row, reads six floats as position then Euler
 * rotation. It returns the placed objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneItemManager  
{
	readonly string ITEM_CONFIG_PATH;

	[System.NonSerialized]
	static SceneItemManager mInstance = null;
	public SceneItemManager() 
	{
		ITEM_CONFIG_PATH = "config/SceneItem/Hinder_";
	}
	public static SceneItemManager Instance()
	{
		if( mInstance == null ) mInstance = new SceneItemManager();
		return mInstance;
	}
	
	public virtual void Release()
	{

	}
	
	public virtual GameObject[] Load( string sceneName )
	{
		Csv csv = new Csv(ITEM_CONFIG_PATH + sceneName + ".csv");
		// An unreadable file gives null, while a readable file whose prefab loads all fail gives
		// an empty array.
		if ( !csv.CanRead() )
		{
			return null ;
		}
		
		
		List<GameObject>  lstGO = new List<GameObject> () ;
		
		while( csv.CanRead() )
		{
			GameObject go  = ObjectLoader.LoadGameObject("Item/Hinder") ;
			if( go )
			{
				// Arguments are evaluated left to right, so the three reads give x, y and z in
				// column order. A row whose prefab fails still moves on to the next line.
				go.transform.position = new Vector3( csv.ReadFloat(), csv.ReadFloat(), csv.ReadFloat() ) ;
				go.transform.rotation = Quaternion.Euler( csv.ReadFloat(), csv.ReadFloat(), csv.ReadFloat() ) ;
				lstGO.Add( go ) ;
			}
			
			csv.NextLine() ;
		}
		
		csv.Close() ;
		csv = null ;
		
		return lstGO.ToArray() ;
	}
}
