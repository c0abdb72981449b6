/*
 * Shows a UserPlayer model under a parent GameObject and applies stored placement, action, gray
 * shading and render order once its body has loaded. init must run first, because the Avatar
 * property dereferences the model it creates; init also registers updateModel as the load-complete
 * hook. Setters store their value in a field so that updateModel can apply it later, and they also
 * apply it at once if the avatar already exists. Dragging on an optional background starts a frame
 * timer that turns the avatar around Y. SetRenderQueue starts a second repeating timer that remaps
 * material render queues relative to a UI widget's draw call, and dispose removes both timers.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LuaInterface;

public class ModelPlayer {
    /// <summary>
    /// Replaced on every init after the old one is disposed; Avatar returns its root.
    /// </summary>
    private UserPlayer playerModel;
    
    public UsData modelData;
    private GameObject _parent;
    private Vector3 _position;
    private Vector3 _angle;
	/// <summary>
	/// Set by setDir and by drag rotation; once true, later init calls keep the existing _angle and
	/// ignore their angle argument.
	/// </summary>
	private bool isSetAngle=false;
    private float _scale;
    public LoadCallback _loadCallback;
    private int _aciton;
    /// <summary>
    /// Only takes effect after setGray has set hasSetGray.
    /// </summary>
    private bool _gray = true;
    private bool _rotEnable;
    private AtlasImage rotBg;
    private Dictionary<int, Shader> shaderDic = new Dictionary<int, Shader>();
    private string _grayShader = "Transparent_Gray";
    /// <summary>
    /// Minimum seconds between render-queue rewrites in ResetQueue; init sets it to 0.001 and
    /// ResetQueue raises it to 1 once 8 seconds have passed since init.
    /// </summary>
    private float intervalTime = 0.01f;

    /// <summary>
    /// -1 means no explicit queue has been set.
    /// </summary>
    private int _renderQueue = -1;
    public delegate void LoadCallback();
    public ModelPlayer() {
    }

    /// <summary>
    /// The function is called once after the next body load, with the table as its only argument,
    /// and then both are cleared.
    /// </summary>
    public void addLuaLoadedCallBack(LuaTable tb, LuaFunction lf) {
        callBackTable = tb;
        callBackFun = lf;
    }
    public void init(GameObject parent, Vector3 position, Vector3 angle, UsData data, LoadCallback loadCallBack = null, float scale = 1.5f) {
        _parent = parent;
        _position = position;
		if(isSetAngle==false)
		{
         _angle = angle;
		}
        _scale = scale;
        _loadCallback = loadCallBack;

        // Shadows are turned off on the caller's data object itself before it is stored.
        data.showShadow = false;
        this.modelData = data;
		modelData.space_id = PlayerData.getInstance().data.space_id;
        isFinishLoad = false;
		// Disposes any model from an earlier init, so repeated init calls do not stack models
		// under the parent.
		if (playerModel != null)
		{
			playerModel.dispose();
		}
		playerModel = new UserPlayer (parent);
		playerModel.parent = parent;
		playerModel.stateCanChange = false;
		playerModel.data = this.modelData;
        playerModel.anData.IsUI = modelData.IsUI;
        // Placement, action, callbacks and gray are applied in updateModel when this fires, not
        // here.
        playerModel.loadBodyCompleteCallBack = updateModel;
        playerModel.loadBody();
        // Restarts the render-queue throttle: the next ResetQueue runs at once, and the 8-second
        // window of near-every-tick updates starts now.
        lastSetTime = 0;
        intervalTime = 0.001f;
        intervalSetTime = Time.realtimeSinceStartup;

    }

    /// <summary>
    /// px and py are offsets from the model position; for example, _position.x 100 with px -50 puts
    /// the background at x 50. Alpha 0.01 keeps it almost invisible.
    /// </summary>
    public void setRotEnable(bool val, float px, float py, int width, int height, int depth) {
        if (val) {
            // The background is created once and reused by later calls.
            if (rotBg == null) {
                rotBg = UICreate.createUIAtlasImage(_parent, "iconantlas1", "xxpzdi", 0, 0);
                rotBg.mainContent.name = "rotBg";
            }
            rotBg.SetDimensions(width, height);
            rotBg.setDepth(depth);
            rotBg.setLocation(_position.x + px, _position.y + py);
            rotBg.mainContent.transform.localScale = Vector3.one;
            rotBg.alpha = 0.01f;
            // Handlers are added only when switching from disabled to enabled, so repeated calls
            // with true do not register them twice.
            if (_rotEnable != val) {
                rotBg.addClickFuntion(onMouseDown);
                rotBg.addMouseUpFuntion(onMouseUp);
            }
        } else {
            if (rotBg != null) {
                rotBg.removeClickFuntion(onMouseDown);
                rotBg.removeClickFuntion(onMouseUp);
                rotBg.clearListener();
            }
        }
        _rotEnable = val;
    }
    bool isRotStart;
    float startRot, startPos;
    /// <summary>
    /// Records the mouse x and avatar yaw at press time; the timer callback rotates the avatar
    /// relative to these values until mouse-up removes it.
    /// </summary>
    private void onMouseDown(GameObject go) {
        if (Avatar == null) {
            return;
        }
        if (!isRotStart) {
            isRotStart = true;
            startPos = Input.mousePosition.x;
            startRot = Avatar.transform.localEulerAngles.y;
            FrameTimerManager.getInstance().add("modelRot", .001f, onModelRoting, -1, null,10);
        }
    }
    private void onMouseUp(GameObject go) {
        if (isRotStart) {
            isRotStart = false;
            FrameTimerManager.getInstance().removeCallback(onModelRoting);
        }
    }

    /// <summary>
    /// One degree per pixel of horizontal drag. For example, a start yaw of 30 with the mouse 50 px
    /// to the right gives 30 - 50 = -20. The dragged yaw is not copied into _angle.
    /// </summary>
    void onModelRoting(float val) {
        var offset = Input.mousePosition.x - startPos;
        var nowRot = startRot - offset;
        isSetAngle = true;
        Avatar.transform.localEulerAngles = new Vector3(0, nowRot, 0);
    }
    /// <summary>
    /// The model is disposed but playerModel is not cleared, so Avatar can still be read
    /// afterwards.
    /// </summary>
    public void dispose() {
        if (playerModel != null) {
            playerModel.dispose();
        }
        if (rotBg != null) {
            rotBg.dispose();
            rotBg = null;
        }
        FrameTimerManager.getInstance().removeCallback(onModelRoting);
        FrameTimerManager.getInstance().removeCallback(ResetQueue);

    }
    /// <summary>
    /// Before load the value is only stored. After load it is written to every renderer under
    /// _parent, not just the avatar; in Unity, reading Renderer.material gives each renderer its
    /// own material instance.
    /// </summary>
    public void setRenderQueue(int index) {
        this._renderQueue = index;
        if(this._renderQueue == -1) {
            return;
        }
        if (isFinishLoad) {
            Renderer[] renders = this._parent.GetComponentsInChildren<Renderer>();
            int i, len = renders.Length;
            for (i = 0; i < len; i++) {
                renders[i].material.renderQueue = _renderQueue;
            }
        }
    }
    /// <summary>
    /// If the parent is gone, the loaded avatar is destroyed and isFinishLoad stays false.
    /// </summary>
    private void updateModel() {
        if (_parent == null) {
            GameObject.Destroy(Avatar);
            return;
        }
        isFinishLoad = true;
        if (modelData.IsUI) {
            // Layer 5 is Unity's built-in UI layer; non-UI models take the parent's layer instead.
            EffectUitl.transLayer(Avatar, 5);
        } else {
            Avatar.layer = _parent.layer;
        }

        Avatar.transform.parent = _parent.transform;
        Avatar.transform.localScale = Vector3.one * _scale;
        Avatar.transform.localPosition = _position;
        Avatar.transform.localEulerAngles = _angle;
        
        EffectUitl.resetShader(Avatar.transform);
        // Replays the last action from setAction, which could not be applied before the avatar
        // existed.
        setAction(_act);
        // Each callback is cleared after it is called, so it fires once per init.
        if (_loadCallback != null) {
            _loadCallback();
            _loadCallback = null;
        }
        if (callBackTable != null && callBackFun != null) {
            callBackFun.Call(callBackTable);
            callBackTable = null;
            callBackFun = null;
        }

        // Gray is reapplied on load only if setGray has been called and gray is on.
        if (hasSetGray && _gray) {
            setGray(_gray);
        }
    }
    
    private void initModelShader() {
        if (playerModel == null || playerModel.avatar == null || CommonUtil.lanType != 3) {
            return;
        }

        Shader hideShader = null;
        PlayerHangerItem angleData = PlayerHangerConfig.instance.getHangerItem(modelData.modelSrc);
        if (angleData != null && !string.IsNullOrEmpty(angleData.hideShader)) {
            hideShader = ShaderMananger.getInstance().getShader(angleData.hideShader);
            int len = playerModel.avatar.transform.childCount;
            int i;
            for (i = 0; i < len; i++) {
                SkinnedMeshRenderer skm = playerModel.avatar.transform.GetChild(i).GetComponent<SkinnedMeshRenderer>();
                if (skm != null) {
                    skm.material.shader = hideShader;
                    skm.material.color = Color.white;
                }
            }
        }
    }


    public void setPosition(float pos_x, float pos_y, float pos_z) {
        _position = new Vector3(pos_x, pos_y, pos_z);
        if (Avatar != null) {
            Avatar.transform.localPosition = _position;
        }
    }

    public Vector3 getPosition() {
        return _position;
    }

    /// <summary>
    /// The yaw is 90 - dir; for example, dir 0 gives yaw 90 and dir 90 gives yaw 0.
    /// </summary>
    public void setDir(int dir) {
        _angle = new Vector3(0, 90 - dir, 0);
		isSetAngle = true;
        if (Avatar != null) {
            Avatar.transform.localEulerAngles = _angle;
        }
    }

    public GameObject Avatar {
        get {
            return playerModel.root;
        }
    }
    int _act;
	/// <summary>
	/// Stored in _act so updateModel can replay it after load.
	/// </summary>
	public void setAction(int act) {
        _act = act;
        if (Avatar != null) {
            playerModel.forceUpdate(act, false, -1, 0, false, -1, 0);
        }
    }
    private UsData usData;
    /// <summary>
    /// Before load the data is only kept in usData.
    /// </summary>
    public void updateBody(UsData data) {
        usData = data;
        if (isFinishLoad) {
            updateBody();
        }
    }

    private void updateBody() {
        if (usData == null) {
            return;
        }
        playerModel.data = usData;
    }

    /// <summary>
    /// Gray is reapplied after changing visibility when it is on.
    /// </summary>
    public void setActive(bool show) {
        if (playerModel != null && playerModel.avatar != null) {
            playerModel.avatar.SetActive(show);
            if (hasSetGray && _gray)
            {
                setGray(_gray);
            }
        }
    }

    #region Render Queue
    private UIWidget widget;
    private int offset;
    private int sortType;
    private int renderQueue;
    float lastSetTime;
    ShaderLoadParam slp;
    bool hasSetGray;
    string _shaderUrl;


    /// <summary>
    /// Draw-call queue plus offset; for example, 3000 + 1 gives 3001. Without a draw call it
    /// returns the last cached value, which starts at 0 and which ResetQueue treats as not ready.
    /// </summary>
    private int FinalRenderQueue {
        get {
			if(widget != null && widget.drawCall != null)
			{
            	renderQueue = widget.drawCall.finalRenderQueue + offset;
			}
			return renderQueue;
        }
    }
    float intervalSetTime;
    /// <summary>
    /// 必须在特效加载完成后调用
    /// </summary>
    /// <param name="sc"></param>
    /// <param name="widget"></param>
    /// <param name="offset"></param>
    /// <param name="sortType">一般取1，当模型效果和UI有冲突时取2，例如改变人物顶点颜色</param>
    public void SetRenderQueue(SimpleComponent sc, int offset = 1, int sortType = 2) {
        if (sc == null || sc.widget == null) {
            return;
        }
        widget = sc.widget;
        this.offset = offset;
        this.sortType = sortType;
        isResetQueue = true;
        ResetQueue();
        FrameTimerManager.getInstance().add("UIEffect_SetRenderQueue", 0.01f, ResetQueue, -1, null, 10);
    }
    bool isResetQueue;

    /// <summary>
    /// Runs every timer tick, but returns early unless SetRenderQueue has run and the throttle
    /// interval has passed.
    /// </summary>
    private void ResetQueue(float deltaTime = 0) {
        int index = Time.frameCount;
        if (Avatar == null || isResetQueue == false) {
            return;
        }
        if(Time.realtimeSinceStartup - lastSetTime < intervalTime) {
            return;
        }
        // About 8 seconds after init, the rewrite rate drops to once per second.
        if(Time.realtimeSinceStartup - intervalSetTime > 8) {
            intervalTime = 1;
        }
        int rQueue = FinalRenderQueue;
        if (rQueue == 0) {
            return;
        }
        List<int> rendersQueue = new List<int>();
        List<Material> meterial = new List<Material>();
        // In Unity, Renderer.materials returns per-renderer material instances, so the edits below
        // affect only this avatar.
        Renderer[] renderers = Avatar.GetComponentsInChildren<Renderer>();
        for (int i = 0, len = renderers.Length; i < len; i++) {
            Material[] mats = renderers[i].materials;
            for (int j = 0; j < mats.Length; j++) {
                meterial.Add(mats[j]);
                int queue = mats[j].renderQueue;
                if (!rendersQueue.Contains(queue)) {
                    rendersQueue.Add(queue);
                }
            }
        }
        // Sort type 1 flattens every material to the same queue.
        if (sortType == 1) {
            for (int i = 0, len = meterial.Count; i < len; i++) {
                meterial[i].renderQueue = rQueue;
                lastSetTime = Time.realtimeSinceStartup;
            }
        } else {
            // Sort type 2 keeps relative order by ranking the distinct queues. For example, queues
            // 3000, 2450 and 3000 with rQueue 3100 become 3101, 3100 and 3101. A second pass with
            // the same rQueue gives the same values.
            rendersQueue.Sort();
            Dictionary<int, int> sortDic = new Dictionary<int, int>();
            for (int i = 0, len = rendersQueue.Count; i < len; i++) {
                sortDic.Add(rendersQueue[i], i);
            }
            for (int i = 0, len = meterial.Count; i < len; i++) {
                int val = sortDic[meterial[i].renderQueue];
                meterial[i].renderQueue = rQueue + val;
                lastSetTime = Time.realtimeSinceStartup;
            }
        }
        EffectUitl.setParticleScaleMode(Avatar, true);
        // The layer is reset at most once per second.
        if (Time.realtimeSinceStartup - resetLayerTime > 1) {
            resetLayerTime = Time.realtimeSinceStartup;
            EffectUitl.transLayer(Avatar, 5);
        }
    }
    float resetLayerTime;
    private bool isFinishLoad;
    #endregion
    #region Gray

    /// <summary>
    /// The first call loads the shader bundle and returns; onShaderLoaded then applies the state.
    /// Later calls apply it at once.
    /// </summary>
    public void setGray(bool val) {
        hasSetGray = true;
        _gray = val;
        if (slp == null) {
            _shaderUrl = UrlManager.fixFileSuffix("/shader/shader");
            LoadManager.getInstance().LoadShader(_shaderUrl, onShaderLoaded);
            return;
        }
        resetGrayState();
    }

    private void onShaderLoaded(LoadRequest param, object paramObj) {
        slp = LoadManager.getInstance().getResource(param, "UIEffect") as ShaderLoadParam;
        resetGrayState();
    }

    /// <summary>
    /// Does nothing until both the avatar and the shader bundle are available.
    /// </summary>
    private void resetGrayState() {
        if (Avatar == null || slp == null) {
            return;
        }
        if (_gray) {
            Shader shader = slp.getShader(_grayShader);
            if(shader != null) {
                // The same shaderDic is passed when setting and when clearing the gray shader, so
                // both calls share one dictionary.
                EffectUitl.setShader(Avatar.transform, shaderDic, shader);
            }
            
        } else {
            EffectUitl.setShader(Avatar.transform, shaderDic, null, 0, null, true);
        }
        // A negative lastSetTime lets the next ResetQueue pass the throttle, so queues are
        // reapplied right after the shader swap if SetRenderQueue has run.
        lastSetTime = -1;
        ResetQueue();
    }
    #endregion
    LuaTable callBackTable;
    LuaFunction callBackFun;
}
