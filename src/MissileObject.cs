/*
 * A missile that follows a precomputed path. SetCheckPoint turns a route into timed, offset
 * waypoints. Each Update advances a path clock by an accelerating speed, interpolates between the
 * two waypoints around it, snaps the height to the ground and writes the pose to the behaviour's
 * transform. Reaching the last waypoint time or hitting any collider stops the missile, releases
 * its GameObject and removes it from MissileManager. If the hit object is a craft with a player
 * that is not invincible, that car is frozen and an explosion effect is parented to a node on it.
 */
using UnityEngine;
using System.Collections.Generic;
using CarPhy;

public class MissileObject 
{
		[System.NonSerialized]
    	static readonly int GROUND_LAYER = 1 << 19 ;
    
    	[System.NonSerialized]
    	private const string BAO_ZHA_PATH = "Scene Root/ROOT/carbone/MODE/carmode/carbody/car/effect/BaoZha"; 
    
		//爆炸特效
    	[System.NonSerialized]
    	public const string BAO_ZHA_EFFECT = "Effect/Prop/BaoZha/BaoZha"; 
    
		[System.NonSerialized]
    	private const float ALIVE_TIME = 12.0f;
		
		[System.NonSerialized]
    	static readonly Quaternion MOVE_EULER = Quaternion.Euler( new Vector3( 0.0f, -90.0f, 0.0f ) ) ;
	
		//轨迹点
		private List<MissilePath> mCheckpointList ;
		//速度
		private float mSpeed ;
		//行为
		private MissileBehaviour mBehaviour ;
		//下一个目标
		private int mCurrentIndex ;
		//时间
		private float mTimePass ;
		//导弹速度
		private float mMissleSpeed ;
		//最大的目标速度
		private float mTargetMissileSpeed ;
		
		private Vector3 mStartPos ;
		private Quaternion mStartRot ;
		
		private Vector3 mPos ;
		private Quaternion mRot ;
		
		private Vector3 mTargetPos ;
		private Quaternion mTargetRot ;
		
		private bool mPlay ;
		public MissileObject()
		{
			mCheckpointList = new List<MissilePath>() ;
			mSpeed = 30 ;
			
			mPlay = true ;
		}
		
		public virtual void SetStartPos( Vector3 pos, Quaternion rot )
		{
			mStartPos = pos ;
			mStartRot = rot ;
		}
		
		//绑定
		public virtual void SetBehaviour( MissileBehaviour behaviour )
		{
			mBehaviour = behaviour ;
		}
		//设置路径
		public virtual void SetCheckPoint( Vector3 offset, List<MissilePath> list )
		{
			if( list == null )
				return ;
			
			float totalTime = 0 ;
			
			// The loop starts at 1, so the first route point is dropped and each stored waypoint
			// carries the time accumulated before it. For example, points 0, 10 and 30 units along
			// a line with mBalanceSpeed 10 give two waypoints timed 0 and 1. Waypoints are
			// appended without clearing, so a second call adds to the earlier list.
			for( int i = 1 ; i < list.Count; i ++ )
			{
				float Distance = ( list[i].mPosition - list[i-1].mPosition).magnitude ; 
				
				MissilePath path = new MissilePath() ;
				
				path.mRotation = list[i].mRotation ;
				path.mPosition = list[i].mPosition + path.mRotation*MOVE_EULER*offset ;

				path.mTime = totalTime ;
				totalTime += Distance / AIBase.mBalanceSpeed ;
				
				mCheckpointList.Add( path ) ;
			}
			
			mTimePass = 0 ;
			mCurrentIndex = 0 ;	
		}
		//设置导弹速度
		public virtual void SetMissileSpeed( float mul )
		{
			mMissleSpeed = mul ;
			// The speed ramps from the given value up to 2.5 times it; a start of 10 climbs to 25.
			mTargetMissileSpeed = mMissleSpeed * 2.5f ;
		}
		public virtual void Release()
		{
			mCheckpointList.Clear() ;
			if( mBehaviour )
				mBehaviour.Release() ;
		}
		public virtual void Update( float deltaTime )
		{
			if( !mBehaviour )
				return ;

			if( !mPlay )
				return ;

			mBehaviour.IntervalUpdate( deltaTime ) ;
			
			MovePosition( deltaTime ) ;
			PickGround() ;
			Apply() ;
		}
		public virtual void Ready()
		{
			mPlay = true ;
			mTimePass = 0 ;
			mCurrentIndex = 0 ;
			Apply() ;
		}
		
		public virtual void OnCollisionEnter( GameObject self, GameObject target )
		{
			Process_MissileBoom( target.transform ) ;
		}
		
		public virtual void OnCollisionStay( GameObject self, GameObject target )
		{
			
		}
		
		public virtual void OnCollisionExit( GameObject self, GameObject target )
		{

		}
		
		//进行碰壁处理
		private void Process_MissileBoom( Transform target )
		{
			// Any collider stops the missile, even one that is not a craft. The checks below only
			// decide whether the freeze and explosion apply.
			if( !target )
				return ;
			
			// mPlay is cleared first so that later Update and MovePosition calls return early.
			mPlay = false ;
			
			//Release 
			Release() ;
			Singleton<MissileManager>.Instance().KillMissile( this );
			
			//checkTarget
			CraftBehaviour behaviour = target.gameObject.GetComponent<CraftBehaviour>() ;
			if( !behaviour )
				return ;
			
			CraftBase craft = behaviour.GetCraft() ;
			if( craft == null )
				return ;
			
			//判断是否本人
			if( craft.GetPlayer() == null )
				return ;
			
			//检查无敌时间
			if( craft.GetPlayer().IsInvincibleToProp() || craft.IsInvincible() )
				return ;
			
			//playBombEffekct.
			Transform bombTransform = craft.FindNode( BAO_ZHA_PATH ) ;
			GameObject bomb = ObjectLoader.LoadGameObject( BAO_ZHA_EFFECT ) ;
			
			//check effect.
			if( !bomb || !bombTransform )
			{
				Debug.Log("meidian ") ;
				return ;
			}
			
			//freeze and play
			craft.FreezeCar() ;
			bomb.transform.parent = bombTransform ;
			bomb.transform.localPosition = Vector3.zero ;
			bomb.transform.localRotation = Quaternion.identity ;
		}
		
		private void MovePosition( float deltaTime )
		{
			if( !mPlay )
				return ;
			
			float realMove = deltaTime ;

			// The speed grows by 30 per second up to the cap, so a start of 10 with a cap of 25
			// reaches the cap after 0.5 s. The path clock advances by deltaTime times this speed.
			mMissleSpeed = Mathf.Clamp( mMissleSpeed + deltaTime * 30.0f, 0, mTargetMissileSpeed  ) ;
			mTimePass += realMove*mMissleSpeed ;
			
			// The last waypoint's time ends the flight, so the route needs at least two points to
			// give a non-empty list.
			if( mTimePass >= mCheckpointList[mCheckpointList.Count-1].mTime )
			{
				mPlay = false ;
				Release() ;
				Singleton<MissileManager>.Instance().KillMissile( this );	
				return ;	
			}
			
			// The search starts at the last used segment because the clock only grows. value is
			// the fraction of the way through the segment: a clock of 0.5 between times 0 and 1
			// gives 0.5.
			for( int i = mCurrentIndex; i < mCheckpointList.Count - 1; i ++ )
			{
				if( mTimePass >= mCheckpointList[i].mTime && mTimePass < mCheckpointList[i+1].mTime )
				{
					mCurrentIndex = i ;
					
					float value = ( mTimePass - mCheckpointList[i].mTime ) / ( mCheckpointList[i+1].mTime - mCheckpointList[i].mTime ) ;
					
					// The first segment starts from the launch pose rather than from waypoint 0,
					// so the missile flies from createPos toward waypoint 1.
					if( i == 0 )
					{
						mPos = Vector3.Lerp( mStartPos, mCheckpointList[i+1].mPosition, value ) ;
						mRot = Quaternion.Lerp( mStartRot, mCheckpointList[i+1].mRotation, value ) ;
					}
					else
					{
						mPos = Vector3.Lerp( mCheckpointList[i].mPosition, mCheckpointList[i+1].mPosition, value ) ;
						mRot = Quaternion.Lerp( mCheckpointList[i].mRotation, mCheckpointList[i+1].mRotation, value ) ;
					}
					break ;
				}
			}
		}		
		//PickGROUND
		private void PickGround()
		{
			RaycastHit info = new RaycastHit() ;
			Vector3 pos = mPos ;
			pos.y += 5 ;
			// The ray starts 5 units above the missile and reaches down 20 units against the
			// ground layer. On a hit the missile sits 0.8 units above the ground: at y 10, a hit
			// at distance 7 from y 15 gives y 8.8. On a miss the interpolated height is kept.
			if( Physics.Raycast( pos, Vector3.down, out info, 20, GROUND_LAYER ) )
			{
				mPos.y = pos.y - info.distance + 0.8f ;
			}
		}
		private void Apply()
		{
			if( !mBehaviour )
				return ;
			
			mBehaviour.transform.rotation = mRot ;	
			mBehaviour.transform.position = mPos ;	
		}
		
		[System.Serializable]
		public class MissilePath
		{
			/// <summary>
			/// mTime is the path-clock value at which the missile reaches this waypoint.
			/// </summary>
			public Vector3 mPosition ;
			public Quaternion mRotation ;
			public float mTime ;
		}
}
