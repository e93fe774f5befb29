/*
 * Drives falling-particle weather. WeatherManager owns a list of Weather objects, starts or stops
 * them all, suspends or resumes one by trigger tag, and forwards Update. Each WeaFallen weather
 * fans these calls out to its WeatherEffect list, guarded by a started flag. Scene effects load a
 * particle prefab and keep it near Camera.main each frame, while screen effects create a billboard
 * through ScreenBillboardManager. Suspend and Resume only switch particle emission on or off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class WeatherEffect
{
    /// <summary>
    /// This is the resource path that subclasses load in InternalStart.
    /// </summary>
    protected string mSource;
    public WeatherEffect( string source )
    {
        mSource=string.Empty;
        mSource = source;
    }
    /// <summary>
    /// The public calls forward to protected hooks, and the base hooks do nothing.
    /// </summary>
    public virtual void Start() => InternalStart();
    public virtual void Stop() => InternalStop();
    public virtual void Suspend() => InternalSuspend();
    public virtual void Resume() => InternalResume();
    public virtual void Update( float deltaTime, Camera cam ) => InternalUpdate( deltaTime, cam );
    protected virtual void InternalStart()
    {
    }
    protected virtual void InternalStop()
    {
    }
    protected virtual void InternalSuspend()
    {
    }
    protected virtual void InternalResume()
    {
    }
    protected virtual void InternalUpdate( float deltaTime, Camera cam )
    {
    }
}
[Serializable]
public class WESceneParticle : WeatherEffect
{
    /// <summary>
    /// This is null before Start and after Stop. Suspend, Resume and Update dereference it, so they
    /// must come between those two calls.
    /// </summary>
    protected GameObject mGameObject;
    protected float mSpeed;
    /// <summary>
    /// This factor scales the camera-derived velocity given to the emitters, while mFactorX and
    /// mFactorY scale mSpeed into constant x and y drift.
    /// </summary>
    protected float mFactor;
    protected float mFactorX;
    protected float mFactorY;
    protected Vector3 mPrePosition;
    protected Vector3 mDeltaPos;
    public WESceneParticle( string source, float speed, float factor, float factorX, float factorY ) : base( source )
    {
        mPrePosition = Vector3.zero;
        mDeltaPos = Vector3.zero;
        mSpeed = speed;
        mFactor = factor;
        mFactorX = factorX;
        mFactorY = factorY;
    }
    protected override void InternalStart()
    {
        mGameObject = ObjectLoader.LoadGameObject( mSource );
        // The first Update measures camera movement from this prefab position.
        mPrePosition = mGameObject.transform.position;
        mDeltaPos = Vector3.zero;
        foreach ( var em in mGameObject.GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[] )
        {
            // Each emitter is pre-simulated for one second so particles are already on screen when
            // the effect appears.
            em.Simulate( (float)1 );
        }
    }
    protected override void InternalStop()
    {
        UnityEngine.Object.Destroy( mGameObject );
        mGameObject = null;
    }
    protected override void InternalSuspend()
    {
        // Turning emit off only stops new particles, so live ones finish their life.
        foreach ( var em in mGameObject.GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[] )
        {
            em.emit = false;
        }
    }
    protected override void InternalResume()
    {
        foreach ( var em in mGameObject.GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[] )
        {
            em.emit = true;
        }
    }
    protected override void InternalUpdate( float deltaTime, Camera cam )
    {
        if (!cam)return;
        Vector3 position = cam.transform.position;
        // Here is a worked example with deltaTime 0.02 and the camera moving (0,0,1):
        // localVelocity = -(0,0,1) / 0.02 × 0.5 = (0,0,-25).
        Vector3 deltaPos = position - mPrePosition;
        mPrePosition = position;
        // A frame time at or below 0.001 gives zero velocity, which avoids dividing by a near-zero
        // time.
        Vector3 localVelocity = deltaTime <= (float)0.001f ? Vector3.zero : -deltaPos / deltaTime * (float)0.5f;
        // The offset eases toward 0.75 of the camera's motion. In the example it goes from zero to
        // (0,0,18.75) × 0.02 = (0,0,0.375).
        mDeltaPos += (-localVelocity * (float)0.75 - mDeltaPos) * deltaTime;
        mGameObject.transform.localPosition = position + mDeltaPos;
        // For the first snow effect (speed -4, factorX 0.25, factorY 1), the drift added is x -1
        // and y -4.
        Vector3 emitVelocity = localVelocity * mFactor;
        emitVelocity.x += mSpeed * mFactorX;
        emitVelocity.y += mSpeed * mFactorY;
        foreach ( var em in mGameObject.GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[] )
        {
            em.localVelocity = emitVelocity;
        }
    }
}
[Serializable]
public class WEScreenParticle : WeatherEffect
{
    /// <summary>
    /// This ID comes from CreateBillboard and is reset to 0 on Stop.
    /// </summary>
    protected uint mScreenEffectID;
    public WEScreenParticle( string source ) : base( source )
    {
    }
    protected override void InternalStart() => mScreenEffectID = Singleton<ScreenBillboardManager>.Instance().CreateBillboard( mSource );
    protected override void InternalStop()
    {
        Singleton<ScreenBillboardManager>.Instance().DestroyBillboard( mScreenEffectID );
        mScreenEffectID=0u;
    }
    protected override void InternalSuspend()
    {
        var screenBillBoard = Singleton<ScreenBillboardManager>.Instance().GetScreenBillBoard( mScreenEffectID );
        // Emission is only switched when the billboard and its object still exist, so a missing
        // billboard is skipped silently.
        if ( screenBillBoard != null && (bool)screenBillBoard.GetObject() )
        {
            foreach ( var em in screenBillBoard.GetObject().GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[] )
            {
                em.emit = false;
            }
        }
    }
    protected override void InternalResume()
    {
        var screenBillBoard = Singleton<ScreenBillboardManager>.Instance().GetScreenBillBoard( mScreenEffectID );
        if ( screenBillBoard != null && (bool)screenBillBoard.GetObject() )
        {
            foreach ( var em in screenBillBoard.GetObject().GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[] )
            {
                em.emit = true;
            }
        }
    }
    protected override void InternalUpdate( float deltaTime, Camera cam )
    {
    }
}
[Serializable]
public class Weather
{
    /// <summary>
    /// The base weather does nothing and never reports itself as started.
    /// </summary>
    public virtual void Start() { }
    public virtual void Stop() { }
    public virtual void Suspend() { }
    public virtual void Resume() { }
    public virtual void Update( float deltaTime ) { }
    public virtual bool IsStart() => false;
}
[Serializable]
public class WeaFallen : Weather
{
    /// <summary>
    /// This flag makes Start and Stop idempotent and gates Suspend, Resume and Update. Suspend does
    /// not clear it, so suspended effects keep being updated.
    /// </summary>
    protected bool mIsStarted;
    protected List<WeatherEffect> mEffects;
    public WeaFallen() => mEffects = new List<WeatherEffect>();
    public override void Start()
    {
        if (mIsStarted)return;
        for ( int i = 0; i < mEffects.Count; i++ )
        {
            mEffects[i].Start();
        }
        mIsStarted = true;
    }
    public override void Stop()
    {
        if (!mIsStarted)return;
        for ( int i = 0; i < mEffects.Count; i++ )
        {
            mEffects[i].Stop();
        }
        mIsStarted = false;
    }
    public override void Suspend()
    {
        if ( !mIsStarted ) return;
        for ( int i = 0; i < mEffects.Count; i++ )
        {
            mEffects[i].Suspend();
        }
    }
    public override void Resume()
    {
        if ( !mIsStarted ) return;
        for ( int i = 0; i < mEffects.Count; i++ )
        {
            mEffects[i].Resume();
        }
    }
    public override void Update( float deltaTime )
    {
        if ( !mIsStarted ) return;
        for ( int i = 0; i < mEffects.Count; i++ )
        {
            // Camera.main is read on every call, and WESceneParticle returns early when it is
            // null.
            mEffects[i].Update( deltaTime, Camera.main );
        }
    }
    public override bool IsStart() => mIsStarted;
}
[Serializable]
public class WFSnow : WeaFallen
{
    public WFSnow()
    { 
        // The arguments are source, speed, camera factor, x factor and y factor.
        mEffects.Add( new WESceneParticle( "Effect/Zone/Snow/Snow", (float)-4, 1, 0.25f, (float)1 ) );
        mEffects.Add( new WESceneParticle( "Effect/Zone/SnowEx/SnowEx", (float)-2, 0.5f, 0, (float)1 ) );
        mEffects.Add( new WEScreenParticle( "Effect/Zone/SnowScr/SnowScr" ) );
    }
}
[Serializable]
public class WFRain : WeaFallen
{
    public WFRain()
    {
        mEffects.Add( new WESceneParticle( "Effect/Zone/Snow/Snow", (float)-3, 1, 0.25f, (float)2 ) );
        mEffects.Add( new WEScreenParticle( "Effect/Zone/SnowScr/SnowScr" ) );
    }
}
[Serializable]
public class WFLeaf : WeaFallen
{
    public WFLeaf() => mEffects.Add( new WESceneParticle( "Effect/Zone/Leaf/Leaf", (float)-3, 1, 0.25f, (float)2 ) );
}
[Serializable]
public class WFFire : WeaFallen
{
    public WFFire() => mEffects.Add( new WESceneParticle( "Effect/Zone/HuoXing/HuoXing", (float)-2, 1, 0.25f, (float)-1 ) );
}
[Serializable]
public class WFFlower : WeaFallen
{
    public WFFlower() => mEffects.Add( new WESceneParticle( "Effect/Zone/Flower/Flower", (float)-2, 1, 0.25f, (float)1 ) );
}
[Serializable]
public class WFYellow : WeaFallen
{
    public WFYellow() => mEffects.Add( new WESceneParticle( "Effect/Zone/Yellow/Yellow", 0, 0, 0, 0 ) );
}
[Serializable]
public class WeatherManager : Singleton<WeatherManager>
{
    /// <summary>
    /// This list is empty until Initialize runs, so Start, Stop and Update do nothing before then.
    /// </summary>
    private List<Weather> mWeathers;
    public WeatherManager() => mWeathers = new List<Weather>();
    /// <summary>
    /// Only these four weathers are registered, so tags for other types find no match. Calling
    /// Initialize twice adds duplicates, and GetWeather returns the first match.
    /// </summary>
    public virtual void Initialize()
    {
        mWeathers.Add( new WFSnow() );
        mWeathers.Add( new WFLeaf() );
        mWeathers.Add( new WFFire() );
        mWeathers.Add( new WFFlower() );
    }
    public virtual void EnterScene() => Start();
    public virtual void ExitScene() => Stop();
    /// <summary>
    /// Every registered weather is started, and each one's own flag ignores repeat calls.
    /// </summary>
    public virtual void Start()
    {
        using ( var enumerator = mWeathers.GetEnumerator() )
        {
            while ( enumerator.MoveNext() )
            {
                enumerator.Current.Start();
            }
        }
    }
    public virtual void Stop()
    {
        using ( var enumerator = mWeathers.GetEnumerator() )
        {
            while ( enumerator.MoveNext() )
            {
                enumerator.Current.Stop();
            }
        }
    }
    /// <summary>
    /// The weather of a trigger's tag: WFSnow answers "TWeaSnow1", WFFire "TWeaFire1", ...
    /// </summary>
    protected virtual Weather GetWeather( string tagName ) => mWeathers.Find( w => tagName == "TWea" + w.GetType().Name.Substring( 2 ) + "1" );
    public virtual void Suspend( string tagName )
    {
        Weather weather = GetWeather( tagName );
        if ( weather != null ) weather.Suspend();
    }
    public virtual void Resume( string tagName )
    {
        Weather weather = GetWeather( tagName );
        if ( weather != null ) weather.Resume();
    }
    public virtual void Update( float deltaTime )
    {
        // Every weather is updated, and a weather that has not been started returns immediately.
        for ( int i = 0; i < mWeathers.Count; i++ )
        {
            mWeathers[i].Update( deltaTime );
        }
    }
}
