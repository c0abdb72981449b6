/*
 * Shows a loaded 3D effect or model inside a UI component and keeps it rendering in step with the
 * NGUI-style widget it is attached to. `setUrl`/`setFullUrl` start an asynchronous load. Settings
 * made before it finishes (gray, action, loop, rotation, layer) are stored in fields and
 * re-applied in `onEffectLoaded` once `effectObj` exists. `ResetQueue` rewrites material render
 * queues relative to a widget's draw call, and a frame timer keeps re-running it; it also handles
 * timed self-disposal. An optional almost invisible background image turns horizontal mouse drags
 * into Y rotation. `clearRes` and `doWhenReturnPool` release loaded resources, child effects and
 * timers so a pooled instance can be reused.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

public class UIEffect : UIComponent
{

    /// <summary>
    /// Sort modes for `ResetQueue`: `JustOne` gives every material the same queue, while
    /// `NormalSort` keeps their relative order by ranking distinct queues.
    /// </summary>
    public const int JustOne = 1;
    public const int NormalSort = 2;

    private U3dLoadParam res;
    private string _url;
    private string _modelName;
    protected GameObject effectObj;
    private bool isResetQueue;
    /// <summary>
    /// -1 means not set. `startTime` is stamped when the effect loads; `_leftTime` is the
    /// auto-dispose lifetime in seconds.
    /// </summary>
    private float startTime = -1;
    private float _leftTime = -1;

    private UIWidget widget;
    /// <summary>
    /// When true, `ResetQueue` also calls `EffectUitl.setParticleScaleMode` on the effect.
    /// </summary>
    private bool resizePariticl=true;

    private int offset;
    private int sortType;
    private int renderQueue;


    /// <summary>
    /// Passed to every `EffectUitl.setShader` call so swapped shaders can be tracked; emptied by
    /// `clearRes`.
    /// </summary>
    private Dictionary<int, Shader> shaderDic = new Dictionary<int, Shader>();
    private List<string> effectNameList = new List<string>();
    private List<UIEffect> effectList=new List<UIEffect>();

    /// <summary>
    /// Time of the last queue rewrite, used to throttle timer-driven `ResetQueue` calls. Setting it
    /// to -1 lets the next tick run at once.
    /// </summary>
    private float lastSetTime;
    [NoToLua]
    public UIEffectCallback callBack;

    private LuaTable callBackTable;
    private LuaFunction callBackFun;

    public UIEffect(GameObject go)
        : base(go)
    {
        buildShowItem();


    }

    private bool _gray = true;
    private ShaderLoadParam slp;
    private bool _hasSetGray = false;
    /// <summary>
    /// Records the request and marks it so `onEffectLoaded` re-applies it. While no shader bundle
    /// is held, it starts loading one and applies the state in `onShaderLoaded`; otherwise it
    /// applies the state directly.
    /// </summary>
    public override void setGray(bool val)
    {
        hasSetGray = true;
        _gray = val;
        if (slp == null)
        {
            _shaderUrl = UrlManager.fixFileSuffix("/shader/shader");
            LoadManager.getInstance().LoadShader(_shaderUrl, onShaderLoaded, null, null, null, 300, 60f, false, false);
        }
        else
        {
            resetGrayState();
        }
    }

    private bool hasSetGray
    {
        set
        {
            _hasSetGray = value;
        }
        get
        {
            return _hasSetGray;
        }
    }

    private string _shaderUrl;
    private void onShaderLoaded(LoadRequest param, object paramObj)
    {
        slp = LoadManager.getInstance().getResource(param, "UIEffect") as ShaderLoadParam;
        resetGrayState();
    }

    /// <summary>
    /// Needs both the effect and the shader bundle, so it runs to completion only after both loads
    /// finish. Whichever finishes last triggers it. If the gray shader is not in the bundle,
    /// nothing changes.
    /// </summary>
    private void resetGrayState()
    {
        if (effectObj == null || slp == null)
        {
            return;
        }
        if (_gray)
        {
            Shader grayShader = slp.getShader(_grayShader);
            if (grayShader != null)
            {
                if (_particalGray!="")
                {
                    EffectUitl.setShader(effectObj.transform, shaderDic, grayShader, 0, null,false,slp.getShader(_particalGray));
                }
                else
                {
                    EffectUitl.setShader(effectObj.transform, shaderDic, grayShader, 0, null);
                }
            }
        }
        else
        {
            // Passing a null shader with the `true` flag is the path used to leave the gray state.
            EffectUitl.setShader(effectObj.transform, shaderDic, null, 0, null,true,null);
        }
        // Clearing `lastSetTime` and calling `ResetQueue` writes render queues again after the
        // shader change.
        lastSetTime = -1;
        ResetQueue();
    }

    private string _grayShader = "Transparent_Gray";
    private string _particalGray = "";
    /// <summary>
    /// This overload also switches particles to "Particle_Gray"; the two-argument form lets the
    /// caller choose, and an empty string means no particle shader.
    /// </summary>
    public void setGrayShader(string str)
    {
        _grayShader = str;
        _particalGray = "Particle_Gray";
    }

    public void setGrayShader(string str,string particalGray)
    {
        _grayShader = str;
        _particalGray = particalGray;
    }
    private int _showLayer = 5;
    protected override void buildShowItem()
    {
        base.buildShowItem();
        mainContent.name = "UIEffect";
    }

    [NoToLua]
    public override Type getPoolType()
    {
        return typeof(UIEffect);
    }

    public void setParticleState(bool val)
    {
        EffectUitl.setParticleState(effectObj, val);
    }

    public void setAutoDisposeTime(float lifeTime)
    {
        _leftTime = lifeTime;
    }

    /// <summary>
    /// Calls `clearRes` first, so any previous effect, pending load, shader and rotation background
    /// are released before the new load. If the URL or model name is null, nothing is loaded and
    /// the component stays empty.
    /// </summary>
    public void setUrl(string url, string modelName)
    {
        clearRes();
        _url =UrlManager.fixFileSuffix(url);
        _modelName = modelName;
        if (_url != null && _modelName != null)
        {
            LoadManager.getInstance().LoadSceneUnity3d(_url,onEffectLoaded, null, null, null, 50);
        }
    }

    /// <summary>
    /// 用这个方法要传绝对路径
    /// </summary>
    /// <param name="url"></param>
    /// <param name="modelName"></param>
    public void setFullUrl(string url, string modelName)
    {
        clearRes();
        // Unlike `setUrl`, the path is used as given, with no `fixFileSuffix`.
        _url = url;
        _modelName = modelName;
        if (_url != null && _modelName != null)
        {
            LoadManager.getInstance().LoadSceneUnity3d(_url, onEffectLoaded, null, null, null, 50);
        }
    }

    private int _act = -1;
    /// <summary>
    /// Stored so a later load re-applies it. Every `Animator` under the effect gets its "action"
    /// integer set and root motion turned off.
    /// </summary>
    public void setAction(int val)
    {
        _act = val;
        if (effectObj != null)
        {
             Animator[] animatorList= effectObj.GetComponentsInChildren<Animator>();
             if (animatorList != null)
             {
                 for (int i = 0; i < animatorList.Length; i++)
                 {
                     animatorList[i].applyRootMotion = false;
                     animatorList[i].SetInteger("action", val);
                 }
             }
        }
    }
    /// <summary>
    /// Chooses how `clearRes` gives the effect back: when true, it is returned to the loader with
    /// its model name and object; otherwise the object is destroyed.
    /// </summary>
    public bool circulate = false;

    private bool _loop = false;
    /// <summary>
    /// Sets `loop` on every particle system's main module. `onEffectLoaded` re-applies it only when
    /// `_loop` is true.
    /// </summary>
    public void setLoop(bool val)
    {
        _loop = val;
        if (effectObj != null)
        {
            ParticleSystem[] effects = effectObj.GetComponentsInChildren<ParticleSystem>();
            if (effects != null)
            {
                for (int i = 0; i < effects.Length; i++)
                {
                    var main =  effects[i].main;
                    main.loop =val;
                }
            }
        }
    }

    /// <summary>
    /// Widget draw call's final queue plus `offset`, cached in `renderQueue`. Example: final queue
    /// 3000 and offset 1 give 3001. Without a draw call it returns the last cached value, which
    /// starts at 0.
    /// </summary>
    private int FinalRenderQueue
    {
        get
        {
            if (widget != null && widget.drawCall != null)
            {
                renderQueue = widget.drawCall.finalRenderQueue + offset;
            }
            return renderQueue;
        }
    }

    public void SetRenderQueue(SimpleComponent sc, int offset = 1, int sortType = NormalSort, bool resizePariticl=true)
    {
        this.resizePariticl = resizePariticl;
        SetRenderQueue(sc,offset,sortType);
    }

    /// <summary>
    /// Does nothing unless the component has a widget. It turns on queue syncing, applies it at
    /// once, then registers `ResetQueue` on a 0.05 s frame timer so the queue follows the widget's
    /// draw call. That timer is removed in `doWhenReturnPool`.
    /// </summary>
    public void SetRenderQueue(SimpleComponent sc, int offset=1, int sortType = NormalSort)
    {
        if (sc == null || sc.widget == null)
        {
            return;
        }
        widget = sc.widget;
        this.offset = offset;
        this.sortType = sortType;
        isResetQueue = true;
        ResetQueue();
        FrameTimerManager.getInstance().add("UIEffect_SetRenderQueue",0.05F,ResetQueue);
    }

    [NoToLua]
    public override void doWhenReturnPool()
    {
        // Resets per-use state to defaults and removes both frame timers so a pooled instance
        // starts fresh.
        base.doWhenReturnPool();
        clearRes();
        setRotEnable(false,0,0,0,0,0);
        _hasSetGray = false;
        // Must come after the `setRotEnable` call above, because `setRotEnable` sets `hasSetRot`
        // back to true.
        _hasSetRot = false;
        _grayShader = "Transparent_Gray";
        resizePariticl = true;
        circulate = false;
        _effectShowState = true;
        callBack =null;
        callBackTable = null;
        callBackFun = null;
        checkAddEffect = 1;
        FrameTimerManager.getInstance().removeCallback(onModelRoting);
        _leftTime = -1;
        _act = -1;
        _loop = false;
        FrameTimerManager.getInstance().removeCallback(ResetQueue);
    }

    /// <summary>
    /// Releases everything tied to the current load: child effects, the effect object and its
    /// resource, pending effect and shader loads, the shader bundle, and the rotation background.
    /// `effectNameList` is set to null here, not just emptied.
    /// </summary>
    private void clearRes()
    {
        shaderDic.Clear();
        effectNameList = null;
        for (int i = 0; i < effectList.Count; i++)
        {
            effectList[i].dispose();
        }
        effectList.Clear();
        if (res != null)
        {
            if (circulate && effectObj !=null)
            {
                  //解开最顶层，避免Animation动画组件依赖，内存泄漏
                EffectUitl.transLayer(effectObj, 1);
                // The object is passed back with the model name; the other branch destroys the
                // object and returns only the resource.
                LoadManager.getInstance().returnResource(res, "UIEffect", _modelName, effectObj);
            }
            else
            {
                Component.DestroyImmediate(effectObj);
                LoadManager.getInstance().returnResource(res, "UIEffect", false);
            }
            effectObj = null;
            res = null;
        }

        if (_url != null)
        {
            // Unregisters `onEffectLoaded` from the pending load of the old URL so it is not
            // delivered later.
            LoadManager.getInstance().removeLoad(_url, onEffectLoaded);
            _url = null;
        }
        if (slp != null)
        {
            LoadManager.getInstance().returnResource(slp, "UIEffect", false);
            slp = null;
        }
        if (_shaderUrl != null)
        {
            LoadManager.getInstance().removeLoad(_shaderUrl, onShaderLoaded);
            _shaderUrl = null;
        }
        if (rotBg != null)
        {
            rotBg.alpha = 1;
            rotBg.clearListener();
            rotBg.dispose();
            rotBg = null;
        }
    }

    /// <summary>
    /// If the host object has already been destroyed, the result is discarded. Otherwise it
    /// instantiates the model, parents it under `rotObj` when `setRot` was called, or under
    /// `mainContent`, and re-applies stored layer, action, loop, queue, gray and rotation settings.
    /// It then attaches hanger child effects and finally fires the load callbacks.
    /// </summary>
    protected virtual void onEffectLoaded(LoadRequest lr, object obj)
    {
        if (LuaUtil.isNull(mainContent))
        {
            clearRes();
            return;
        }
        res = LoadManager.getInstance().getResource(lr, "UIEffect") as U3dLoadParam;
        effectObj = res.getGameObject(_modelName, -1, true);
        if (effectObj == null)
        {
            clearRes();
            return;
        }
        if (rotObj == null)
        {
            effectObj.transform.parent = mainContent.transform;
            effectObj.transform.localRotation = new Quaternion(0,0,0,0);
        }
        else
        {
            effectObj.transform.parent = rotObj.transform;
            effectObj.transform.localEulerAngles = new Vector3(_rx, _ry, _rz);
        }
        effectObj.transform.localScale = Vector3.one;
        effectObj.transform.localPosition = Vector3.zero;

        if (checkAddEffect == 1)
        {
            // Hanger effects for this model come from `PlayerHangerConfig` only while
            // `checkAddEffect` is 1.
            PlayerHangerItem ph = PlayerHangerConfig.instance.getHangerItem(_modelName);
            if (ph != null)
            {
                effectNameList = ph.effects;
            }
        }

        EffectUitl.transLayer(effectObj, showLayer);
        EffectUitl.resetShader(content.transform);

        if (_act != -1)
        {
            setAction(_act);
        }
        if (_loop)
        {
            setLoop(_loop);
        }
      
        ResetQueue();
        if (hasSetGray)
        {
            setGray(_gray);
        }
        if (hasSetRot)
        {
            setRotEnable(_rotEnable, _rotPx, _rotPy, _rotWidth, _rotHeight,_rotDepth);
        }
        if ((effectNameList != null)&&(effectNameList.Count>0))
        {
            for (int i = 0; i < effectNameList.Count; i++)
            {
                // Each listed effect is hung at its normal hang point: "base" means the effect
                // root itself, any other name is searched as a bone under `content`. Names whose
                // point is not found are skipped.
                ZhanQiHanger zqh = new ZhanQiHanger(effectNameList[i], 1, 0);
                string hanger = zqh.getNormalHangPoint(1);
                Transform tf = null;
                if (hanger == "base")
                {
                    tf = effectObj.transform;
                }
                else
                {
                    tf = ContainerUtil.findBoneTransform(content.transform, hanger);
                }
                if (tf != null)
                {
                    string url = "";
                    url = zqh.getModelFile();
                    string floder = zqh.getFloder();
                    // A null folder falls back to "/mounts"; the URL becomes folder + "/" + model
                    // file.
                    floder = floder == null ? "/mounts" : floder;
                    url = LanUtil.StringProfile(floder, "/", url);
                    UIEffect ue = UICreate.createUIEffect(tf.gameObject);
                    ue.showLayer = showLayer;
                    // Each child shares this layer and calls `resetDepthNow` when it loads, so
                    // gray state and queues are refreshed to include the child's materials.
                    ue.callBack = this.resetDepthNow;
                    ue.setUrl(url, zqh.getModelId());
                    effectList.Add(ue);
                }
            }
      
           setEffectShowState(_effectShowState);
        }
        // Starts the clock for `setAutoDisposeTime`, which `ResetQueue` checks.
        startTime = Time.realtimeSinceStartup;
        if (callBack != null)
        {
            callBack(this);
        }
     
        if (callBackTable != null&& callBackFun!=null)
        {
            // The Lua callback is one-shot: it is cleared after this call, so a later reload does
            // not fire it again.
            callBackFun.Call(callBackTable);
            callBackTable = null;
            callBackFun = null;
        }
    }

    public int checkAddEffect = 1;
    /// <summary>
    /// Used as the child-effect loaded callback. Re-applies gray if it was requested, and clears
    /// `lastSetTime` so the next timer tick rewrites queues without waiting out the 0.5 s throttle.
    /// </summary>
    private void resetDepthNow(UIEffect effect)
    {
        if (effect != null && hasSetGray)
        {
            setGray(_gray);
        }
        lastSetTime = -1;
    }

    private int _rotWidth = 400;
    private int _rotHeight = 400;
    private int _rotDepth = 10;
    private AtlasImage rotBg;
    private bool _hasSetRot;
    public bool hasSetRot
    {
        get { return _hasSetRot; }
        set { _hasSetRot = value; }
    }
    private bool _rotEnable = false;
    private float _rotPx;
    private float _rotPy;

    private bool _effectShowState = true;

    /// <summary>
    /// 显示层
    /// </summary>
    public int showLayer
    {
        get {return _showLayer; }
        set 
        { 
            _showLayer = value;
            if (effectObj != null)
            {
                EffectUitl.transLayer(effectObj, _showLayer);
            }
        }
    }

    /// <summary>
    /// Stores all parameters and sets `hasSetRot` so a later load re-applies them. It returns early
    /// while `mainContent` has no parent. On enable it creates, once, a background image under that
    /// parent with alpha 0.01 to catch presses and releases. On disable it only detaches the
    /// handlers; the image stays until `clearRes`.
    /// </summary>
    public void setRotEnable(bool val,float px,float py,int width,int height,int depth)
    {
        _rotEnable = val;
        _rotPx = px;
        _rotPy = py;
        _rotWidth = width;
        _rotHeight = height;
        _rotPx = px;
        _rotDepth = depth;
        hasSetRot = true;
        if (mainContent == null || mainContent.transform.parent == null)
        {
            return;
        }
        if(_rotEnable)
        {
              if (rotBg == null)
            {
                rotBg=UICreate.createUIAtlasImage(mainContent.transform.parent.gameObject, "iconantlas1", "xxpzdi",0,0,400,400);
                rotBg.clearListener();
                rotBg.mainContent.name = "rotBg";
            }
            rotBg.SetDimensions(width, height);
            rotBg.setDepth(depth);
            // The background is centred on `mainContent`'s world position shifted by (`px`, `py`).
            rotBg.setLocation(mainContent.transform.position.x + px, mainContent.transform.position.y + py);
            rotBg.mainContent.transform.localScale = Vector3.one;
            rotBg.alpha = 0.01f;
            rotBg.addClickFuntion(onMouseDown);
            rotBg.addMouseUpFuntion(onMouseUp);
              
        }
        else
        {
            if (rotBg != null)
            {
                rotBg.removeClickFuntion(onMouseDown);
                rotBg.removeMouseUpFuntion(onMouseUp);
                rotBg.clearListener();
            }
        }
    }

    private bool isRotStart = false;
    private float startRot;
    private float startPos;
    private bool isSetAngle=false;
    /// <summary>
    /// On the first press it records the mouse X and the current Y angle of whichever object is
    /// rotated. It then starts the "modelRot" timer; `isRotStart` stops repeated presses from
    /// adding more timers.
    /// </summary>
    private void onMouseDown(GameObject go)
    {
        if (effectObj == null)
        {
            return;
        }
        if (!isRotStart)
        {
            isRotStart = true;
            startPos = Input.mousePosition.x;
            if (rotObj == null)
            {
                startRot = effectObj.transform.localEulerAngles.y;
            }
            else
            {
                startRot = rotObj.transform.localEulerAngles.y;
            }
            FrameTimerManager.getInstance().add("modelRot", 0.001F, onModelRoting, -1,null,10);
        }
    }

    /// <summary>
    /// Stops the drag timer; release without a prior press does nothing.
    /// </summary>
    private void onMouseUp(GameObject go)
    {
        if (isRotStart == true)
        {
            isRotStart = false;
            FrameTimerManager.getInstance().removeCallback(onModelRoting);
        }
    }

    /// <summary>
    /// Stored so `onEffectLoaded` applies it to hanger children created later.
    /// </summary>
    public void setEffectShowState(bool val)
    {
        _effectShowState = val;
        for (int i = 0; i < effectList.Count; i++)
        {
            effectList[i].setEnable(val);
        }
    }

    /// <summary>
    /// Angle is the start angle minus horizontal mouse travel, one degree per pixel. Example: start
    /// 30°, mouse moved 50 px right gives -20°. X and Z angles are set to 0.
    /// </summary>
    private void onModelRoting(float val)
    {
        float leftMove = Input.mousePosition.x - startPos;
        float rot = startRot - leftMove;
        isSetAngle = true;
        if (rotObj == null)
        {
            effectObj.transform.localEulerAngles = new Vector3(0, rot, 0);
        }
        else
        {
            rotObj.transform.localEulerAngles = new Vector3(0, rot, 0);
        }
    }
    private GameObject rotObj;
    private int _rx;
    private int _ry;
    private int _rz;
    /// <summary>
    /// Creates the pivot object under `mainContent` on first use and moves an already loaded effect
    /// under it. If the effect loads later, `onEffectLoaded` applies the same angles.
    /// </summary>
    public void setRot(int rx,int ry,int rz)
    {
        _rx = rx;
        _ry = ry;
        _rz = rz;
        if (rotObj == null)
        {
            rotObj = UICreate.createGameObject(mainContent);
        }

        if (effectObj != null)
        {
            effectObj.transform.parent = rotObj.transform;
            effectObj.transform.localEulerAngles = new Vector3(_rx, _ry, _rz);
            effectObj.transform.localScale = Vector3.one;
            effectObj.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Only invoked from `onEffectLoaded`, so registering after the effect has already loaded has
    /// no effect until the next load.
    /// </summary>
    public void addLuaLoadedCallBack(LuaTable tb,LuaFunction lf)
    {
        callBackTable = tb;
        callBackFun = lf;
    }

    /// <summary>
    /// Timer ticks pass a positive `deltaTime` and are throttled to one rewrite per 0.5 s; direct
    /// calls pass 0 and always run. A queue of 0 means the widget has no draw call yet.
    /// </summary>
    private void ResetQueue(float deltaTime=0)
    {
        if (effectObj == null || isResetQueue == false)
        {
            return;
        }

        if (deltaTime > 0 && Time.realtimeSinceStartup - lastSetTime < 0.5f)
        {
            return;
        }

        int queue = FinalRenderQueue;
        if (queue == 0)
        {
            // 还没值
            return;
        }

        lastSetTime = Time.realtimeSinceStartup;

        List<int> list = new List<int>();
        List<Material> targetList = new List<Material>();
        Renderer[] renders = mainContent.GetComponentsInChildren<Renderer>();
        foreach (Renderer render in renders)
        {
            // `Renderer.materials` returns per-renderer material instances, so queue changes
            // affect only this effect's renderers.
            Material[] mats = render.materials;
            for (int i = 0; i < mats.Length; i++)
            {
                targetList.Add(mats[i]);
                int tqueue = mats[i].renderQueue;
                if (list.Contains(tqueue) == false)
                {
                    list.Add(tqueue);
                }
            }
        }
        if (sortType == JustOne)
        {
            for (int i = 0; i < targetList.Count; i++)
            {
                targetList[i].renderQueue = queue;
            }
        }
        else
        {
            // `NormalSort` maps each distinct queue to its rank. Example: materials at 3100, 3000
            // and 3000 with base queue 2501 get ranks 1, 0, 0 and become 2502, 2501, 2501.
            list.Sort();
            Dictionary<int, int> dict = new Dictionary<int, int>();
            for (int i = 0; i < list.Count; i++)
            {
                dict.Add(list[i], i);
            }
            for (int i = 0; i < targetList.Count; i++)
            {
                int dif = dict[targetList[i].renderQueue];
                targetList[i].renderQueue = queue + dif;
            }
        }

        if (resizePariticl)
        {
            EffectUitl.setParticleScaleMode(effectObj, true);
        }

        // Timed removal is checked here, so it only happens while the queue timer is running,
        // which needs SetRenderQueue to have been called; the time is spent once the removal starts.
        if (_leftTime != -1 && startTime != -1)
        {
           if ((Time.realtimeSinceStartup - startTime > _leftTime))
           {
               _leftTime = -1;
               dispose();
           }
        }
    }
}
