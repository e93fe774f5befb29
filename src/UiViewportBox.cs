/*
 * Shows a craft, a character or a pet in a 3D preview inside a UI control, using its own viewport
 * camera, root object and optional mirror. OneShotInit lazily creates the root object at a
 * per-instance world slot and, in play mode, the camera. The Show* methods then swap which object
 * is displayed and place it at a far-off x. Tick spins it (automatically, back toward rest, or by
 * touch drag) and eases its x to the rest position. BeforeDraw keeps the camera's pixel rect
 * matched to the control, Draw renders the camera on repaint, and Release/Destroy tear the objects
 * down.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class UiViewportBox : UiControl
{
    /// <summary>
    /// Sets the defaults: the shown object starts 12 units left of rest and drifts, auto-rotates
    /// and slides in, and the camera is pitched 15 degrees and turned 180 to face the object.
    /// </summary>
    public UiViewportBox()
    {
        mAutoSize = true;
        mFov = 41f;
        mAspect = 1;
        mDrift = true;
        mRollBack = 0.1f;
        mAutoRotate = true;
        mIsShowMirror = true;
        mIsMoveAppear = true;
        mBindPosition = Vector3.zero;
        mCameraRot = new Vector3(15, 180, 0);
        mCacheCraftObjet = new List<CraftObject>();
        mCraftPosition = new Vector3(0.04366505f, 0.06306188f, 0.7023f);
        mCraftRotation = Quaternion.identity;
        mCurCraftPosition = Vector3.zero;
        mCraftCurId = 1;
        mDir = 1;
        mStartPosX = -12;
        mTLast = Vector2.zero;
        mDragRotateFactor = 0.05f;
        mObjOffset = Vector3.zero;
        mObjRotateOffset = Vector3.zero;
    }
    
    /// <summary>
    /// Returns the last craft id passed to ShowCraft, which is 1 before any craft is shown and 0
    /// after Release.
    /// </summary>
    virtual public  int GetCraftId()
    {
        return mCraftCurId;
    }
    
    virtual public  int GetCharacterId()
    {
        return mCharacterCurId;
    }
    
    virtual public  int GetPetId()
    {
        return mPetCurId;
    }
    
    /// <summary>
    /// Picks the side the next shown object enters from: -12 when toLeft is true, 12 otherwise.
    /// Tick then eases the x toward mCraftPosition.x.
    /// </summary>
    virtual public  void InitMoveToLeft( bool toLeft )
    {
        mStartPosX = !toLeft?12:-12;
    }
    
    /// <summary>
    /// Destroys every displayed and cached object and hands the mirror back to MirrorManager, but
    /// keeps the camera and root object so the control can show something again. Ids go back to 0,
    /// so a later ShowCharacterOnly or ShowPetOnly with the same id is not skipped.
    /// </summary>
    virtual public  void Release()
    {
        int i = 0;
        while (i < mCacheCraftObjet.Count)
        {
            mCacheCraftObjet[i].Destroy();
            i++;
        }
        if (mCacheCraftObjet.Count > 0)
        {
            mCacheCraftObjet.Clear();
        }
        if (mCurCraftObject != null)
        {
            mCurCraftObject.Destroy();
            mCurCraftObject = null;
        }
        if (mCharacterObject != null)
        {
            mCharacterObject.Destroy();
            mCharacterObject = null;
            mCharacterCurId = 0;
        }
        if (mPetObject != null)
        {
            mPetObject.Destroy();
            mPetObject = null;
            mPetCurId = 0;
        }
        if (mLevelUpObj)
        {
            GameObject.Destroy(mLevelUpObj);
            mLevelUpObj = null;
        }
        if (mMirrorObject != null)
        {
            MirrorManager.Instance().ReleaseObject(mMirrorObject);
            mMirrorObject = null;
        }
        mCraftCurId = 0;
    }
    
    /// <summary>
    /// Full teardown. Release runs first so the children go before the root object, then the camera
    /// is unregistered. mBindPosition is zeroed, so the next OneShotInit claims a new x slot from
    /// offsetX.
    /// </summary>
    virtual public  void Destroy()
    {
        Release();
        if (mCamObj != null)
        {
            ViewportCameraManager.Instance().Remove(mCamObj.GetId());
            mCamObj = null;
        }
        if (_rootObj)
        {
            GameObject.Destroy(_rootObj);
            _rootObj = null;
        }
        mBindPosition = Vector3.zero;
    }
    
    /// <summary>
    /// Only deactivates the objects and drops the references. Nothing is destroyed here, and
    /// mCraftCurId keeps its value.
    /// </summary>
    virtual public  void HideCraftOrCharacter()
    {
        if (mCurCraftObject != null)
        {
            mCurCraftObject.SetActive(false);
            mCurCraftObject = null;
        }
        if (mCharacterObject != null)
        {
            mCharacterObject.SetActive(false);
            mCharacterObject = null;
            mCharacterCurId = 0;
        }
        if (mPetObject != null)
        {
            mPetObject.SetActive(false);
            mPetObject = null;
            mPetCurId = 0;
        }
    }
    
    /// <summary>
    /// Replaces any earlier effect with a new one, placed under the root at the rest position.
    /// _rootObj must already exist, which OneShotInit ensures. A scale of exactly 1 leaves the
    /// loaded object's own scale untouched.
    /// </summary>
    virtual public  void ShowLevelUp( float scale )
    {
        if (mLevelUpObj)
        {
            GameObject.Destroy(mLevelUpObj);
            mLevelUpObj = null;
        }
        mLevelUpObj = ObjectLoader.LoadGameObject("CarEffect/ShengJi");
        if (!mLevelUpObj)
        {
            return ;
        }
        mLevelUpObj.transform.parent = _rootObj.transform;
        mLevelUpObj.transform.localPosition = mCraftPosition;
        if (scale != 1)
        {
            mLevelUpObj.transform.localScale = new Vector3(scale, scale, scale);
        }
    }
    
    virtual public  void ShowLevelUp()
    {
        ShowLevelUp(1f);
    }
    
    /// <summary>
    /// Does nothing while the control is hidden. OneShotInit runs before ShowMirrorObject because
    /// the mirror needs both the camera and the root. Id 0 just hides the current object. Any other
    /// id destroys the craft, character and pet before building the new craft.
    /// </summary>
    virtual public  void ShowCraft( int id )
    {
        if (IsVisible())
        {
            OneShotInit();
            if (mMirrorObject == null)
            {
                ShowMirrorObject();
            }
            if (mLevelUpObj)
            {
                GameObject.Destroy(mLevelUpObj);
                mLevelUpObj = null;
            }
            if (id == 0)
            {
                HideCraftOrCharacter();
                return ;
            }
            if (mCurCraftObject != null)
            {
                mCurCraftObject.Destroy();
                mCurCraftObject = null;
            }
            if (mCharacterObject != null)
            {
                mCharacterObject.Destroy();
                mCharacterObject = null;
                mCharacterCurId = 0;
            }
            if (mPetObject != null)
            {
                mPetObject.Destroy();
                mPetObject = null;
                mPetCurId = 0;
            }
            CraftObject craftObject = UiObjectManager.CreateCraft(id);
            if (craftObject == null)
            {
                return ;
            }
            // The same layer value 31 is given to the camera culling mask in OneShotInit, so only
            // objects put on it appear in this viewport.
            LayerManager.PutObj(craftObject.GetNative().gameObject, 31);
            // SetupLight reads mCamObj.mCamera when it adds a LightController, so the camera must
            // already exist.
            SetupLight(craftObject);
            SetMeshCollider(craftObject);
            if (craftObject == null)
            {
                return ;
            }
            // Only x is replaced by the start offset. y and z keep the rest position plus the bind
            // offset, so Tick has only x left to ease.
            Vector3 pos = mCraftPosition + mBindPosition;
            pos.x = mStartPosX;
            craftObject.SetPosition(pos);
            if (mDrift)
            {
                // Matches the drift height Draw applies each frame, a sine of the elapsed time
                // within ±0.03, so the object does not jump on its first frame.
                craftObject.SetYPos(Mathf.Sin(mTimePass) * 0.03f);
            }
            craftObject.SetActive(true);
            mCurCraftObject = craftObject;
            mCurCraftObject.SetParent(_rootObj.transform);
            // Starts every new craft at mCraftRotation, even when the previous one had been
            // turned.
            ResetRotation();
            mCraftCurId = id;
            mOnlyShowCharacter = false;
            mOnlyShowPet = false;
            CraftData temp = CraftDataManager.Instance().GetData(mCraftCurId);
            if (temp != null)
            {
                mCurCraftObject.SetLocalScale(temp.GetScale());
            }
        }
    }
    
    /// <summary>
    /// Adds a character on top of the current craft. SetCharacter seats it under the craft's
    /// PlayerSeat node and returns without storing it when there is no craft or seat. Clearing both
    /// "only" flags keeps Tick rotating the craft.
    /// </summary>
    virtual public  void ShowCharacter( int characterId )
    {
        if (IsVisible())
        {
            CharacterObject c = CharacterObject.CreateObj(characterId);
            if (c != null)
            {
                SetCharacter(c);
                mOnlyShowCharacter = false;
                mOnlyShowPet = false;
            }
        }
    }
    
    /// <summary>
    /// Adds a pet beside the current craft. SetPet needs the craft's pet node to exist but parents
    /// the pet to the root, not to that node.
    /// </summary>
    virtual public  void ShowPet( int petId )
    {
        if (IsVisible())
        {
            PetObject p = PetObject.CreateObj(petId);
            if (p != null)
            {
                SetPet(p);
                mOnlyShowCharacter = false;
                mOnlyShowPet = false;
            }
        }
    }
    
    /// <summary>
    /// Shows a character alone, without a craft. Unlike ShowCraft, it returns early when the
    /// requested id is already current. Setting mOnlyShowCharacter makes Tick rotate and slide the
    /// character instead of the craft.
    /// </summary>
    virtual public  void ShowCharacterOnlyWithScale( int characterId, UnityEngine.Vector3 cScale )
    {
        if (IsVisible())
        {
            if (mCharacterCurId == characterId)
            {
                return ;
            }
            OneShotInit();
            if (mMirrorObject == null)
            {
                ShowMirrorObject();
            }
            if (mLevelUpObj)
            {
                GameObject.Destroy(mLevelUpObj);
                mLevelUpObj = null;
            }
            if (characterId == 0)
            {
                HideCraftOrCharacter();
                return ;
            }
            if (mCurCraftObject != null)
            {
                mCurCraftObject.Destroy();
                mCurCraftObject = null;
            }
            if (mCharacterObject != null)
            {
                mCharacterObject.Destroy();
                mCharacterObject = null;
            }
            if (mPetObject != null)
            {
                mPetObject.Destroy();
                mPetObject = null;
                mPetCurId = 0;
            }
            CharacterObject c = CharacterObject.CreateObj(characterId);
            if (c == null)
            {
                return ;
            }
            LayerManager.PutObj(c.GetNative().gameObject, 31);
            Vector3 pos = mCraftPosition + mBindPosition;
            pos.x = mStartPosX;
            c.SetPosition(pos);
            if (mDrift)
            {
                c.SetYPos(Mathf.Sin(mTimePass) * 0.03f);
            }
            if (!object.ReferenceEquals(null, cScale))
            {
                // Applies the caller's scale. ShowCharacterOnly passes (1,1,1).
                c.SetLocalScale(cScale);
            }
            c.SetActive(true);
            mCharacterObject = c;
            mCharacterObject.SetParent(_rootObj.transform);
            mCharacterCurId = characterId;
            mOnlyShowCharacter = true;
        }
    }
    
    virtual public  void ShowCharacterOnly( int characterId )
    {
        ShowCharacterOnlyWithScale(characterId, new Vector3(1f, 1f, 1f));
    }
    
    /// <summary>
    /// Pet counterpart of ShowCharacterOnlyWithScale. It skips the same id, uses 0 to hide, and
    /// shifts the pet by mObjOffset both at placement and through SetPositionOffset. mOnlyShowPet
    /// steers Tick to the pet.
    /// </summary>
    virtual public  void ShowPetOnly( int petId )
    {
        if (IsVisible())
        {
            if (mPetCurId == petId)
            {
                return ;
            }
            OneShotInit();
            if (mMirrorObject == null)
            {
                ShowMirrorObject();
            }
            if (mLevelUpObj)
            {
                GameObject.Destroy(mLevelUpObj);
                mLevelUpObj = null;
            }
            if (petId == 0)
            {
                HideCraftOrCharacter();
                return ;
            }
            if (mCurCraftObject != null)
            {
                mCurCraftObject.Destroy();
                mCurCraftObject = null;
            }
            if (mCharacterObject != null)
            {
                mCharacterObject.Destroy();
                mCharacterObject = null;
                mCharacterCurId = 0;
            }
            if (mPetObject != null)
            {
                mPetObject.Destroy();
                mPetObject = null;
            }
            PetObject p = PetObject.CreateObj(petId);
            if (p == null)
            {
                return ;
            }
            LayerManager.PutObj(p.GetNative().gameObject, 31);
            Vector3 pos = mCraftPosition + mBindPosition;
            pos.x = mStartPosX;
            p.SetPosition(pos + mObjOffset);
            if (mDrift)
            {
                p.SetYPos(Mathf.Sin(mTimePass) * 0.03f);
            }
            p.SetActive(true);
            mPetObject = p;
            mPetObject.SetParent(_rootObj.transform);
            mPetObject.SetPositionOffset(mObjOffset);
            mPetCurId = petId;
            mOnlyShowPet = true;
        }
    }
    
    /// <summary>
    /// Animation calls are ignored when no character or pet is shown.
    /// </summary>
    virtual public  void PlayCharacterAnim( ECharacterAnimType playAnim )
    {
        if (mCharacterObject != null)
        {
            mCharacterObject.PlayAnimSmooth(playAnim);
        }
    }
    
    virtual public  void PlayCharacterAnim( Array playAnims )
    {
        if (mCharacterObject != null)
        {
            mCharacterObject.PlayAnimArraySmooth(playAnims);
        }
    }
    
    virtual public  void PlayPetAnim( EPetAnimType playAnim )
    {
        if (mPetObject != null)
        {
            mPetObject.PlayAnimSmooth(playAnim);
        }
    }
    
    virtual public  void PlayPetAnim( Array playAnims )
    {
        if (mPetObject != null)
        {
            mPetObject.PlayAnimArraySmooth(playAnims);
        }
    }
    
    /// <summary>
    /// Sets the auto-rotate step in degrees per tick, with the sign giving the direction, and
    /// cancels any reset easing. Both have effect only while mAutoRotate is set.
    /// </summary>
    virtual public  void SetRotate( int dir )
    {
        mReset = false;
        mDir = dir;
    }
    
    /// <summary>
    /// Makes Tick ease the shown object back to mCraftRotation instead of spinning it, until
    /// SetRotate is called again.
    /// </summary>
    virtual public  void Reset()
    {
        mReset = true;
    }
    
    /// <summary>
    /// Snaps only the craft, and never in head-only mode. Characters and pets shown alone return to
    /// rest only through Reset easing.
    /// </summary>
    virtual public  void ResetRotation()
    {
        if (!mHeadOnly)
        {
            if (mCurCraftObject != null)
            {
                mCurCraftObject.SetRotation(mCraftRotation);
            }
        }
    }
    
    /// <summary>
    /// UI init path. It creates the root and camera early so later Show* calls find them ready.
    /// </summary>
    public override  void Init()
    {
        OneShotInit();
    }
    
    /// <summary>
    /// Re-fits the camera to the control each frame. The size and corner are scaled by GUI.matrix
    /// into screen pixels, and y is flipped to Unity's bottom-left screen origin. Example: with a
    /// 1.5 scale, a 400x300 control at (100,50) becomes 600x450 with its bottom-left corner at GUI
    /// y 525. On a 1080-pixel screen the rect starts at y 555, with aspect 1.333.
    /// </summary>
    protected override  void BeforeDraw()
    {
        if (IsVisible())
        {
            if (Application.isPlaying && mCamObj != null)
            {
                mCamObj.SetCameraSize(mFov);
                Rect rect = GetGlobalRect();
                Vector3 sizepoit = GUI.matrix.MultiplyVector(new Vector3(GetWidthF(), GetHeightF(), 1f));
                // Takes the bottom-left corner, rect.y plus height, because the screen-space rect
                // is anchored at the bottom.
                Vector3 poit = GUI.matrix.MultiplyVector(new Vector3(rect.x, rect.y + GetHeightF(), 1f));
                mCamObj.SetAspect(sizepoit.x / sizepoit.y);
                mCamObj.SetPixelRect(new Rect(poit.x, Screen.height - poit.y, sizepoit.x, sizepoit.y));
            }
        }
    }
    
    /// <summary>
    /// Applies drift to the craft every frame. Characters and pets shown alone only get the drift
    /// height set once when they are created.
    /// </summary>
    protected override  void Draw( UiRenderState renderState )
    {
        if (IsVisible())
        {
            if (!mHeadOnly)
            {
                if (mDrift)
                {
                    if (mCurCraftObject != null)
                    {
                        if (mCurCraftObject.GetNative())
                        {
                            mCurCraftObject.SetYPos(Mathf.Sin(mTimePass) * 0.03f);
                            // mCurCraftPosition is written here and not read anywhere in this
                            // class.
                            mCurCraftPosition = mCurCraftObject.GetPosition();
                        }
                    }
                }
            }
            GUI.BeginGroup(GetRect());
            // IMGUI calls Draw several times per frame for layout and input. Rendering the camera
            // only on Repaint draws the 3D view once per frame, under the child controls drawn
            // after it.
            if (Event.current.type == EventType.Repaint)
            {
                if (mCamObj != null)
                {
                    mCamObj.GetCamera().Render();
                }
            }
            for (int i = 0; i < _ChildList.Count; i++)
            {
                (_ChildList[i] as UiControl).Render(renderState);
            }
            GUI.EndGroup();
            // Kept so CalculateRotation can skip dragging while a modal is being rendered behind.
            mRenderState = renderState;
        }
    }
    
    /// <summary>
    /// Moves the shown object by priority: the character when shown alone, else the pet when shown
    /// alone, else the craft. Auto-rotate spins by mDir degrees per tick, or in reset mode moves a
    /// fraction mRollBack of the way back to rest, leaving about 0.9^n after n ticks. Otherwise
    /// touch drag rotates. Head-only mode skips all motion.
    /// </summary>
    public override  void Tick( float deltaTime )
    {
        if (IsVisible())
        {
            if (!mHeadOnly)
            {
                if (mAutoRotate)
                {
                    if (!mReset)
                    {
                        if (mOnlyShowCharacter && mCharacterObject != null)
                        {
                            mCharacterObject.GetNative().Rotate(Vector3.up * mDir);
                        }
                        else
                        {
                            if (mOnlyShowPet && mPetObject != null)
                            {
                                mPetObject.GetNative().Rotate(Vector3.up * mDir);
                            }
                            else
                            {
                                if (mCurCraftObject != null)
                                {
                                    mCurCraftObject.GetNative().Rotate(Vector3.up * mDir);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (mOnlyShowCharacter && mCharacterObject != null)
                        {
                            mCharacterObject.SetRotation(Quaternion.Lerp(mCharacterObject.GetRotation(), mCraftRotation, mRollBack));
                        }
                        else
                        {
                            if (mOnlyShowPet && mPetObject != null)
                            {
                                mPetObject.SetRotation(Quaternion.Lerp(mPetObject.GetRotation(), mCraftRotation, mRollBack));
                            }
                            else
                            {
                                if (mCurCraftObject != null)
                                {
                                    mCurCraftObject.SetRotation(Quaternion.Lerp(mCurCraftObject.GetRotation(), mCraftRotation, mRollBack));
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (mDragRotate)
                    {
                        if (mOnlyShowCharacter && mCharacterObject != null)
                        {
                            mCharacterObject.GetNative().Rotate(Vector3.up * CalculateRotation(deltaTime));
                        }
                        else
                        {
                            if (mOnlyShowPet && mPetObject != null)
                            {
                                mPetObject.GetNative().Rotate(Vector3.up * CalculateRotation(deltaTime));
                            }
                            else
                            {
                                if (mCurCraftObject != null)
                                {
                                    mCurCraftObject.GetNative().Rotate(Vector3.up * CalculateRotation(deltaTime));
                                }
                            }
                        }
                    }
                }
                if (mOnlyShowCharacter && mCharacterObject != null)
                {
                    if (mIsMoveAppear)
                    {
                        // Eases only x by 0.231 of the remaining gap per tick. From -12 toward
                        // 0.0437, x reaches about -9.22 after one tick and is about 0.87 away
                        // after ten, since 0.769^10 ≈ 0.072.
                        Vector3 eased = Vector3.Lerp(mCharacterObject.GetNative().localPosition, mCraftPosition, 0.231f);
                        Vector3 position = mCharacterObject.GetNative().localPosition;
                        position.x = eased.x;
                        mCharacterObject.GetNative().localPosition = position;
                    }
                    else
                    {
                        // With the slide-in off, x snaps straight to rest.
                        float restX = mCraftPosition.x;
                        Vector3 position = mCharacterObject.GetNative().localPosition;
                        position.x = restX;
                        mCharacterObject.GetNative().localPosition = position;
                    }
                }
                else
                {
                    if (mOnlyShowPet && mPetObject != null)
                    {
                        if (mIsMoveAppear)
                        {
                            Vector3 eased = Vector3.Lerp(mPetObject.GetNative().localPosition, mCraftPosition, 0.231f);
                            Vector3 position = mPetObject.GetNative().localPosition;
                            position.x = eased.x;
                            mPetObject.GetNative().localPosition = position;
                        }
                        else
                        {
                            float restX = mCraftPosition.x;
                            Vector3 position = mPetObject.GetNative().localPosition;
                            position.x = restX;
                            mPetObject.GetNative().localPosition = position;
                        }
                    }
                    else
                    {
                        if (mCurCraftObject != null)
                        {
                            if (mIsMoveAppear)
                            {
                                Vector3 eased = Vector3.Lerp(mCurCraftObject.GetNative().localPosition, mCraftPosition, 0.231f);
                                Vector3 position = mCurCraftObject.GetNative().localPosition;
                                position.x = eased.x;
                                mCurCraftObject.GetNative().localPosition = position;
                            }
                            else
                            {
                                float restX = mCraftPosition.x;
                                Vector3 position = mCurCraftObject.GetNative().localPosition;
                                position.x = restX;
                                mCurCraftObject.GetNative().localPosition = position;
                            }
                        }
                    }
                }
            }
            // Character animation keeps ticking in head-only mode too.
            if (mCharacterObject != null)
            {
                mCharacterObject.TickCharacterAnim(deltaTime);
            }
            // Accumulates the phase used by the drift sine in Draw and the Show* methods.
            mTimePass += deltaTime;
        }
    }
    
    /// <summary>
    /// Returns degrees of yaw for this tick from the first touch's horizontal movement, and 0 when
    /// there is no touch. Moves smaller than 3 GUI pixels are ignored and mTLast is left as is, so
    /// slow drags add up until they pass the threshold. Example: dx 40 with factor 0.05 gives -2
    /// degrees.
    /// </summary>
    private  float CalculateRotation( float deltaTime )
    {
        float destrotationYAxis = 0;
        // The point is read through InputManager's mouse position, while the press state comes
        // from touch phases.
        Vector2 tNew = UiManager.ScreenToGUIPoint(InputManager.GetMousePosition());
        if (Input.touchCount <= 0)
        {
            return destrotationYAxis;
        }
        Touch touch = Input.GetTouch(0);
        if (touch.phase == TouchPhase.Began)
        {
            // A new touch resets the anchor so the first frame of a drag does not jump.
            mTLast = tNew;
            mMousePressed = true;
        }
        else
        {
            if (touch.phase == TouchPhase.Ended)
            {
                mMousePressed = false;
            }
        }
        if (mMousePressed && mRenderState != null && !mRenderState.mRenderBackModal)
        {
            if (PointOnThis(tNew))
            {
                float dx = tNew.x - mTLast.x;
                if (!(Mathf.Abs(dx) < 3))
                {
                    destrotationYAxis = -mDragRotateFactor * dx;
                    mTLast = tNew;
                }
            }
        }
        return destrotationYAxis;
    }
    
    /// <summary>
    /// Maps the point through the control's position transform before testing it against the global
    /// rect, so touches compare in the same space the rect uses.
    /// </summary>
    public override  bool PointOnThis( Vector2 point )
    {
        point = GetPosTransform().GetVector2(point);
        return GetGlobalRect().Contains(point);
    }
    
    /// <summary>
    /// Creates the mirror at most once, and only when the quality setting allows mirrors,
    /// mIsShowMirror is set and the camera exists. It sits under the root at a fixed local z and
    /// reflects through this viewport's camera.
    /// </summary>
    private  void ShowMirrorObject()
    {
        if (!QualitySettingManager.Instance().IsMirror() || !mIsShowMirror)
        {
            return ;
        }
        if (mMirrorObject != null)
        {
            return ;
        }
        if (mCamObj == null)
        {
            return ;
        }
        mMirrorObject = MirrorManager.Instance().CreateMirrorObject(512, "Mirror/Mirror", 31);
        if (mMirrorObject != null)
        {
            mMirrorObject.SetObjectParent(_rootObj.transform, new Vector3(0, 0, 0.7737f), Quaternion.identity);
            mMirrorObject.SetViewCamera(mCamObj.mCamera);
        }
    }
    
    /// <summary>
    /// Linear search of the cache by native data id. Entries without native data are skipped, and
    /// null means no match.
    /// </summary>
    private  CraftObject GetCacheCraft( int id )
    {
        int i = 0;
        while (i < mCacheCraftObjet.Count)
        {
            if (mCacheCraftObjet[i].GetNativeData() != null && mCacheCraftObjet[i].GetNativeData().GetID() == id)
            {
                return mCacheCraftObjet[i];
            }
            i++;
        }
        return null;
    }
    
    /// <summary>
    /// Turns off the first BoxCollider found under the craft and puts a MeshCollider with the
    /// car-main mesh on the car-main node. When there is no car main or MeshFilter, it returns with
    /// the box collider already disabled. Each call adds a further MeshCollider.
    /// </summary>
    private  void SetMeshCollider( CraftObject craftObject )
    {
        if (craftObject == null)
        {
            return ;
        }
        BoxCollider boxCd = craftObject.GetNative().gameObject.GetComponentInChildren<BoxCollider>();
        if (boxCd)
        {
            boxCd.enabled = false;
        }
        Transform carMain = craftObject.GetCarMain();
        MeshFilter mf = carMain ? carMain.gameObject.GetComponent<MeshFilter>() : null;
        if (!mf)
        {
            return ;
        }
        MeshCollider mc = craftObject.GetCarMain().gameObject.AddComponent<MeshCollider>();
        if (mc)
        {
            mc.sharedMesh = mf.sharedMesh;
        }
    }
    
    /// <summary>
    /// Runs until a camera exists, so it can repeat outside play mode. A zero mBindPosition takes
    /// its x from the shared offsetX, which then advances by Interval. The first such box gets x 0
    /// and the next gets 20, so separate viewports keep their objects apart in the world.
    /// </summary>
    private  void OneShotInit()
    {
        if (mCamObj != null)
        {
            return ;
        }
        if (mBindPosition == Vector3.zero)
        {
            mBindPosition.x += offsetX;
            offsetX += Interval;
        }
        // The root is created once, at the bind position. All shown objects, effects and the
        // mirror hang under it.
        if (!_rootObj)
        {
            _rootObj = new GameObject("Image_Root");
            _rootPos = mBindPosition;
            _rootObj.transform.position = _rootPos;
        }
        if (ViewportCameraManager.Instance() == null)
        {
            return ;
        }
        if (Application.isPlaying)
        {
            mCamObj = ViewportCameraManager.Instance().CreateCamera();
            mCamObj.SetCullingMask(31);
            mCamObj.SetAspect(mAspect);
            mCamObj.SetCameraSize(mFov);
            // Initial rect. It flips y against 720 rather than Screen.height, and BeforeDraw
            // replaces it every frame. Example: page y 0, control y 100 and height 200 give y 420.
            mCamObj.SetPixelRect(new Rect(GetParentPage().GetXF() + GetXF(), 720 - (GetParentPage().GetYF() + GetYF() + GetHeightF()), GetWidthF(), GetHeightF()));
            mCamObj.SetRotation(Quaternion.Euler(mCameraRot));
            // The camera offset is added to the bind position, so each instance's camera frames
            // its own slot.
            mCamObj.SetPosition(new Vector3(0.13079f, 3.795449f, 12.16859f) + mBindPosition);
            mCamObj.SetClipPlane(0.1f, 25f);
        }
    }
    
    /// <summary>
    /// Looks for a direct child named PlayerSeat of the craft's car-main node. It returns null when
    /// there is no craft or car main.
    /// </summary>
    virtual protected  Transform GetCharacterSeat()
    {
        return mCurCraftObject == null ? null : (mCurCraftObject.GetCarMain() ? mCurCraftObject.GetCarMain().Find("PlayerSeat") : null);
    }
    
    virtual protected  Transform GetPetNode()
    {
        if (mCurCraftObject == null)
        {
            return null;
        }
        return mCurCraftObject.GetPetNode();
    }
    
    /// <summary>
    /// Stores the character only when a seat exists. It is parented to the seat with zero local
    /// position and rotation and unit scale, so it follows the craft's rotation.
    /// </summary>
    virtual protected  void SetCharacter( CharacterObject co )
    {
        if (co == null)
        {
            DebugLog.Error("Set Null Character to car");
            return ;
        }
        Transform characterSeat = GetCharacterSeat();
        if (!characterSeat)
        {
            DebugLog.Error("Missing Seat!!!!");
            return ;
        }
        mCharacterObject = co;
        mCharacterObject.SetParent(characterSeat);
        mCharacterObject.SetLocalPRS(Vector3.zero, Quaternion.identity, Vector3.one);
        LayerManager.PutObj(mCharacterObject.GetNative().gameObject, 31);
    }
    
    /// <summary>
    /// Requires the craft's pet node but parents the pet to the root. Its local position and
    /// rotation come from mObjOffset and mObjRotateOffset, and its scale is fixed at 5.
    /// </summary>
    virtual protected  void SetPet( PetObject po )
    {
        if (po == null)
        {
            DebugLog.Error("Set Null Pet to car");
            return ;
        }
        Transform petPos = GetPetNode();
        if (!petPos)
        {
            DebugLog.Error("Missing Pet Pos!!!!");
            return ;
        }
        mPetObject = po;
        mPetObject.SetParent(_rootObj.transform);
        mPetObject.SetLocalPosition(Vector3.zero + mObjOffset);
        mPetObject.SetLocalRotation(Quaternion.Euler(Vector3.zero + mObjRotateOffset));
        mPetObject.SetLocalScale(5 * Vector3.one);
        LayerManager.PutObj(mPetObject.GetNative().gameObject, 31);
    }
    
    /// <summary>
    /// Same steps as SetCharacter.
    /// </summary>
    virtual protected  void SetCharacterIdle( CharacterObject co )
    {
        if (co == null)
        {
            DebugLog.Error("Set Null Character to car");
            return ;
        }
        Transform characterSeat = GetCharacterSeat();
        if (!characterSeat)
        {
            DebugLog.Error("Missing Seat!!!!");
            return ;
        }
        mCharacterObject = co;
        mCharacterObject.SetParent(characterSeat);
        mCharacterObject.SetLocalPRS(Vector3.zero, Quaternion.identity, Vector3.one);
        LayerManager.PutObj(mCharacterObject.GetNative().gameObject, 31);
    }
    
    /// <summary>
    /// Adds light effects under named nodes of the craft model. Each path is the fixed prefix plus
    /// a side string and a suffix. The materials of the second effect set are handed to a
    /// LightController only when this call had to add that controller, so an existing controller
    /// keeps its own materials.
    /// </summary>
    virtual protected  void SetupLight( CraftObject craft )
    {
        if (craft == null)
        {
            return ;
        }
        Transform node = null;
        GameObject effect = null;
        int i = 0;
        LightController controller = craft.GetNative().GetComponent(typeof(LightController)) as LightController;
        bool addLight = false;
        if (!controller)
        {
            controller = craft.GetNative().gameObject.AddComponent(typeof(LightController)) as LightController;
            // Reads mCamObj, so OneShotInit must have created the camera first.
            controller.SetCamera(mCamObj.mCamera);
            addLight = true;
        }
        List<Material> materials = new List<Material>();
        MeshRenderer render = null;
        i = 0;
        while (i < XINGGUANG_PATH.Length)
        {
            string path = XINGGUANG_PATH[i];
            node = craft.FindNode("Scene Root/ROOT/carbone/MODE/carmode/carbody/car/effect/" + path + "XingGuang");
            if (node)
            {
                effect = ObjectLoader.LoadGameObject("CarEffect/CheTouDeng");
                if (effect)
                {
                    effect.transform.parent = node;
                    effect.transform.localScale = Vector3.one;
                    effect.transform.localPosition = Vector3.zero;
                    effect.transform.localRotation = Quaternion.identity;
                    LayerManager.PutObj(effect, 31);
                }
            }
            i++;
        }
        i = 0;
        while (i < SHEXIAN_PATH.Length)
        {
            string path = SHEXIAN_PATH[i];
            node = craft.FindNode("Scene Root/ROOT/carbone/MODE/carmode/carbody/car/effect/" + path + "SheXian");
            if (node)
            {
                effect = ObjectLoader.LoadGameObject("CarEffect/SheXian");
                if (effect)
                {
                    effect.transform.parent = node;
                    effect.transform.localScale = Vector3.one;
                    effect.transform.localPosition = Vector3.zero;
                    effect.transform.localRotation = Quaternion.identity;
                    LayerManager.PutObj(effect, 31);
                    render = effect.GetComponentInChildren(typeof(MeshRenderer)) as MeshRenderer;
                    if (render)
                    {
                        // Renderer.material gives this renderer its own material instance, so the
                        // controller can change it without touching other users of the shared
                        // material.
                        materials.Add(render.material);
                    }
                }
            }
            i++;
        }
        if (addLight)
        {
            controller.SetMaterials(materials.ToArray());
        }
        i = 0;
        while (i < REDSTAR_PATH.Length)
        {
            string path = REDSTAR_PATH[i];
            node = craft.FindNode("Scene Root/ROOT/carbone/MODE/carmode/carbody/car/effect/" + path + "RedStar_UI");
            if (node)
            {
                // The third effect set goes under every direct child of the found node, not on the
                // node itself.
                IEnumerator leaves = node.GetEnumerator();
                while (leaves.MoveNext())
                {
                    Transform leaf = leaves.Current as Transform;
                    effect = ObjectLoader.LoadGameObject("CarEffect/CheWeiDeng");
                    if (effect)
                    {
                        effect.transform.parent = leaf;
                        effect.transform.localScale = Vector3.one;
                        effect.transform.localPosition = Vector3.zero;
                        effect.transform.localRotation = Quaternion.identity;
                        LayerManager.PutObj(effect, 31);
                    }
                }
            }
            i++;
        }
    }
    
    [System.NonSerialized]
    public static int offsetX;
    [System.NonSerialized]
    private static readonly string[] XINGGUANG_PATH = new string[] { "LFront_", "RFront_" };
    [System.NonSerialized]
    private static readonly string[] SHEXIAN_PATH = new string[] { "LFront_", "RFront_" };
    [System.NonSerialized]
    private static readonly string[] REDSTAR_PATH = new string[] { "RRear_", "LRear_" };
    [System.NonSerialized]
    public const string PET_POS = "playermode/pet";
    [System.NonSerialized]
    public const int Interval = 20;
    [System.NonSerialized]
    public const string HEAD_CAM_POS = "playermode/camera/head camera";
    /// <summary>
    /// When set, Tick skips rotation and sliding, Draw skips the craft drift, and ResetRotation
    /// does nothing.
    /// </summary>
    public bool mHeadOnly;
    public bool mAutoSize;
    /// <summary>
    /// Passed to SetCameraSize in OneShotInit and again every frame in BeforeDraw.
    /// </summary>
    public float mFov;
    public float mCamerSize;
    /// <summary>
    /// Aspect used only when the camera is created. BeforeDraw then sets it from the measured
    /// control size.
    /// </summary>
    public float mAspect;
    public bool mDrift;
    /// <summary>
    /// Fraction of the remaining rotation removed per tick while resetting, in the 0..1 range that
    /// Quaternion.Lerp clamps to.
    /// </summary>
    public float mRollBack;
    public bool mAutoRotate;
    /// <summary>
    /// Used only when mAutoRotate is false. It enables touch-drag rotation.
    /// </summary>
    public bool mDragRotate;
    public bool mIsShowMirror;
    public bool mIsMoveAppear;
    /// <summary>
    /// World offset of this instance's root and camera. Zero means no slot has been claimed yet.
    /// </summary>
    public Vector3 mBindPosition;
    private Vector3 mCameraRot;
    private PetObject mPetObject;
    /// <summary>
    /// Rest local position of the shown object, and the target of the x easing in Tick.
    /// </summary>
    private Vector3 mCraftPosition;
    private Vector3 mCurCraftPosition;
    private GameObject _rootObj;
    private Vector3 _rootPos;
    private int mDir;
    private float mTimePass;
    private CameraObj mCamObj;
    /// <summary>
    /// x where new objects appear before easing in, ±12.
    /// </summary>
    private int mStartPosX;
    private bool mOnlyShowPet;
    /// <summary>
    /// Last touch point that produced a rotation, the baseline for the next dx.
    /// </summary>
    private Vector2 mTLast;
    /// <summary>
    /// Degrees per GUI pixel of horizontal drag.
    /// </summary>
    public float mDragRotateFactor;
    private bool mMousePressed;
    private GameObject mLevelUpObj;
    private bool mReset;
    /// <summary>
    /// Rest rotation used by ResetRotation and the reset easing.
    /// </summary>
    private Quaternion mCraftRotation;
    /// <summary>
    /// Searched by GetCacheCraft and emptied by Release.
    /// </summary>
    private List<CraftObject> mCacheCraftObjet;
    private CraftObject mCurCraftObject;
    private CharacterObject mCharacterObject;
    private MirrorObject mMirrorObject;
    private int mCraftCurId;
    private int mCharacterCurId;
    private int mPetCurId;
    /// <summary>
    /// With mOnlyShowPet, selects which object Tick moves: the character first, then the pet, else
    /// the craft.
    /// </summary>
    private bool mOnlyShowCharacter;
    private UiRenderState mRenderState;
    /// <summary>
    /// Offset added to a pet's placement by ShowPetOnly and SetPet.
    /// </summary>
    public Vector3 mObjOffset;
    public Vector3 mObjRotateOffset;
}
