/*
 * Sits on a missile's GameObject and forwards Unity collision callbacks to its MissileObject as a
 * pair of its own object and the other object. Callbacks are ignored until SetObject binds a
 * MissileObject, and SetObject also emits two particles from each child ParticleEmitter. Release
 * deactivates and then destroys the GameObject.
 */
using UnityEngine;

public class MissileBehaviour : MonoBehaviour 
{
	public MissileObject mMissileObject = null ;
	public virtual void Release ()
	{
		gameObject.active = false ;
		Destroy( gameObject ) ;
	}
	public virtual void SetObject (MissileObject obj)
	{
		mMissileObject = obj ;
		
		if( gameObject.GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[] != null )
		{
			foreach( ParticleEmitter pe in gameObject.GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[] )
				pe.Emit( 2 ) ;
		}	
	}

	/// <summary>
	/// MissileObject.Update calls this each frame before moving the missile. It is empty here so
	/// subclasses can add their own per-frame work.
	/// </summary>
	public virtual void IntervalUpdate (float deltaTime)
	{
	}
	public virtual void OnCollisionEnter (UnityEngine.Collision collision)
	{
		if( collision == null || mMissileObject == null )
			return ;
		
		mMissileObject.OnCollisionEnter( gameObject, collision.gameObject ) ;
	}
	public virtual void OnCollisionStay (UnityEngine.Collision collision)
	{
		if( collision == null || mMissileObject == null )
			return ;
		
		mMissileObject.OnCollisionStay( gameObject, collision.gameObject ) ;
	}
	public virtual void OnCollisionExit (UnityEngine.Collision collision)
	{
		if( collision == null || mMissileObject == null )
			return ;
		
		mMissileObject.OnCollisionExit( gameObject, collision.gameObject ) ;
	}
}
