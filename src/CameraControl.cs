/*
 * Drives a camera rig that lazily attaches itself to the "camRoot" container. Each LateUpdate it
 * moves the rig to a followed Transform or a fixed point, plus an offset. Named messages,
 * registered in init and carrying payloads parsed through ToString, are passed on to a
 * CameraViewHandle, to ShadowMananger and to CamFollowBackManager. Post-processing profiles are
 * loaded asynchronously and given back to LoadManager. Handlers that use the handle need init to
 * have run first; LateUpdate calls init itself, but Awake disables the component, so LateUpdate
 * only runs once SetFollowTarget enables it.
 */
using UnityEngine;
using LuaInterface;
using UnityEngine.PostProcessing;

public class CameraControl : MonoBehaviour
{
    private static CameraControl instance;
    /// <summary>
    /// Created on first access by adding the component to the "camRoot" container; if that
    /// container is not found, this returns null and tries again on the next access.
    /// </summary>
    public static CameraControl Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject parentOBj = ContainerUtil.getConainer("camRoot");
                if (parentOBj != null)
                {
                    instance = parentOBj.AddComponent<CameraControl>();
                }
            }
            return instance;
        }

    }

    /// <summary>
    /// An x of 99999 marks "no fixed point set"; LateUpdate and SetFollowTarget test x against this
    /// value to choose between the target and the point.
    /// </summary>
    private Vector3 followPos = new Vector3(99999, 0, 0);
    private bool _camState = true;
    /// <summary>
    /// Added to the followed position when the rig is placed; the CAM_MOVE_X/Y/Z messages set each
    /// axis.
    /// </summary>
    private Vector3 offsetVec = new Vector3(0, 0, 0);
    private Transform followTarget = null;
    private CameraViewHandle m_CameraViewHandle = null;
    private Camera mainCamera;
    /// <summary>
    /// Once true, LateUpdate skips its "already in place" early return and always writes the
    /// position.
    /// </summary>
    private bool updateCamPos = false;
    /// <summary>
    /// The loaded shader resource that holds post-processing profiles; clearPostProfile returns it
    /// to LoadManager under the "CAM" key.
    /// </summary>
    private ShaderLoadParam profileRes;
    /// <summary>
    /// Stored before the asynchronous load starts so that onProfileLoaded knows which profile to
    /// take from the resource.
    /// </summary>
    private string postProfileName;
    /// <summary>
    /// Scene whose camera config was last applied by updateToDefault; restoreBaseData compares it
    /// with the current scene and then clears it.
    /// </summary>
    private string lastSceneName;

    /// <summary>
    /// Defaults to 1 and is replaced by the AUTOTOBACK_STEPS message.
    /// </summary>
    protected float _AutoToBackSteps = 1f;
    [NoToLua]
    public int getMoveFingerId()
    {
        // Needs init to have created the handle; before that, this dereferences null.
        return m_CameraViewHandle.moveFingerId;
    }
    [NoToLua]
    public float AutoToBackSteps
    {
        set { _AutoToBackSteps = value; }
        get { return _AutoToBackSteps; }
    }
    [NoToLua]
    public CameraViewHandle cameraViewHandle
    {
        get { return m_CameraViewHandle; }
    }

    [NoToLua]
    public void init()
    {
        if (m_CameraViewHandle == null)
        {
            m_CameraViewHandle = new CameraViewHandle();
        }

        MsgUtil.addEventListener("BLOOM_ON", onBloomOn);
        MsgUtil.addEventListener("BLOOM_OFF", onBloomOff);
        MsgUtil.addEventListener("CAM_MOVE_X", onCamMoveX);
        MsgUtil.addEventListener("CAM_MOVE_Y", onCamMoveY);
        MsgUtil.addEventListener("CAM_MOVE_Z", onCamMoveZ);

        MsgUtil.addEventListener("CAM_ANGLE_X", onCamAngleX);
        MsgUtil.addEventListener("CAM_FieldOfView", OnCameraFieldOfView);
        MsgUtil.addEventListener("CAM_CullingMask", OnCameraCullingMask);

        MsgUtil.addEventListener("CAM_AngleTimeOper", onAngleTimeOper);


        MsgUtil.addEventListener("CAM_DistanceTimeOper", updateDistanceTimeOper);
        MsgUtil.addEventListener("CAM_AngleTimeBack", onAngleTimeBack);


        MsgUtil.addEventListener("CAM_DistanceTimeBack", updateDistanceTimeBack);


        MsgUtil.addEventListener("CAM_LookAtY", onLookAtY);
        MsgUtil.addEventListener("CAM_BackCopyLookAt", onBackCopyLookAt);

        MsgUtil.addEventListener("CAM_LookAtChickMin", onLookAtChickMin);
        MsgUtil.addEventListener("CAM_LookTarget", onLookTarget);
        MsgUtil.addEventListener("CAM_LookPosition", onLookPosition);

        MsgUtil.addEventListener("CAM_TimeType", onTimeType);
        MsgUtil.addEventListener("CAM_DistanceAuto", onDistanceAuto);
        MsgUtil.addEventListener("CAM_DistanceTimeAuto", updateDistanceTimeAuto);

        MsgUtil.addEventListener("CAM_Hc_Update", onHcUpdate);
        MsgUtil.addEventListener("CAM_Hc_Data", onHcData);
        MsgUtil.addEventListener("CAM_Hc_SmoothLookAt", onHcSmoothLookAt);
        MsgUtil.addEventListener("CAM_Hc_CanChangeDistance", onCanChangeDistance);



        MsgUtil.addEventListener("CAM_Hc_CheckSide", onHcCheckSide);
        MsgUtil.addEventListener("CAM_Hc_CameraOcclusion", onCameraOcclusion);

        MsgUtil.addEventListener("CAM_Hc_RestoreBaseData", onRestoreBaseData);
        MsgUtil.addEventListener("CAM_Hc_CheckClosestSwitch", onCheckClosestSwitch);
        MsgUtil.addEventListener("CAM_Hc_CheckClosestAngle", onCheckClosestAngle);
        MsgUtil.addEventListener("CAM_Hc_CheckClosestIntervalTime", onCheckClosestIntervalTime);
        
        MsgUtil.addEventListener("CAM_Hc_SmoothEffect", onCameraSmoothEffect);
        MsgUtil.addEventListener("CAM_Hc_SmoothSpeed", onCameraSmoothSpeed);
        MsgUtil.addEventListener("CAM_Hc_SmoothMinDistance", onCameraSmoothMinDistance);
        


        MsgUtil.addEventListener("CAM_AppCurrentValue", onAppCurrentValue);
        MsgUtil.addEventListener("AUTOTOBACK_STEPS", onAutoToBackSteps);

        MsgUtil.addEventListener("AUTOTOBACK_RESET", onAutoToBackReset);
        MsgUtil.addEventListener("AUTOTOBACK_ISFOLLBACK", onIsFollBack);

        MsgUtil.addEventListener("CAM_TTT_FollowBack", onFollowBack);
        MsgUtil.addEventListener("CAM_FollowBack_Distance", onFollowBackDistance);
        // Applies the stored shadow state by calling the shadow handlers directly, before their
        // messages are registered.
        initShadowStatus();
        MsgUtil.addEventListener("SHADOW_ON", onShadowOn);
        MsgUtil.addEventListener("SHADOW_OFF", onShadowOff);
        MsgUtil.addEventListener("SHADOW_CAM_X", onShadowCamMoveX);
        MsgUtil.addEventListener("SHADOW_CAM_Y", onShadowCamMoveY);
        MsgUtil.addEventListener("SHADOW_CAM_Z", onShadowCamMoveZ);
        MsgUtil.addEventListener("SHADOW_GRAY_CHANGE", onShadowGrayChange);
        MsgUtil.addEventListener("SHADOW_MATRIX", onShadowUpdateMatrix);

        MsgUtil.addEventListener("TOUCH_CAN_HCUPDATE", onCanHcUpdate);
        MsgUtil.addEventListener("TOUCH_CAN_OPER", onTouchCanOper);
        MsgUtil.addEventListener("TOUCH_CAN_PANOPER", onTouchCanPanOper);
        MsgUtil.addEventListener("TOUCH_CAN_TILTOPER", onTouchCanTiltOper);
        MsgUtil.addEventListener("TOUCH_CAN_FOVOPER", onTouchCanFovOper);
        MsgUtil.addEventListener("TOUCH_CHECK_COLLIDER", onTouchCheckCollider);
        MsgUtil.addEventListener("TOUCH_SLIDE_CHECK_DIS", onSlideCheckDis);
        MsgUtil.addEventListener("TOUCH_CHECK_FOV_COLLIDER", onCheckFovCollider);
        MsgUtil.addEventListener("TOUCH_FOV_SLIDE_ROTA", onFovSlideRota);

        MsgUtil.addEventListener("TOUCH_ANGLE_INTERVAL_X", onAngleIntervalX);
        MsgUtil.addEventListener("TOUCH_ANGLE_INTERVAL_Y", onAngleIntervalY);

    }

    private void initShadowStatus()
    {
        // A stored 1 turns shadows on; any other stored value turns them off. With no key, 1 is
        // saved and shadows are turned on, so the first run defaults to shadows on.
        if (PlayerPrefs.HasKey("SHADOW_STATUS"))
        {
            if (PlayerPrefs.GetInt("SHADOW_STATUS") == 1)
            {
                onShadowOn(null);
            }
            else
            {
                onShadowOff(null);
            }
        }
        else
        {
            PlayerPrefs.SetInt("SHADOW_STATUS", 1);
            onShadowOn(null);
        }

    }


    private void onShadowOn(object o)
    {
        // A null payload (the startup path) sets show type 1; otherwise the payload is read as an
        // integer, e.g. "2" sets _showType to 2.
        if (o == null)
        {
            Shader.SetGlobalFloat("_showType",1);
        }
        else
        {
            Shader.SetGlobalFloat("_showType", int.Parse(o.ToString()));
        }
        ShadowMananger.instance.shadowState = true;
    }
    private void onShadowOff(object o)
    {
        ShadowMananger.instance.shadowState = false;
    }


    private void onShadowCamMoveX(object o)
    {
        // Shadow camera changes are ignored while shadows are off; the payload must be an integer
        // string.
        if (!ShadowMananger.instance.shadowState)
        {
            return;
        }
        ShadowMananger.instance.updateCareamX(int.Parse(o.ToString()));
    }
    private void onShadowCamMoveY(object o)
    {
        if (!ShadowMananger.instance.shadowState)
        {
            return;
        }
        ShadowMananger.instance.updateCareamY(int.Parse(o.ToString()));
    }
    private void onShadowCamMoveZ(object o)
    {
        if (!ShadowMananger.instance.shadowState)
        {
            return;
        }
        ShadowMananger.instance.updateCareamZ(int.Parse(o.ToString()));
    }
    private void onShadowGrayChange(object o)
    {
        if (!ShadowMananger.instance.shadowState)
        {
            return;
        }
        ShadowMananger.instance.updateGray(int.Parse(o.ToString()));
    }


    private void onBloomOn(object o)
    {
        // The one payload names both the file and the profile: "glow" loads "/shader/glow" (suffix
        // fixed by UrlManager) and picks the profile "glow" from it.
        string name = o.ToString();
        addPostProfile("/shader/" + name, name, true);
    }

    private void onBloomOff(object o)
    {
        clearPostProfile();
    }

    public float getOffsetVecY()
    {
        return this.offsetVec.y;
    }

    private void onCamMoveX(object o)
    {
        // A payload of "1.5" sets the x offset to 1.5; the flag makes the next LateUpdate
        // reposition the rig even if it has not moved.
        this.offsetVec.x = float.Parse(o.ToString());
        updateCamPos = true;
    }
    private void onCamMoveY(object o)
    {
        this.offsetVec.y = float.Parse(o.ToString());
        updateCamPos = true;
    }
    private void onCamMoveZ(object o)
    {
        this.offsetVec.z = float.Parse(o.ToString());
        updateCamPos = true;
    }

    private void onAutoToBackSteps(object o)
    {
        AutoToBackSteps = float.Parse(o.ToString());
    }

    public float getCamAngleX()
    {
        return m_CameraViewHandle.getCamRotX();
    }
    private void onCamAngleX(object o)
    {
        // Also sets updateCamPos so the rig is placed again after the rotation changes.
        m_CameraViewHandle.updateCamRotX(float.Parse(o.ToString()));
        updateCamPos = true;
    }

    //主相机默认位置
    public void updateToDefault(bool force = true)
    {
        // When camp_id is above 1 and the map has a second camera config, its "2" values are used
        // without the auto settings. Otherwise the primary config is used, and its auto settings
        // are applied before the defaults. A map with neither config falls back to hcUpdate(true).
        // lastSceneName is recorded only in the first two branches.
        MapConfigData map = MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id);
        if (PlayerData.getInstance().data.camp_id > 1 && map.hasCamera2)
        {
            lastSceneName = map.scene;
            updateClipPlane(map.nearClipPlane2, map.farClipPlane2);
            m_CameraViewHandle.updateDefault(map.defaultPanAngle2, map.defaultTiltAngle2, map.defaultDistance2, map.minDistance2, map.maxDistance2, force);
        }
        else if (map.hasCamera)
        {
            lastSceneName = map.scene;
            updateClipPlane(map.nearClipPlane, map.farClipPlane);
            m_CameraViewHandle.updateDefaultAuto(map.autoAngleSpeed, map.autoDistanceSpeed, map.autoChangeDistance, map.checkClosestTime);
            m_CameraViewHandle.updateDefault(map.defaultPanAngle, map.defaultTiltAngle, map.defaultDistance, map.minDistance, map.maxDistance, force);
        }
        else
        {
            m_CameraViewHandle.hcUpdate(true);
        }
    }

    private Camera getMainCamera()
    {
        // Looks up Camera.main on every call; it can be null, and callers check for that.
        return Camera.main;
    }

    private void onRestoreBaseData(object obj)
    {
        restoreBaseData(bool.Parse(obj.ToString()));
    }

    private void restoreBaseData(bool force = false)
    {
        // Forced calls always reset the base data. Otherwise the reset happens only when
        // updateToDefault recorded a scene and the current scene's config names a different one.
        // Clearing lastSceneName afterwards means a second unforced call does nothing until
        // updateToDefault runs again.
        if (force)
        {
            m_CameraViewHandle.setCameraBaseData();
        }
        else
        {
            if (!string.IsNullOrEmpty(lastSceneName))
            {
                if (MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id).scene != lastSceneName)
                {
                    m_CameraViewHandle.setCameraBaseData();
                }
            }
        }
        lastSceneName = null;
    }
    
    private void onCheckClosestSwitch(object obj)
    {
        m_CameraViewHandle.setCheckClosestSwitch(bool.Parse(obj.ToString()));
    }

    private void onCheckClosestAngle(object obj)
    {
        m_CameraViewHandle.setCheckClosestAngle(int.Parse(obj.ToString()));
    }

    private void onCheckClosestIntervalTime(object obj)
    {
        m_CameraViewHandle.setCheckClosestIntervalTime(float.Parse(obj.ToString()));
    }

    private void onCameraSmoothEffect(object obj)
    {
        m_CameraViewHandle.setCameraSmoothEffect(bool.Parse(obj.ToString()));
    }

    private void onCameraSmoothSpeed(object obj)
    {
        m_CameraViewHandle.setCameraSmoothSpeed(float.Parse(obj.ToString()));
    }

    private void onCameraSmoothMinDistance(object obj)
    {
        m_CameraViewHandle.setCameraSmoothMinDistance(float.Parse(obj.ToString()));
    }

    private void onCanChangeDistance(object obj)
    {
        m_CameraViewHandle.canChangeDistance = bool.Parse(obj.ToString());
    }


    public void updateToValue(float nearClipPlane, float farClipPlane, float panAngle, float tiltAngle, float dis, float minDis, float maxDis, bool force = true)
    {
        // Sets explicit view values on the handle first, then the clip planes, with no map config
        // involved.
        m_CameraViewHandle.updateDefault(panAngle, tiltAngle, dis, minDis, maxDis, force);
        updateClipPlane(nearClipPlane, farClipPlane);
    }

    public void updateClipPlane(float nearClipPlane, float farClipPlane)
    {
        Camera mCamera = getMainCamera();

        // Does nothing if there is no main camera.
        if (null != mCamera)
        {
            mCamera.nearClipPlane = nearClipPlane;
            mCamera.farClipPlane = farClipPlane;
        }
    }

   

    public void updateLimit(float minTiltAngle, float maxTiltAngle, float minPanAngle, float maxPanAngle)
    {
        // Passes the tilt and pan limits straight to the handle; needs init to have run.
        m_CameraViewHandle.updateLimitAngle(minTiltAngle, maxTiltAngle, minPanAngle, maxPanAngle); 

    }

    public void updateLimitDistance(float minDis, float maxDis)
    {
        m_CameraViewHandle.updateLimitDistance(minDis, maxDis);
    }


    private void OnCameraFieldOfView(object o)
    {
        Camera mCamera = getMainCamera();
        if (null != mCamera)
        {
            mCamera.fieldOfView = float.Parse(o.ToString());
        }
    }
    private void OnCameraCullingMask(object o)
    {
        Camera mCamera = getMainCamera();
        if (null != mCamera)
        {
            // The payload is an integer layer bitmask, e.g. "5" renders layers 0 and 2 only.
            mCamera.cullingMask = int.Parse(o.ToString());
        }

    }

    private void updateDistanceTimeOper(object o)
    {
        m_CameraViewHandle.updateDistanceTimeOper(float.Parse(o.ToString()));
    }
    private void updateDistanceTimeAuto(object o)
    {
        m_CameraViewHandle.updateDistanceTimeAuto(float.Parse(o.ToString()));
    }

    private void onAngleTimeOper(object o)
    {
        m_CameraViewHandle.updateAngleTimeOper(float.Parse(o.ToString()));
    }

 
    private void updateDistanceTimeBack(object o)
    {
        m_CameraViewHandle.updateDistanceTimeBack(float.Parse(o.ToString()));
    }

    private void onAngleTimeBack(object o)
    {
        m_CameraViewHandle.updateAngleTimeBack(float.Parse(o.ToString()));
    }

 
    private void onLookAtY(object o)
    {

        // A Lua table payload gives x, y and z at Lua indices 1 to 3. Any other payload is read as
        // y alone, so 2.5 becomes (0, 2.5, 0).
        LuaTable t = o as LuaTable;
        if (null == t)
        {
            m_CameraViewHandle.updateLookAtY(0, float.Parse(o.ToString()), 0);
        }
        else
        {
            m_CameraViewHandle.updateLookAtY(float.Parse(t[1].ToString()), float.Parse(t[2].ToString()), float.Parse(t[3].ToString()));
        }

    }

    public Vector3 getLookAtOffset()
    {
        return m_CameraViewHandle.getLookAtOffset();
    }

    private void onBackCopyLookAt(object o)
    {
        m_CameraViewHandle.backCopyLookAtOffset();
    }

    private void onLookAtChickMin(object o)
    {
        m_CameraViewHandle.setLookAtChickMin(float.Parse(o.ToString()));
    }

    private void onLookTarget(object o)
    {
        // A payload that is not a Transform becomes null through the "as" cast.
        m_CameraViewHandle.setLookAtTarget(o as Transform);
    }

    private void onLookPosition(object o)
    {

        LuaTable t = o as LuaTable;
        // Only Lua tables with "x", "y" and "z" keys are applied; any other payload is ignored.
        if (null != t)
        {
            m_CameraViewHandle.setLookAtPosition(float.Parse(t["x"].ToString()), float.Parse(t["y"].ToString()), float.Parse(t["z"].ToString()));
        }

    }

    private void onTimeType(object o)
    {
        setTimeType(int.Parse(o.ToString()));
    }

    [NoToLua]
    public void setTimeType(int timeType)
    {
        m_CameraViewHandle.updateTimeType(timeType);
    }

    private void onDistanceAuto(object o)
    {
        setDistanceAuto(bool.Parse(o.ToString()));
    }

    [NoToLua]
    public void setDistanceAuto(bool auto)
    {
        m_CameraViewHandle.updateDistanceAuto(auto);
    }

    private void onHcUpdate(object o)
    {
        m_CameraViewHandle.hcUpdate(bool.Parse(o.ToString()));
    }


    private void onHcData(object o)
    {
        // 1 calls backData, 2 calls recoveryData and 3 calls clearBackData; other integers are
        // ignored.
        int type = int.Parse(o.ToString());
        if (type == 1)
        {
            m_CameraViewHandle.backData();
        }
        else if (type == 2)
        {
            m_CameraViewHandle.recoveryData();
        }
        else if (type == 3)
        {
            m_CameraViewHandle.clearBackData();
        }
    }

    private void onHcSmoothLookAt(object o)
    {
        // A table supplies four values at Lua indices 1 to 4; any other payload sends four zeros.
        LuaTable t = o as LuaTable;
        if (null != t)
        {
            m_CameraViewHandle.setHcSmoothLookAt(float.Parse(t[1].ToString()), float.Parse(t[2].ToString()), float.Parse(t[3].ToString()), float.Parse(t[4].ToString()));
        }
        else
        {
            m_CameraViewHandle.setHcSmoothLookAt(0, 0, 0, 0);
        }
    }





    private void onHcCheckSide(object o)
    {
        m_CameraViewHandle.setCheckSide(bool.Parse(o.ToString()));
    }

    private void onCameraOcclusion(object o)
    {
        m_CameraViewHandle.setCameraOcclusion(int.Parse(o.ToString()));
    }

    void Awake()
    {
        // Starts disabled so LateUpdate does not run until SetFollowTarget turns the component on.
        this.enabled = false;
    }

    public void rotCamTo(float panAngle, float tiltAngle, float distance)
    {
        // Does nothing before init has created the handle.
        if (m_CameraViewHandle == null) return;
        m_CameraViewHandle.rotCamTo(panAngle, tiltAngle, distance);
    }

    [NoToLua]
    public void onAppCurrentValue(object o)
    {
        // Like rotCamTo, returns quietly before init.
        if (m_CameraViewHandle == null) return;
        m_CameraViewHandle.appCurrentValue();
    }



    private void onFollowBack(object o)
    {
        // The flag always goes to checkStartMove; the camera move check is started only when the
        // flag is true.
        bool ttt = bool.Parse(o.ToString());

        CamFollowBackManager.getInstance().checkStartMove(ttt);
        if (ttt)
        {

            CamFollowBackManager.getInstance().onCheckStartCamMove();
        }
    }

    private void onFollowBackDistance(object o)
    {
        CamFollowBackManager.getInstance().checkFollowDistance = float.Parse(o.ToString());
    }



    private void onAutoToBackReset(object o)
    {
        float value = float.Parse(o.ToString());

        // Any pending reset is removed first, so at most one is ever scheduled. A negative value
        // only cancels. A positive value, e.g. 3, turns off the closest auto check and schedules
        // _AutoToBackReset with FrameTimerManager using 3 as its time argument. Zero resets at
        // once.
        FrameTimerManager.getInstance().removeCallback(_AutoToBackReset);
        if (value < 0)
        {
            return;
        }
        else if (value > 0)
        {
            m_CameraViewHandle.setCheckClosestAuto(false);
            FrameTimerManager.getInstance().add("onAutoToBackReset", value, _AutoToBackReset, -1, null, 10);
        }
        else
        {
            _AutoToBackReset(0);
        }
    }

    private void _AutoToBackReset(float deltaTime)
    {
        // Turns the closest auto check back on and resets the follow-back state; deltaTime is not
        // used.
        m_CameraViewHandle.setCheckClosestAuto(true);
        CamFollowBackManager.getInstance().resetAutoToBack();
    }

    private void onIsFollBack(object o)
    {
        CamFollowBackManager.getInstance().isFollBack = bool.Parse(o.ToString());
    }

    public void setAutoToBackData(float tiltAngle, float distance, float resetTimeTick)
    {
        // 9999 in any argument means "leave this setting unchanged"; e.g. (9999, 12, 9999) changes
        // only the distance. The reset tick is also skipped while the handle does not exist.
        if(tiltAngle!= 9999)
        {
            CamFollowBackManager.getInstance().autoToBackTiltAngle = tiltAngle;
        }
        if (distance != 9999)
        {
            CamFollowBackManager.getInstance().autoToBackDistance = distance;
        }

        if (m_CameraViewHandle != null && resetTimeTick != 9999)
        {
            m_CameraViewHandle.resetAutoToBackTime = resetTimeTick;
        }
    }

    void LateUpdate()
    {
        if(m_CameraViewHandle == null)
        {
            // Creates the handle if needed, then ticks it every frame, even when nothing is being
            // followed.
            init();
        }
        m_CameraViewHandle.CameraUpdateTick();
        // Because && binds tighter than ||, this returns when there is neither a target nor a
        // point, or when GlobalVar.isMovingCam is false.
        if (null == followTarget && followPos.x == 99999 || !GlobalVar.isMovingCam) return;
        // Unless forced, positioning is skipped when the rig is already within a squared distance
        // of 0.00001 (about 0.003 units) of the followed position, without the offset.
        if (!updateCamPos)
        {
            if (followTarget != null)
            {
                if ((transform.position - followTarget.position).sqrMagnitude < 0.00001f)
                {
                    return;
                }
            }
            if (followPos.x != 99999)
            {
                if ((transform.position - followPos).sqrMagnitude < 0.00001f)
                {
                    return;
                }
            }
        }
        // A target takes priority over a fixed point. The shadow matrix is updated after the move
        // so shadows follow the camera.
        if (followTarget != null)
        {
            transform.position = followTarget.position + offsetVec;
        }
        else if (followPos.x != 99999)
        {
            transform.position = followPos + offsetVec;
        }
        ShadowMananger.instance.updateMatrix();
    }

    /// <summary>
    /// Last value passed to setCameraEnable; true until the first call.
    /// </summary>
    public bool camState
    {
        get
        {
            return _camState;
        }
    }


    public void setCameraEnable(bool val)
    {
        // The state is stored on every platform, but the camera's enabled flag is only changed
        // outside the Windows editor. The main camera is cached on the first call.
        _camState = val;
        if (null==mainCamera)
        {
            mainCamera = Camera.main;
        }
        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
            mainCamera.enabled = val;
        }
    }

    /// <summary>
    /// 设置后处理（外部请求）
    /// </summary>
    /// <param name="url">特效文件</param>
    public void addPostProfile(string url, string profileName, bool isMain)
    {
        // Clearing first returns the previous resource before the new load starts;
        // clearPostProfile also caches mainCamera, which the load callback uses.
        clearPostProfile();
        postProfileName = profileName;
        LoadManager.getInstance().LoadShader(UrlManager.fixFileSuffix(url), onProfileLoaded, null);
    }

    void onProfileLoaded(LoadRequest param, object paramObj)
    {
        // Takes the resource under the "CAM" owner key, adds a PostProcessingBehaviour if the
        // camera has none, enables it and assigns the profile named in postProfileName.
        profileRes = LoadManager.getInstance().getResource(param, "CAM") as ShaderLoadParam;
        PostProcessingBehaviour behaviour = mainCamera.GetComponent<PostProcessingBehaviour>();
        if (behaviour == null)
            behaviour = mainCamera.gameObject.AddComponent<PostProcessingBehaviour>();
        behaviour.enabled = true;
        behaviour.profile = profileRes.getPostProfile(postProfileName);
    }


	public void clearPostProfile()
	{
        if (null==mainCamera)
        {
            mainCamera = Camera.main;
        }
        // The resource is returned once and the field is nulled, so repeated clears do not return
        // it twice. Any behaviour on the camera is emptied and disabled.
        if(profileRes!=null)
        {
            LoadManager.getInstance().returnResource(profileRes, "CAM");
            profileRes=null;
        }
        PostProcessingBehaviour behaviour = mainCamera.GetComponent<PostProcessingBehaviour>();
        if (behaviour) {
            behaviour.profile = null;
            behaviour.enabled = false;
        }
    }

    public void SetFollowTarget(Transform target)
    {

        // A null target only disables the component; the previous target reference is kept.
        if (target == null)
        {
            this.enabled = false;
        }
        else
        {

            // Clearing the point marker makes the target the only source. The rig snaps at once
            // only when the target changes and camera movement is allowed; otherwise the next
            // LateUpdate places it.
            followPos.x = 99999;
            if (followTarget != target)
            {
                followTarget = target;
                if (GlobalVar.isMovingCam)
                {
                    transform.position = target.position + offsetVec;
                }
            }
            this.enabled = true;
            ShadowMananger.instance.updateMatrix();
        }


    }

    public void SetFollowTarget(float posX, float posY, float posZ, bool isNowUpdate)
    {
        // (-1, -1, -1) stops following by disabling the component.
        if (posX == -1f && posY == -1f && posZ == -1f)
        {
            this.enabled = false;
        }
        else
        {
            // Dropping the target lets the fixed point take effect. With isNowUpdate, LateUpdate
            // runs now and ticks the handle, and then the handle is ticked a second time. Without
            // it, only the shadow matrix is updated and the position is applied on the next
            // LateUpdate.
            followTarget = null;
            followPos.Set(posX, posY, posZ);
            this.enabled = true;
            if (isNowUpdate)
            {
                LateUpdate();
                m_CameraViewHandle.CameraUpdateTick();
            }
            else
            {
                ShadowMananger.instance.updateMatrix();
            }
        }
    }

    private void onShadowUpdateMatrix(object o)
    {
        ShadowMananger.instance.updateMatrix();
    }

    private void onCanHcUpdate(object o)
    {
        // This and the TOUCH_ handlers below copy the parsed flag or integer straight into the
        // matching handle field; they all need init to have run.
        m_CameraViewHandle.isCanHcUpdate = bool.Parse(o.ToString());
    }

    private void onTouchCanOper(object o)
    {
        m_CameraViewHandle.isCanTouchOper = bool.Parse(o.ToString());
    }
    private void onTouchCanPanOper(object o)
    {
        m_CameraViewHandle.isCanPanOper = bool.Parse(o.ToString());
    }
    private void onTouchCanTiltOper(object o)
    {
        m_CameraViewHandle.isCanTiltOper = bool.Parse(o.ToString());
    }

    private void onTouchCanFovOper(object o)
    {
        m_CameraViewHandle.isCanFovOper = bool.Parse(o.ToString());
    }

    private void onTouchCheckCollider(object o)
    {
        m_CameraViewHandle.isCheckCollider = bool.Parse(o.ToString());
    }

    private void onSlideCheckDis(object o)
    {
        m_CameraViewHandle.slideCheckDis = int.Parse(o.ToString());
    }

    private void onCheckFovCollider(object o)
    {
        m_CameraViewHandle.isCheckFovCollider = bool.Parse(o.ToString());
    }

    private void onFovSlideRota(object o)
    {
        m_CameraViewHandle.fovSlideRota = int.Parse(o.ToString());
    }

    private void onAngleIntervalX(object o)
    {
        // Both angle interval handlers expect integer strings; e.g. "15" sets the X interval to
        // 15.
        m_CameraViewHandle.ONE_ANGLE_INTERVAL_X = int.Parse(o.ToString());
    }
    private void onAngleIntervalY(object o)
    {
        m_CameraViewHandle.ONE_ANGLE_INTERVAL_Y = int.Parse(o.ToString());
    }
    
}
