/*
 * CarEffect that fades a LineRenderer material's _Color from transparent black toward opaque
 * white, over half a second from the moment it is shown.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SpeedUpEffect : CarEffect
{
[NonSerialized]
private const float FadeInTime = 0.5f;
private float mTimePass;
private Material mFadeMaterial;
private Color mFadeColor;
private Color mTargetColor;

public @SpeedUpEffect()
{
	mFadeColor = new Color( 0,0,0,0 );
	mTargetColor = new Color( 1,1,1,1 );		
}
public override void  Terminate (){
	base.Terminate();
	mFadeMaterial = null;	
}
public override void  ReBorn (){
	base.ReBorn();
	// The fade restarts only while hidden; replaying an effect that is already visible keeps its
	// current colour.
	if( !IsShow() ){
		mTimePass = 0;			
		mFadeColor.a = 0;
		if( mFadeMaterial ) mFadeMaterial.SetColor( "_Color" ,mFadeColor );	
	}
		
}
public override void  Update ( float  deltaTime  ){
    if (!IsShow())
    {
        return;
    }
    base.Update(deltaTime);

    FadeIn (deltaTime);
}


protected override void  Init (){	
	if( !mNativeObj ) {
		return;	
	}
		
	LineRenderer lineObj = mNativeObj.GetComponentInChildren( typeof(LineRenderer) ) as LineRenderer;
	if( !lineObj ) {
		return;	
	}
		
	// Unity's renderer material property gives this object its own material instance, so the fade
	// does not touch other users of the shared material.
	mFadeMaterial = lineObj.material;
	mFadeMaterial.hideFlags = HideFlags.DontSave;
}
private void  FadeIn ( float  deltaTime  ){
	if( !mFadeMaterial ) {
		return;
	}
		
	mTimePass += deltaTime;
	// Lerp starts from the colour already reached, and Color.Lerp clamps t to 1: with steps of
	// 0.1, alpha goes to 0.2, then 0.2 + 0.8 × 0.4 = 0.52, and reaches 1 once mTimePass hits 0.5.
	mFadeColor = Color.Lerp( mFadeColor ,mTargetColor , mTimePass/FadeInTime );		
	if( mFadeMaterial ) mFadeMaterial.SetColor( "_Color" ,mFadeColor );
}
}
