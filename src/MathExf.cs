/*
 * Static interpolation helpers that map a fraction, normally 0 to 1, onto the range from start to
 * end. There are linear, quadratic ease-in and quadratic ease-out versions for floats and vectors,
 * plus exponential ease-in and ease-out for floats; the MonoBehaviour base is not used by them.
 */
using UnityEngine;
using System;

[Serializable]
public class MathExf : MonoBehaviour 
{
	public static float EaseLinear( float start, float end, float value )
	{
		return Mathf.Lerp( start, end, value ) ;
	}

	public static Vector3 EaseLinear( Vector3 start, Vector3 end, float value )
	{
		return Vector3.Lerp( start, end, value ) ;
	}

	public static float EaseInQuad( float start,  float end, float value )
	{
		end -= start ;
		return end * value * value + start;
	}

	public static Vector3 EaseInQuad( Vector3 start,  Vector3 end, float value )
	{
		end -= start ;
		return end * value * value + start;
	}

	public static float EaseOutQuad( float start, float end, float value )
	{
		end -= start;
		// For example, start 0, end 10 and value 0.5 gives -10*0.5*(0.5-2) = 7.5, ahead of the
		// linear 5.
		return -end * value * ( value - 2 ) + start ;
	}

	public static Vector3 EaseOutQuad( Vector3 start, Vector3 end, float value )
	{
		end -= start;
		return -end * value * ( value - 2 ) + start ;
	}

	public static float EaseInExpo( float start, float end, float value )
	{
		end -= start;
		// At value 0 this gives start plus (end-start)/1024 rather than exactly start; at value 1
		// it gives end.
		return end * Mathf.Pow( 2, 10 * ( value / 1 - 1 ) ) + start;
	}

	public static float EaseOutExpo( float start, float end, float value )
	{ 
		end -= start;
		// At value 1 this gives end minus (end-start)/1024 rather than exactly end; at value 0 it
		// gives start.
		return end * ( -Mathf.Pow( 2, -10 * value / 1 ) + 1 ) + start;
	}
}
