/*
 * Counts in-race actions and combines them with the selected car's parameters into a score.
 */
using System;
using UnityEngine;
using CarPhy;
using Object = UnityEngine.Object;

///<summary>
/// Used to record some action, like money pickups, hindrance hits and item use,
/// and to compute the race score from them.
///</summary>
[Serializable]
public class PlayerActionRecorder
{
    public int mUseItemCount;

    public int mHitHinderCount;

    public int mGetMoney;

    public PlayerActionRecorder()
    {
        mUseItemCount = 0;
        mHitHinderCount = 0;
        mGetMoney = 0;
    }

    public virtual int GetCarBaseScore()
    {
        int carId = GarageManager.Instance().GetSelectedCarId();

        CarParam carParam = CarDataManager.Instance().GetNowCarParam(carId);

        if(carParam == null)
            return 0;

        //THE LOW SPEED_UP_DELTA IS FASTER
        float accelSpeed = 2.5f / carParam.SPEED_UP_DELTA;

        float maxSpeed = 63 * carParam.MAX_SPEED;

        // Example: MAX_SPEED 1 and SPEED_UP_DELTA 0.5 give accelSpeed 5 and maxSpeed 63, so the
        // score is round(182.7 - 140) = 43.
        int baseScore = Mathf.RoundToInt(maxSpeed * 2.9f - accelSpeed * 28);

        return baseScore;
    }

    public virtual int GetRecorderScore()
    {
        int carId = GarageManager.Instance().GetSelectedCarId();

        CarParam carParam = CarDataManager.Instance().GetNowCarParam(carId);

        if(carParam == null)
            return 0;

        int baseScore = GetCarBaseScore();

        // Adds 9 per money pickup and 100 per item use; hindrance hits are counted but do not
        // change the score. Example: base 43 with 10 money and 2 items gives 333. Returns 0 when
        // the selected car has no parameters.
        return baseScore+mGetMoney*9+mUseItemCount*100;
    }
    public virtual int GetMoneyCount()
    {
        return mGetMoney;
    }

    public virtual void UpdateMoneyCount()
    {
        mGetMoney += 1;
    }

    public virtual int GetHitHinderCount()
    {
        return mHitHinderCount;
    }

    public virtual void UpdateHitHinder()
    {
        mHitHinderCount += 1;
    }

    public virtual int GetUseItemCount()
    {
        return mUseItemCount;
    }

    public virtual void UpdateUseItem()
    {
        mUseItemCount += 1;
    }
}
