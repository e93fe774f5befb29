/*
 * A box whose alpha is animated by elapsed time. Tick accumulates _TimePass while the box is
 * visible, and once _TimePass reaches _TimeInterval it calls DoChange and restarts the timer.
 */
using System;
using UnityEngine;

	[Serializable]
	public class UiAnimBox : UiBox
	{

	    public float _TimeInterval;
	    public EANIM_BOX_TYPE _AnimType;
	    public float _MoveTargetAlpha;
	    private float _TimePass;
		
		public UiAnimBox()
		{
		    
		}

		public UiAnimBox( UiAnimBox other ) : base( other )
		{
		    _MoveTargetAlpha = other._MoveTargetAlpha;
		    _TimeInterval = other._TimeInterval;
		    _AnimType = other._AnimType;
		}
		
		public virtual void Reset()
		{
		    // Restarts the cycle fully opaque.
		    _TimePass = 0;
	        SetAlpha( 1 );
		}

		public override void Tick( float deltaTime )
		{
	        if( !IsVisible() )
	            return;
	            
			_TimePass += deltaTime;
			// Each visible tick lerps from the current alpha, not the starting one, by the
			// fraction of the interval elapsed. For example, with an interval of 0.5 and 0.25 s
			// elapsed, alpha moves halfway from its current value to the target.
			if( EANIM_BOX_TYPE.Fade == _AnimType )
			    _Alpha = Mathf.Lerp( _Alpha, _MoveTargetAlpha, _TimePass / _TimeInterval );
			
			if( _TimePass >= _TimeInterval )
			{
				DoChange();
			    _TimePass = 0;
			}
		}
		
		private void DoChange()
		{
		    // Both modes flip between 0 and 1 from the current alpha: 0 or below goes to 1, and
		    // anything above goes to 0. Flash applies the new value at once, while Fade only sets
		    // the target that later ticks lerp toward.
		    switch( _AnimType )
		    {
		        case EANIM_BOX_TYPE.Flash:
                    int alpha = 0;
                    if( _Alpha <= 0 )
                        alpha = 1;
                    SetAlpha( alpha );
                    break;
                case EANIM_BOX_TYPE.Fade:
                    alpha = 0;
                    if( _Alpha <= 0 )
                        alpha = 1;
                    _MoveTargetAlpha = alpha;
                    break;
                default:
                    break;
		    }
            
		}
	}
