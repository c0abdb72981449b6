/// <summary>
/// Runs UI windows as a singleton: it opens, hides, layers and screen-adapts them. Each window is
/// registered in moduleDic, either as a C# component type or as a LuaWindow entry. openWindow
/// builds a C# window at once, while a Lua window goes through module loading, optional atlas
/// preloads and finally showLuaWindow; loadingLuaWinDic and loadingResWinDic mark each pending
/// stage, so a hide issued in between makes the later callbacks do nothing. Every change to the
/// visible set ends in resortLayer, which orders showList, assigns depths and decides black masks.
/// init has to run first: it registers pooled widget types, starts a half-second screen poll that
/// drives updateScreen, and subscribes to WIN_SHOW_HIDE messages that route into open and hide.
/// EquipVO answers model and hang-point queries from its item config, and DropItemData derives a
/// dropped item's display fields from a lazily built ToolVO.
/// </summary>
public class WindowMananger {
    private static WindowMananger _instance;
    /// <summary>
    /// Last screen size seen by onCheckScreenChange; both start at 0, so the first check always
    /// counts as a change.
    /// </summary>
    public int curScreenWidth;
    public int curScreenHeight;
    /// <summary>
    /// Creation counter handed to each C# window built in openWindow; it breaks ties between
    /// windows on the same layer when sorting.
    /// </summary>
    private int childIndex;
    /// <summary>
    /// Creates the instance on the first call and returns that same object on every later call.
    /// </summary>
    public static WindowMananger getInstance() {
        if (_instance == null) {
            _instance = new WindowMananger();
        }
        return _instance;
    }
    [LuaInterface.NoToLuaAttribute]
    public void init() {
        // The second argument is the capacity registered for each pooled type, for example 300 for
        // FlyNumSprite.
        PoolManager.registPoolableType(typeof(TextField), 50);
        PoolManager.registPoolableType(typeof(AtlasImage), 200);
        PoolManager.registPoolableType(typeof(Image), 30);
        PoolManager.registPoolableType(typeof(Button), 20);
        PoolManager.registPoolableType(typeof(CheckBox), 5);
        PoolManager.registPoolableType(typeof(ProgressBar), 30);
        PoolManager.registPoolableType(typeof(FlyNumSprite), 300);
        // Polls every 0.5 seconds, because screen size and orientation changes are detected by
        // comparison rather than by an event.
        FrameTimerManager.getInstance().@add("onCheckScreenChange", 0.5f, new TimeFrameItem.OnTick0(onCheckScreenChange), -1, null, 10);
        // Runs the check once right away so the UI root and scale values are set before
        // WindowDefine registers windows.
        onCheckScreenChange(0f);
        WindowDefine.initWindows();
        // From here on, every WIN_SHOW_HIDE message is routed into onWinShowHide.
        MsgUtil.addEventListener("WIN_SHOW_HIDE", new MsgUtil.funcDelegate(onWinShowHide));
    }
    [LuaInterface.NoToLuaAttribute]
    public void addWindow(string winName, object obj) {
        // Dictionary.Add throws if the name is already registered, unlike addLuaWindow, which
        // overwrites.
        moduleDic.Add(winName, obj);
    }
    public void addLuaWindow(string winName, string winClass) {
        LuaWindow luaWindow = new LuaWindow();
        luaWindow.winName = winName;
        luaWindow.windowClass = winClass;
        // The indexer replaces any existing entry, including a C# type registered for the same
        // name.
        moduleDic[winName] = luaWindow;
    }
    public void setWinTable(string winName, LuaInterface.LuaTable table) {
        // Throws KeyNotFoundException for an unregistered name; entries that are not Lua windows
        // are ignored.
        object module = moduleDic[winName];
        if (module is LuaWindow) {
            (module as LuaWindow).setWinTable(table);
        }
    }
    private void onCheckScreenChange(float deltaTime = 0f) {
        // curOrientation starts as Portrait, so a landscape device also triggers an update on the
        // first poll.
        if (curScreenWidth != UnityEngine.Screen.width || curScreenHeight != UnityEngine.Screen.height || UnityEngine.Screen.orientation != curOrientation) {
            curScreenWidth = UnityEngine.Screen.width;
            curScreenHeight = UnityEngine.Screen.height;
            curOrientation = UnityEngine.Screen.orientation;
            updateScreen();
        }
    }
    private void onWinShowHide(object obj) {
        WinParam param = obj as WinParam;
        // The action is read through ToString so that any boxed numeric type works: 1 opens, 2
        // hides, and any other value toggles depending on whether the window is currently listed
        // as shown.
        int action = int.Parse(param.action.ToString());
        if (1 == action) {
            openWindow(param.type, param.data);
            return;
        }
        if (2 == action) {
            hideWindow(param.type);
            return;
        }
        if (getShowWindow(param.type) == null) {
            openWindow(param.type, param.data);
            return;
        }
        hideWindow(param.type);
    }
    private void openWindow(string winName, object obj) {
        // Records when each open request happens, whether or not the window already exists.
        timeDic[winName] = UnityEngine.Time.realtimeSinceStartup;
        IWindow window = getShowWindow(winName);
        if (window == null) {
            object module = null;
            // A name that was never registered is treated as a Lua window whose class name equals
            // the window name.
            if (!moduleDic.ContainsKey(winName)) {
                addLuaWindow(winName, winName);
                module = moduleDic[winName];
            } else {
                module = moduleDic[winName];
            }
            if (module is LuaWindow) {
                string moduleName = LuaManager.getInstance().getModuleName(winName);
                // A Lua window with no module mapping is logged and nothing opens.
                if (moduleName == null) {
                    UnityEngine.Debug.LogError("窗口没配置 moduleRe.json  " + winName);
                    return;
                }
                if (obj != null) {
                    // The data goes to Lua through c_addWinData before the module loads, so the
                    // Lua side has it by the time openWin runs.
                    LuaInterface.LuaFunction addDataFunc = LuaManager.getInstance().getFuntion("c_addWinData");
                    if (addDataFunc != null) {
                        addDataFunc.Call<string, object>(winName, obj);
                        addDataFunc.Dispose();
                    }
                }
                // Any module other than "main" loads asynchronously and continues in
                // onLuaModuleLoaded; for "main" that callback runs directly. In both cases the
                // window is first marked as loading with 1.
                if (moduleName != "main") {
                    loadingLuaWinDic[winName] = 1;
                    LuaManager.getInstance().loadLuaModule(moduleName, new LuaLoadedCallBack(onLuaModuleLoaded), winName, obj);
                    return;
                }
                loadingLuaWinDic[winName] = 1;
                onLuaModuleLoaded(winName, winName, obj);
                return;
            }
            UnityEngine.GameObject container = ContainerUtil.getConainer("uiContainer");
            UnityEngine.GameObject winObject = UICreate.createGameObject(container, 0f, 0f, 0f);
            winObject.tag = container.tag;
            winObject.name = winName;
            // For C# windows the moduleDic value must be a System.Type for a component that
            // implements IWindow; the cast yields null otherwise.
            window = winObject.AddComponent(moduleDic[winName] as System.Type) as IWindow;
            window.winName = winName;
            window.setShowData(obj);
            window.childIndex = childIndex;
            childIndex++;
            showList.Add(window);
            resortLayer(null);
            return;
        }
        // The window is already shown, so only its data is refreshed; Lua windows also get the
        // data passed through c_addWinData.
        if (window is LuaWindow && obj != null) {
            LuaInterface.LuaFunction addDataFunc = LuaManager.getInstance().getFuntion("c_addWinData");
            if (addDataFunc != null) {
                addDataFunc.Call<string, object>(winName, obj);
                addDataFunc.Dispose();
            }
        }
        window.setShowData(obj);
    }
    private void onLuaModuleLoaded(string name, string winName, object param) {
        // The callback does nothing unless the window is still marked 1, so a hideWindow or
        // hideOtherWindow during loading, which resets the mark to 0, cancels the open.
        if (!loadingLuaWinDic.ContainsKey(winName) || loadingLuaWinDic[winName] != 1) {
            return;
        }
        loadingLuaWinDic[winName] = 0;
        // Clearing the mark first means isWindowShowing now reports true only when the window is
        // already listed or is loading resources, and in that case a second open is skipped.
        if (isWindowShowing(winName)) {
            return;
        }
        object module = moduleDic[winName];
        LuaInterface.LuaFunction setTableFunc = LuaManager.getInstance().getFuntion("setWindowTable");
        setTableFunc.Call<string>(winName);
        setTableFunc.Dispose();
        if (!preLoadDic.ContainsKey(winName)) {
            // The preload list is read from the window once and cached per name, so later opens
            // reuse it.
            preLoadDic[winName] = (module as IWindow).getPreLoadList();
        }
        System.Collections.Generic.List<PreLoadData> preLoadList = preLoadDic[winName];
        if (preLoadList != null && preLoadList.Count > 0) {
            // The counter must exist before the loop: onPreLoadComplete counts only while the key
            // is present, and completions that run synchronously inside this loop depend on it.
            loadingResWinDic[winName] = 0;
            for (int count = preLoadList.Count, i = 0; i < count; i++) {
                PreLoadData data = preLoadList[i];
                data.winName = winName;
                if (data.type == 2) {
                    string url = LanUtil.StringProfile("/uiatlas/", UrlManager.fixFileSuffix(data.resName));
                    LoadManager.getInstance().LoadModuleResource(url, new DownCompleteDelegate(onPreLoadComplete), data, null, null, 2, 20f, false);
                } else {
                    // Entries of any type other than 2 need no download and count as completed
                    // immediately.
                    onPreLoadComplete(null, data);
                }
            }
            return;
        }
        showLuaWindow(winName);
    }
    private void onPreLoadComplete(LoadRequest param, object paramObj) {
        PreLoadData data = (PreLoadData)paramObj;
        // A missing key means the window was hidden or already shown, so late completions are
        // dropped.
        if (loadingResWinDic.ContainsKey(data.winName)) {
            int loadedCount = loadingResWinDic[data.winName];
            loadedCount++;
            loadingResWinDic[data.winName] = loadedCount;
            // Example: with three preload entries the window opens on the third completion, and
            // the counter is then removed so isWindowShowing stops counting it as loading.
            if (loadedCount >= preLoadDic[data.winName].Count) {
                showLuaWindow(data.winName);
                loadingResWinDic.Remove(data.winName);
            }
        }
    }
    private void showLuaWindow(string winName) {
        object module = moduleDic[winName];
        LuaInterface.LuaFunction openFunc = LuaManager.getInstance().getFuntion("openWin");
        // Lua builds the window from its table under the shared uiContainer object.
        openFunc.Call<string, LuaInterface.LuaTable, UnityEngine.GameObject>(winName, (module as LuaWindow).getWinTable(), ContainerUtil.getConainer("uiContainer"));
        openFunc.Dispose();
        // The window is listed only after openWin returns, and resortLayer then gives it a depth.
        showList.Add(module as IWindow);
        (module as LuaWindow).setShowData(null);
        resortLayer(null);
    }
    [LuaInterface.NoToLuaAttribute]
    public void hideWindow(string winName) {
        IWindow window = getShowWindow(winName);
        if (window != null) {
            window.dispose();
            showList.Remove(window);
        }
        // Resetting the marks also cancels a Lua window that is still loading its module or
        // resources, even if it was never shown.
        loadingLuaWinDic[winName] = 0;
        if (loadingResWinDic.ContainsKey(winName)) {
            loadingResWinDic.Remove(winName);
        }
        resortLayer(null);
    }
    public void removeAllWindow() {
        for (int i = 0; i < showList.Count; i++) {
            showList[i].dispose();
        }
        showList.Clear();
        // When a screen offset is active, the LiuHaiMaskWindow is reopened right after everything
        // is cleared.
        if (GlobalVar.screenOffset > 0) {
            MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LiuHaiMaskWindow", 1));
        }
    }
    public void hideOtherWindow(LuaInterface.LuaTable table) {
        // The Lua table lists the names of windows to keep open.
        object[] keepNames = table.ToArray();
        System.Collections.Generic.List<IWindow> hideList = new System.Collections.Generic.List<IWindow>();
        for (int i = 0; i < showList.Count; i++) {
            if (!System.Linq.Enumerable.Contains<object>(keepNames, showList[i].winName)) {
                hideList.Add(showList[i]);
            }
        }
        string hideName = null;
        // Removal happens in a second pass so showList is not changed while it is being scanned.
        for (int i = 0; i < hideList.Count; i++) {
            showList.Remove(hideList[i]);
            hideName = hideList[i].winName;
            loadingLuaWinDic[hideName] = 0;
            if (loadingResWinDic.ContainsKey(hideName)) {
                loadingResWinDic.Remove(hideName);
            }
            hideList[i].dispose();
        }
        hideList.Clear();
        resortLayer(null);
    }
    public void returnToPool(UnityEngine.Transform tf) {
        if (tf == null) {
            return;
        }
        int childCount = tf.childCount;
        // Children are copied first so the walk does not depend on tf's child indices if a
        // returned object leaves tf.
        System.Collections.Generic.List<UnityEngine.Transform> children = new System.Collections.Generic.List<UnityEngine.Transform>();
        for (int i = 0; i < childCount; i++) {
            UnityEngine.Transform child = tf.GetChild(i);
            children.Add(child);
        }
        for (int i = 0; i < childCount; i++) {
            // Depth first, so descendants go back to their pools before their parent.
            returnToPool(children[i]);
        }
        if (tf != null) {
            PoolConnect connect = tf.GetComponent<PoolConnect>();
            if (connect != null && connect.isPool) {
                PoolManager.returnPoolObject(connect.poolTarget);
            }
        }
    }
    public bool isWindowShowing(string winName) {
        if (getShowWindow(winName) != null) {
            return true;
        }
        // A window counts as showing while its Lua module is loading (mark 1) or while its
        // preloads are in progress.
        if (loadingLuaWinDic.ContainsKey(winName) && loadingLuaWinDic[winName] == 1) {
            return true;
        }
        if (loadingResWinDic.ContainsKey(winName)) {
            return true;
        }
        return false;
    }
    private IWindow getShowWindow(string winName) {
        // A linear search that returns the first listed window with the name, or null.
        for (int i = 0; i < showList.Count; i++) {
            if (showList[i].winName == winName) {
                return showList[i];
            }
        }
        return null;
    }
    public bool closeTopWindow() {
        // Nothing is closed before the first configuration has loaded.
        if (ConfigManager.getInstance().firstConfigLoaded == 0) {
            return false;
        }
        IWindow topWindow = null;
        int maxDepth = 0;
        System.Collections.Generic.List<string> neverRemoveList = CommonConfig.getNeverRemoveWindow();
        System.Collections.Generic.List<string> skipRemoveList = CommonConfig.getSkipRemoveWindow();
        System.Collections.Generic.List<string> closeMainMenuList = CommonConfig.getCloseMainMenueWindow();
        for (int i = 0; i < showList.Count; i++) {
            // The comparison is strictly greater than a start of 0, so windows on the skip list
            // and windows at depth 0 are never chosen.
            if (showList[i].windowDepth > maxDepth && skipRemoveList.IndexOf(showList[i].winName) == -1) {
                maxDepth = showList[i].windowDepth;
                topWindow = showList[i];
            }
        }
        if (topWindow == null) {
            return false;
        }
        // A top window on layer 500 closes only if it is in the close-main-menu list, and nothing
        // in the never-remove list is closed; the return value tells whether a window was hidden.
        if (topWindow.layer != 500 || closeMainMenuList.IndexOf(topWindow.winName) != -1) {
            if (neverRemoveList.IndexOf(topWindow.winName) == -1) {
                hideWindow(topWindow.winName);
                return true;
            }
        }
        return false;
    }
    [LuaInterface.NoToLuaAttribute]
    public void resortLayer(string winName = null) {
        int layer = -1;
        if (winName != null) {
            IWindow window = getShowWindow(winName);
            if (window != null) {
                layer = window.layer;
            }
        }
        // Sorting orders windows by layer, then by creation order within a layer.
        showList = sort(showList);
        int layerIndex = 0;
        for (int i = 0; i < showList.Count; i++) {
            if (showList[i].layer != layer || layer == -1) {
                layer = showList[i].layer;
                layerIndex = 0;
            }
            // Depth is the layer plus 50 for each earlier window on the same layer. Example: two
            // windows on layer 100 and one on 200 get depths 100, 150 and 200, with sort positions
            // 0, 1 and 2.
            showList[i].updateWindowDepth(layer + layerIndex * 50, i);
            layerIndex++;
        }
        bool maskSet = false;
        // The walk goes from the topmost window downward. The first modal window that wants a mask
        // gets it, and if it reports setHasBlackMask, every window below it is turned off.
        // Otherwise further modal windows below can also show one.
        for (int i = showList.Count - 1; i >= 0; i--) {
            if (!maskSet && showList[i].isModel && showList[i].showBlackMask) {
                if (showList[i].setHasBlackMask) {
                    maskSet = true;
                }
                showList[i].setBlackMaskFun(true);
            } else {
                showList[i].setBlackMaskFun(false);
            }
        }
    }
    public void resetChildParent(UnityEngine.Transform tf) {
        // The true argument includes widgets on inactive objects.
        UIWidget[] widgets = tf.GetComponentsInChildren<UIWidget>(true);
        for (int count = widgets.Length, i = 0; i < count; i++) {
            widgets[i].ParentHasChanged();
        }
    }
    private bool checkWinLayer(IWindow win, IWindow normal) {
        bool result = false;
        // Returns true when win belongs after normal: a higher layer, or the same layer and a
        // larger childIndex.
        if (win.layer > normal.layer) {
            result = true;
        } else if (win.layer == normal.layer && win.childIndex > normal.childIndex) {
            result = true;
        }
        return result;
    }
    private System.Collections.Generic.List<IWindow> sort(System.Collections.Generic.List<IWindow> list) {
        int count = list.Count;
        if (count < 2) {
            return list;
        }
        // This is an in-place insertion sort that shifts only strictly later windows, so equal
        // windows keep their order; the same list object is returned.
        for (int i = 1; i < count; i++) {
            IWindow current = list[i];
            int j = i - 1;
            for (; j >= 0 && checkWinLayer(list[j], current); j--) {
                list[j + 1] = list[j];
            }
            list[j + 1] = current;
        }
        return list;
    }
    [LuaInterface.NoToLuaAttribute]
    public void updateScreen() {
        UIRoot root = ContainerUtil.getConainer("UI Root").GetComponent<UIRoot>();
        if (root == null) {
            return;
        }
        // The offset is measured only while none has been stored. It uses the safe area's y, or
        // else the height the safe area leaves out. Example: height 2400 with safe height 2300
        // gives 100.
        if (GlobalVar.screenOffset <= 0) {
            float offset = UnityEngine.Screen.safeArea.y;
            if (offset <= 0f) {
                offset = UnityEngine.Screen.height - UnityEngine.Screen.safeArea.height;
            }
            if (offset > 0f) {
                GlobalVar.screenOffset = (int)offset;
            }
            UnityEngine.Debug.Log("自适配刘海高度：" + offset.ToString());
        }
        float width = UnityEngine.Screen.width;
        if (UnityEngine.Screen.orientation == UnityEngine.ScreenOrientation.LandscapeLeft || UnityEngine.Screen.orientation == UnityEngine.ScreenOrientation.LandscapeRight || UnityEngine.Screen.orientation == UnityEngine.ScreenOrientation.LandscapeLeft) {
            // In landscape, the offset is taken off the usable width.
            width = UnityEngine.Screen.width - GlobalVar.screenOffset;
        }
        // Example: 1920 by 1080 gives a ratio of about 1.78, so the root height is fixed at
        // DEFAULT_HEIGHT and the scale is 1080 divided by it. Narrower screens scale by width
        // instead and derive a root height from it.
        if ((float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height >= 1.77f) {
            root.scalingStyle = UIRoot.Scaling.Flexible;
            root.manualHeight = MainWinDefine.DEFAULT_HEIGHT;
            root.minimumHeight = MainWinDefine.DEFAULT_HEIGHT;
            root.maximumHeight = MainWinDefine.DEFAULT_HEIGHT;
            GlobalVar.scaleRatio = UnityEngine.Screen.height * 1f / MainWinDefine.DEFAULT_HEIGHT;
        } else {
            root.scalingStyle = UIRoot.Scaling.Flexible;
            GlobalVar.scaleRatio = width * 1f / MainWinDefine.DEFAULT_WIDTH;
            int height = (int)(UnityEngine.Screen.height / GlobalVar.scaleRatio);
            root.manualHeight = height;
            root.minimumHeight = height;
            root.maximumHeight = height;
        }
        // V_width and V_height are the screen measured in UI units after scaling.
        MainWinDefine.V_width = (int)(width / GlobalVar.scaleRatio);
        MainWinDefine.V_height = (int)(UnityEngine.Screen.height / GlobalVar.scaleRatio);
        if (GlobalVar.screenOffset != 0) {
            UnityEngine.GameObject uiCamera = ContainerUtil.getConainer("Camera");
            // The camera moves by half the offset in UI units. Example: an offset of 100 at
            // scaleRatio 2 gives 25.
            float offsetX = GlobalVar.screenOffset * 0.5f / GlobalVar.scaleRatio;
            if (UnityEngine.Screen.orientation == UnityEngine.ScreenOrientation.LandscapeLeft) {
                uiCamera.transform.localPosition = new UnityEngine.Vector3(-offsetX, 0f, -5000f);
            } else if (UnityEngine.Screen.orientation == UnityEngine.ScreenOrientation.LandscapeRight) {
                uiCamera.transform.localPosition = new UnityEngine.Vector3(offsetX, 0f, -5000f);
            } else {
                uiCamera.transform.localPosition = new UnityEngine.Vector3(-offsetX, 0f, -5000f);
            }
        }
        // Listeners re-layout after the new scale and camera position are in place.
        MsgUtil.callFunc("SCREEN_RESIZE");
    }
    /// <summary>
    /// Values are either LuaWindow instances or System.Type objects for C# window components.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, object> moduleDic = new System.Collections.Generic.Dictionary<string, object>();
    private System.Collections.Generic.List<IWindow> showList = new System.Collections.Generic.List<IWindow>();
    /// <summary>
    /// 1 means a Lua module load is pending for that window, and 0 means none is pending or it was
    /// cancelled.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, int> loadingLuaWinDic = new System.Collections.Generic.Dictionary<string, int>();
    private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<PreLoadData>> preLoadDic = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<PreLoadData>>();
    /// <summary>
    /// Holds the number of preloads completed so far; the presence of a key alone marks the window
    /// as loading resources.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, int> loadingResWinDic = new System.Collections.Generic.Dictionary<string, int>();
    private UnityEngine.ScreenOrientation curOrientation = UnityEngine.ScreenOrientation.Portrait;
    private System.Collections.Generic.Dictionary<string, float> timeDic = new System.Collections.Generic.Dictionary<string, float>();
    public WindowMananger() {
    }
}
public class EquipVO : ToolVO, IPlayerEqu {
    private int _putOnType;
    public EquipVO(int id, int counts = 0, int bind = 0) : base(id, counts, bind) {
    }
    public int putOnType {
        get {
            return _putOnType;
        }
        set {
            _putOnType = value;
        }
    }
    public string getFloder() {
        return null;
    }
    public bool shieldWeapon {
        get {
            return false;
        }
    }
    public bool shieldWing {
        get {
            return false;
        }
    }
    public bool shieldMount {
        get {
            return false;
        }
    }
    public bool shieldYuanShen {
        get {
            return false;
        }
    }
    public bool noJump {
        get {
            return false;
        }
    }
    public bool noAngry {
        get {
            return false;
        }
    }
    public System.Collections.Generic.List<int> getJumpActs {
        get {
            return null;
        }
    }
    /// <summary>
    /// Model and hang-point data all come from the item config. The career argument is not read, so
    /// every career gets the same values.
    /// </summary>
    public string getModelFile() {
        return config.modelFile;
    }
    public string getModelId() {
        return config.model;
    }
    public string getModelFile2() {
        return null;
    }
    public string getModelId2() {
        return null;
    }
    public string getNormalHangPoint(int career) {
        return config.boneNameNormal;
    }
    public string getFightHangPoint(int career) {
        return config.boneNameFight;
    }
    public System.Collections.Generic.List<string> getNormalHangPoints(int career) {
        return config.boneNameNormals;
    }
    public System.Collections.Generic.List<string> getFightHangPoints(int career) {
        return config.boneNameFights;
    }
    public System.Collections.Generic.List<UnityEngine.Vector3> getNormalPos(int career) {
        return config.offsetNorPos;
    }
    public System.Collections.Generic.List<UnityEngine.Vector3> getFightPos(int career) {
        return config.offsetFightPos;
    }
    public System.Collections.Generic.List<UnityEngine.Quaternion> getNormalRot(int career) {
        return config.offsetNorRot;
    }
    public System.Collections.Generic.List<UnityEngine.Quaternion> getFightRot(int career) {
        return config.offsetFightRot;
    }
    public System.Collections.Generic.List<UnityEngine.Vector3> getNormalSca(int career) {
        return config.offsetNorSca;
    }
    public System.Collections.Generic.List<UnityEngine.Vector3> getFightSca(int career) {
        return config.offsetFightSca;
    }
    public System.Collections.Generic.List<string> exEffectList {
        get {
            // Effects are looked up by the item id as a string, and the result is null when there
            // is no hanger entry.
            PlayerHangerItem hangerItem = PlayerHangerConfig.instance.getHangerItem(id.ToString());
            if (hangerItem == null) {
                return null;
            }
            return hangerItem.effects;
        }
    }
}
public class DropItemData : ThingData {
    public int itemId;
    public int type;
    public long protectTime;
    private ToolVO _tvo;
    public bool canPickup {
        get {
            return true;
        }
    }
    private ToolVO tvo {
        get {
            // The ToolVO is built from itemId on first access and then kept, so later changes to
            // itemId are not reflected.
            if (_tvo == null) {
                _tvo = new ToolVO(itemId, 0, 0);
            }
            return _tvo;
        }
    }
    public override string nickname {
        get {
            // Reads return the item's colored name from the ToolVO, while writes go to the base
            // nickname.
            return tvo.colorName;
        }
        set {
            base.nickname = value;
        }
    }
    public int itemType {
        get {
            return tvo.type;
        }
    }
    public override string modelSrc {
        get {
            return tvo.drop_file;
        }
    }
    public override string srcCid {
        get {
            return tvo.drop_model;
        }
    }
    public string dropEffect {
        get {
            return tvo.drop_effect;
        }
    }
    public int itemColor {
        get {
            return tvo.color;
        }
    }
    /// <summary>
    /// New drops default to automatic pickup with an amount of 1.
    /// </summary>
    public bool isAutoPickUp = true;
    public int amount = 1;
    public DropItemData() {
    }
}
