/*
 * When canAdjust is set, puts this object on a sphere of radius r around its parent's origin, aims
 * it at target, then broadcasts the position once.
 */
using UnityEngine;

public class ShadowAdjust : MonoBehaviour {
	private Transform tf;
	public bool canAdjust = false;
	public GameObject target;
	public float r=10f;
	public float angle1 = 201f;
	public float angle2 = 59f;
	private float val;
	// Use this for initialization
	void Start () {
		tf = this.transform;
		// Converts degrees to radians.
		val = Mathf.PI/180;
	}

	// Update is called once per frame
	void Update () {
		if (canAdjust == false) {
			return;
		}

		Vector3 p = default(Vector3);

		// angle1 is the azimuth measured from +z toward +x, and angle2 is the elevation; for
		// example, angle1 90 and angle2 0 give (r, 0, 0).
		p.x = r * (float)(System.Math.Sin(angle1*val) * System.Math.Cos(angle2*val));

		p.z = r * (float)(System.Math.Cos(angle1*val) * System.Math.Cos(angle2*val));

		p.y =  r * (float)System.Math.Sin(angle2*val);
			
		tf.localPosition = p;
		tf.LookAt (target.transform);
		// Runs once per request, so canAdjust must be set again to reposition.
		canAdjust = false;
		//广播，更新相机位置
		MsgUtil.callFunc ("SHADOW_CAREAM_POS_UPDATE", ((int)(p.x)).ToString()+","+((int)(p.y)).ToString()+","+((int)(p.z)).ToString());
	}
}
