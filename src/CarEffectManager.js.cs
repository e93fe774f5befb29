/*
 * Keeps car effects per player. For each host player with a craft, InitEffects builds an array of
 * effect units attached to the craft's tail pipe nodes and stores it by player id, then plays and
 * stops each unit once. PlayEffect, PlayEffectByTime and StopEffect find a unit by player id and
 * the index that CarEffectType.GetIndex returns, and they do nothing for an unknown player or
 * index. Update ticks every effect unless the game mode is NotPlaying, and Clear terminates all
 * units and empties the map so InitEffects can run again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CarPhy;
using UnityEngine;

[Serializable]
public class CarEffectManager
{
    /// <summary>
    /// Path prefix of the craft nodes that hold the effect mount points; each creator appends
    /// "TailPipe" to it.
    /// </summary>
    public  const string mEffectRootStr = "Scene Root/ROOT/carbone/MODE/carmode/carbody/car/effect/";

    /// <summary>
    /// Created by Instance() on its first call and reused after that.
    /// </summary>
    [NonSerialized]
    static CarEffectManager mInstance = null;
    /// <summary>
    /// Maps a player id to that player's effect units. Players that got no units have no entry, so
    /// calls for them stop at the ContainsKey checks.
    /// </summary>
    Dictionary<int, CarEffectUnit> mDictCarEffect;

    public CarEffectManager()
    {
        mDictCarEffect = new Dictionary<int, CarEffectUnit>();
    }
    public static CarEffectManager Instance()
    {
        if (mInstance == null)
            mInstance = new CarEffectManager();
        return mInstance;
    }

    public virtual void Clear()
    {
        // The keys are copied to a list before the loop, and every unit is terminated before the
        // whole map is dropped.
        foreach (int tmpKey in mDictCarEffect.Keys.ToList())
        {
            if (mDictCarEffect[tmpKey] != null
             && mDictCarEffect[tmpKey].mUnits != null)
            {
                for (int j = 0; j < mDictCarEffect[tmpKey].mUnits.Length; ++j)
                {
                    mDictCarEffect[tmpKey].mUnits[j].Terminate();
                }
            }
        }
        mDictCarEffect.Clear();

    }
    /// <summary>
    /// Example: if GetIndex maps effectType to 1, the second unit in the player's array plays; a
    /// negative or too large index returns without playing anything.
    /// </summary>
    public virtual void PlayEffect(int playerId, int effectType)
    {
        if (mDictCarEffect.ContainsKey(playerId))
        {
            if (mDictCarEffect[playerId].mUnits == null)
                return;
            int tmpSelect = CarEffectType.GetIndex(effectType);
            if (tmpSelect < 0 || tmpSelect >= mDictCarEffect[playerId].mUnits.Length)
                return;
            mDictCarEffect[playerId].mUnits[tmpSelect].Play();
        }
    }
    public virtual void PlayEffectByTime(int playerId, int effectType, float time)
    {
        if (mDictCarEffect.ContainsKey(playerId))
        {
            if (mDictCarEffect[playerId].mUnits == null)
                return;
            int tmpSelect = CarEffectType.GetIndex(effectType);
            if (tmpSelect < 0 || tmpSelect >= mDictCarEffect[playerId].mUnits.Length)
                return;
            // The new time is set before Play so that this playback uses it.
            mDictCarEffect[playerId].mUnits[tmpSelect].UpdateEffectTime(time);
            mDictCarEffect[playerId].mUnits[tmpSelect].Play();
        }
    }
    /// <summary>
    /// Uses the same lookup and bounds checks as PlayEffect, then stops the chosen unit.
    /// </summary>
    public virtual void StopEffect(int playerId, int effectType)
    {
        if (mDictCarEffect.ContainsKey(playerId))
        {
            if (mDictCarEffect[playerId].mUnits == null)
                return;
            int tmpSelect = CarEffectType.GetIndex(effectType);
            if (tmpSelect < 0 || tmpSelect >= mDictCarEffect[playerId].mUnits.Length)
                return;
            mDictCarEffect[playerId].mUnits[tmpSelect].Stop();
        }
    }

    public virtual void InitEffects()
    {
        //创建特效
        Player[] tmpArrayPlayers = Singleton<PlayerManager>.Instance().GetAllPlayerArray();
        if (tmpArrayPlayers == null)
            return;

        for (int i = 0; i < tmpArrayPlayers.Length; ++i)
        {
            CreateEffectToPlayer(tmpArrayPlayers[i]);
        }

        // Precreated must run after every player got their units, because it plays and stops
        // whatever the map holds at that moment.
        Precreated();
    }
    public virtual void Update(float deltaTime)
    {
        // Outside play mode no effect is ticked, so nothing advances while the mode is NotPlaying.
        if (EGameCtrlMode.NotPlaying == Singleton<GameCtrlManager>.Instance().GetCurMode())
            return;

        foreach(int tmpKey in  mDictCarEffect.Keys.ToList())
        {
            if (mDictCarEffect[tmpKey] != null
             && mDictCarEffect[tmpKey].mUnits != null)
            {
                for (int j = 0; j < mDictCarEffect[tmpKey].mUnits.Length; ++j)
                {
                    if (mDictCarEffect[tmpKey].mUnits[j].mEffects != null)
                    {
                        for (int k = 0; k < mDictCarEffect[tmpKey].mUnits[j].mEffects.Length; ++k)
                        {
                            // A slot stays null where a pipe node was missing or the prefab did
                            // not load, so each slot is checked.
                            if (mDictCarEffect[tmpKey].mUnits[j].mEffects[k] != null)
                            {
                                mDictCarEffect[tmpKey].mUnits[j].mEffects[k].Update(deltaTime);
                            }
                        }
                    }
                }
            }
        }
    }
    //预加载特效，避免特效闪现
    private void Precreated()
    {
        foreach (int tmpKey in mDictCarEffect.Keys.ToList())
        {
            if (mDictCarEffect[tmpKey] != null
             && mDictCarEffect[tmpKey].mUnits != null)
            {
                for (int j = 0; j < mDictCarEffect[tmpKey].mUnits.Length; ++j)
                {
                    if (mDictCarEffect[tmpKey].mUnits[j].mEffects != null)
                    {
                        // Each unit that has effects is played and then stopped at once, so its
                        // first real Play is not its first one.
                        mDictCarEffect[tmpKey].mUnits[j].Play();
                        mDictCarEffect[tmpKey].mUnits[j].Stop();
                    }
                }
            }
        }

        // The two prop effect prefabs are loaded and destroyed straight away; the instances are
        // not kept.
        GameObject objBaozha = ObjectLoader.LoadGameObject("Effect/Prop/BaoZha/BaoZha");
        if (objBaozha)
            GameObject.Destroy(objBaozha);

        GameObject objHudun = ObjectLoader.LoadGameObject("Effect/Prop/HuDun/HuDun");
        if (objHudun)
            GameObject.Destroy(objHudun);
    }

    /// <summary>
    /// Only host players get units; for any other player the list stays empty and the method
    /// returns before it touches the map.
    /// </summary>
    private void CreateEffectToPlayer(Player player)
    {
        if (player == null)
            return;

        CraftObject craftObject = player.GetPlayerCraft();
        if (craftObject == null)
            return;

        //创建特效
        List<EffectUnit> tmpListEffUnit = new List<EffectUnit>();

        EffectUnit effectUnit = null;
        if (player.IsHost())
        {
            effectUnit = CreateSpeedUpEffect(craftObject);
            if(effectUnit != null)
                tmpListEffUnit.Add(effectUnit);
            effectUnit = CreateSmallJetEffect(craftObject);
            if (effectUnit != null)
                tmpListEffUnit.Add(effectUnit);
            effectUnit = CreateSceneSpeedUpEffect(craftObject);
            if (effectUnit != null)
                tmpListEffUnit.Add(effectUnit);
        }

        // The three creators return null under the same conditions (no craft or no TailPipe node),
        // so the array holds all three, in the order speed-up, small jet, scene speed-up, or the
        // player gets no entry.
        CarEffectUnit carEffectUnit = null;
        if (tmpListEffUnit.Count > 0)
        {
            carEffectUnit = new CarEffectUnit();
            carEffectUnit.mUnits = tmpListEffUnit.ToArray();
        }
        else
        {
            return;
        }

        int playerId = player.GetPlayerId();
        // A repeated player id replaces the earlier entry.
        if (mDictCarEffect.ContainsKey(playerId))
            mDictCarEffect[playerId] = carEffectUnit;
        else
            mDictCarEffect.Add(playerId, carEffectUnit);
    }
    /// <summary>
    /// Makes one slot per child of TailPipe and fills slot i from the child named "Pipe" plus i+1.
    /// Example: a TailPipe with children Pipe1 and Pipe3 gives two slots; Pipe1 fills slot 0, Pipe2
    /// is not found so slot 1 stays null, and Pipe3 is never looked at. Every effect starts hidden,
    /// and mLifeTime keeps the value SpeedUpEffect gives it.
    /// </summary>
    private EffectUnit CreateSpeedUpEffect(CraftObject craftObject)
    {
        if (craftObject == null)
            return null;

        EffectUnit tmpEffectUnit = new EffectUnit();
        tmpEffectUnit.mEffectType = 1;
        Transform tmpTailPipe = craftObject.FindNode(mEffectRootStr + "TailPipe");
        if (!tmpTailPipe)
        {
            DebugLog.Error(mEffectRootStr + "TailPipe");
            return null;
        }

        SpeedUpEffect[] tmpSpdUpEffs = new SpeedUpEffect[tmpTailPipe.childCount];
        for (int i = 0; i < tmpTailPipe.childCount; ++i)
        {
            Transform tmpTranPipe = tmpTailPipe.Find("Pipe" + ( i + 1));
            if (!tmpTranPipe)
            {
                continue;
            }
            GameObject effObj = ObjectLoader.LoadGameObject("CarEffect/jiasuweihuo");
            if (effObj)
            {
                tmpSpdUpEffs[i] = new SpeedUpEffect();
                tmpSpdUpEffs[i].SetNative(effObj);
                tmpSpdUpEffs[i].SetShow(false);
                tmpSpdUpEffs[i].AttachTo(tmpTranPipe);
            }
        }
        tmpEffectUnit.mEffects = tmpSpdUpEffs;
        return tmpEffectUnit;
    }
    /// <summary>
    /// Same build as CreateSpeedUpEffect, but each effect gets an mLifeTime of 2.
    /// </summary>
    private EffectUnit CreateSceneSpeedUpEffect(CraftObject craftObject)
    {
        if (craftObject == null)
            return null;

        EffectUnit tmpEffectUnit = new EffectUnit();
        tmpEffectUnit.mEffectType = 1;
        Transform tmpTailPipe = craftObject.FindNode(mEffectRootStr + "TailPipe");
        if (!tmpTailPipe)
        {
            DebugLog.Error(mEffectRootStr + "TailPipe");
            return null;
        }

        SpeedUpEffect[] tmpSpdUpEffs = new SpeedUpEffect[tmpTailPipe.childCount];
        for (int i = 0; i < tmpTailPipe.childCount; ++i)
        {
            Transform tmpTranPipe = tmpTailPipe.Find("Pipe" + (i + 1));
            if (!tmpTranPipe)
            {
                continue;
            }

            GameObject effObj = ObjectLoader.LoadGameObject("CarEffect/jiasuweihuo");
            if (effObj)
            {
                tmpSpdUpEffs[i] = new SpeedUpEffect();
                tmpSpdUpEffs[i].SetNative(effObj);
                tmpSpdUpEffs[i].SetShow(false);
                tmpSpdUpEffs[i].mLifeTime = 2;

                tmpSpdUpEffs[i].AttachTo(tmpTranPipe);
            }
        }
        tmpEffectUnit.mEffects = tmpSpdUpEffs;

        return tmpEffectUnit;
    }
    /// <summary>
    /// Same build as CreateSpeedUpEffect, with an mLifeTime of 0.5.
    /// </summary>
    private EffectUnit CreateSmallJetEffect(CraftObject craftObject)
    {
        if (craftObject == null)
            return null;

        EffectUnit tmpEffectUnit = new EffectUnit();
        tmpEffectUnit.mEffectType = 1;
        Transform tmpTailPipe = craftObject.FindNode(mEffectRootStr + "TailPipe");
        if (!tmpTailPipe)
        {
            DebugLog.Error(mEffectRootStr + "TailPipe");
            return null;
        }

        SpeedUpEffect[] tmpSpdUpEffs = new SpeedUpEffect[tmpTailPipe.childCount];
        for (int i = 0; i < tmpTailPipe.childCount; ++i)
        {
            Transform tmpTranPipe = tmpTailPipe.Find("Pipe" + (i + 1));
            if (!tmpTranPipe)
            {
                continue;
            }

            GameObject effObj = ObjectLoader.LoadGameObject("CarEffect/jiasuweihuo");
            if (effObj)
            {
                tmpSpdUpEffs[i] = new SpeedUpEffect();
                tmpSpdUpEffs[i].SetNative(effObj);
                tmpSpdUpEffs[i].SetShow(false);
                tmpSpdUpEffs[i].mLifeTime = 0.5f;

                tmpSpdUpEffs[i].AttachTo(tmpTranPipe);
            }
        }
        tmpEffectUnit.mEffects = tmpSpdUpEffs;

        return tmpEffectUnit;
    }
}
