/*
 * Turns touch input into orbit-camera control and forwards configuration calls to a
 * HoverController built around the main camera and its parent. CameraUpdateTick runs once per
 * frame. It sorts touches into those that started on the map collider and those that did not. Two
 * valid fingers pinch to change the camera distance, and one valid finger drags to change tilt and
 * pan. The controller is then advanced. Pinch and drag baselines are kept between frames in
 * sentinel-initialised fields, and every gesture broadcasts "AUTOTOBACK_RESET" with
 * resetAutoToBackTime.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraViewHandle
{

    /// <summary>
    /// Every setter and every per-frame update in this class acts on this single controller.
    /// </summary>
    private HoverController hc;

    private Ray ray;
    private RaycastHit rayHit;

	/// <summary>
	/// Finger ids whose touch began on the map collider, or anywhere when collider checking is off
	/// or the ray hits nothing. Only these fingers can pinch or drag.
	/// </summary>
	private List<int> touchValidCount = new List<int>();
	/// <summary>
	/// Snapshot of this frame's touches keyed by finger id, rebuilt on each tick and used to drop
	/// fingers that have lifted.
	/// </summary>
	private Dictionary<int, Touch> currTempTouch = new Dictionary<int, Touch>();
    /// <summary>
    /// Fingers already registered as started, so that a touch first seen as Stationary is
    /// registered only once. The byte value is unused.
    /// </summary>
    private Dictionary<int, byte> beginTouch = new Dictionary<int, byte>();

    /// <summary>
    /// -1 means no pinch is in progress. Otherwise it holds the finger spread in pixels and the
    /// camera distance captured on the pinch's first frame.
    /// </summary>
    private float oldDistance = -1f;
    private float oldFovDist = -1f;


	//偏航滑動距離
	public const int ONE_ANGLE_INTERVAL_X_PC = 8;
	//俯仰滑動距離
	public const int ONE_ANGLE_INTERVAL_Y_PC = 8;



    // 視角滑動速度值(指比例)
    public int fovSlideRota = 30;

    /// <summary>
    /// x is the tilt target and y is the pan target computed by a drag.
    /// </summary>
    private Vector2 targetAngle = Vector2.zero;

    /// <summary>
    /// Pixels of finger travel per degree. With 5, a 20-pixel drag changes the angle by 4 degrees.
    /// </summary>
    public int ONE_ANGLE_INTERVAL_X=5;
    public int ONE_ANGLE_INTERVAL_Y=5;

	/// <summary>
	/// Dead zone in pixels before a one-finger touch counts as a drag. At 0, any change in position
	/// starts the drag.
	/// </summary>
	public int slideCheckDis = 0;
	public const int slideCheckDisPc = 15;


	/// <summary>
	/// -1 when no finger is being tracked for dragging.
	/// </summary>
	public int moveFingerId = -1;

    public bool isCheckCollider = true;
    public bool isCheckFovCollider = true;

    private bool isMove = false;
    /// <summary>
    /// oldAngle and oldMove are the angle and the finger position at the start of the drag, and
    /// oldUpMove is the last seen position. -99999 marks them unset.
    /// </summary>
    private Vector2 oldAngle;
    private Vector2 oldMove;
	private Vector2 oldUpMove;



    /// <summary>
    /// Seconds sent with each AUTOTOBACK_RESET broadcast.
    /// </summary>
    private float _resetAutoToBackTime = 2f;

    public bool isCanHcUpdate = true;
    public bool isCanTouchOper = true;
    public bool isCanPanOper = true;
    public bool isCanTiltOper = true;
    public bool isCanFovOper = true;

    /// <summary>
    /// Requires Camera.main to exist and have a parent. The forced update applies the initial state
    /// at once.
    /// </summary>
    public CameraViewHandle() {
        hc = new HoverController(Camera.main.transform, Camera.main.transform.parent);

        hc.update(true);
    }

    public void setCameraBaseData() {
        hc.defaultData();
    }
    
    /// <summary>
    /// The distance limits are set before the angles and distance are applied, and the forced
    /// update then applies all of them.
    /// </summary>
    public void updateDefault(float panAngle,float tiltAngle,float dis,float minDis,float maxDis,bool force = true) {
        updateLimitDistance(minDis, maxDis);

        rotCamTo(panAngle, tiltAngle, dis);
        
        hc.update(force);
    }

    /// <summary>
    /// A single speed value sets both distanceTimeBack and distanceTimeAuto.
    /// </summary>
    public void updateDefaultAuto(float autoAngleSpeed,float autoDistanceSpeed,bool autoChangeDistance,float checkClosestTime) {

        hc.data.angleTimeBack = autoAngleSpeed;
        hc.data.distanceTimeBack = autoDistanceSpeed;
        hc.data.distanceTimeAuto = autoDistanceSpeed;

        hc.data.canAutoChangeDis = autoChangeDistance;
        
        setCheckClosestIntervalTime(checkClosestTime);
    }

    /// <summary>
    /// A value of 9999 leaves that limit unchanged. The same sentinel is used by
    /// updateLimitDistance and rotCamTo.
    /// </summary>
    public void updateLimitAngle(float minTiltAngle,float maxTiltAngle,float minPanAngle,float maxPanAngle) {
        if (minTiltAngle != 9999f) {
            hc.data.minTiltAngle = minTiltAngle;
        }
        if (maxTiltAngle != 9999f) {
            hc.data.maxTiltAngle = maxTiltAngle;
        }
        if (minPanAngle != 9999f) {
            hc.data.minPanAngle = minPanAngle;
        }
        if (maxPanAngle != 9999f) {
            hc.data.maxPanAngle = maxPanAngle;
        }

        // Self-assignment sends the current angles back through the controller's setters after the
        // limits change.
        hc.tiltAngle = hc.tiltAngle;
        hc.panAngle = hc.panAngle;
    }

    public void updateLimitDistance(float minDis,float maxDis) {
        if (minDis != 9999f) {
            hc.data.minDistance = minDis;
        }
        if (maxDis != 9999f) {
            hc.data.maxDistance = maxDis;
        }
        hc.updateDistance();
    }

    public void updateDistanceTimeOper(float distanceTimeOper) {
        hc.data.distanceTimeOper = distanceTimeOper;
    }

    public void updateAngleTimeOper(float angleTimeOper) {
        hc.data.angleTimeOper = angleTimeOper;
    }

    public void updateDistanceTimeBack(float distanceTimeBack) {
        hc.data.distanceTimeBack = distanceTimeBack;
    }

    public void updateAngleTimeBack(float angleTimeBack) {
        hc.data.angleTimeBack = angleTimeBack;
    }

    /// <summary>
    /// Sets all three components of the look-at offset, not only Y.
    /// </summary>
    public void updateLookAtY(float lookAtX,float lookAtY,float lookAtZ) {
        hc.data.lookAtOffset.Set(lookAtX, lookAtY, lookAtZ);
    }

    public Vector3 getLookAtOffset() {
        return hc.data.lookAtOffset;
    }

    public void backCopyLookAtOffset() {
        hc.backCopyLookAtOffset();
    }

    public void updateTimeType(int timeType) {
        hc.timeType = timeType;
    }

    public void updateDistanceAuto(bool auto) {
        hc.distanceAuto = auto;
    }

    public void updateDistanceTimeAuto(float distanceTimeAuto) {
        hc.data.distanceTimeAuto = distanceTimeAuto;
    }

    public void hcUpdate(bool force) {
        hc.update(force);
    }

    public void updateCamRotX(float val) {
        hc.updateRotX(val);
    }
    
    public float getCamRotX() {
        return hc.getRotX();
    }

    public void setLookAtTarget(Transform lookAtTarget) {
        hc.setLookAtTarget(lookAtTarget);
    }

    public void setLookAtPosition(float x,float y,float z) {
        hc.setLookAtPosition(x, y, z);
    }

    public void setLookAtChickMin(float val) {
        hc.lookAtChickMin = val;
    }

    public void backData() {
        hc.backData();
    }

    public void recoveryData() {
        hc.recoveryData();
    }

    public void clearBackData() {
        hc.clearBackData();
    }

    public void setHcSmoothLookAt(float x,float y,float z,float time) {
        hc.setSmoothLookAt(x, y, z, time);
    }

    public void setCheckSide(bool isCheckSide) {
        hc.setCheckSide(isCheckSide);
    }

    /// <summary>
    /// 1 turns occlusion checking on and 2 turns it off. 3 turns it on, calling defaultData only if
    /// it was off. Any other value turns it off, calling defaultData only if it was on.
    /// </summary>
    public void setCameraOcclusion(int val) {
        if (val == 1) {
            hc.checkCameraOcclusion = true;
        } else if (val == 2) {
            hc.checkCameraOcclusion = false;
        } else if (val == 3) {
            if (!hc.checkCameraOcclusion) {
                hc.defaultData();
                hc.checkCameraOcclusion = true;
            } else {
                return;
            }
        } else {
            if (hc.checkCameraOcclusion) {
                hc.defaultData();
                hc.checkCameraOcclusion = false;
            }
        }
    }

    public void CameraUpdateTick() {
        _deviceUpdate();
    }

    /// <summary>
    /// Touch handling runs only when touch operation is enabled, the SCREEN_TYPE setting is 1 and
    /// at least one finger is down. A drag that was applied returns early, because _MoveCheck has
    /// already updated the controller.
    /// </summary>
    private void _deviceUpdate() {
        if (isCanTouchOper && PlayerData.getInstance().getSettingValue("SCREEN_TYPE") == 1 && Input.touchCount > 0) {
            // Without a UI camera there is nothing to raycast from, so the tick returns and the
            // controller update is skipped for this frame.
            if (UICamera.mainCamera == null) {
                return;
            }

            currTempTouch.Clear();
            for (int i = 0; i < Input.touchCount; i++) {
                currTempTouch.Add(Input.GetTouch(i).fingerId, Input.GetTouch(i));

                // A Stationary phase counts as a start when the finger has not been registered
                // yet. This covers fingers whose Began phase was never seen here.
                if(Input.GetTouch(i).phase == TouchPhase.Began || (Input.GetTouch(i).phase == TouchPhase.Stationary && !beginTouch.ContainsKey(Input.GetTouch(i).fingerId))) {
                    beginTouch[Input.GetTouch(i).fingerId] = 0;

                    ray = UICamera.mainCamera.ScreenPointToRay(Input.GetTouch(i).position);

                    // A hit on any other collider invalidates the finger. This keeps touches that
                    // start on UI or scene objects from moving the camera.
                    if (isCheckCollider && Physics.Raycast(ray, out rayHit)) {
                        if (GlobalVar.mapClickCollider.gameObject == rayHit.collider.gameObject) {
                            if (!touchValidCount.Contains(Input.GetTouch(i).fingerId)) {
                                touchValidCount.Add(Input.GetTouch(i).fingerId);
                            }
                        } else {
                            if (touchValidCount.Contains(Input.GetTouch(i).fingerId)) {
                                touchValidCount.Remove(Input.GetTouch(i).fingerId);
                            }
                        }
                    } else {
                        if (!touchValidCount.Contains(Input.GetTouch(i).fingerId)) {
                            touchValidCount.Add(Input.GetTouch(i).fingerId);
                        }
                    }
                } else if(Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled) {
                    // Lifted fingers are removed from both tracking sets.
                    if(beginTouch.ContainsKey(Input.GetTouch(i).fingerId)) {
                        beginTouch.Remove(Input.GetTouch(i).fingerId);
                    }
                    touchValidCount.Remove(Input.GetTouch(i).fingerId);
                }
            }
            
            // Iterates backwards so RemoveAt does not skip entries. This drops fingers that
            // vanished from the touch list without reporting Ended.
            for (int i = touchValidCount.Count - 1; i >= 0 ; i--) {
                if (!currTempTouch.ContainsKey(touchValidCount[i])) {
                    if (beginTouch.ContainsKey(touchValidCount[i])) {
                        beginTouch.Remove(touchValidCount[i]);
                    }
                    touchValidCount.RemoveAt(i);
                }
            }

            // Pinch needs the first two touches to both be valid and at least one of them moving.
            // Otherwise the pinch baseline is reset and a one-finger drag is tried.
            if (isCanFovOper && Input.touchCount > 1) {
                if (touchValidCount.Contains(Input.GetTouch(0).fingerId) && touchValidCount.Contains(Input.GetTouch(1).fingerId) && (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)) {
                    Vector2 pos1 = Input.GetTouch(0).position;
                    Vector2 pos2 = Input.GetTouch(1).position;

                    // On the first pinch frame the finger spread and camera distance are captured.
                    // Later frames measure against these fixed values and do not add up
                    // frame-to-frame deltas.
                    if(oldDistance == -1f) {
                        oldDistance = Vector2.Distance(pos1, pos2);
                        oldFovDist = hc.currentDistance;
                    }

                    //计算距离  
                    float distance = Vector2.Distance(pos1, pos2);

                    //判断相机的距离  
                    ChangeFielofViewDevice(distance);
                } else if(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(1).phase == TouchPhase.Ended) {
                    oldDistance = -1f;
                    oldFovDist = -1f;
                    if (_MoveCheck()) {

                        return;
                    }
                } else {
                    oldDistance = -1f;
                    oldFovDist = -1f;
                    if (_MoveCheck()) {

                        return;
                    }
                }
            } else {
                oldDistance = -1f;
                oldFovDist = -1f;
                if (_MoveCheck()) {

                    return;
                }
            }
        }

        // This runs after a pinch, and when no drag was applied or touch handling was skipped.
        if (isCanHcUpdate) {
            hc.update(false);
        }
    }

    /// <summary>
    /// Returns true only when a drag changed the angles and already updated the controller. It
    /// returns false for a still finger, movement inside the dead zone, or anything other than
    /// exactly one valid finger.
    /// </summary>
    private bool _MoveCheck() {
        if(touchValidCount.Count == 1 && currTempTouch.ContainsKey(touchValidCount[0])) {
            Touch nowTouch = currTempTouch[touchValidCount[0]];
            if(nowTouch.phase == TouchPhase.Moved || nowTouch.phase == TouchPhase.Began) {
                // A new finger resets the drag state and uses its current position as the
                // baseline.
                if (moveFingerId != nowTouch.fingerId) {
                    moveFingerId = nowTouch.fingerId;
                    isMove = false;
                    oldAngle.Set(-99999f, -99999f);
                    oldMove.Set(nowTouch.position.x, nowTouch.position.y);
					oldUpMove.Set(nowTouch.position.x, nowTouch.position.y);
                }

                // Nothing happens until the finger's position differs from the last frame.
                if (nowTouch.position.x != oldUpMove.x || nowTouch.position.y != oldUpMove.y) {
					oldUpMove.Set(nowTouch.position.x, nowTouch.position.y);
                    if (!isMove) {
                        // Once the dead zone is crossed, the baseline slides slideCheckDis pixels
                        // toward the finger so the angle does not jump by the dead zone. With a
                        // dead zone of 10, a baseline of (100,100) and the finger at (100,130),
                        // the baseline becomes (100,110) and 20 pixels count.
                        if((oldMove - nowTouch.position).sqrMagnitude >= slideCheckDis * slideCheckDis) {
                            if (oldMove.x <= -99999f) {
                                oldMove.Set(nowTouch.position.x, nowTouch.position.y);
                            } else {
                                if (slideCheckDis > 0) {
                                    Vector2 diff = nowTouch.position - oldMove;
                                    diff = oldMove + diff.normalized * slideCheckDis;
                                    oldMove.Set(diff.x, diff.y);
                                }
                            }
                            isMove = true;
                            oldAngle.Set(hc.currentTiltAngle, hc.currentPanAngle);
                        } else {
                            return false;
                        }
                    }

                    // Dragging up lowers tilt and dragging right raises pan, both measured from
                    // the angles at drag start.
                    targetAngle.x = oldAngle.x - (nowTouch.position.y - oldMove.y) / this.ONE_ANGLE_INTERVAL_Y;
                    targetAngle.y = oldAngle.y + (nowTouch.position.x - oldMove.x) / ONE_ANGLE_INTERVAL_X;


                    // Tilt is applied only when its range is non-empty. On clamping, the baseline
                    // moves to the finger so that reversing direction responds at once and does
                    // not have to cover the overshoot first.
                    if (isCanTiltOper && hc.data.maxTiltAngle != hc.data.minTiltAngle) {
                        if (targetAngle.x > hc.data.maxTiltAngle) {
                            targetAngle.x = hc.data.maxTiltAngle;
                            oldAngle.x = hc.data.maxTiltAngle;
                            oldMove.y = nowTouch.position.y;
                        } else if (targetAngle.x < hc.data.minTiltAngle) {
                            targetAngle.x = hc.data.minTiltAngle;
                            oldAngle.x = hc.data.minTiltAngle;
                            oldMove.y = nowTouch.position.y;
                        }
                        hc.tiltAngle = targetAngle.x;
                    }

                    if (isCanPanOper) {
                        hc.panAngle = targetAngle.y;
                    }
                    
                    // A drag switches the controller to time type 1 with automatic distance. A
                    // pinch turns automatic distance off instead.
                    hc.timeType = 1;
                    hc.distanceAuto = true;
                    hc.update(false);
                    
                    MsgUtil.callFunc("AUTOTOBACK_RESET", resetAutoToBackTime);

                    return true;
                }
            } else if(nowTouch.phase == TouchPhase.Canceled || nowTouch.phase == TouchPhase.Ended) {
                // Ending the touch clears the drag state so the next finger starts fresh.
                moveFingerId = -1;
                isMove = false;
                oldAngle.Set(-99999f, -99999f);
                oldMove.Set(-99999f, -99999f);
				oldUpMove.Set(-99999f, -99999f);
            }
        } else {
            // With zero or several valid fingers, any drag in progress is dropped.
            if (moveFingerId != -1) {
                moveFingerId = -1;
                isMove = false;
                oldAngle.Set(-99999f, -99999f);
                oldMove.Set(-99999f, -99999f);
				oldUpMove.Set(-99999f, -99999f);
            }
        }

        return false;
    }

    /// <summary>
    /// A value of 9999 leaves that parameter unchanged.
    /// </summary>
    public void rotCamTo(float panAngle, float tiltAngle, float distance) {
        if (panAngle != 9999f) {
            hc.panAngle = panAngle;
        }
        if (tiltAngle != 9999f) {
            hc.tiltAngle = tiltAngle;
        }
        if (distance != 9999f) {
            hc.distance = distance;
        }
    }

    public void appCurrentValue() {
        hc.appCurrentValue();
    }
    
    public float panAngle {
        get { return hc.panAngle; }
    }

    public float tiltAngle {
        get { return hc.tiltAngle; }
    }

    public float distance {
        get { return hc.distance; }
    }

    public float resetAutoToBackTime {
        get { return _resetAutoToBackTime; }
        set { _resetAutoToBackTime = value; }
    }


    public bool canChangeDistance {
        get { return hc.canChangeDistance; }
        set { hc.canChangeDistance = value; }
    }

    //自動漸近開關
    public void setCheckClosestSwitch(bool isCheckClosestSwitch) {
        hc.isCheckClosestSwitch = isCheckClosestSwitch;
    }

    //手指操作結束後是否會返回原位
    public void setCheckClosestAuto(bool isCheckClosestAuto) {
        hc.isCheckClosestAuto = isCheckClosestAuto;
    }

    //設置檢測返回原位的角度差值
    public void setCheckClosestAngle(int checkClosestAngle) {
        hc.checkClosestAngle = checkClosestAngle;
    }

    public void setCheckClosestIntervalTime(float checkClosestIntervalTime) {
        hc.checkClosestIntervalTime = checkClosestIntervalTime;
    }

    public void setCameraSmoothEffect(bool isSmoothEffect) {
        // 設置特效開關
        hc.isSmoothEffect = isSmoothEffect;
    }

    /// <summary>
    /// 設置攝影機平滑移動參數
    /// </summary>
    /// <param name="smoothSpeed">移動速率</param>
    public void setCameraSmoothSpeed(float smoothSpeed) {
        hc.smoothSpeed = smoothSpeed;
    }

    /// <summary>
    /// 設置攝影機平滑移動啟動距離
    /// </summary>
    /// <param name="smoothMinDistance">啟動距離</param>
    public void setCameraSmoothMinDistance(float smoothMinDistance) {
        hc.smoothMinDistance = smoothMinDistance;
    }

    /// <summary>
    /// 缩放视角
    /// </summary>
    /// <param name="newDistance">触控两指的距离</param>
    void ChangeFielofViewDevice(float newDistance)
    {
        // Outside time type 1 the current values are applied first, so the pinch starts from where
        // the camera is.
        if (hc.timeType != 1) {
            hc.appCurrentValue();
        }

        // Spreading the fingers gives a positive step that lowers the distance. With a spread of
        // 200 to 260 pixels and fovSlideRota 30, the step is 2, so the distance becomes the start
        // distance minus 2.
        float step = (newDistance - oldDistance) / fovSlideRota;

        float newFben = oldFovDist - step;



        hc.distance = newFben;
        // Only zooming in is checked. A result other than -1 replaces the distance with that
        // result minus step and becomes the new pinch baseline.
        if (isCheckFovCollider) {
            if (step > 0) {
                //往前进
                float val = hc.GetForOcclusion(hc.currentTiltAngle, hc.currentPanAngle, newFben);
                if (val != -1f) {
                    hc.distance = val - step;
                    oldFovDist = hc.distance;
                }
            }
        }
        hc.timeType = 1;
        hc.distanceAuto = false;

        MsgUtil.callFunc("AUTOTOBACK_RESET", resetAutoToBackTime);
    }
}
