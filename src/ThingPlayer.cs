/*
 * Drives one world entity's visuals: a root object placed from its data, an on-demand avatar
 * model, a shadow, a rim-light flash, facing and animation state, plus a per-player Lua table
 * reached by function name. The constructor builds the Lua table and starts a per-frame callback.
 * Each frame, checkLoadRes loads the body while the thing is on screen and not shielded, and
 * clears it again when either stops holding. Loading runs loadBody, then preLoadBodyComplete,
 * then, sometimes after a delay, loadBodyComplete, which builds the avatar, collider, listener,
 * animator control and hanger effects. clearRes undoes a body load, and dispose also stops the
 * frame callback and destroys the root.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ThingPlayer {

    protected GameObject _root;
    protected GameObject _avatar;
    protected ThingData _data;
    protected bool _selected;
    protected float _currDir;
    protected AnimatorControl _animationControl;
    protected BoxCollider boxCollider;
    protected string _bodyUrl;
    protected U3dLoadParam _res;
    protected GameObject _parent;
    protected Vector3 _currentPoint;
    protected Vector3 _currentShowPoint;
    /// <summary>
    /// Realtime up to which frameScript keeps turning the head container toward the camera; set to
    /// 0.5 s after each body load.
    /// </summary>
    private float redirTime;


    /// <summary>
    /// Last action request, kept so loadBodyComplete can replay it on a new avatar; _playTime
    /// counts the exit events still due, and -1 means it never runs out.
    /// </summary>
    protected int _curAction;
    protected int _playTime;
    protected int _endAction;
    protected string _endActName;

    /// <summary>
    /// actSetTime lets OnExitAnimation ignore exits just after a new action; the other two fields
    /// hold the animator's clip hash and progress, taken before a reload.
    /// </summary>
    private float actSetTime;
    private float _actPlayTime;
    private int _actNameHash;

    protected ActionState modelState;


    /// <summary>
    /// -1 means no flash is active; otherwise frameScript restores the normal shader once realtime
    /// reaches this value.
    /// </summary>
    protected float flashEndTime = -1;
    /// <summary>
    /// Passed to every EffectUitl.setShader call for this avatar, both when the rim shader is
    /// applied and when it is restored.
    /// </summary>
    protected Dictionary<int, Shader> shaderDic = new Dictionary<int, Shader>();

    protected GameObject headContainer;

    /// <summary>
    /// Set to 1 once the shielded-but-visible path in checkLoadRes has notified Lua, so that only
    /// happens once; clearRes and loadBodyComplete set it back to 0.
    /// </summary>
    protected int justShowName = 0;

    protected AnimationListener animationListener;

    public VoidCallback loadBodyCompleteCallBack;
    protected AtlasImage shadowSp;
    protected AtlasImage _selectShadow;


    /// <summary>
    /// Last on-screen result; isInView returns it unchanged while the camera state is off.
    /// </summary>
    protected bool _viewState;
    private Vector4 flashColor;
    private float flashWidth;

    private List<ExternalEffect> effectList;
    bool _isUI = false;
    public bool IsUI
    {
        get
        {
            return _isUI;
        }
        set
        {
            _isUI = value;
        }
    }

    /// <summary>
    /// The Lua table is built and bound through setPlayer before play() registers frameScript, so
    /// Lua calls made from the frame loop find it. Data is not set yet, and frameScript skips
    /// checkLoadRes until it is.
    /// </summary>
    public ThingPlayer(GameObject p = null)
    {
        this._parent = p == null ? ContainerUtil.getConainer("Thing") : p;
        this._currentPoint = new Vector3();
        this._currentShowPoint = new Vector3();
        this.modelState = new ActionState();
        this.effectList = new List<ExternalEffect>();

        playerLuaTable = createPlayerLuaTable(getLuaTableStr());
        var callback = playerLuaTable.GetLuaFunction("setPlayer");
        callback.Call<LuaInterface.LuaTable, ThingPlayer>(playerLuaTable, this);
        callback.Dispose();
        this.play();
    }

    /// <summary>
    /// Subclasses override this to pick which Lua table type genPlayerTable builds.
    /// </summary>
    protected virtual string getLuaTableStr()
    {
        return "ThingPlayer";
    }

    /// <summary>
    /// The generator table and function handles are released here; the returned table belongs to
    /// this player and is disposed in dispose.
    /// </summary>
    protected LuaInterface.LuaTable createPlayerLuaTable(string str)
    {
        LuaInterface.LuaTable _thingTable = LuaManager.getInstance().getTable("Lua_ThingTableGen");
        var callback = _thingTable.GetLuaFunction("genPlayerTable");
        LuaInterface.LuaTable t = callback.Invoke<string, LuaInterface.LuaTable>(str);
        callback.Dispose();
        _thingTable.Dispose();
        return t;
    }

    /// <summary>
    /// Degrees added per frame while turning step by step, and also the gap within which
    /// frameScript snaps to the target.
    /// </summary>
    private int _turnSpeed = 7;

    public GameObject avatar
    {
        get 
        {
            return this._avatar;
        }
    }

    public GameObject root
    {
        get 
        {
            return this._root;
        }
    }

    public int curAction
    {
        get 
        {
            return this._curAction;
        }
    }

    public virtual ThingData data
    {
        set 
        {
            this.initData(value);
        }

        get 
        {
            return this._data;
        }
    }


    /// <summary>
    /// The root is created only on the first call, named by roleId. Later calls reuse it and only
    /// re-place it, snapping to the ground, reapply direction and shadow, and tell Lua.
    /// </summary>
    protected virtual void initData(ThingData thing_data)
    {
        this._data = thing_data;
        if (this._root == null)
        {
            this._root = UICreate.createGameObject(this._parent);
            this._root.name = data.roleId.ToString();
        }
        this.setPosPoint(this._data.px, this._data.py, this._data.pz, true);
        this.direction = this._data.dir;
        this.showShadow();
        this.callLuaFun("initData");
    }

    public GameObject parent
    {
        set 
        {
            this._parent = value;
        }
    }

    /// <summary>
    /// Does nothing unless a name or HP bar is shown. The head container is read from the Lua table
    /// until found, then cached, and is given the camera's rotation so it faces the viewer.
    /// </summary>
    public virtual void faceToCam()
    {
        if (!(_data.isShowName||_data.isShowHpBar))
            return;
        if (playerLuaTable == null)
            return;
        if (headContainer == null)
        {
            headContainer = playerLuaTable["headContainer"] as GameObject;
        }

        if (headContainer != null)
            headContainer.transform.rotation = GlobalVar.gameWorld.main_camera.transform.rotation;
        
    }
    public virtual void initBody()
    {
    }

    public virtual Vector3 currentPoint
    {
        get {
            return this._currentPoint;
        }
    }

    public virtual Vector3 currentShowPoint
    {
        get
        {
            return this._currentShowPoint;
        }
    }

    protected virtual bool isJumping()
    {
        return false;
    }

    private int _isInSafeArea = 0;
    public int isInSafeArea
    {
        get
        {
            return _isInSafeArea;
        }
        set
        {
            _isInSafeArea = value;
        }
    }

    /// <summary>
    /// Colour bytes are scaled to 0..1, so r=255 gives 1.0 and r=128 about 0.502. Colour and width
    /// are kept in fields because onSetShaderParam reads them for each material. If the rim shader
    /// can't be found, nothing changes.
    /// </summary>
    protected virtual void doFlash(Color32 color, float fw, float t = 0.2f)
    {
        if (_avatar != null&&_avatar.transform!=null)
        {
            Shader _hmlShader = ShaderMananger.getInstance().getShader("hml_RimLight");
            if (_hmlShader == null) return;
            flashColor = new Vector4(color.r / 255f, color.g / 255f, color.b / 255f, color.a / 255f);
            flashWidth = fw;
            EffectUitl.setShader(_avatar.transform, shaderDic, _hmlShader, 1, onSetShaderParam);
            flashEndTime = Time.realtimeSinceStartup + t;
        }
    }

    private void onSetShaderParam(Material m)
    {
        m.SetColor("_Color", new Vector4(1f, 1f, 1f, 1f));
        m.SetColor("_RimColor", flashColor);
        m.SetFloat("_RimWidth", flashWidth);
    }

    /// <summary>
    /// Data coordinates are 100 times world units: px=1500 gives world x=15. When landing and not
    /// jumping, y comes from a ground query; otherwise y is py*0.01+0.1, so py=200 gives 2.1.
    /// </summary>
    public virtual void setPosPoint(float px, float py, float pz,bool toLand =  true)
    {
        this._data.px = px;
        this._data.py = py;
        this._data.pz = pz;
        this._currentPoint.x = px;
        this._currentPoint.y = py;
        this._currentPoint.z = pz;

        if(!isJumping() && toLand != false)
        {
            float gy = this.getGroundY();
            this._currentShowPoint.Set(px * 0.01f, gy, pz * 0.01f);
        }
        else {
            this._currentShowPoint = this._currentPoint * 0.01f;
            this._currentShowPoint.y += 0.1f;
        }
        if (this._root != null)
        {
            if (data.kind == AnKind.PLAYER || data.kind == AnKind.USER)
            {
                // A rider on a cooperative mount that can be found moves the mount instead of its
                // own root.
                if (((MpData)data).comountRoleId != 0)
                {
                    CooperateMount m = ThingUtil.instance.getThingById(((MpData)data).comountRoleId) as CooperateMount;
                    if (m != null)
                        m.setPosPoint(px, py, pz, toLand);
                    else
                        this._root.transform.localPosition = this._currentShowPoint;
                }
                else
                    this._root.transform.localPosition = this._currentShowPoint;
            }
            else
            {
                this._root.transform.localPosition = this._currentShowPoint;
            }
        }
    }

    protected virtual float getGroundY()
    {
        // The current point is scaled to world units before the query; the other arguments pass
        // through unchanged.
        float gy = MapUtil.GetGroundY(this._currentPoint * 0.01f, 0.1f, 10000f, 5);
        return gy;
    }

    /// <summary>
    /// The folder comes from co-mount data, else from the hanger config for srcCid, else "/model/".
    /// loadBody compares the result with _bodyUrl to skip reloading.
    /// </summary>
    protected virtual string getBodyUrl()
    {
        if (data.kind == AnKind.CO_MOUNT)
            return LanUtil.StringProfile((this.data as CooperateMountData).floder + "/", UrlManager.fixFileSuffix(this.data.srcCid));
        PlayerHangerItem item = PlayerHangerConfig.instance.getHangerItem(this.data.srcCid);
        if (item == null || item.floder == null)
            return LanUtil.StringProfile("/model/", UrlManager.fixFileSuffix(this.data.srcCid));
        return LanUtil.StringProfile(item.floder + "/", UrlManager.fixFileSuffix(this.data.srcCid));
    }

    /// <summary>
    /// Exits at once if the root is gone. With isRoot, the root goes back under its own parent with
    /// unit scale and zero rotation, and position and stored facing are reapplied. Otherwise it is
    /// placed under tf at the given offsets, keeps its scale when offsetSca is zero, and gets
    /// direction 0.
    /// </summary>
    public void resetRoot(Transform tf,Vector3 offsetPos,Quaternion offsetRot,Vector3 offsetSca,bool isRoot)
    {
        if (LuaUtil.isNull(_root)){
            return;
        }

        if (isRoot)
        {
            this._root.transform.parent = this._parent.transform;
            this._root.transform.localScale = Vector3.one;
            this._root.transform.localRotation = Direction2D.ZERO;
            this.setPosPoint(this.data.px,this.data.py,this.data.pz,true);
            this.direction = this._currDir;
        }
        else
        {
            this._root.transform.parent = tf;
            this._root.transform.localPosition = offsetPos;
            this._root.transform.localRotation = offsetRot;
            if(offsetSca != Vector3.zero)
                this._root.transform.localScale = offsetSca;
            this.direction = 0;
        }
    }

    /// <summary>
    /// With the URL cleared, the next loadBody reloads even if the URL hasn't changed.
    /// </summary>
    public void resetBodyUrl()
    {
        this._bodyUrl = null;
    }
    
    public virtual void loadBody()
    {
        string url = getBodyUrl();
        if(url == _bodyUrl)
        {
            return;
        }
        if(this._root == null)
        {
            return;
        }

        // Animator progress is read before clearRes destroys the avatar, so the new avatar resumes
        // the same clip at the same point.
        if (this._animationControl != null && this._avatar != null)
        {
            _actPlayTime = _animationControl.getMainAnimatorPlayRate();
            _actNameHash = _animationControl.getMainAnimatorPlayPath();
        }
        else {
            _actPlayTime = 0;
            _actNameHash = -1;
        }
        // clearRes sets loadState to 0 and clears _bodyUrl, so both are assigned after it.
        this.clearRes();
        this.loadState = 1;
        this._bodyUrl = url;
        LoadManager.getInstance().LoadSceneUnity3d(_bodyUrl,preLoadBodyComplete,null,loadError,null,50,60f,false,false);
    }

    private void preLoadBodyComplete(LoadRequest lr, System.Object obj)
    {
        this._res = LoadManager.getInstance().getResource(lr, "Thing") as U3dLoadParam;
        // The local role and noDelay things finish at once. Others wait on DelayManager key 1, and
        // clearRes removes that pending call so a cleared player builds no avatar.
        if (this.data.noDelay || data.roleId == GlobalVar.roleId)
        {
            aDoLoadBodyComplete();
        }
        else
        {
            DelayManager.getInstance().addDelayCall(1,aDoLoadBodyComplete);
        }
    }

    private void aDoLoadBodyComplete()
    {
        this.loadBodyComplete(null,null);
    }

    public void doLoadComplete()
    {
        callLuaFun("loadBodyComplete");
    }

    public void hideName()
    {
        callLuaFun("hideName");
    }

    /// <summary>
    /// If the root was destroyed, the whole player is disposed.
    /// </summary>
    public virtual void loadBodyComplete(LoadRequest lr, System.Object obj)
    {
        if (LuaUtil.isNull(_root))
        {
            this.dispose();
            return;
        }
        // Set before the checks below; on failure clearRes puts it back to 0, so checkLoadRes
        // tries again on a later frame.
        this.loadState = 2;
        if (this._res == null)
        {
            this.clearRes();
            return;
        }
        this._avatar = this._res.getGameObject(this.data.modelSrc, -1, true);
        if (this._avatar == null)
        {
            this.clearRes();
            return;
        }

        this._avatar.transform.parent = this._root.transform;
        this._avatar.transform.localScale = this.data.scale;
        this._avatar.transform.localPosition = Vector3.zero;
        this._avatar.transform.localEulerAngles = this.data.rot;
        this._avatar.name = this.data.roleId.ToString();
        initAvatarPos();
        initBoxCollider();
        initBody();
        showShadow();
        this.AddAnimationListener();
        // The animator control is made after the listener is attached, and forceUpdate then
        // replays the remembered action with the saved clip hash and progress.
        this._animationControl = new AnimatorControl(_avatar, this);

        checkLoadBodyComplete();
        callLuaFun("hideName");
        justShowName = 0;
        callLuaFun("loadBodyComplete");
        forceUpdate(this._curAction, true, _playTime, 0, false, _actNameHash, _actPlayTime);
        redirTime = Time.realtimeSinceStartup + 0.5f;

        // Effects listed for the model in the hanger config attach to the avatar and go into
        // effectList, so clearRes can dispose them.
        PlayerHangerItem item = PlayerHangerConfig.instance.getHangerItem(this.data.modelSrc);
        if (item != null)
        {
            List<string> effectArr = item.effects;
            if (effectArr != null)
            {
                for (int i = 0; i < effectArr.Count; i++)
                {
                    ZhanQiHanger hanger = new ZhanQiHanger(effectArr[i], 1, 0);
                    hanger.putOnType = 90;
                    ExternalEffect effect = new ExternalEffect(hanger, avatar.transform);
                    effect.ptype = 90;
                    effect.init();
                    effectList.Add(effect);
                }
            }
        }
    }

    public virtual void loadError(LoadRequest request)
    {
    }

    
    /// <summary>
    /// Avatar yaw is 90 minus the value: 0 gives yaw 90, 90 gives yaw 0. The stored value is
    /// brought into [-180,180], so 270 becomes -90 and -200 becomes 160, and is written back to
    /// data.dir.
    /// </summary>
    public virtual float direction
    {
        set
        {
            if (_avatar)
            {
                this._avatar.transform.rotation = Quaternion.Euler(new Vector3(0,-value + 90,0));

                this.faceToCam();
            }
            this._currDir = value;
            while (this._currDir > 180)
            {
                this._currDir -= 360;
            }
            while (this._currDir < - 180)
            {
                this._currDir += 360;
            }
            this._data.dir = this._currDir;
        }

        get
        {
            return this._currDir;
        }
    }

   
    /// <summary>
    /// Resets the avatar under the root. Scene effects and collectables keep their loaded rotation;
    /// other things get the stored facing reapplied through direction.
    /// </summary>
    protected void initAvatarPos()
    {
        if (this._avatar != null)
        {
            this._avatar.transform.localPosition = Vector3.zero;
            if (data != null)
                this._avatar.transform.localScale = this.data.scale;
            else
            this._avatar.transform.localScale = Vector3.one;
            if (data.kind != AnKind.SCENE_EFFECT && !data.isCollect)
            {
                this._avatar.transform.localRotation = Quaternion.Euler(0, 0, 90);
                this.direction = this._currDir;

            }
        }
    }

    protected virtual void checkLoadBodyComplete()
    {
        if (this.loadBodyCompleteCallBack != null)
        {
            loadBodyCompleteCallBack();
        }
    }

    /// <summary>
    /// Undoes a body load, keeping root, data and Lua table. The flash shader is restored before
    /// the avatar is destroyed. The listener is cut off so events from the old avatar stop reaching
    /// this player. The pending delayed completion and the in-flight load are cancelled so a late
    /// callback can't rebuild the body.
    /// </summary>
    protected virtual void clearRes()
    {
        callLuaFun("hideName");
        for(var i=0;i<effectList.Count;i++)
        {
            effectList[i].dispose();
        }
        effectList.Clear();
        this.loadState = 0;
        justShowName = 0;
        if (flashEndTime != -1)
        {
            flashEndTime = -1f;
            if (_avatar != null&&_avatar.transform!=null)
            {
                EffectUitl.setShader(_avatar.transform, shaderDic, null, 1,onSetShaderBackParam);
            }
        }

        if (this.animationListener != null)
        {
            this.animationListener.player = null;
            this.animationListener = null;
        }
        DelayManager.getInstance().removeDelayCall(1, aDoLoadBodyComplete);
        if (this._bodyUrl != null)
        {
            LoadManager.getInstance().removeLoad(_bodyUrl,preLoadBodyComplete);
            this._bodyUrl = null;
        }
        if (this._res != null)
        {
            LoadManager.getInstance().returnResource(this._res,"Thing",false);
            this._res = null;
        }
        EffectManager.getInstance().checkDisposeEffectByPlayer(this);
        if (null != this._avatar)
        {
            this.callLuaFun("clearRes");
            // The avatar is taken out of the hierarchy before Destroy, because Unity destroys
            // objects at the end of the frame.
            this._avatar.transform.parent = null;
            EffectUitl.disposeMaterial(_avatar.transform);
            GameObject.Destroy(this._avatar);
        }
        this._avatar = null;
    }

    /// <summary>
    /// Runs only for clickable things and only while no collider is cached. An existing BoxCollider
    /// on the root is reused, and its bounds come from the srcCid body data.
    /// </summary>
    protected void initBoxCollider()
    {
        if (_data.canBeClick == true && boxCollider == null)
        {
            boxCollider = this._root.GetComponent<BoxCollider>();
            if (boxCollider == null)
            {
                boxCollider = this._root.AddComponent<BoxCollider>();
            }
            boxCollider.center = ThingUtil.instance.getBodilyCenter(data.srcCid);
            boxCollider.size = ThingUtil.instance.getBodilySize(data.srcCid);

            this._root.layer = 9;
        }
    }

    /// <summary>
    /// Lua is told first, while its table still exists. The frame callback is removed before
    /// clearRes, so checkLoadRes can't start a new load during disposal.
    /// </summary>
    public virtual void dispose()
    {
        callLuaFun("dispose");
        this.stop();
        this.clearRes();
        if (this.playerLuaTable != null)
        {
            this.playerLuaTable.Dispose();
            this.playerLuaTable = null;
        }
        if (shadowSp != null)
        {
            PoolManager.returnPoolObject(shadowSp);
            shadowSp = null;
        }
        
        if (null != this._root)
        {
            UnityEngine.Object.Destroy(this._root);
        }
        this._root = null;
        this._avatar = null;
    }



    /// <summary>
    /// Target angle and step sign (+2 or -2) for turning frame by frame; _doFacing tells
    /// frameScript a turn is in progress.
    /// </summary>
    private int _targetDir;
    private int _turnDir;
    private bool _doFacing = false;

    public virtual void faceTarget(ThingPlayer tp,bool frame = false)
    {
        this.faceTarget(tp.currentPoint,frame);
    }

    /// <summary>
    /// Points closer than 5 data units are ignored. Without frame the turn is instant. With frame,
    /// the sign picks the shorter way: from 170 to -170 the difference is -340, so the sign is +2
    /// and the turn crosses 180. A zero difference leaves the sign as it was, but frameScript snaps
    /// at once since the gap is within _turnSpeed.
    /// </summary>
    public virtual void faceTarget(Vector3 point,bool frame = false)
    {
        if (Vector3.Distance(this.currentPoint, point) < 5)
        {
            return;
        }
        if (!frame)
        {
            this.direction = MathUtil.getDirectionByXY(this.currentPoint.x, this.currentPoint.z, point.x, point.z);
            this._doFacing = false;
        }
        else
        {
            this._targetDir = MathUtil.getDirectionByXY(currentPoint.x, currentPoint.z, point.x, point.z);
            float dir = _targetDir - _currDir;
            if ((dir > 0 && dir < 180) || dir < -180)
                _turnDir = 2;
            if ((dir < 0 && dir >= -180) || dir >= 180)
                _turnDir = -2;
            this._doFacing = true;
        }
    }

    /// <summary>
    /// Ignored until an avatar has an animator control. Unlike forceUpdate, it keeps a named end
    /// action for actionEnd.
    /// </summary>
    public void setAction(int action, string actName, int playTime = -1, int endAction = 0, string endActName = null)
    {
        if (_animationControl != null)
        {
            _curAction = action;
            _playTime = playTime;
            _endAction = endAction;
            _endActName = endActName;
            actSetTime = Time.realtimeSinceStartup;
            _animationControl.setPlayerAct(action, actName);
        }
    }

    /// <summary>
    /// While the thing is dead, any action other than 7 is dropped. Like setAction, it does nothing
    /// before the animator control exists.
    /// </summary>
    public virtual void forceUpdate(int action, bool isForce = false, int playTime = -1, int endAction = 0, bool resetAct = false, int actHash = -1, float actTime = 0)
    {
        if (_data.isDead && action != 7)
            return;
        if(_animationControl != null)
        {
            _curAction = action;
            _playTime = playTime;
            _endAction = endAction;
            _endActName = null;
            actSetTime = Time.realtimeSinceStartup;
            _animationControl.SetAction(action,isForce,resetAct,actHash,actTime);
        }
    }

    public void play()
    {
        // Registers frameScript with the frame timer; stop removes it by the same callback.
        FrameTimerManager.getInstance().add("frameScript", 0.01f, frameScript, -1, null, 10);
    }

    public void stop()
    {
        FrameTimerManager.getInstance().removeCallback(frameScript);
    }

    /// <summary>
    /// Each frame: end an expired flash, keep the head container facing the camera shortly after a
    /// load, run the load and unload check once data is set, then step any turn.
    /// </summary>
    public virtual void frameScript(float deltaTime = 0)
    {
        if(flashEndTime != -1 &&  flashEndTime <= Time.realtimeSinceStartup)
        {
            flashEndTime = -1f;
            if (_avatar != null && _avatar.transform != null)
            {
                EffectUitl.setShader(_avatar.transform, shaderDic, null, 1,onSetShaderBackParam);
            }
        }
        if (Time.realtimeSinceStartup < redirTime)
        {
            faceToCam();
        }
        if (this._data != null)
        {
            checkLoadRes();
        }
        if (_doFacing)
        {
            // Each step adds 14 degrees (2 times 7), and the direction setter brings the sum back
            // into range. From 170 toward -170: 184 becomes -176, the gap is 6, so the next frame
            // snaps.
            if (Math.Abs(_currDir - _targetDir) <= _turnSpeed)
            {
                this.direction = _targetDir;
                this._doFacing = false;
                return;
            }
            this._currDir += _turnDir * _turnSpeed;
            this.direction = this._currDir;
        }
    }

    /// <summary>
    /// The base class only stores the flag, and only when it changes.
    /// </summary>
    public virtual bool selected
    {
        set
        {
            if (this._selected == value)
            {
                return;
            }
            this._selected = value;
        }
        get
        {
            return this._selected;
        }
    }

    public virtual int getRideState()
    {
        return 0;
    }

    protected virtual void PlayDeadEffect(bool showRelive)
    {

    }

    /// <summary>
    /// Returns true when settings say this thing should be hidden. Collectables and PLAYER kind are
    /// never hidden. Scene effects follow SHIELD_SCENE_EFFECT. Monsters, unless collectable, follow
    /// the sort data.
    /// </summary>
    public virtual bool checkIsShield()
    {
        if(this._data.isCollect)
        {
            return false;
        }
        if(this._data.kind == AnKind.PLAYER)
        {
            return false;
        }

        //2017/5/19优化屏蔽场景特效
        if(this._data.kind == AnKind.SCENE_EFFECT)
        {
            return PlayerData.getInstance().getSettingValue("SHIELD_SCENE_EFFECT") == 1;
        }
        if(this._data.kind == AnKind.MONSTER)
        {
            //2016/5/13 屏蔽采集怪物-----修改为检测采集怪物
            if (((MonsterData)_data).isCollect)
            {
                return false;
            }


            return !PlayerData.getInstance().thingSortData.canShow(AnKind.MONSTER,this._data.roleId);

        }
        else if(this._data.kind == AnKind.USER || this._data.kind == AnKind.PET||this._data.kind == AnKind.JINGLING)
        {
            // Pets and jingling are judged by their master's data: a missing master hides them,
            // and so does SHIELD_OTHER_PET when the master is not the local role.
            UsData uud;
            if(this._data.kind == AnKind.PET ||this._data.kind == AnKind.JINGLING)
            {
                UserPlayer master_player = ThingUtil.instance.getThingById(((PetData)_data).master_id) as UserPlayer;
                if (master_player == null)
                {
                    return true;
                }
                uud = master_player.data as UsData;
                if (uud.roleId != GlobalVar.roleId && PlayerData.getInstance().getSettingValue("SHIELD_OTHER_PET") == 1)
                {
                     return true;
                }
            }
            else
            {
                uud = this._data as UsData;
            }
            // No user data means the thing is removed, or disposed if it has no data, and reported
            // as hidden.
            if (uud == null)
            {
                if (this._data!=null)
                    ThingUtil.instance.removeThing(this._data.roleId);
                else
                    this.dispose();
                return true;
            }
            if (uud.kind == AnKind.PLAYER)
            {
                return false;
            }
            else if (uud.kind == AnKind.USER || uud.kind == AnKind.MONSTER)
            {
                // For USER or MONSTER kinds, one buff with never_shield set keeps the thing shown.
                List<BuffVo> bufflist = uud.buffDataList;
                for (int i = 0; i < bufflist.Count; i++)
                {
                    if (bufflist[i].never_shield == 1)
                    {
                        return false;
                    }
                }
            }
            // On a non-normal map with SHIELD_FRIEND on, only things ThingUtil.isTargetSuit
            // accepts stay shown. Otherwise UI things stay shown, and the rest follow the sort
            // data.
            if (MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id).is_normal_map == 0 && PlayerData.getInstance().getSettingValue("SHIELD_FRIEND") == 1)
            {
                if(ThingUtil.instance.isTargetSuit(this.data.roleId, false))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (uud.IsUI)
            {
                return false;
            }

            return !PlayerData.getInstance().thingSortData.canShow(AnKind.USER, uud.roleId);
        }

        return false;
    }
    /// <summary>
    /// 2021/8/9显示状态确定优化，检测test
    /// </summary>
    /// <returns></returns>
    protected virtual bool isInView()
    {

        // A co-mounted rider whose mount can be found uses the mount's view state. Otherwise the
        // show point is projected to screen with a 75-pixel margin, so on a 1920x1080 screen x in
        // [-75,1995] and y in [-75,1155] counts as in view.
        if(data.kind == AnKind.USER || data.kind == AnKind.PLAYER)
        {
             MpData mp =this.data as MpData;
            if(mp.comountRoleId != 0)
            {
                CooperateMount cmd = ThingUtil.instance.getThingById(mp.comountRoleId) as CooperateMount;
                if (cmd!=null)
               return cmd.viewState;
            }
        }
 
        if(!CameraControl.Instance.camState )
            return this._viewState;
        Vector3 vv = Camera.main.WorldToScreenPoint(this._currentShowPoint);
        if (vv.x >= -75 && vv.x <= Screen.width +75 && vv.y >= -75 && vv.y <= Screen.height+75)
        {
            this._viewState = true;
            return this._viewState;
        }
        this._viewState = false;
        return this._viewState;
    }

    public bool viewState
    {
        get
        {
            return this._viewState;
        }
    }

    /// <summary>
    /// With nothing loaded, a visible or mustShow thing loads its body unless shielded. Shielded
    /// users, players and monsters only get a collider and a name through Lua. Once loading or
    /// loaded, leaving view (unless the data is a UI AnData) or becoming shielded clears it;
    /// mustShow things are kept and marked visible.
    /// </summary>
    public virtual void checkLoadRes()
    {
        if(this.loadState == 0)
        {
            if (this.isInView() || this.data.mustShow )
            {
                if (!this.checkIsShield() || data.mustShow)
                {
                     this.loadBody();
                }
                else
                {
                    if ((this.data.kind == AnKind.USER || this.data.kind == AnKind.PLAYER || data.kind == AnKind.MONSTER) && this.justShowName == 0)
                    {
                        this.initBoxCollider();
                        this.justShowName = 1;
                        this.callLuaFun("loadBodyComplete");
                    }
                }
            }
        }
        else
        {
            if (!data.mustShow)
            {
                if (!isInView())
                {
                    if (!(this._data is AnData) || !((AnData)_data).IsUI)
                    {
                        this.clearRes();
                        return;
                    }
                }
                if (this.checkIsShield())
                {
                    this.clearRes();
                    return;
                }
            }
            else
            {
                this._viewState = true;
            }
        }
    }

    /// <summary>
    /// Re-runs the shield rule: hidden things drop their body, others go to checkShieldState, which
    /// does nothing here.
    /// </summary>
    public void hideShield()
    {
        if(this.checkIsShield())
        {
            this.doWhileHideShield();
        }
        else
        {
            this.checkShieldState();
        }
    }

    protected virtual void checkShieldState()
    {
    }

    /// <summary>
    /// Releases the body through clearRes, then destroys any avatar still held.
    /// </summary>
    protected virtual void doWhileHideShield()
    {
        this.clearRes();
        if (this._avatar != null)
        {
            GameObject.Destroy(this._avatar);
        }
        this._avatar = null;
    }

    #region Avatar事件回调
    public virtual void OnAttack()
    {
    }

    public virtual void OnfukongAnimation()
    {
    }

    /// <summary>
    /// Exits within 0.4 s of the last action set are ignored, so the previous clip's exit doesn't
    /// count. With _playTime 2, the second counted exit calls actionEnd; -1 never counts down.
    /// </summary>
    public virtual void OnExitAnimation()
    {
        if(Time.realtimeSinceStartup - actSetTime < 0.4f)
        {
            return;
        }
        if (_playTime != -1)
        {
            _playTime--;
            if (_playTime == 0)
            {
                actionEnd();
            }
        }
    }

    /// <summary>
    /// With no end name, it forces the end action with unlimited plays. With a name, it plays it
    /// through setPlayerAct and clears the name so it isn't reused.
    /// </summary>
    public virtual void actionEnd()
    {
        if (_endActName == null)
        {
            forceUpdate(_endAction, false, -1, 0);
        }
        else
        {
            _animationControl.setPlayerAct(_endAction, _endActName);
            _endActName = null;
        }
    }

    public virtual void OnIntoAnimation()
    {
    }
    #endregion

    /// <summary>
    /// An AnimationListener already on the avatar is reused; it is pointed at this player, and
    /// clearRes unlinks it.
    /// </summary>
    protected void AddAnimationListener()
    {
        if (this._avatar == null)
            return;
        this.animationListener = this._avatar.GetComponent<AnimationListener>();
        if (this.animationListener == null)
        {
            this.animationListener = this._avatar.AddComponent<AnimationListener>();
        }
        this.animationListener.player = this;

    }

    public AnimatorControl animationControl
    {
        get {
            return this._animationControl;
        }
    }

    /// <summary>
    /// 2017/3/1隐藏状态结束
    /// </summary>
    /// <param name="m"></param>
    private void onSetShaderBackParam(Material m)
    {
        // Sets rim colour and colour back to white; used with a null shader when a flash ends or
        // the body is cleared.
        m.SetColor("_RimColor", new Vector4(1f,1f,1f,1f));
        m.SetColor("_Color", new Vector4(1f, 1f, 1f, 1f));
    }




    protected virtual void setSwimState(bool value)
    {
    }

    protected virtual void setFlyMountState(bool value)
    {
    }

    public virtual bool canBeSelected
    {
        get
        {
            return true;
        }
    }

    protected void addSkillFlyTxt(string wa, string wn, ThingPlayer attacker)
    {
        // Skipped when the attacker or its data is missing; both show points are passed so the
        // text can move between them.
        if(attacker != null && attacker.data != null)
            TextTweenDelay.getInstance().addTextTween(this.data.roleId, attacker.data.roleId, this.currentShowPoint, attacker.currentShowPoint, wa, wn);
    }
    protected void addFightText(int type, double num, int attSource, ThingPlayer attacker)
    {
        if (attacker != null && attacker.data != null)
            TextTweenDelay.getInstance().addTextTween(this.data.roleId, attacker.data.roleId, this.currentShowPoint, attacker.currentShowPoint, type, num, attSource);
    }

    public void refreshName()
    {
        callLuaFun("showName");
    }
    public void refreshLeagueName()
    {
        callLuaFun("showLeagueName");
    }

    /// <summary>
    /// A missing table or function is ignored. The function handle is fetched and released on each
    /// call, with the table as its only argument.
    /// </summary>
    protected void callLuaFun(string funName)
    {
        if(this.playerLuaTable != null)
        {
            var tar = this.playerLuaTable.GetLuaFunction(funName);
            if (tar != null)
            {
                tar.Call<LuaInterface.LuaTable>(this.playerLuaTable);
                tar.Dispose();
            }
        }
    }

    private void showShadow()
    {
        // The shadow is made once, under the root, laid flat with a 90° X rotation at 0.012 scale.
        // It is then only enabled or disabled, and its size is reset to 80x80 on every call.
        if (this._data.showShadow)
        {
            if (shadowSp == null)
            {
                shadowSp = UICreate.createUIAtlasImage(this.root, "iconantlas2", "shadow", 0, 0, 2, 2);
                shadowSp.mainContent.transform.localRotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
                shadowSp.mainContent.transform.localScale = Vector3.one * 0.012f;
                shadowSp.setDepth(-2);
            }
            shadowSp.setEnable(true);
        }
        else
        {
            if (shadowSp != null)
            {
                shadowSp.setEnable(false);
            }
        }

        if (shadowSp != null)
        {
            shadowSp.SetDimensions(80, 80);
        }
    }

    public virtual bool isMountLoaded()
    {
        return false;
    }


    /// <summary>
    /// Set to 1 when a load starts and 2 when it completes, even if building the avatar then fails;
    /// clearRes sets it back to 0.
    /// </summary>
    protected int loadState;

    /// <summary>
    /// Null after dispose; callLuaFun and faceToCam check for null before use.
    /// </summary>
    public LuaInterface.LuaTable playerLuaTable;
}
