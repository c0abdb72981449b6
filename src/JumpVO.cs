/*
 * Carries a role id and the point that role jumps to.
 */
using UnityEngine;

public class JumpVO {

	public JumpVO(){
		
	}
	public long roleId;
	public Vector3 targetPoint;
}
