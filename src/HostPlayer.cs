/*
 * Adds what only the local player does to the shared player logic: UI updates for stored props,
 * chests and fragments, zone detection by player id, and a per-remote-player TimeTrigger table for
 * sample reporting. Race start enables sampling and rebuilds the table from PlayerManager's remote
 * ids, race end disables sampling, and a player-list change rebuilds the table again.
 * UpdateSampleReport only accumulates mLastSendTime while sampling and a craft exist.
 * UpdateSampleReportOld drives the triggers and, once per report duration, gathers ready remote
 * players into a receiver bitmask.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

/// <summary>
/// Player player. You have to init it mannual and call
/// the update function per frame.
/// </summary>
[Serializable]
public class HostPlayer : Player
{
    [NonSerialized]
    public static float PositionErrorLimit = 0.3f;

    /// ###################################
    public virtual void SetPosError(float error)
    {
        // Writes the static limit shared by all instances, clamped to [0.5, 10]; for example 0.2
        // becomes 0.5 and 12 becomes 10.
        PositionErrorLimit = Mathf.Clamp(error, 0.5f, 10f);
    }

    public virtual float GetPosError()
    {
        return PositionErrorLimit;
    }

    public virtual TimeTrigger GetTimeTrigger(int id)
    {
        // Returns null for an id with no trigger, which after ResetRemoteList means any id that is
        // not a current remote player.
        if (!mRemoteTimeTriggers.ContainsKey(id))
            return null;
        return mRemoteTimeTriggers[id];
    }

    public override void NRS_RaceStart()
    {
        SampleStart();
    }

    public override void NRS_RaceEnd()
    {
        SampleEnd();
    }

    public override void NRS_UpdatePlayerList()
    {
        ResetRemoteList();
    }

    /// ###################################
    protected Dictionary<int, TimeTrigger> mRemoteTimeTriggers;
    protected float mSampleReportEscapedTime;
    protected float mSampleReportDuration;
    protected byte mSampleReceivers;
    protected bool mIsReadyToSample = false;

    //time stamp first
    protected double mStartTimeStamp = 0;
    protected ulong mRealTimeStamp = 0;
    protected float mPositionErrorLimit = 0.1f;
    protected float mAsynTime = 0;
    public float mSendPeriod = 0.8f;
    public float mLastSendTime = 0;

    /// ###################################
    public HostPlayer(int id)
        : base(id)
    {
        mRemoteTimeTriggers = new Dictionary<int, TimeTrigger>();
        mPositionErrorLimit = 0.1f;
        mOnFinishPeriod = 0.5f;
    }

    /// ###################################
    protected virtual void SampleStart()
    {
        mIsReadyToSample = true;
        mSampleReportEscapedTime = 0;
        // Rebuilding here gives every remote player present at race start a trigger before
        // sampling begins.
        ResetRemoteList();
    }

    protected virtual void SampleEnd()
    {
        mIsReadyToSample = false;
    }

    protected virtual void ResetRemoteList()
    {
        // Builds a new table keyed by the current remote ids. Existing triggers are carried over
        // so their timing state is kept, new ids get a fresh TimeTrigger, and ids that left are
        // dropped.
        var deepCopy = new Dictionary<int, TimeTrigger>();
        List<int> playerId = PlayerManager.Instance().GetRemotePlayersID();
        for (int i = 0; i < playerId.Count; i++)
        {
            if (mRemoteTimeTriggers.ContainsKey(playerId[i]))
                deepCopy.Add(playerId[i], mRemoteTimeTriggers[playerId[i]]);
            else
                deepCopy.Add(playerId[i], new TimeTrigger());
        }
        mRemoteTimeTriggers = deepCopy;
    }

    protected override void UpdateSampleReport(float deltaTime)
    {
        if (!mIsReadyToSample)
            return;
        if (mPlayerCraft == null)
            return;

        // Time accumulates only after sampling has started and while the craft exists.
        mLastSendTime += (deltaTime);
    }

    public override void SendSample()
    {
    }

    protected virtual void UpdateSampleReportOld(float deltaTime)
    {
        if (!mIsReadyToSample)
            return;

        // update time trigger
        var iter = mRemoteTimeTriggers.GetEnumerator();
        while (iter.MoveNext())
        {
            Player remotePlayer = PlayerManager.Instance().GetRemotePlayer(iter.Current.Key);
            if (remotePlayer != null)
            {
                // Each trigger's duration follows the current distance to its remote player; a
                // player that is no longer found keeps its previous settings, but its trigger
                // still advances.
                float distance = (remotePlayer.GetPosition() - this.GetPosition()).magnitude;
                iter.Current.Value.SetDistance(distance);
                iter.Current.Value.SetDuration(TimeTrigger.GetDuration(distance));
            }
            iter.Current.Value.Update(deltaTime);
        }

        // collect receivers
        mSampleReportEscapedTime += deltaTime;

        if (mSampleReportEscapedTime >= mSampleReportDuration)
        {
            CollectReceivers();
            mSampleReportEscapedTime = 0;
        }
    }
    protected virtual void CollectReceivers()
    {
        // The mask is rebuilt from zero on each collection, so only players that are ready in this
        // pass become receivers.
        mSampleReceivers = 0;

        var iter = mRemoteTimeTriggers.GetEnumerator();
        while (iter.MoveNext())
        {
            if (iter.Current.Value.IsReady())
            {
                // get remote player info and set it receivable
                Player player = PlayerManager.Instance().GetRemotePlayer(iter.Current.Key);
                // Room position p sets bit 5 - p: position 0 gives 0x20 and position 5 gives 0x01.
                // A ready trigger is reset even when the player lookup fails.
                if (player != null)
                        mSampleReceivers |= ((byte)(0x01 << (5 - player.GetRoomPos())));

                // reset the time trigger
                iter.Current.Value.Trigger();
            }
        }
    }

    /// ###################################
    public override bool IsHost()
    {
        return true;
    }

    /// ###################################
    protected override void OnStorePropChange()
    {
        UipInRace uipInRace = UiManager.Instance().GetUiPage(typeof(UipInRace)) as UipInRace;
        if (uipInRace == null)
            return;

        // Sends the race page the stored prop's template id, or -1 when no prop is stored; with no
        // race page, nothing is updated.
        if (mStoreProps != null)
            uipInRace.SetPickupProp(mStoreProps.GetTemplate().mID);
        else
            uipInRace.SetPickupProp( -1);
    }

    public override void AddChest(int chest)
    {
        // The base class records the chest first, then the race page is notified if it is visible.
        base.AddChest(chest);

        OnPickUpChest();
    }

    protected virtual void OnPickUpChest()
    {
        UipInRace uipInRace = UiManager.Instance().GetUiPage(typeof(UipInRace)) as UipInRace;
        if (uipInRace == null || !uipInRace.IsVisible())
            return;
        uipInRace.OnPickUpChest();
    }

    public override void AddFrgment(int frgment)
    {
        // Adds to the count directly rather than calling the base method, then notifies the race
        // page only when it is visible.
        mFragmentCount += frgment;

        OnPickUpFragment();
    }

    protected virtual void OnPickUpFragment()
    {
        UipInRace uipInRace = UiManager.Instance().GetUiPage(typeof(UipInRace)) as UipInRace;
        if (uipInRace == null || !uipInRace.IsVisible())
            return;
        uipInRace.OnPickUpFragment();
    }

    public override void BlindOthers()
    {
        // Unlike the AI and remote versions, the host creates its effect without checking anyone's
        // invincibility.
        CoEffectDesc desc = new CoEffectDesc();
        desc.mTemplateID = EffectFactory.OP_START_ID + 8;

        EffectManager.Instance().CreateCoEffect(desc);
    }

    /// ###################################
    private bool mOnFinish = false;
    private float mOnFinishPeriod = 0.5f;
    private float mOnFinishTime = 0f;

    public override void StartFinish()
    {
        mOnFinish = true;
    }

    /// ###################################
    protected override void AddZoneDetector()
    {
        ZoneObjectManager.Instance().AddTarget((UInt32)GetPlayerId());
    }

    protected override void RemoveZoneDetector()
    {
        ZoneObjectManager.Instance().RemoveTarget((UInt32)GetPlayerId());
    }
}
