/*
 * Holds the panel that UipSubCareer fills with a stage's mode, description and reward text, and
 * whose challenge button starts that stage; CreateChild registers every field as a child.
 */
using System;

[Serializable]
public class SubCareerRightPad : UiControl {
    public UiBox[]     mInfoBg;
    public UiBox       mCareerTitle;
    public UiLabel     mModeLabel;
    public UiLabel     mDescLabel;
    public UiLabel     mRewardLabel;
    public UiBoxButton mBtnChanllenge;

    public override void CreateChild()
    {
        AddChild( mInfoBg );
        AddChild( mCareerTitle );
        AddChild( mModeLabel );
        AddChild( mDescLabel );
        AddChild( mRewardLabel );
        AddChild( mBtnChanllenge );
    }
}
