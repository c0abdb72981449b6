/*
 * Loads the role-creation scene once and keeps three role setups from it, each a model, a camera
 * and an effect. These are stored in parallel lists in the order m1, m2, m3, so list index i
 * belongs to role type i+1. loadModel starts the asynchronous load or, once loaded, switches
 * straight to the requested type; setModel shows one type and hides the others, and setVisible
 * hides or shows the whole scene. Requests made before loading finishes are only recorded in
 * curType, isVisable, table and doneFun, and loadBodyComplete applies them. A frame timer keeps
 * resetting the current model's render queue while visible, and after dispose the singleton must
 * be replaced through DestoryCreateRoleModel.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

public class CreateRoleModel
{
	//职业装备动作播放链表
	private List<GameObject> actionList = new List<GameObject>();
	//职业装备动作播放链表
	private List<GameObject> showList = new List<GameObject>();
	//职业装备动作播放链表 光根
	private List<GameObject> effectList = new List<GameObject>();
    //battle动作播放链表
    private List<Animator> roleAnimatorList = new List<Animator>();

    private GameObject avatar;
    private List<Camera> cameraList;
    private U3dLoadParam curParam;
    //加载好后要调用lua函数
    private LuaTable table;

    private LuaFunction doneFun;
    //当前职业
    private int curType;
    //保存url
    private string url;

    private bool bShowAction;

    /// <summary>
    /// Listeners whose exit callback is cleared in dispose.
    /// </summary>
    private List<AnimationListener> listenerList = new List<AnimationListener>();

    private bool isVisable = true;

    private bool isLoadComplete;

    /// <summary>
    /// Real-time stamp used to throttle createRoleResetQueue to once per half second.
    /// </summary>
    private float lastSetTime;

    private static CreateRoleModel _instance;

    //加载
    private bool isLoadingModel;

    public static CreateRoleModel getInstance()
    {
        if (_instance == null)
        {
            _instance = new CreateRoleModel();
        }
        return _instance;
    }

    public void loadModel(int type,LuaTable lt,LuaFunction fun)
    {
        // The Lua callback is stored first, so before loading finishes only the latest callback is
        // kept and fires in loadBodyComplete.
        table = lt;
        doneFun = fun;
        if (isLoadComplete)
        {
            if(!isVisable)
                setVisible(true);
            if (table != null && doneFun != null)
            {
                doneFun.Call(table);
                table = null;
                doneFun = null;
            }
            setModel(type);
            return;
        }

        curType = type;

        // Repeated calls during a load only update curType; the first load's completion applies
        // it.
        if(isLoadingModel)
            return;

        isLoadingModel = true;

        url = UrlManager.fixFileSuffix("/images/loading/res/cj_all");

        int languageId = 105032;
        if (CommonUtil.isApplePlatform)
            languageId = 105035;
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 1, LoadingScreenData.getData(200, 200, LanUtil.getValue(languageId), 3)));
        // Progress updates go through OnProcessLoad and failures through OnLoadCreateRoleError.
        LoadManager.getInstance().LoadSceneUnity3d(url, loadBodyComplete, null, OnLoadCreateRoleError, OnProcessLoad);
    } 

    void OnProcessLoad(LoadRequest lr, float processValue)
    {
        int languageId = 105032;
        if (CommonUtil.isApplePlatform)
            languageId = 105035;
        // Load progress maps onto 5 to 48 of the loading bar: processValue 0.5 gives 5 + 21 = 26.
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 1, LoadingScreenData.getData(100, 5 + (int)(43 * processValue), LanUtil.getValue(languageId), 3)));
    } 

    void OnLoadCreateRoleError(LoadRequest request)
    {
        // Clearing the flag lets a later loadModel call retry the load.
        isLoadingModel = false;

        string err = "OnLoadCreateRoleError error ";
        if (request != null && request.wwwObj != null)
        {
            if (request.isTimeOut)
            {
                err += ", is time out ,";
            }
            err += request.wwwObj.error;
        }
        Debug.LogError(err);
    }

    private void loadBodyComplete(LoadRequest lr, System.Object paramObj)
    {
        isLoadingModel = false;

        curParam = LoadManager.getInstance().getResource(lr, CreateRoleSceneController.createRoleSceneName) as U3dLoadParam;
        avatar = curParam.getGameObject("cj_all");
        Transform cj_all_m1 = avatar.transform.Find("m1");
        Transform cj_all_m2 = avatar.transform.Find("m2");
        Transform cj_all_m3 = avatar.transform.Find("m3");

        // Runs once now and then on the frame timer, so the render queue is set without waiting
        // for the first tick.
        createRoleResetQueue();
        FrameTimerManager.getInstance().add("createRole_SetRenderQueue", 0.01f, createRoleResetQueue, -1);
        cameraList = new List<Camera>();
        cameraList.Add(cj_all_m1.Find("10005@Camera").gameObject.GetComponent<Camera>());
        cameraList.Add(cj_all_m2.Find("20005@Camera").gameObject.GetComponent<Camera>());
        cameraList.Add(cj_all_m3.Find("30005@Camera").gameObject.GetComponent<Camera>());


        //去掉场景里的音频listener
        
        for (int i = 0; i < cameraList.Count; i++)
        {
            // Removes AudioListener components from the three scene cameras.
            AudioListener s = cameraList[i].GetComponent<AudioListener>();
            if (s != null)
            {
                GameObject.Destroy(s);
            }
        }

        AnimationListener AnimaListener = null;
        GameObject con = null;
        GameObject conCamera = null;
        GameObject conEffect = null;
        Animator roleAnimator = null;
        // Index 1 to 3 picks the m1, m2 or m3 branch, and each list gets one entry per role in
        // that order, which setModel relies on.
        for (var i = 1; i < 4; i++)
        {
            if (i == 1)
            {
                con = cj_all_m1.Find("m1_chuangjue").gameObject;
                conCamera = cj_all_m1.Find("10005@Camera").gameObject;
                conEffect = cj_all_m1.Find("busizu_chuangjue").gameObject;
            }
            else if (i == 2)
            {
                con = cj_all_m2.Find("m2_chuangjue").gameObject;
                conCamera = cj_all_m2.Find("20005@Camera").gameObject;
                conEffect = cj_all_m2.Find("qumoshi_chuangjue").gameObject;
            }
            else
            {
                con = cj_all_m3.Find("m3_chuangjue").gameObject;
                conCamera = cj_all_m3.Find("30005@Camera").gameObject;
                conEffect = cj_all_m3.Find("daoshi_chuangjue").gameObject;
            }
            actionList.Add(con);
            showList.Add(conCamera);
            effectList.Add(conEffect);
            AnimaListener = con.GetComponent<AnimationListener>();
            if (AnimaListener == null)
            {
                AnimaListener = con.AddComponent<AnimationListener>();
            }
            AnimaListener.onExitAnimation = onExitAnimation;
            listenerList.Add(AnimaListener);
            roleAnimator = con.GetComponent<Animator>();
            // AlwaysAnimate keeps animators updating even when their model is not rendered.
            roleAnimator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
            roleAnimatorList.Add(roleAnimator);
        }

        // Hides the loading screen, fires any pending Lua callback once, then applies the latest
        // requested visibility or role type.
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 2));
        isLoadComplete = true;
        if (table != null && doneFun != null)
        {
            doneFun.Call(table);
            table = null;
            doneFun = null;
        }
        if(!isVisable)
            setVisible(isVisable);
        else
        {
            setModel(curType);
        }
    }

    private void createRoleResetQueue(float deltaTime = 0)
    {
        int frameNum = Time.frameCount;
        if (avatar == null)
        {
            return;
        }
      
        // Calls within 0.5 seconds of the previous run return early, so the frame timer's frequent
        // ticks do real work about twice a second.
        if (Time.realtimeSinceStartup - lastSetTime < 0.5f)
        {
            return;
        }

        lastSetTime = Time.realtimeSinceStartup;
        int num = actionList.Count;
        // Only a type from 1 to the number of loaded roles is handled; 0 or an out-of-range type
        // skips the reset.
        if (curType > 0 && curType <= num)
        {

            Renderer[] rArr = actionList[curType - 1].GetComponentsInChildren<Renderer>();
            if (rArr != null)
            {
                for (int i = 0; i < rArr.Length; i++)
                {
                    // Reading material gives each renderer its own material instance before its
                    // queue is set to 3000.
                    rArr[i].material.renderQueue = 3000;
                }
            }
        }
    }

    //动画播放完成回调
    void onExitAnimation()
    {
        bShowAction = false;
    }

    public void setModel(int type)
    {
        // The previous role's sound is stopped before curType changes, since StopAudio needs the
        // old type.
        if (curType > 0)
        {
            StopAudio(curType);
        }
        curType = type;
        // Before loading only the type is stored; loadBodyComplete later calls setModel with it.
        if (avatar == null)
        {
            return;
        }

        // rotationModel stays blocked until the animation listener calls onExitAnimation.
        bShowAction = true;

        for (int i = 0; i < actionList.Count; i++)
        {
            // The chosen role gets effect, model and camera enabled and animator action 1. The
            // others lose effect and camera and get action 0, and their model is toggled off and
            // back on.
            if (i == curType - 1)
            {
                effectList[i].SetActive(true);
                actionList[i].SetActive(true);
                showList[i].SetActive(true);
                roleAnimatorList[i].SetInteger("action", 1);
            }
            else
            {
                effectList[i].SetActive(false);
                actionList[i].SetActive(false);
                actionList[i].SetActive(true);
                showList[i].SetActive(false);
                roleAnimatorList[i].SetInteger("action", 0);
            }
            // Every model's rotation is reset, undoing any rotationModel turn.
            actionList[i].transform.localEulerAngles = Vector3.zero;
        }
        if (curType > 0)
        {
            AudioManager.play("chuangjue" + curType);
        }
    }

    //模型是否显示 用于loginWindow关闭时调用 清除每次显示的开销　将控制移动到lua 只控制显示隐藏
    public void setVisible(bool b)
    {
        isVisable = b;

        // Before loading only the flag is stored; loadBodyComplete applies it.
        if (!isLoadComplete) {
            return;
        }
        if (avatar != null)
        {
            avatar.gameObject.SetActive(b);
            if (!b)
            {
                FrameTimerManager.getInstance().removeCallback(createRoleResetQueue);
            }
            else
            {
                createRoleResetQueue();
                FrameTimerManager.getInstance().add("createRole_SetRenderQueue", 0.01f, createRoleResetQueue, -1);
            }
        }
        
        // Hiding stops the role sound, moves UI Root back to x 0 and switches off every role part;
        // showing moves UI Root to x 10.
        if (!b)
        {
            StopAudio(curType);

            GameObject root = ContainerUtil.getConainer("UI Root");
            if (root != null) {
                root.gameObject.transform.localPosition = new Vector3(0, 0, 0);
            }

            for (int i = 0; i < actionList.Count; i++)
            {
                actionList[i].SetActive(false);
                showList[i].SetActive(false);
                effectList[i].SetActive(false);
                roleAnimatorList[i].SetInteger("action", 0);
            }

        }
        else
        {
            GameObject root = ContainerUtil.getConainer("UI Root");
            if (root != null) {
                root.gameObject.transform.localPosition = new Vector3(10, 0, 0);
            }
        }

    }

    public float modellocalEulerAngles
    {
        get
        {
            if (!isLoadComplete)
            {
                return 0;
            }
            // Relies on curType being at least 1 once loaded.
            return actionList[curType - 1].transform.localEulerAngles.y;
        }
        
    }

    //左右旋转模型
    public void rotationModel(float rotNum)
    {
        //动画未转完
        if (!isLoadComplete || bShowAction)
        {
            return;
        }
        // Only the y angle is replaced; x and z keep their current values.
        Vector3 v3 = actionList[curType - 1].transform.localEulerAngles;
        actionList[curType - 1].transform.localEulerAngles = new Vector3(v3.x, rotNum, v3.z);
    }

    private void StopAudio(int type)
    {
        AudioManager.stopLogin("chuangjue" + type);

    }
    
    public void dispose()
    {
        // The render-queue timer and the pending load callback are removed before the scene
        // resource is returned and the avatar destroyed.
        isLoadComplete = false;
        FrameTimerManager.getInstance().removeCallback(createRoleResetQueue);

        GameObject root = ContainerUtil.getConainer("UI Root");
        if (root != null)
        {
            root.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        }
            
        if (listenerList!=null)
        {
            for (int j=0; j < listenerList.Count; j++)
            {
                listenerList[j].onExitAnimation = null;
            }
            listenerList.Clear();
            listenerList = null;
        }
        
        StopAudio(curType);
        
        table = null;
            doneFun = null;
        if(url!=null)
        {
            LoadManager.getInstance().removeLoad(url, loadBodyComplete);
            url = null;
        }
        if(curParam != null)
        {
            LoadManager.getInstance().returnResource(curParam, CreateRoleSceneController.createRoleSceneName);
            curParam = null;
        }
        if (null != avatar)
        {
            avatar.transform.parent = null;
            EffectUitl.disposeMaterial(avatar.transform);
            GameObject.Destroy(avatar);
            avatar = null;
        }

        // The lists are set to null, so this instance cannot load again; DestoryCreateRoleModel
        // drops it so getInstance builds a new one.
        if (actionList != null)
        {
            actionList.Clear();
            actionList = null;
        }
        if (showList!=null)
        {
            showList.Clear();
            showList = null;
        }

        if (effectList!=null)
        {
            effectList.Clear();
            effectList = null;
        }

        if (roleAnimatorList!=null)
        {
            roleAnimatorList.Clear();
            roleAnimatorList = null;
        }

        if (cameraList!=null)
        {
            cameraList.Clear();
            cameraList = null;
        }

        AudioManager.removeAllSound(true);
    }

    /// <summary>
    /// Disposes and forgets the singleton; the next getInstance creates a fresh instance.
    /// </summary>
    public static void DestoryCreateRoleModel() 
    {
        if (_instance != null)
        {
            _instance.dispose();
            _instance = null;
        }
    }
}
