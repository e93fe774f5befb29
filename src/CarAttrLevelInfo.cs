/*
 * Holds three car attribute levels and converts them to and from an underscore-separated text
 * form. ToString writes the levels in the same order that parseToProperty reads them back, so
 * "3_2_5" round-trips.
 */
using System;
using Boo.Lang;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class CarAttrLevelInfo
{
    public int mMaxSpeedLv;
    public int mTurboLv;
    public int mAccLv;
    /// <summary>
    /// Every level starts at 1, so a new instance prints as "1_1_1".
    /// </summary>
    public CarAttrLevelInfo()
    {
        mMaxSpeedLv = (int)1;
        mTurboLv = (int)1;
        mAccLv = (int)1;
    }
    public override string ToString() => RuntimeServices.op_Addition( RuntimeServices.op_Addition( RuntimeServices.op_Addition( RuntimeServices.op_Addition( mMaxSpeedLv.ToString(), "_" ), mTurboLv.ToString() ), "_" ), mAccLv.ToString() );
    //"MaxSpeed_Turbo_Acceleration
    public virtual bool parseToProperty( string info )
    {
        if ( info != null )
        {
            // Because empty entries are dropped, "3__2_5" still gives three items.
            var items = info.Split( new char[1] { '_' }, StringSplitOptions.RemoveEmptyEntries );//remove empty entries
            int count = ((System.Array)items).Length;
            // Null input or fewer than three items returns false and leaves the levels unchanged,
            // while items after the third are ignored.
            if(count>=3 )
            {
                // Convert.ToInt32 throws on a non-numeric item, and any level already assigned
                // stays changed.
                mMaxSpeedLv = Convert.ToInt32( items[0] );
                mTurboLv = Convert.ToInt32( items[1] );
                mAccLv = Convert.ToInt32( items[2] );
                return true;
            }
        }
        return false;
    }
}
