//pet data like pet info, pet state

[System.Serializable]
public class PetData
{
    /// <summary>
    /// Identifier passed in by the caller; it is kept separately from the PetInfo's own id.
    /// </summary>
    public int mID;
    public int mCurLevel;
    public EPetState mState;
    public PetInfo mPetInfo;

    /// <summary>
    /// mPetInfo is assigned before SetCurLevel runs, so the requested level is clamped to that
    /// info's max level and pushed to its skills.
    /// </summary>
    public PetData(int id, int curLvl, EPetState state, PetInfo petInfo)
    {
        mState = EPetState.PS_None;

        mID = id;
        mState = state;
        mPetInfo = petInfo;
        SetCurLevel(curLvl);
    }

    public virtual void SetCurLevel(int level)
    {
        if (mPetInfo != null)
        {
            // For example, with max level 10, a level of 12 is stored as 10, while 7 is kept.
            mCurLevel = (level <= mPetInfo.GetMaxLevel()) ? level : mPetInfo.GetMaxLevel();
            mPetInfo.SetSkillLevel(mCurLevel);
        }
        else
        {
            mCurLevel = level;
        }
    }

    public virtual bool ReachMaxLevel()
    {
        // Without a PetInfo, this always returns false.
        return mPetInfo != null ? (mCurLevel >= mPetInfo.GetMaxLevel()) : false;
    }
}
