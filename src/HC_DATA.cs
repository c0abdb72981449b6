/*
 * Holds one orbit camera's settings: the look-at target and offset, the limits and goal values for
 * pan, tilt and distance, and the smoothing times. A controller can read these values and copy
 * them as a whole for backup and restore.
 */
using UnityEngine;

public class HC_DATA {

    #region 数值配置
	public Transform 	lookAtTarget;		//相机观察的物体
    public float 		minPanAngle;
    public float 		maxPanAngle;
    public float 		minTiltAngle;
    public float 		maxTiltAngle;
    public float 		minDistance;
    public float 		maxDistance;
    public float 		_panAngle;
    public float 		_tiltAngle;
    public float 		_distance;
    public Vector3		lookAtOffset;
	public float			distanceTimeOper;
	public float			angleTimeOper;
	public float			distanceTimeAuto;
	public float			distanceTimeBack;
	public float			angleTimeBack;
	public bool				_canChangeDistance=true; 
    public Vector3		lookAtPosition;
    public bool			canAutoChangeDis=true;		//相机自动调节距离开关
    #endregion
    #region 函数定义
    /// <summary>
    /// Copies field by field. lookAtTarget ends up pointing at the same Transform as src, while the
    /// Vector3 fields are value copies, so later edits to src's vectors don't reach this object.
    /// </summary>
    public void Clone(HC_DATA src)
		{
			lookAtTarget = src.lookAtTarget;
			minPanAngle = src.minPanAngle;
			maxPanAngle = src.maxPanAngle;		
			minTiltAngle = src.minTiltAngle;			
			maxTiltAngle = src.maxTiltAngle;
			minDistance = src.minDistance;
			maxDistance = src.maxDistance;
			_panAngle = src._panAngle;
			_tiltAngle = src._tiltAngle;
			_distance = src._distance;
			lookAtOffset = src.lookAtOffset;
			distanceTimeOper = src.distanceTimeOper;
			angleTimeOper = src.angleTimeOper;
			distanceTimeAuto = src.distanceTimeAuto;
			distanceTimeBack = src.distanceTimeBack;
			angleTimeBack = src.angleTimeBack;
			lookAtPosition = src.lookAtPosition;
			_canChangeDistance = src._canChangeDistance; 
		}
    #endregion


}
