/*
 * Moves a camera Transform on an orbit around a look-at point. The goal pan, tilt and distance
 * live in an HC_DATA and are set through clamping properties. Each update() recomputes the look-at
 * point and eases the current angles and distance toward the goals with SmoothDampAngle and
 * SmoothDamp. It pulls the camera in when the frustum check reports an obstruction, then places
 * the camera from the current values. backData and recoveryData save and restore the whole HC_DATA
 * around temporary moves.
 */
using UnityEngine;
using CameraExtension;

public class HoverController
{
	#region 常量定义
	public const int TIME_TYPE_OPER = 1;		//操作阶段的常数
	public const int TIME_TYPE_BACK = 2;		//回归、无操作阶段的常数
	#endregion

	#region 成员变量
	private Camera _camera;					
	private Transform _targetObject;				
	private HC_DATA _hcData;						//相机数据
	private HC_DATA _backHcData;					//相机备份数据
	private float _distanceCurrentVelocity;
	private float _mouseXCurrentVelocity;
	private float _mouseYCurrentVelocity;
	private float _lookAtCurrentVelocity;
	private float _currentPanAngle;
	private float _currentTiltAngle;
	private float _currentDistance = 15;
	
	public bool distanceAuto = false;				//距离调整自动？否则为操作调整
	private float checkClosestTime = 0;
	public int timeType = HoverController.TIME_TYPE_OPER;			//目前为操作时间阶段，进行lerp

    public bool checkCameraOcclusion = true;

	//视锥体
	private CamViewFrustum _viewFrustum;
    public float lookAtChickMin = 0.05f;
	
	public bool isCheckClosestSwitch = true;			//检查遮挡并优化视角开关
	public bool isCheckClosestAuto = true;				//优化视角自动或者手动
	/// <summary>
	/// Step in degrees between the pan angles handClosestAuto tries; with 20 it tries +20, -20,
	/// +40, -40 and so on up to ±160, then +180.
	/// </summary>
	public int checkClosestAngle = 20;					//检查遮挡并优化视角角度(自动)
	public float checkClosestIntervalTime = 2f;			//检查遮挡并优化视角时间间隔(自动)

	private Vector3 smoothLookAtOffset = Vector3.zero;
	private float smoothLookAtTime=0;

	//距离插值时间
	public float distanceTime
	{
		// With the defaults, distance eases in 0.2 s while operating, 0.7 s when distanceAuto is
		// set, and 1 s in the back phase.
		get
		{
			if (timeType != HoverController.TIME_TYPE_OPER)
			{
				return _hcData.distanceTimeBack;
			}
			if (!distanceAuto)
			{
				return _hcData.distanceTimeOper;
			}
			return _hcData.distanceTimeAuto;
		}
	}

	//角度插值时间
	public float angleTime
	{
		get
		{
			if (timeType != HoverController.TIME_TYPE_OPER)
			{
				return _hcData.angleTimeBack;
			}
			return _hcData.angleTimeOper;
		}
	}
	#endregion
	#region 构造函数
	public HoverController(Transform targetObject,Transform lookAtObject)
	{
		_targetObject = targetObject;
				
		//初始化数据，为数据创建空间
		_hcData = new HC_DATA();
		_hcData._panAngle = 90;
		
		this._currentPanAngle = _hcData._panAngle;
		_hcData.lookAtTarget = lookAtObject;
		
		// Fills the limits, goals and times and copies the goal angles and distance into the
		// current values, so the first update places the camera without easing.
		defaultData();
		
		//获取相机组件
		_camera = _targetObject.GetComponent<Camera>();
		this._viewFrustum = new CamViewFrustum();
		this._viewFrustum.SetCamera(_camera);


		// Shares this same HC_DATA instance globally, so changes made through GlobalVar affect
		// this controller directly.
		GlobalVar.cameraHcData = _hcData;
	}
		
	public void defaultData(){
		_hcData.minPanAngle = -1000f;
		_hcData.maxPanAngle = 1000f;
		_hcData.minTiltAngle = 20f;
		_hcData.maxTiltAngle = 60f;
		_hcData.minDistance = 15.0f;
        _hcData.maxDistance = 29f;
		_hcData._panAngle = 0;
		_hcData._tiltAngle = 90f;
		_hcData._distance = 15.0f;
		_hcData.lookAtOffset = new Vector3(0, 1.0f, 0);
		_hcData.distanceTimeOper = 0.2f;
		_hcData.angleTimeOper = 0.1f;
		_hcData.distanceTimeAuto = 0.7f;
		_hcData.lookAtPosition = Vector3.zero;
		_hcData._canChangeDistance = true;
		_hcData.distanceTimeBack = 1f;
		_hcData.angleTimeBack = 1f;
		_hcData.canAutoChangeDis=true;
		this._currentPanAngle = _hcData._panAngle;
		this._currentTiltAngle = _hcData._tiltAngle;
		this._currentDistance = _hcData._distance;
	}
	#endregion
	#region data的getter
	public HC_DATA data
	{
		get
		{
			return _hcData;
		}
	}
	
	//设置倾角度数
	public float currentTiltAngle
	{
		get
		{
			return _currentTiltAngle;
		}
	}

	//水平    
	public float currentPanAngle
	{
		get
		{
			return _currentPanAngle;
		}
	}
	
	//设置倾角度数
	public float tiltAngle
	{
		get
		{
			return _hcData._tiltAngle;
		}
		set
		{
			// With the defaults, tilt is kept between 20 and 60 degrees; a request of 75 stores
			// 60.
			_hcData._tiltAngle = Mathf.Clamp(value, _hcData.minTiltAngle, _hcData.maxTiltAngle);
		}
	}
		
	//水平Z平面的旋转角度
	public float panAngle
	{
		get
		{
			return _hcData._panAngle;
		}
		set
		{
            _hcData._panAngle = value;
            // Wraps into one turn before clamping: -30 % 360 is -30, plus 360 gives 330, and 370
            // becomes 10. With the default ±1000 limits the clamp then changes nothing.
            if (_hcData._panAngle < 0)
            {
                _hcData._panAngle = _hcData._panAngle % 360 + 360;
            }
            else
            {
                _hcData._panAngle = _hcData._panAngle % 360;
            }
                
					
			_hcData._panAngle = Mathf.Clamp(_hcData._panAngle, _hcData.minPanAngle, _hcData.maxPanAngle);
		}
	}

	//距离填入的lookatObject的距离，如果值比max大或者小，那么距离还是max和min
	public float distance
	{
		get
		{
			return _hcData._distance;
		}
		set
		{
			if (_hcData._canChangeDistance) {
				_hcData._distance = Mathf.Clamp(value, _hcData.minDistance, _hcData.maxDistance);
			}
		}
	}

	//初始化调用
	public void updateDistance()
	{
		//这里等于currentDistance，为防止和camera遮挡
		//相机直接与lookAtObject一个位置，将导致永久黑屏bug
		_hcData._distance = Mathf.Clamp(_hcData._distance, _hcData.minDistance, _hcData.maxDistance);
		// _update only eases the distance while changing is allowed, so when it is locked the
		// current value is snapped here instead.
		if (!_hcData._canChangeDistance) {
			//不能变距离的情况下，与hcData一直
			_currentDistance = _hcData._distance;
		}
	}

	public float currentDistance{
		get { 
			return _currentDistance;
		}
	}

	/// <summary>
	/// -1 means no obstruction was found; any other value is the obstructed distance, raised to at
	/// least minDistance, so a hit at 8 with minDistance 15 is stored as 15.
	/// </summary>
	private float _closestDistance = -1;
	private float closestDistance{
		get { 
			return _closestDistance;
		}
		set { 
			if(value == -1){
				_closestDistance = -1;
			}else{
				if(value<_hcData.minDistance){
					_closestDistance = _hcData.minDistance;
				}else{
					_closestDistance = value;
				}
			}
		}
	}

	public bool canChangeDistance
	{
		get { 
			return _hcData._canChangeDistance;
		}
		set { 
			_hcData._canChangeDistance = value;
		}
	}
	#endregion
	#region 辅助函数
	public void update(bool force=false)
    {
		//逐渐来到lookAtOffset设置值
		if(smoothLookAtTime>0){
			Vector3 d = smoothLookAtOffset - _hcData.lookAtOffset;
			float lookAtMagnitude = d.magnitude;
			if(Mathf.Abs(lookAtMagnitude)<lookAtChickMin){
				_hcData.lookAtOffset = smoothLookAtOffset;
				smoothLookAtOffset.Set(0, 0, 0);
				smoothLookAtTime = 0;
			}else{
				//SmoothDamp(当前x轴位置，要到达x轴位置，速度，到达一定区域所需要的时间,最大运动速度，延迟时间)
				lookAtMagnitude = Mathf.SmoothDamp(0, d.magnitude, ref _lookAtCurrentVelocity, smoothLookAtTime);
                _hcData.lookAtOffset = _hcData.lookAtOffset + d.normalized * lookAtMagnitude;
			}
		}

		//我加了为空判断，不然update调用会显示空
		if (null != _hcData.lookAtTarget)
		{
			// TransformVector applies the target's rotation and scale, so the offset uses the
			// target's local axes; an offset of (0,1,0) on an unrotated, unscaled target gives a
			// point one unit above it.
			_hcData.lookAtPosition = _hcData.lookAtTarget.position + _hcData.lookAtTarget.TransformVector(_hcData.lookAtOffset);
		}
			
		// Only check for collisions if the mouse/camera is actually moving or the target/camera has moved
		if (_hcData._tiltAngle != this._currentTiltAngle || 
		    _hcData._panAngle != this._currentPanAngle || 
		    _hcData._distance != this._currentDistance ||
		    force ||
		    _oldlookAtPosition.x != _hcData.lookAtPosition.x ||
		    _oldlookAtPosition.y != _hcData.lookAtPosition.y ||
		    _oldlookAtPosition.z != _hcData.lookAtPosition.z)
		{

			_update(force, true);
		}
		else
		{
			//遮挡也要改
			closestDistance = GetForOcclusion(this._currentTiltAngle, this._currentPanAngle, _hcData._distance);
			// Nothing moved, but an obstacle may have come in between; this check uses the goal
			// distance, and only a hit triggers the distance-only pass.
			if(closestDistance!=-1){
				_update(force, false);
			}
		}

		if(isSmoothEffect){
			SmoothEffect();
		}
	}

	/// <summary>
	/// isCalc true recomputes the angles and the obstruction; false reuses the closestDistance the
	/// caller already set and only adjusts distance and placement.
	/// </summary>
	private void _update(bool force, bool isCalc){
		if(isCalc){
			//dis 调节距离
			if(force){
				//直接调到预设值
				this._currentTiltAngle = _hcData._tiltAngle;
				this._currentPanAngle = _hcData._panAngle;
				this._currentDistance = _hcData._distance;
			}else{
				//调节到 预设值
				if(_hcData._panAngle- this._currentPanAngle<-180){
					this._currentPanAngle -= 360;
				}else if(_hcData._panAngle- this._currentPanAngle>180){
					this._currentPanAngle += 360;
				}

				//通过SmoothDampAngele插值计算的计算除currentPanAngle。currentTiltAngle。。
				if (this._currentPanAngle != _hcData._panAngle)
				{
					this._currentPanAngle = Mathf.SmoothDampAngle(this._currentPanAngle, _hcData._panAngle, ref _mouseXCurrentVelocity, this.angleTime);
				}
				
				if (this._currentTiltAngle != _hcData._tiltAngle)
				{
					this._currentTiltAngle = Mathf.SmoothDampAngle(this._currentTiltAngle, _hcData._tiltAngle, ref _mouseYCurrentVelocity, this.angleTime);
				}
			}
				
			// If the setting is to check for occlusion and the view is obstructed, set the closeDistance to the point of collision
			//遮挡点距离，可以通过射线检测，或者其他方式
			closestDistance = GetForOcclusion(this._currentTiltAngle, this._currentPanAngle, _hcData._distance);
		}

        //距离
        if (data._canChangeDistance && data.canAutoChangeDis)
        {
			// If there was a colission      
			if (closestDistance != -1)
			{
				// Push the camera in front of the obstruction by the nearClipPadding amount.
				closestDistance -= _camera.nearClipPlane;
					
				// SmoothDamp this correction for a smooth camera motion
				if (!force) {
					if (this._currentDistance < closestDistance) {
						this._currentDistance = Mathf.SmoothDamp (this._currentDistance, closestDistance, ref _distanceCurrentVelocity, this.distanceTime);
					} else {
						this._currentDistance = Mathf.SmoothDamp (this._currentDistance, closestDistance, ref _distanceCurrentVelocity, this.distanceTime);
					}
				}
				else
					this._currentDistance = closestDistance;
			}
			else if (!force)
			{
				// Check for closest distance allowed
				closestDistance = GetForOcclusion(this._currentTiltAngle, this._currentPanAngle, this._currentDistance);
				// The goal distance is clear, so this checks the current, shorter distance, and a
				// hit snaps straight to it without easing.
				if (closestDistance != -1)
				{
					// Subtracting the near clip distance keeps the near plane in front of the
					// obstacle. Because the setter floored the value at minDistance first, the
					// result can end below it, for example 15 - 0.3 = 14.7.
					closestDistance -= _camera.nearClipPlane;
					this._currentDistance = closestDistance;
				}
				//No collision. make sure the distance is at least preferred distance
				//self distance
				else if (this._currentDistance != _hcData._distance)
				{
					this._currentDistance = Mathf.SmoothDamp(this._currentDistance, _hcData._distance, ref this._distanceCurrentVelocity, this.distanceTime);
				}
			}
            // Values within 0.01 snap to the goal, so the change test in update stops firing once
            // the camera settles.
            if (Mathf.Abs(_hcData._distance - _currentDistance) < 0.01f)
            {
                _currentDistance = _hcData._distance;
            }
        }

        if (Mathf.Abs(_hcData._tiltAngle - _currentTiltAngle) < 0.01f)
        {
            _currentTiltAngle = _hcData._tiltAngle;
        }
        if (Mathf.Abs(_hcData._panAngle - _currentPanAngle) < 0.01f)
        {
            _currentPanAngle = _hcData._panAngle;
        }

		//每2秒检查一次，找到最优视角
		if(closestDistance!=-1 && Time.realtimeSinceStartup>checkClosestTime && this.isCheckClosestSwitch && !GlobalVar.isCurrMoveBack && !GlobalVar.isActing){
			handClosestAuto();
		}
		
		//真正让相机的位置看向lookAtPosition
		if(isSmoothEffect){
			//大量数据处理方式
			this.targegPos = GetCameraPosition(this._currentTiltAngle, this._currentPanAngle, this._currentDistance);
		}else{
			// This is the direct path; in smooth mode only targegPos is set, and SmoothEffect,
			// called from update, moves the camera toward it.
			_targetObject.position = GetCameraPosition(this._currentTiltAngle, this._currentPanAngle, this._currentDistance);
			_targetObject.LookAt(_hcData.lookAtPosition);
			_oldlookAtPosition.Set(_hcData.lookAtPosition.x, _hcData.lookAtPosition.y, _hcData.lookAtPosition.z);

			if(this.oldPanAngle!=this._currentPanAngle||this.oldTiltAngle!=this._currentTiltAngle){
				oldPanAngle = this._currentPanAngle;
				this.oldTiltAngle = this._currentTiltAngle;
				ThingUtil.instance.updateFaceTitle();
				TextTweenDelay.getInstance().updateFaceCam();
			}
		}
	}

	public bool isSmoothEffect = false;				//摄像头位置顺滑效果
	public float smoothSpeed = 0.1f;				//摄像头位置顺滑时间 (获取较小值)
	/// <summary>
	/// An x of -9999 marks that no destination has been set yet, and SmoothEffect does nothing
	/// until one is.
	/// </summary>
	private Vector3 targegPos = new Vector3(-9999,0,0);	//摄像头位置顺滑的目的地
	private Vector3 _oldlookAtPosition = Vector3.zero;
	private float oldPanAngle = -1;
	private float oldTiltAngle=-1;
	/// <summary>
	/// -1 turns this off, 0 places the camera at the current distance from the look-at point, and a
	/// positive value is a minimum distance kept from it.
	/// </summary>
	public float smoothMinDistance = -1;
	private void SmoothEffect(){
		if(null!=_targetObject && this.targegPos.x!=-9999 && _targetObject.position!=this.targegPos){
			Vector3 _d = targegPos-_targetObject.position;
			// Each call covers smoothSpeed of the remaining gap; with 0.1, a camera 10 units away
			// moves 1 unit, then 0.9, and so on.
			Vector3 _fin = _targetObject.position + _d.normalized * _d.magnitude*smoothSpeed;

			//smooth location
			if(smoothMinDistance>-1){
				//固定跟踪距离(例如场景中跟战斗中跟踪距离不同,需要过渡效果)
				_d = _fin-_hcData.lookAtPosition;
				if(smoothMinDistance==0){
					//尽量靠近
					_fin = _hcData.lookAtPosition + _d.normalized*_currentDistance;
				}else if(_d.magnitude<smoothMinDistance){
					//固定保持距离
					_fin = _hcData.lookAtPosition + _d.normalized*smoothMinDistance;
				}
			}
			_targetObject.position = _fin;
			_targetObject.LookAt(_hcData.lookAtPosition);

			//间接调用
			_oldlookAtPosition.Set(_hcData.lookAtPosition.x, _hcData.lookAtPosition.y, _hcData.lookAtPosition.z);
			this.oldPanAngle = _currentPanAngle;
			this.oldTiltAngle = _currentTiltAngle;
			ThingUtil.instance.updateFaceTitle();
			TextTweenDelay.getInstance().updateFaceCam();
		}
	}

	//自动旋转到新的位置
	private void handClosestAuto(){
		int i = checkClosestAngle;
		while (i<180)
		{
			if(isFindAngle(_currentPanAngle + i, _hcData._distance)){
				return;
			}
			if(isFindAngle(_currentPanAngle-i, _hcData._distance)){
				return;
			}
			i += checkClosestAngle;
		}

		isFindAngle(_currentPanAngle+180, _hcData._distance);
	}

	private bool isFindAngle(float panA,float dist){
		//角度遍历，从目的地开始左右遍历
		if(GetForOcclusion(_currentTiltAngle, panA, _hcData._distance)==-1){
			//发现合适角度，定义
			_hcData._panAngle = panA;
			closestDistance = -1;
			//至关重要，update动态插值计算变化中调用此字段，如果是回归类型时间(2)要比操作中(1)时间小，这样缩放操作会有延迟性
			timeType = 2;
			checkClosestTime = Time.realtimeSinceStartup+checkClosestIntervalTime;
			return true;
		}
		return false;
	}
	#endregion
	#region 原始函数
	/// <summary>
	/// Returns -1 when occlusion checking is off; otherwise it passes the camera position these
	/// values would give, plus the look-at point, to the frustum check.
	/// </summary>
	public float GetForOcclusion(float xAxisDegrees, float yAxisDegrees, float distance)
	{

        if (checkCameraOcclusion)
        {
            return _viewFrustum.CheckForOcclusion(GetCameraPosition(xAxisDegrees, yAxisDegrees, distance), _hcData.lookAtPosition);
        }
        return -1;

	}
	
	/// <summary>
	/// Starts distance units behind the origin, tilts about X, pans about Y, then offsets by the
	/// look-at point; tilt 0, pan 0, distance 15 gives lookAt + (0,0,-15), and tilt 90 puts the
	/// camera 15 units straight above.
	/// </summary>
	private Vector3 GetCameraPosition(float xAxisDegrees, float yAxisDegrees, float distance)
	{
		Vector3 distanceVps = -Vector3.forward * distance;
		Quaternion xRotation = Quaternion.AngleAxis(xAxisDegrees, Vector3.right);
		Quaternion yRotation = Quaternion.AngleAxis(yAxisDegrees, Vector3.up)*xRotation;
		
		return _hcData.lookAtPosition + yRotation * distanceVps;
	}

	//强行计算数据
	public void appCurrentValue()
	{
		// Goes through the setters, so the copied values are clamped, the pan is wrapped, and the
		// distance is dropped while locked.
		tiltAngle = _currentTiltAngle;
		panAngle = _currentPanAngle;
		distance = _currentDistance;
	}

	#endregion

	#region 原来操作
	//更新视角的X坐标
	public void updateRotX(float val){
		Vector3 tr = _targetObject.transform.localEulerAngles;
		_targetObject.transform.localEulerAngles = new Vector3(val,tr.y,tr.z);
	}

	//获取视角X坐标
	public float getRotX(){
		return _targetObject.transform.localEulerAngles.x;
	}

	//视野角度的改变对象
	public void setLookAtTarget(Transform lookAtTarget){
		_hcData.lookAtTarget = lookAtTarget;
	}

	//视野角度的改变位置
	public void setLookAtPosition(float x, float y, float z)
	{
		_hcData.lookAtPosition.Set(x, y, z);
		// Clearing the target stops update from recomputing lookAtPosition, so this fixed point
		// stays.
		_hcData.lookAtTarget = null;
	}


	//开始推镜头一段距离 备份
	public void backData(){
		// Only the first call takes a snapshot; later calls keep it until recoveryData or
		// clearBackData drops it.
		if(_backHcData==null){
			_backHcData = new HC_DATA();
			_backHcData.Clone(_hcData);
		}
	}

	public void backCopyLookAtOffset(){
		if(_backHcData!=null){
			_backHcData.lookAtOffset =_hcData.lookAtOffset;
		}
	}

	//开始推镜头一段距离，回到备份点位置
	public void recoveryData(){
		if(_backHcData!=null){
			// Restores the snapshot, then drops it so a new backData can save again, and re-clamps
			// the distance.
			_hcData.Clone(_backHcData);
			_backHcData = null;
			updateDistance();
		}
	}

	//清除备份
	public void clearBackData(){
		_backHcData = null;
	}

	//相机平滑移动视角
	public void setSmoothLookAt(float x,float y, float z,float time){
		smoothLookAtOffset.Set(x, y, z);
		smoothLookAtTime = time;
	}

	//检测interrupt是否抵达，防止飞到空中
	public void setCheckSide(bool isCheckSide){
		_viewFrustum.isCheckSide = isCheckSide;
	}

	#endregion
}
