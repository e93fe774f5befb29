/*
 * Collects keyboard, mouse, on-screen button and axis input into per-frame state arrays. It
 * answers press, release and hold queries either directly from UnityEngine.Input or from those
 * arrays. Edge queries on the arrays only work if GetInputState samples first and ResetInputState
 * later moves current state into the last-state arrays, so a press is Pressed now and None before.
 * Logical game keys resolve through two keyboard mapping sets and three screen mapping sets. Keys
 * held since their press are kept in a dead-key dictionary that Update advances and prunes. A
 * block flag and a pending-reset flag make most queries report no input.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InputManager
{
    /// <summary>
    /// Lazily created singleton behind Instance; DeleteInstance clears it, so the next Instance
    /// call builds a fresh manager with fresh state.
    /// </summary>
    [System.NonSerialized]
    private static InputManager mInstance_ = null;
	
    /// <summary>
    /// Number of keyboard mapping sets; the mapping accessors accept indexes 0 and 1 only.
    /// </summary>
    [System.NonSerialized]
    public const int KEY_SET_COUNT = 2; 
    /// <summary>
    /// Number of screen-to-game mapping sets that are created in the constructor and filled by
    /// Initialize.
    /// </summary>
    [System.NonSerialized]
    public const int SCREEN_KEY_SET_COUNT = 3; 

    /// <summary>
    /// Bound for game key values: IsValidGameKey accepts 1 to 4, while GetInputState scans 0 to 4.
    /// </summary>
    [System.NonSerialized]
    private const int GAME_KEY_COUNT = 5;
    /// <summary>
    /// Bound for screen keys: IsValidScreenKey accepts 1 to 4, so SetScreenInput ignores 0 and
    /// anything from 5 up.
    /// </summary>
    [System.NonSerialized]
    private const int SCREEN_KEY_COUNT = 5;

    /// <summary>
    /// These axis names are passed to UnityEngine.Input.GetAxis each sample, so each must be
    /// defined in the project's input axes.
    /// </summary>
    [System.NonSerialized]
    private const string SCROLL_WHEEL_INPUT_NAME = "Mouse ScrollWheel";
    [System.NonSerialized]
    private const string MOUSE_X_INPUT_NAME = "Mouse X";
    [System.NonSerialized]
    private const string MOUSE_Y_INPUT_NAME = "Mouse Y";
    [System.NonSerialized]
    private const string KEY_X_INPUT_NAME = "Horizontal";
    [System.NonSerialized]
    private const string KEY_Y_INPUT_NAME = "Vertical";

    /// <summary>
    /// While true, most queries return false, zero or a ghost point whatever the real input is, and
    /// Update drops every dead key.
    /// </summary>
    private bool mBlockInput;
    /// <summary>
    /// Set by ResetInputAxes and consumed by the next ResetInputState. Until then, the queries that
    /// check it report no input.
    /// </summary>
    private bool mResetInputAxes;

    private int mKeyCodeCount;
    /// <summary>
    /// Every KeyCode value in enum order; slot i of the key state arrays belongs to mKeyCode[i].
    /// </summary>
    private UnityEngine.KeyCode[] mKeyCode    = null;

    private int mMouseButtonCount;
    /// <summary>
    /// GetInputState stores the state of mMouseButton[i] in slot i, but the queries index by the
    /// button's integer value. That value must therefore equal its position in the enum.
    /// </summary>
    private int[] mMouseButton  = null;

    /// <summary>
    /// Current and previous held state per key code. GetInputState fills the current array and
    /// ResetInputState rotates it into the last array; the _Force key queries compare the two.
    /// </summary>
    private EState[] mInputDPadState		= null; 
    private EState[] mInputDPadLastState	= null;   

    // screen
    private int             mScreenInputCount;
    private EScreenKey[]    mScreenInputKeyCode = null;
    /// <summary>
    /// Written only by SetScreenInput and ResetScreenInputState. Unlike the key and mouse arrays,
    /// ResetInputState copies this to last state without clearing it.
    /// </summary>
    private EState[]		mScreenDPadState	= null; 
    private EState[]		mScreenDPadLastState	= null; 

    private EState[]		mMouseButtonState	= null; 
    private EState[]		mMouseButtonLastState = null; 

    /// <summary>
    /// Axis values sampled by GetInputState and zeroed again by ResetInputState and ResetInputReal.
    /// </summary>
    private float mMouseScollWheelValue = 0;
    private float mMouseMoveXValue = 0;
    private float mMouseMoveYValue = 0;
    private float mKeyMoveXValue = 0;
    private float mKeyMoveYValue = 0;

    /// <summary>
    /// Bindings from game keys to keyboard codes and screen keys; a game key fires if any set binds
    /// it to an active input.
    /// </summary>
    private GameKeyMapping[] mGameKeyMapping = null;
    private ScreenToGameKeyMapping[] mScreenToGameKeyMapping = null;

    /// <summary>
    /// One entry per game key seen pressed and still held, each with a DeadInputKey that Update
    /// advances.
    /// </summary>
    private Dictionary<EGameKey, DeadInputKey> mDeadKeyDict;

    /// <summary>
    /// Sizes each state array from its enum and clears it. If a GetValues cast yields null, it logs
    /// an error and returns early, leaving the later arrays and mappings null.
    /// </summary>
    public InputManager()
    {
        int i = 0;
        mBlockInput = false;
        mResetInputAxes = false;

        mKeyCode = System.Enum.GetValues(typeof(KeyCode)) as KeyCode[];
        if (null == mKeyCode)  { DebugLog.Error("Can not get key code!!"); return; }
        mKeyCodeCount = mKeyCode.Length;

        mMouseButton = System.Enum.GetValues(typeof(EUnityMouseBtn)) as int[];
        if (null == mMouseButton)  { DebugLog.Error("Can not get mouse code!!"); return; }
        mMouseButtonCount = mMouseButton.Length;

        mInputDPadState			= new EState[mKeyCodeCount];
        mInputDPadLastState		= new EState[mKeyCodeCount];
        for (i = 0; i < mKeyCodeCount; i++)
        {
            mInputDPadLastState[i] = EState.None;
            mInputDPadState[i] = EState.None;
        }

        mScreenInputKeyCode = System.Enum.GetValues(typeof(EScreenKey)) as EScreenKey[];
        if (null == mScreenInputKeyCode)  { DebugLog.Error("Can not get screen input key code!!"); return; }
        mScreenInputCount = mScreenInputKeyCode.Length;
        mScreenDPadState = new EState[mScreenInputCount];
        mScreenDPadLastState = new EState[mScreenInputCount];
        for (i = 0; i < mScreenInputCount; i++)
        {
            mScreenDPadState[i] = EState.None;
            mScreenDPadLastState[i] = EState.None;
        }

        mMouseButtonState = new EState[mMouseButtonCount];
        mMouseButtonLastState = new EState[mMouseButtonCount];
        for (i = 0; i < mMouseButtonCount; i++)
        {
            mMouseButtonState[i] = EState.None;
            mMouseButtonLastState[i] = EState.None;
        }        

        mMouseScollWheelValue = 0;
        mMouseMoveXValue = 0;
        mMouseMoveYValue = 0;
        mKeyMoveXValue = 0;
        mKeyMoveYValue = 0;

        // Mappings start as new objects here; Initialize fills them from GameDefault.
        mGameKeyMapping = new GameKeyMapping[KEY_SET_COUNT];
        for (i = 0; i < mGameKeyMapping.Length; i++) mGameKeyMapping[i] = new GameKeyMapping();

        mScreenToGameKeyMapping = new ScreenToGameKeyMapping[SCREEN_KEY_SET_COUNT];
        for (i = 0; i < mScreenToGameKeyMapping.Length; i++) mScreenToGameKeyMapping[i] = new ScreenToGameKeyMapping();

        mDeadKeyDict = new Dictionary<EGameKey, DeadInputKey>();
    }

    /// <summary>
    /// Sentinel returned by GetMousePosition when input is blocked or no touch exists;
    /// GHOST_POINT_XYZ serves GetMousePosXYZ when blocked.
    /// </summary>
    [System.NonSerialized]
    public static readonly Vector2 GHOST_POINT = new Vector2(-9999.0f, -9999.0f);
    [System.NonSerialized]
    private static readonly Vector3 GHOST_POINT_XYZ = new Vector3(-9999.0f, -9999.0f, 0.0f);    

    // 接口
    public static InputManager Instance()
    {
        // Creation does not call Initialize, so the mappings stay as the constructor left them
        // until Initialize runs.
        if (null == mInstance_) mInstance_ = new InputManager();
        return mInstance_;
    }

    public static void DeleteInstance()
    {
        // Only drops the static reference; a manager held elsewhere keeps its own state.
        if (null != mInstance_) mInstance_ = null;
    }

    public static bool IsLoadInstance()
    {
        return null != mInstance_;
    }

    /// <summary>
    /// Calls SetFromMapping on the existing mapping objects by index, filling keyboard sets 0 to 1
    /// and screen sets 0 to 2 from GameDefault.
    /// </summary>
    public virtual void Initialize()
    {
        int i = 0;

        for (i = 0; i < mGameKeyMapping.Length; i++)
        {
            mGameKeyMapping[i].SetFromMapping(GameDefault.GetGameKeySet(i));
        }

        for (i = 0; i < mScreenToGameKeyMapping.Length; i++)
        {
            mScreenToGameKeyMapping[i].SetFromMapping(GameDefault.GetScreenToGameKeySet(i));
        }
    }

    /// <summary>
    /// Advances each dead key whose game key is still held and removes the rest. Removals are
    /// collected and applied after the loop, so the dictionary is not modified while it is being
    /// enumerated.
    /// </summary>
    public virtual void Update(float deltaTime)
    {
        List<EGameKey> removeKeys = null;
        Dictionary<EGameKey, DeadInputKey>.Enumerator iter = mDeadKeyDict.GetEnumerator();
        DeadInputKey deadKey;
        while (iter.MoveNext())
        {
            deadKey = iter.Current.Value;
            if (GetGameKeyDown(deadKey.GetKey()))
            {
                deadKey.Update(deltaTime);
                continue;
            }

            if (null == removeKeys)
                removeKeys = new List<EGameKey>();
            removeKeys.Add(deadKey.GetKey());
        }

        if (null != removeKeys)
        {
            int i;
            for (i = 0; i < removeKeys.Count; i++) mDeadKeyDict.Remove(removeKeys[i]);
        }
    }

    /// <summary>
    /// Samples this frame's input: every key code, newly pressed game keys, every mouse button and
    /// five axes.
    /// </summary>
    public virtual void GetInputState()
    {
        int i = 0;

        // dpad input
        if (null != mInputDPadState)
        {
            for (i = 0; i < mKeyCodeCount; i++)
            {
                // GetKey reports holding, so this array records held keys; press edges come only
                // from comparing it with mInputDPadLastState.
                mInputDPadState[i] = UnityEngine.Input.GetKey(mKeyCode[i]) ?
                    EState.Pressed : EState.None;
            }
        }

        // held game keys
        for (i = 0; i < GAME_KEY_COUNT; i++)
        {
            // Game key 0 never gets a dead key because IsValidGameKey rejects it. Pressing a key
            // again replaces its entry with a fresh DeadInputKey.
            EGameKey gameKey = (EGameKey)i;
            if (GetGameKeyPressed(gameKey))
            {
                DeadInputKey deadKey = new DeadInputKey();
                deadKey.Begin(gameKey);
                mDeadKeyDict[gameKey] = deadKey;
            }
        }

        // mouse input
        for (i = 0; i < mMouseButtonCount; i++)
        {
            // Slot i receives the state of mMouseButton[i].
            mMouseButtonState[i] = UnityEngine.Input.GetMouseButton(mMouseButton[i]) ?
                EState.Pressed : EState.None;
        }

        // axis input
        mMouseScollWheelValue = UnityEngine.Input.GetAxis(InputManager.SCROLL_WHEEL_INPUT_NAME);
        mMouseMoveXValue = UnityEngine.Input.GetAxis(InputManager.MOUSE_X_INPUT_NAME);
        mMouseMoveYValue = UnityEngine.Input.GetAxis(InputManager.MOUSE_Y_INPUT_NAME);
        mKeyMoveXValue = UnityEngine.Input.GetAxis(InputManager.KEY_X_INPUT_NAME);
        mKeyMoveYValue = UnityEngine.Input.GetAxis(InputManager.KEY_Y_INPUT_NAME);
    }

    /// <summary>
    /// Releases all screen keys at once; ResetInputState alone never clears screen state.
    /// </summary>
    public virtual void ResetScreenInputState()
    {
        if (null != mScreenDPadState)
        {
            for (int i = 0; i < this.mScreenInputCount; i++)
            {
                mScreenDPadState[i] = EState.None;
            }
        }
    }

    public virtual void ResetInputState()
    {
        int i = 0;

        // A reset requested through ResetInputAxes is applied here, before state is rotated. The
        // flag is then cleared so that queries see input again.
        if (IsResetInputAxes()) ResetInputReal();
        SetResetInputAxes(false);

        // dpad input
        if (null != mInputDPadState)
        {
            for (i = 0; i < mKeyCodeCount; i++)
            {
                // This rotation lets GetKeyPressed_Force report a press once: Pressed now and None
                // before. Example: a key held for two samples gives true after the first and false
                // after the second.
                mInputDPadLastState[i] = mInputDPadState[i];
                mInputDPadState[i] = EState.None;
            }
        }

        if (null != mScreenDPadState)
        {
            for (i = 0; i < mScreenInputCount; i++)
            {
                // Screen state is copied but kept, because it changes only through SetScreenInput
                // or ResetScreenInputState.
                mScreenDPadLastState[i] = mScreenDPadState[i];
            }
        }

        // mouse input
        for (i = 0; i < mMouseButtonCount; i++)
        {
            mMouseButtonLastState[i] = mMouseButtonState[i];
            mMouseButtonState[i] = EState.None;
        }

        // axis input
        mMouseScollWheelValue = 0;
        mMouseMoveXValue = 0;
        mMouseMoveYValue = 0;
        mKeyMoveXValue = 0;
        mKeyMoveYValue = 0;
    }

    /// <summary>
    /// Defers the reset: only the flag is set here, and ResetInputReal runs during the next
    /// ResetInputState.
    /// </summary>
    public virtual void ResetInputAxes()
    {
        SetResetInputAxes(true);
    }

    /// <summary>
    /// Clears mouse current and last state so that no mouse edge fires afterwards. It also zeroes
    /// the cached axes and asks Unity to reset its own input axes.
    /// </summary>
    private void ResetInputReal()
    {
        for (int i = 0; i < mMouseButtonCount; i++)
        {
            mMouseButtonLastState[i] = EState.None;
            mMouseButtonState[i] = EState.None;
        }
        mMouseScollWheelValue = 0;
        mMouseMoveXValue = 0;
        mMouseMoveYValue = 0;
        mKeyMoveXValue = 0;
        mKeyMoveYValue = 0;

        UnityEngine.Input.ResetInputAxes();
    }

    private bool IsResetInputAxes()
    {
        return mResetInputAxes;
    }

    private void SetResetInputAxes(bool reset)
    {
        mResetInputAxes = reset;
    }

    public virtual void OnChangeScene()
    {
    }   

    /// <summary>
    /// Accepts 1 to 4. Any other value makes every game-key query return false.
    /// </summary>
    private bool IsValidGameKey(EGameKey key)
    {
        return (int)key > 0 && (int)key < GAME_KEY_COUNT;
    }

    /// <summary>
    /// Checks the button's integer value against the mouse state array length, because that value
    /// is used directly as the index.
    /// </summary>
    private bool IsValidMouseButton(int key)
    {
        return key >= 0 && key < mMouseButtonCount;
    }

    public virtual KeyCode GetNowAcceptGameKeyDown()
    {
        return InputDefine.GetOneKeyDown();
    }

    /// <summary>
    /// Gets the game key mapping.
    /// </summary>
    /// <returns>The game key mapping.</returns>
    /// <param name="index">0 ~ KEY_SET_COUNT</param>
    public virtual GameKeyMapping GetGameKeyMapping(int index)
    {
        // Returns the stored mapping object itself, so edits to it change the bindings at once; an
        // out-of-range index gives null.
        return (index < 0 || index >= KEY_SET_COUNT) ? null : mGameKeyMapping[index];
    }

    /// <summary>
    /// Gets clone of game key value from GetGameKeyMapping(index).
    /// </summary>
    /// <returns>The game key mapping clone.</returns>
    /// <param name="index">0 ~ KEY_SET_COUNT.</param>
    public virtual GameKeyMapping GetGameKeyMappingClone(int index)
    {
        // An out-of-range index yields a fresh, unfilled mapping rather than null.
        GameKeyMapping ret = new GameKeyMapping();
        if (index < 0 || index >= KEY_SET_COUNT) return ret;

        ret.SetFromMapping(mGameKeyMapping[index]);
        return ret;
    }

    /// <summary>
    /// Applies the game key mapping.
    /// </summary>
    /// <returns><c>true</c>, if game key mapping was applied, <c>false</c> otherwise.</returns>
    /// <param name="index">0 ~ KEY_SET_COUNT.</param>
    /// <param name="keyMapping">Key mapping.</param>
    public virtual bool ApplyGameKeyMapping(int index, GameKeyMapping keyMapping)
    {
        if (index < 0 || index >= KEY_SET_COUNT) return false;
        if (null == keyMapping) return false;

        // Copies into the stored object instead of replacing it, so the caller's keyMapping stays
        // a separate object.
        mGameKeyMapping[index].SetFromMapping(keyMapping);

        return true;
    }

    public virtual bool IsBlock()
    {
        return mBlockInput;
    }

    public virtual void SetBlock(bool block)
    {
        mBlockInput = block;
    }

    public virtual bool IsDeadKey(EGameKey key)
    {
        return mDeadKeyDict.ContainsKey(key);
    }

    public virtual DeadInputKey GetDeadKey(EGameKey key)
    {
        if (!mDeadKeyDict.ContainsKey(key)) return null;
        return mDeadKeyDict[key];
    }
   
    public virtual bool IsAnyTouch()
    {
        if (mBlockInput) return false;

        // Only touches whose phase is Began this frame count; held or moving touches do not.
        foreach(Touch t in UnityEngine.Input.touches)
            if (t.phase == TouchPhase.Began)
                return true;
        return false;
    }

    /// <summary>
    /// True on the frame a game key starts. That is either a mapped keyboard key going down this
    /// frame, or a mapped screen key that is Pressed now and was None at the last ResetInputState.
    /// Example: after SetScreenInput(k, true), this stays true until the next ResetInputState
    /// copies Pressed into last state.
    /// </summary>
    public virtual bool GetGameKeyPressed(EGameKey key)
    {
        if (mBlockInput)  return false;
        if (!IsValidGameKey(key))  return false;
        for(int i=0; i<mGameKeyMapping.Length; ++i)
        {
            KeyCode kc = mGameKeyMapping[i].GetKey(key);
            if(kc == KeyCode.None) 
                continue;
            if(UnityEngine.Input.GetKeyDown(kc))
                return true;
        }        
        // 获取到的是虚拟按键的信息
        for(int i=0; i<mScreenToGameKeyMapping.Length; ++i)
        {
            EScreenKey kc = mScreenToGameKeyMapping[i].GetKey(key);
            if(kc == EScreenKey.None)
                continue;
            EState pressed = mScreenDPadState[(int)kc];
            EState last = mScreenDPadLastState[(int)kc];
            if( pressed ==  EState.Pressed && last == EState.None)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Mirror of GetGameKeyPressed: a mapped keyboard key released this frame, or a mapped screen
    /// key that is None now and was Pressed at the last rotation.
    /// </summary>
    public virtual bool GetGameKeyRelease(EGameKey key)
    {
        if (mBlockInput)  return false;
        if (!IsValidGameKey(key)) return false;

        for(int i=0; i<mGameKeyMapping.Length; ++i)
        {
            KeyCode kc = mGameKeyMapping[i].GetKey(key);
            if(kc == KeyCode.None) 
                continue;
            if(UnityEngine.Input.GetKeyUp(kc))
                return true;
        }

        for(int i=0; i<mScreenToGameKeyMapping.Length; ++i)
        {
            EScreenKey kc = mScreenToGameKeyMapping[i].GetKey(key);
            if(kc == EScreenKey.None)
                continue;
            EState pressed = mScreenDPadState[(int)kc];
            EState last = mScreenDPadLastState[(int)kc];
            if(pressed == EState.None && last == EState.Pressed)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Walks every EGameKey value, including values outside 1 to 4, which both calls answer with
    /// false.
    /// </summary>
    public virtual bool IsAnyGameKeyTrigger()
    {
        foreach(EGameKey ekey in System.Enum.GetValues(typeof(EGameKey)))
        {
            if(GetGameKeyPressed(ekey) || GetGameKeyRelease(ekey))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Held state: true while any mapped keyboard key is down or any valid mapped screen key is
    /// Pressed.
    /// </summary>
    public virtual bool GetGameKeyDown(EGameKey key)
    {
        if (mBlockInput)  return false;
        if (!IsValidGameKey(key)) return false;

        for(int i=0; i<mGameKeyMapping.Length; ++i)
        {
            KeyCode kc = mGameKeyMapping[i].GetKey(key);
            if(kc == KeyCode.None) 
                continue;
            if(UnityEngine.Input.GetKey(kc))
                return true;
        }

        for(int i=0; i<mScreenToGameKeyMapping.Length; ++i)
        {
            EScreenKey kc = mScreenToGameKeyMapping[i].GetKey(key);
            if(kc == EScreenKey.None)
                continue;
            EState pressed = GetScreenInputState(kc);
            if(pressed == EState.Pressed)
                return true;
        }
        return false;
    }

    /// <summary>
    /// True when no mapped key is held. It therefore stays true on every idle frame and for keys
    /// with no bindings. It returns false when input is blocked or the key is invalid, the same
    /// answer GetGameKeyDown gives then.
    /// </summary>
    public virtual bool GetGameKeyUp(EGameKey key)
    {

        if (mBlockInput)  return false;
        if (!IsValidGameKey(key)) return false;

        for(int i=0; i<mGameKeyMapping.Length; ++i)
        {
            KeyCode kc = mGameKeyMapping[i].GetKey(key);
            if(kc == KeyCode.None) 
                continue;
            if(UnityEngine.Input.GetKey(kc))
                return false;
        }

        for(int i=0; i<mScreenToGameKeyMapping.Length; ++i)
        {
            EScreenKey kc = mScreenToGameKeyMapping[i].GetKey(key);
            if(kc == EScreenKey.None)
                continue;
            EState pressed = GetScreenInputState(kc);
            if(pressed == EState.Pressed)
                return false;
        }
        return true;
    }

    private bool IsValidScreenKey(EScreenKey key)
    {
        return (int)key > 0 && (int)key < SCREEN_KEY_COUNT;
    }

    /// <summary>
    /// Out-of-range keys are ignored. GetGameKeyDown sees the change at once, while the press and
    /// release edges are judged against the last ResetInputState.
    /// </summary>
    public virtual void SetScreenInput(EScreenKey screenKey, bool press)
    {
        if (!IsValidScreenKey(screenKey))
            return;
        if(press)
            mScreenDPadState[(int)screenKey] = EState.Pressed;
        else
            mScreenDPadState[(int)screenKey] = EState.None;
    }

    public virtual bool IsScreenInputPress(EScreenKey screenKey)
    {
        return  ( ( IsValidScreenKey(screenKey) ) && mScreenDPadState[(int)screenKey] == EState.Pressed ) ;
    }

    private EState GetScreenInputState(EScreenKey screenKey)
    {
        return ( IsValidScreenKey(screenKey) ) ? mScreenDPadState[(int)screenKey] : EState.None;
    }

    /// <summary>
    /// Reads the singleton's block flag, not the calling instance's. With touches present, it
    /// returns the first touch's position only in its Began phase and the mouse position otherwise.
    /// With no touches it returns GHOST_POINT.
    /// </summary>
    public static Vector2 GetMousePosition()
    {
        if ( Instance().IsBlock() )  return GHOST_POINT;
        if (UnityEngine.Input.touchCount > 0 )
        {
            if (UnityEngine.Input.touches[0].phase == TouchPhase.Began)
            {
                return UnityEngine.Input.touches[0].position;
            }
            else
            {
                return new Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y);
            }
        }
        return GHOST_POINT;
    }

    public static Touch[] GetTouches()
    {
        return UnityEngine.Input.touches;
    }

    /// <summary>
    /// The index of the touch with this finger id in this frame's touches, or -1.
    /// </summary>
    public static int FindTouchIndex(int fingerId)
    {
        for (int i = 0; i < UnityEngine.Input.touchCount; i++)
        {
            if (UnityEngine.Input.GetTouch(i).fingerId == fingerId)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Asks Unity about every key code directly for a down edge this frame, without using the
    /// sampled arrays.
    /// </summary>
    public virtual bool IsAnyKeyPressed()
    {
        if (mBlockInput) return false;
        if (IsResetInputAxes()) return false;
        for (int i = 0; i < mKeyCode.Length; i++)
        {
            if (UnityEngine.Input.GetKeyDown(mKeyCode[i])) return true;
        }
        return false;
    }

    public virtual bool GetKeyPressed(KeyCode keyCode)
    {
        // Nested conditional: gives Unity's answer only when input is neither blocked nor waiting
        // for a reset, and false otherwise.
        return (!IsBlock()) ? (!IsResetInputAxes()) ? UnityEngine.Input.GetKeyDown(keyCode) : false : false;
    }

    public virtual bool GetKeyRelease(KeyCode keyCode)
    {
        return (!IsBlock()) ? (!IsResetInputAxes()) ? UnityEngine.Input.GetKeyUp(keyCode) : false : false;
    }

    public virtual bool GetKeyHold(KeyCode keyCode)
    {
        return (!IsBlock()) ? (!IsResetInputAxes()) ? UnityEngine.Input.GetKey(keyCode) : false : false;
    }

    public virtual float GetKeyMoveX()
    {
        return (!IsBlock()) ? (!IsResetInputAxes()) ? mKeyMoveXValue : 0 : 0;
    }

    public virtual float GetKeyMoveY()
    {
        return (!IsBlock()) ? (!IsResetInputAxes()) ? mKeyMoveYValue : 0 : 0;
    }

    //////////////////////////////////////////////////////////////////////////
    public virtual bool IsAnyKeyPressed_Force()
    {
        if (IsBlock())  return false;

        for (int i = 0; i < mKeyCodeCount; i++)
        {
            if (GetKeyPressed_Force(mKeyCode[i])) return true;
        }
        return false;
    }

    /// <summary>
    /// The _Force queries skip the pending-reset check and read the sampled arrays. A press shows
    /// only after GetInputState, and only if the key was not held at the previous rotation.
    /// </summary>
    public virtual bool GetKeyPressed_Force(KeyCode keyCode)
    {
        if (IsBlock())  return false;

        // Finds the key's slot by value; a value not in mKeyCode gives -1 and therefore false.
        int index = System.Array.IndexOf(mKeyCode, keyCode);
        if (index < 0 || index >= mInputDPadState.Length) return false;

        bool ret = (mInputDPadState[index] == EState.Pressed);
        if (ret)  ret = (mInputDPadLastState[index] == EState.None);
        return ret;
    }

    /// <summary>
    /// True when IsMousePressed finds a press edge on the left, right or middle button.
    /// </summary>
    public virtual bool IsAnyMousePressed()
    {
        if (IsBlock()) return false;
        if (IsResetInputAxes()) return false;
        for (int i = 0; i < this.mMouseButtonCount; i++)
        {
            if (IsMousePressed(EUnityMouseBtn.Left) ||
                IsMousePressed(EUnityMouseBtn.Right) ||
                IsMousePressed(EUnityMouseBtn.Middle))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the singleton's block flag and ignores the reset flag, unlike the other mouse getters.
    /// </summary>
    public virtual Vector3 GetMousePosXYZ()
    {
        return (!Instance().IsBlock()) ?
            UnityEngine.Input.mousePosition :
            GHOST_POINT_XYZ;
    }
    /// <summary>
    /// Press edge: Pressed in this sample and None at the last ResetInputState. A button held over
    /// two frames gives true on the first and false on the second.
    /// </summary>
    public virtual bool IsMousePressed(EUnityMouseBtn button)
    {
        if (IsBlock()) return false;
        if (IsResetInputAxes()) return false;
        int key = (int)button;
        if (!IsValidMouseButton(key)) return false;
        bool ret = (mMouseButtonState[key] == EState.Pressed);
        if (ret) ret = (mMouseButtonLastState[key] == EState.None);
        return ret;
    }

    /// <summary>
    /// Release edge: None now and Pressed at the last rotation. It is seen once, on the sample
    /// after the button goes up.
    /// </summary>
    public virtual bool IsMouseRelease(EUnityMouseBtn button)
    {
        if (IsBlock()) return false;
        if (IsResetInputAxes()) return false;
        int key = (int)button;
        if (!IsValidMouseButton(key)) return false;
        bool ret = (mMouseButtonState[key] == EState.None);
        if (ret) ret = (mMouseButtonLastState[key] == EState.Pressed);
        return ret;
    }
    /// <summary>
    /// Held state from the current sample only, so it turns false after ResetInputState clears the
    /// array.
    /// </summary>
    public virtual bool IsMouseHold(EUnityMouseBtn button)
    {
        if (IsBlock()) return false;
        if (IsResetInputAxes()) return false;
        int key = (int)button;
        return (!IsValidMouseButton(key)) ? false : (mMouseButtonState[key] == EState.Pressed);
    }

    public virtual float GetMouseScrollWheel()
    {
        return (!IsBlock()) ? (!IsResetInputAxes()) ? mMouseScollWheelValue : 0 : 0;
    }

    public virtual float GetMouseMoveX()
    {
        return (!IsBlock()) ? (!IsResetInputAxes()) ? mMouseMoveXValue : 0 : 0;
    }

    public virtual float GetMouseMoveY()
    {
        return (!IsBlock()) ? (!IsResetInputAxes()) ? mMouseMoveYValue : 0 : 0;
    }

    //////////////////////////////////////////////////////////////////////////
    public virtual bool IsAnyMousePressed_Force()
    {
        if (IsBlock())  return false;

        for (int i = 0; i < this.mMouseButtonCount; i++)
        {
            if (IsMousePressed_Force(EUnityMouseBtn.Left) ||
                IsMousePressed_Force(EUnityMouseBtn.Right) ||
                IsMousePressed_Force(EUnityMouseBtn.Middle))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same edge test as IsMousePressed, but it still answers while a reset is pending.
    /// </summary>
    public virtual bool IsMousePressed_Force(EUnityMouseBtn button)
    {
        if (IsBlock()) return false;
        int key = (int)button;
        if (!IsValidMouseButton(key)) return false;

        bool ret = (mMouseButtonState[key] == EState.Pressed);
        if (ret)  ret = (mMouseButtonLastState[key] == EState.None);
        return ret;
    }

    //////////////////////////////////////////////////////////////////////////
    public virtual bool IsAnyKeyOrMousePressed_Force()
    {
        // Mouse buttons are checked first, and keys only when no mouse press edge is found.
        bool ret = IsAnyMousePressed_Force();
        if (!ret)  ret = IsAnyKeyPressed_Force();
        return ret;
    }
	
    /// <summary>
    /// Two-value state per input; presses and releases are found by comparing a current value with
    /// a last value.
    /// </summary>
    [System.Serializable]
    public enum EState
    {
        None = 0,
        Pressed = 1,
    }
}
