using System;
using UnityEngine;

[Serializable]
public class CarMathEx
{
    public CarMathEx()
    {
    }

    /// <summary>
    /// t of 1 or more returns to and t of 0 or less returns from. Otherwise a from above 180 is
    /// wrapped by 360 before the linear mix, e.g. from 270, to 0, t 0.5 gives -45.
    /// </summary>
    public static float LerpAngle( float from, float to, float t )
    {
        if( !( t < 1.0f ) )
            return to;

        if( t <= 0.0f )
            return from;

        if( !( from <= 180.0f ) )
            from -= 360.0f;

        return from + ( ( to - from ) * t );
    }
}
