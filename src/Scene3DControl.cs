/*
 * Loads a map's navigation data and then its additive Unity scene behind a loading screen, and
 * answers path, ground and safe-area queries against that navigation data. Open3DScene starts a
 * chain in which each load callback starts the next step: navigation file, then scene bundle, then
 * an async scene load polled by a frame timer. Along the way the loading bar moves from 0 through
 * 5, 48 and 88 to 98. Every success or error path ends in _LoadCompleteCallBack, which calls the
 * caller's delegate with 0 or error 111500. DestoryCurrScene sets currSceneId to 0, and pending
 * callbacks check it to drop stale results.
 */
using System;


using System.Collections.Generic;

using UnityEngine;


using UnityEngine.SceneManagement;

using Assets.scripts.dalvanex;

using dalvanex.geom;

using System.Linq;



public class Scene3DControl

{

    private static Scene3DControl _instance;

    //GameObject名字

    public const string GAME_OBJECT_NAME = "Scene3DControl";
    //场景坐标取整偏移
    public static int[] paramXList = new int[3]{0,-1,1};

    //--3d场景加载完成后的回调--//

    public delegate void LoadScene3DCompleteDelegate(int errorId);



    public static Scene3DControl getInstance()

    {

        if (_instance == null)

        {

            _instance = new Scene3DControl();

        }

        return _instance;

    }



    //分场景加载

    private LoadScene3DCompleteDelegate compFunc;

    /// <summary>
    /// Zero means no map is open; callbacks and progress updates check it to tell that the map was
    /// destroyed during a load.
    /// </summary>
    private int currSceneId = 0;

    private string currSceneName = null;

    private AsyncOperation async = null;

    private string scenePath;

    private LoadParam sceneRes;

    //min场景加载时间，场景加载可能没有进度条返回，需要一个最小运行时间保证进度条可以至100
    private const int MIN_TIME = 1;
    //--当前场景的地图配置--//
    private MapConfigData _mapConfig;

    public MapConfigData MapConfig
    {
        get{ return _mapConfig;}
        set{_mapConfig = value;}
    }

    //0未加载，1加载中，2加载完成
    private int _loadState = 0;

    /// <summary>
    /// Text id for the loading screen. loadMpt and loadSceneRes choose it again at each step, and
    /// the Apple check comes last each time, so it wins.
    /// </summary>
    private int _lanNum = 0;

    //地图中是否只需要加载地图数据
    private bool justMpt = false;

    private string mptPath;

    public MptLoadParam mptRes;



    /// <summary>
    /// Start of the current load; the progress poll uses it to keep the bar moving for at least
    /// MIN_TIME seconds.
    /// </summary>
    private float starLoadTime;

    public void Open3DScene(int mapId,LoadScene3DCompleteDelegate compFunc)

    {
        GlobalVar.isMapLoading = true;


        this.compFunc = compFunc;



        MapConfigData mapdata = MapConfigData.getConfigData(mapId);

        string sceneName = mapdata.scene;

        //--这个地图没有场景文件--// 

        if (string.IsNullOrEmpty(sceneName))

        {

            // A map with no scene name reports 111500 right away, through the same callback that
            // also updates the bar.
            _LoadCompleteCallBack(111500);
            return;

        }



        //--相同地图不重复加载--//

        if (currSceneId == mapId)

        {

            // Opening the map id that is already open only reports success. Nothing is reloaded,
            // even if the earlier load is still running.
            _LoadCompleteCallBack(0);

            return;

        }

        // Cancels and releases whatever the previous map still holds before the new id, name and
        // config are stored.
        DestoryCurrScene();

        currSceneId = mapId;

        currSceneName = sceneName;


        _mapConfig = mapdata;



        _lanNum = 105033;

        if (CommonUtil.isApplePlatform)

        {

            _lanNum = 105035;

        }


		MsgUtil.callFunc ("WIN_SHOW_HIDE", WinParam.getWinParam ("LoadingScreenWindow", 1, LoadingScreenData.getData (100, 0, LanUtil.getValue (_lanNum), 3)));



        starLoadTime = Time.realtimeSinceStartup;



        loadMpt();


    }



    public int isMapLoading()

    {

        // Returns -1 with no map open and 1 while any load step is pending or once the scene has
        // finished loading. In every other case it returns 0.
        if (currSceneId == 0) return -1;

        if (LoadManager.getInstance().isLoading(mptPath, onMptLoaded)) return 1;

        if (LoadManager.getInstance().isLoading(scenePath, OnServerResLoadComplete)) return 1;

        if (FrameTimerManager.getInstance().hasFunction(OnLoadSceneProgressFrame) != -1) return 1;

        if (_loadState == 2) return 1;

        return 0;

    }



    public void showSceneMesh(bool val)

    {

        if (val)

        {

            var go = ContainerUtil.getConainer("MapMeshObj");

            if (go ==null)

            {

                go = UICreate.createGameObject(null);

                go.name = "MapMeshObj";

            }

            go.SetActive(true);

            int i = 0;

            var filter = go.GetComponent<MeshFilter>();

            if (filter == null) filter = go.AddComponent<MeshFilter>();

            if(go.GetComponent<MeshRenderer>()==null) go.AddComponent<MeshRenderer>();

            var mesh = filter.mesh;

            // Needs navigation data to be loaded. Vertices are scaled down by 100, each cell gives
            // one triangle's three vertex indices, and the mesh is drawn with the wireframe
            // material.
            var len = mptRes.mapData.verList.Count;

            Vector3[] vers = new Vector3[len];

            for (i = 0; i < len; i++)

            {

                vers[i] = mptRes.mapData.verList[i]/100;

            }

            len = mptRes.mapData.cellList.Count;

            int[] tris = new int[len * 3];

            for (i = 0; i < len; i++)

            {

                tris[i * 3] = mptRes.mapData.cellList[i].p1_index;

                tris[i * 3 + 1] = mptRes.mapData.cellList[i].p2_index;

                tris[i * 3 + 2] = mptRes.mapData.cellList[i].p3_index;

            }

            mesh.Clear();

            mesh.vertices = vers;

            mesh.triangles = tris;

            go.GetComponent<MeshRenderer>().material = ShaderMananger.getInstance().getMaterial("wireframe");
        }

        else

        {

            var go = ContainerUtil.getConainer("MapMeshObj");

            if (go != null)

            {

                go.SetActive(false);

            }

        }



    }



    public void DestoryCurrScene()

    {

        LogManager.getInstance().showLog("DestoryCurrScene:"+currSceneName);
        // The Unity scene is unloaded here only after it has fully loaded. A scene still loading
        // is left to onAsyncDone, which unloads it when it finishes if currSceneId is still 0
        // then.
        if(_loadState==2 && !string.IsNullOrEmpty(currSceneName))

        {

            SceneManager.UnloadSceneAsync(currSceneName);

            currSceneName = null;

        }

        if (scenePath != null)

        {

            // For both the scene bundle and the navigation file, pending loads are cancelled and
            // held resources are returned under the GAME_OBJECT_NAME key.
            LoadManager.getInstance().removeLoad(scenePath, OnServerResLoadComplete);

            scenePath = null;

        }

        if (sceneRes != null)

        {

            LoadManager.getInstance().returnResource(sceneRes, GAME_OBJECT_NAME);

            sceneRes = null;

        }


        if (mptPath != null)

        {

            LoadManager.getInstance().removeLoad(mptPath, onMptLoaded);

            mptPath = null;
        }



        if (mptRes != null)

        {

            LoadManager.getInstance().returnResource(mptRes, GAME_OBJECT_NAME);

            mptRes = null;

        }







        // Resetting the id and state makes in-flight callbacks ignore their results and makes
        // isMapLoading report -1.
        currSceneId = 0;

        _loadState = 0;







    }



    private void loadMpt()

    {

        mptPath = _mapConfig.res_mpt;

        // The loading text depends on whether the file check returns 2; the Apple branch then
        // replaces either choice.
        if (UrlManager.isNewestFileInInlay(mptPath) == 2)

        {

            _lanNum = 105031;

        }

        else

        {

            _lanNum = 105033;

        }

        if (CommonUtil.isApplePlatform)

        {

            _lanNum = 105035;

        }



        // Requests the navigation file. onMptLoaded continues the chain on success, and
        // onLoadMptError ends it with error 111500.
        LoadManager.getInstance().Load(14, mptPath, onMptLoaded, null, 99, onLoadMptError, null);



    }

    private void onLoadMptError(LoadRequest request)

    {

        LogManager.getInstance().showLog("onLoadMptError:"+request.url);
        _LoadCompleteCallBack(111500);





    }



    private void onMptLoaded(LoadRequest lr, System.Object obj)

    {

        // A result that arrives after DestoryCurrScene is only logged and then ignored.
        if (currSceneId == 0)

        {

            LogManager.getInstance().showLog("onMptLoaded:"+lr.url);

            return;

        }






        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 1, LoadingScreenData.getData(100, 5, LanUtil.getValue(_lanNum), 3)));



        mptRes = LoadManager.getInstance().getResource(lr, GAME_OBJECT_NAME) as MptLoadParam;

        // Scene bundle loading starts as soon as the navigation data arrives. With justMpt the
        // delegate is called now, and the later steps skip their progress updates and their own
        // final callback.
        loadSceneRes();
        if (justMpt) {
            _LoadCompleteCallBack (0);
        }


    }



    private void loadSceneRes()

    {
        _loadState = 1;
        scenePath = UrlManager.fixFileSuffix(_mapConfig.res_ab);

        if (UrlManager.isNewestFileInInlay(scenePath) == 2)
        {
            _lanNum = 105031;
        }
        else
        {
            _lanNum = 105033;
        }
        if (CommonUtil.isApplePlatform)
        {
            _lanNum = 105035;
        }



        // OnProcessLoad maps bundle progress onto 5 to 48 of the bar, so halfway gives 5 + 21 =
        // 26.
        LoadManager.getInstance().LoadSceneUnity3d(scenePath, OnServerResLoadComplete, null, OnServerResLoadError, OnProcessLoad);

    }



    private void OnServerResLoadComplete(LoadRequest lr, System.Object obj)

    {

        if (currSceneId == 0)

        {

            return;

        }

        // Holds the bundle resource until DestoryCurrScene returns it; LoadLevel then loads the
        // scene by name.
        sceneRes = LoadManager.getInstance().getResource(lr, GAME_OBJECT_NAME);

        LoadLevel();

    }



    private void OnProcessLoad(LoadRequest lr, float processValue)

    {

        if (!justMpt)
		{
			MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 1, LoadingScreenData.getData(100, 5 + (int)(43.0f * processValue), LanUtil.getValue(_lanNum), 3)));
        }

    }



    private void LoadLevel()

    {
        if(!justMpt) MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 1, LoadingScreenData.getData(100, 48, LanUtil.getValue(_lanNum), 3)));

        //--注册完成回调函数--//

        FrameTimerManager.getInstance().add("MapLoad", 0.01f, OnLoadSceneProgressFrame, -1, null);

        //--开始异步加载--//

        async = SceneManager.LoadSceneAsync(currSceneName,LoadSceneMode.Additive);

        // Additive mode keeps the scenes already open, and the high priority puts this operation
        // ahead of lower-priority async operations.
        async.priority = 999;

    }



    private void onAsyncDone()

    {

        // If the map was destroyed during the load, the scene that just finished is unloaded and
        // the poll stopped, instead of the scene being made active.
        if (currSceneId == 0)

        {

            if (!string.IsNullOrEmpty(currSceneName))

            {

                SceneManager.UnloadSceneAsync(currSceneName);

                FrameTimerManager.getInstance().removeCallback(OnLoadSceneProgressFrame);

                currSceneName = null;

            }

            return;

        }





        // Making it the active scene means objects created afterwards go into it; state 2 then
        // allows DestoryCurrScene to unload it.
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(currSceneName));

        _loadState = 2;

        if (!justMpt) {
            _LoadCompleteCallBack (0);
        }

    }

    public void resetShader()
    {
        // Replaces the shader on every renderer's shared material in the current scene, which also
        // changes any other renderer that shares those materials.
        Scene scene = SceneManager.GetSceneByName(currSceneName);
        GameObject[] gameObjectList = scene.GetRootGameObjects();
        foreach(GameObject go in gameObjectList)
        {
            Renderer[] rends = go.GetComponentsInChildren<Renderer>();
            for(int i = 0 ; i < rends.Length; ++i)
            {
                if(rends[i].sharedMaterial == null)
                    continue;
                rends[i].sharedMaterial.shader = ShaderMananger.getInstance().getShader("receiveShadow");
            }

        }
    }

    private void HandleSceneCommandGoGame()

    {

    }



    private void OnServerResLoadError(LoadRequest lr)

    {

        string s = "Load 3d Scene error ";

        // When a request object exists, the log message gets its URL, a timeout note and the
        // request error; the chain then ends with 111500.
        if (lr != null && lr.wwwObj !=null)

        {

            s += ",url: " + lr.requestURl;

            if (lr.isTimeOut)

            {

                s += ", is time out ,";

            }

            s += lr.wwwObj.error;

        }

        Debug.LogError(s);

        _LoadCompleteCallBack(111500);

    }



    private void OnLoadSceneProgressFrame(float deltaTime=0)

    {

        if (async != null)

        {

            if (!async.isDone)

            {

                // While the scene loads the bar runs from 48 to 88, so progress 0.5 shows 68.
                if (!justMpt && currSceneId != 0)
                {

                    MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 1, LoadingScreenData.getData(100, (int)(48f + async.progress * 40f), LanUtil.getValue(_lanNum), 3)));
                }

            }

            else

            {

                //--min场景加载时间，场景加载可能没有进度条返回，需要一个最小运行时间保证进度条可以至100--//
                float currTime = Time.realtimeSinceStartup - starLoadTime;
                // A load that finishes in under MIN_TIME seconds keeps the bar moving from 88
                // toward 98 (0.4 s shows 92) and waits. After that the bar shows 98 and
                // onAsyncDone runs.
                if(currTime<MIN_TIME)

                {

                    if (currSceneId != 0)

                    {


                        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 1, LoadingScreenData.getData(100, (int)(88f + 10f *(currTime / MIN_TIME)), LanUtil.getValue(_lanNum), 3)));

                    }

                }

                else

                {

                    if (currSceneId != 0)
                    {

                        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 1, LoadingScreenData.getData(100, 98, LanUtil.getValue(_lanNum), 3)));
                    }

                    onAsyncDone();

                }



            }



        }
    }



    private void _LoadCompleteCallBack(int errorId)

    {

        // When no scene load has been started, as on early errors, the bar is set to 98 here
        // before the delegate runs.
        if (async == null)

        {

			MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 1, LoadingScreenData.getData(100, 98, LanUtil.getValue(_lanNum), 3)));

        }

        //--异步加载完后，移除监听器--//

        FrameTimerManager.getInstance().removeCallback(OnLoadSceneProgressFrame);



        if (compFunc != null)

        {

            // The delegate is cleared after one call, so later completions or errors for the same
            // open do not call it again.
            compFunc(errorId);

            compFunc = null;

        }

    }





    /// <summary>

    /// 根据起止点生成路径

    /// </summary> 

    public List<Vector3> genWholePath(Vector3 st, Vector3 et)

    {

        if (mptRes == null || mptRes.mapData == null || mptRes.mapData.nav == null)

        {

            return null;

        }

        // The end is taken from the ground under et. If there is none, the last crossing of a ray
        // from st toward et becomes the new end, and fewer than two crossings give no path.
        var downCell = getInstance().getCellByPos(et, 500);

        Cell end;

        if (downCell == null)



        {

            //获取垂直下落点不可用，使用垂直的线段相交的线段坐标为新的终点
            var crsList = getInstance().getRayCrossList(st, et);
            if (crsList == null || crsList.Count <= 1)
            {
                return null;
            }
            et = crsList[crsList.Count-1].getCrossPoint();
            end= crsList[crsList.Count-1].cell;
        }
        else
        {
            end = downCell.cell;
        }

        // The start uses the 3x3 grid search, so a start slightly off the mesh still finds a cell.
        var startCell = getInstance().getRoundCellByPos(st, 500);

        if (startCell == null)

        {

            return null;

        }


        // Finds the route of areas between the start and end regions; with no route, one direct
        // nav path is returned.
        var crossArea = MapDivider.instance.findPath(startCell.cell.areaId, end.areaId);

        if (crossArea == null || crossArea.Count == 0)

        {

            return mptRes.mapData.nav.findPath(st, et);

        }

        else

        {
            List<Vector3> res = new List<Vector3>();

            int len = crossArea.Count;

            // For each crossed area, a nav path runs from the current start to the area's jump or
            // teleport entry, and the start then moves to that entry's target. Type 1 areas also
            // add their mid points. After the last area a path to et is added, while teleports add
            // no points between entry and target.
            for (int i = 0; i < len; i++)

            {

                //疑似转换路径点的区域


                var area = crossArea[i];

                List<Vector3> subPath;

                //方向区域的类型为跳跃点

                if (area.type == 1)

                {

                    var jumpPoint = MapDivider.instance.getJumpPointData(area.jumpPointKey);

                    subPath = mptRes.mapData.nav.findPath(st, new Vector3(jumpPoint.posX, jumpPoint.posY, jumpPoint.posZ));

                    st = new Vector3(jumpPoint.targetX, jumpPoint.targetY, jumpPoint.targetZ);


                    if (subPath != null && subPath.Count > 0)

                    {


                        res.AddRange(subPath);

                    }

                    //追加中转点
                    if (jumpPoint.midPoints != null && jumpPoint.midPoints.Count > 0)
                    {


                        res.AddRange(jumpPoint.midPoints);

                    }
                    //最后一个方向范围类型为跳跃区域时，需要连接下一个终结点

                    if (i == len - 1)

                    {



                        subPath = mptRes.mapData.nav.findPath(st, et);

                        if (subPath != null && subPath.Count > 0)

                        {

                            res.AddRange(subPath);

                        }

                    }



                }

                //方向区域类型为传送门，将传送门的两点中连接起来

                else

                {

                    var teleport = MapDivider.instance.getTeleportPointData(area.jumpPointKey);



                    subPath = mptRes.mapData.nav.findPath(st, new Vector3(teleport.posX, teleport.posY, teleport.posZ));





                    if (subPath != null && subPath.Count > 0)

                    {

                        res.AddRange(subPath);

                    }



                    st = new Vector3(teleport.targetX, teleport.targetY, teleport.targetZ);



                    subPath = i == len - 1 ? mptRes.mapData.nav.findPath(st, et) : null;





                    if (subPath != null && subPath.Count > 0)

                    {

                        res.AddRange(subPath);

                    }





                }

            }

            return res;





        }



    }



    /// <summary>

    /// 路径寻路

    /// 路径点数越多，寻路也相对会偏慢

    /// </summary>

    public List<Vector3> findPath(Vector3 st, Vector3 et)

    {

        if (mptRes == null || mptRes.mapData == null || mptRes.mapData.nav == null)

        {

            return null;

        }

        return mptRes.mapData.nav.findPath(st, et);

    }


    /// <summary>
    /// 路径寻路
    /// 路径点数越多，寻路也相对会偏慢
    /// </summary>
    public List<Vector3> findPath(float sx, float sy, float sz ,float ex,float ey,float ez)
    {

        return findPath(new Vector3(sx, sy, sz), new Vector3(ex, ey, ez));
    }

    /// <summary>

    /// 坐标贴地 - 可用于将所需坐标对齐至物件表面

    /// </summary>

    public CrossPlaneData getCellByPos(float px, float py, float pz, int offsetH = 500, int areaid = -1)

    {

        return getCellByPos(new Vector3(px, py, pz), offsetH, areaid);

    }



    /// <summary>

    /// 坐标贴地 - 可用于将所需坐标对齐至物件表面

    /// </summary>

    public CrossPlaneData getCellByPos(Vector3 pos,int offsetH=500, int areaid = -1)

    {

        if (mptRes == null || mptRes.mapData == null || mptRes.mapData.nav == null)

        {

            return null;

        }

        // Shifts the probe by offsetH along Direction2D.Y_AXIS, then asks the nav for the closest
        // cell along that axis, passing areaid through.
        var p = pos - offsetH * Direction2D.Y_AXIS;

        return mptRes.mapData.nav.findClosestCell(p, Direction2D.Y_AXIS, areaid);

    }



    /// <summary>

    /// 根据当前坐标找到最近所在的细胞位置

    /// </summary>

    public CrossPlaneData getRoundCellByPos(Vector3 pos, int offsetH=500,int areaid = -1)

    {

        return getRoundCellByPos(pos.x, pos.y, pos.z, offsetH, areaid);

    }



    /// <summary>

    /// 根据当前坐标找到最近所在的细胞位置

    /// </summary>

    public CrossPlaneData getRoundCellByPos(float px, float py, float pz, int offsetH = 500,int areaid=-1)

    {

        CrossPlaneData nav;

        // x and z are floored while y is cast toward zero, so px 10.7 and pz -3.2 start at x 10
        // and z -4.
        var startPos = new Vector3( (int)Math.Floor(px),(int)py, (int)Math.Floor(pz));

        var endPos = new Vector3();

        // paramXList orders the offsets 0, -1, +1, so the start cell is tried first and then its
        // eight neighbours. The first hit gets foundPos, with y rounded up from the hit point.
        for (var i = 0; i < 3; ++i)

        {

            for (var j = 0; j < 3; ++j)

            {

                endPos.x = startPos.x + paramXList[i];

                endPos.y = startPos.y;

                endPos.z = startPos.z + paramXList[j];

                nav = getCellByPos(endPos, offsetH, areaid);

                if (nav != null)

                {

                    endPos.y = (int) Math.Ceiling( nav.pos.y);

                    nav.foundPos = endPos;

                    return nav;

                }

            }

        }

        return null;

    }



    public List<CrossPlaneData> getRayCrossList(Vector3 st, Vector3 et)

    {

        if (mptRes == null || mptRes.mapData == null || mptRes.mapData.nav == null)

        {

            return null;

        }

        return mptRes.mapData.nav.rayPointList(st, et);

    }



    public Line2D rayCrossLastLine(Vector3 st, Cell startCell, Vector3 dir, float len = -1)

    {

        if (mptRes == null || mptRes.mapData == null || mptRes.mapData.nav == null)

        {

            return null;

        }
        return mptRes.mapData.nav.rayCrossLastLine(st, startCell, dir, len);

    }



    /// <summary>

    /// 直线轨迹经过的点集，最大返回点数受到限制参数控制

    /// </summary>

    public List<CrossLinePoint> getRayPointList(Vector3 st, Vector3 dir, int len = -1)

    {

        if (mptRes == null || mptRes.mapData == null || mptRes.mapData.nav == null)

        {

            return null;

        }

        return mptRes.mapData.nav.rayPointList(st, dir, len);

    }



    public Cell getCellByIndex(int index)

    {

        if (mptRes == null || mptRes.mapData == null || mptRes.mapData.nav == null)

        {

            return null;

        }

        return mptRes.mapData.nav.getCell(index);

    }



    //--查找一个三角形网格之间的路径--//

    public bool CanWalkThePath(Vector3 st, Vector3 et)

    {

        var lines = getRayCrossList(st, et);



        if (lines == null ||lines.Count==0)

        {

            return false;

        }

        // The path counts as walkable only when the last crossing of the ray reaches et's x and z;
        // height is not compared.
        var vec = lines[lines.Count-1].getCrossPoint();



        if (MathUtil.equalsVector2(vec.x, vec.z, et.x, et.z))

        {

            return true;

        }

        return false;

    }



    public int isInSafeArea(Vector3 pos)

    {

        if(_mapConfig==null)
        {
            return 0;
        }
        List<SafeAreaData> safeAreaList = _mapConfig.safeAreaList;

        int safeAreLen = safeAreaList.Count;

        for (var i = 0; i < safeAreLen; i++)

        {

            // The first safe area with a nonzero state decides the result; 0 means there is no
            // config or no area contains pos.
            var state = safeAreaList[i].isInSafeArea(pos);

            if (state !=0)

            {

                return state;

            }



        }

        return 0;

    }

}
