/*
 * Acts as a jump point that listens for the "CheckJump" message and sends the local role into a
 * jump when it walks inside the point's radius. Entry is edge-triggered: the first check only
 * records whether the role began inside, and a role that began inside must leave once before the
 * point can fire. doJump builds a chain of arrive actions from the mid points through to the final
 * target and passes the first leg to roleJumpTo. The constructor registers the listener, and
 * dispose removes it.
 */
using UnityEngine;

public class JumpPlayer : ThingPlayer {
	private const int TRIGGER_RANGE = 10000;
	private bool firstCheck=true;//第一次检测
	private bool bornInArea;//出生时是否在区域内
	private float lastTipTime;//上次提示
	
	public JumpPlayer(GameObject p=null):base(p){
		MsgUtil.addEventListener("CheckJump",onCheckRolePlayerPos);
	}

	
	private void onCheckRolePlayerPos(object evt){
		if((data as JumpData).isMidPoint==true){//中间点
			return;
		}
		RolePlayer play=ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;
		if(play!=null && play.actionVo!=null && play.actionVo is JumpArriveAction){//正在跳，不能检测
			return;
		}
		if(!play.ac.getCanDoAction(2)){//不能跳
			return;
		}
		bool curIn= isInJumpArea();
		if(firstCheck==true){
			firstCheck=false;
			bornInArea=curIn;
			return;
		}
		if(bornInArea==true){
			if(curIn==false){
				bornInArea=false;
			}
			return;
		}
		if(curIn==true){
			doJump();
		}
	}

	private bool isInJumpArea(){
		RolePlayer play=ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;
		// Only curAction 0 or 1 counts as inside; any other value reads as outside.
		if(play.curAction!=0 && play.curAction!=1){
			return false;
		}
		float dx=data.px-PlayerData.getInstance().data.px;
		float dy=0;
		float dz=data.pz-PlayerData.getInstance().data.pz;
		
		// Squared distance on the XZ plane is compared with the squared radius; dx 3, dz 4 gives
		// 25, which is inside radius 5.
		float dis=dx*dx+dy*dy+dz*dz;
		float tDis=(data as JumpData).radius*(data as JumpData).radius;
		return dis<=tDis;
	}

	private void doJump(){
		//卡镖跳跃提示
		RolePlayer rolePlayer = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;
		if (rolePlayer.usData.escort_id != 0) {
			// The alert is throttled to at most once per 3 seconds of real time.
			if (Time.realtimeSinceStartup - lastTipTime > 3f) {
				lastTipTime = Time.realtimeSinceStartup;
				OperateAlert.show (LanUtil.getValue (110638));
			}
			return;
		}
		int speed= CommonConfig.getMapJumpSpeed();
		int acceleration= CommonConfig.getMapJumpAcc();
		JumpData mapData= data as JumpData;
		
		JumpPointDoneAction doneAc= new JumpPointDoneAction();

		ArriveActionVo ac= doneAc;
		Vector3 targetPoint= new Vector3(mapData.targetX,mapData.targetY,mapData.targetZ);
		ArriveActionVo lastAc =doneAc;
		if(mapData.midPoints.Count>0){
			lastAc=new JumpArriveAction(new Vector3(mapData.targetX,mapData.targetY,mapData.targetZ), mapData.midPoints.Count, ac, true, false);
		}
		// With two mid points the chain is: jump to mid0, then the action for mid1, then the one
		// for the target, then doneAc. The action built for i == 0 is dropped, because the jump
		// itself goes to mid0. With no mid points the role jumps straight to the target with
		// doneAc.
		for(int i=mapData.midPoints.Count-1;i >= 0;i--){
			JumpArriveAction curAc= new JumpArriveAction(mapData.midPoints[i], i, lastAc, true, true);
			if(i==0){
				targetPoint=mapData.midPoints[i];
			}else{
				lastAc=curAc;
			}
		}
		rolePlayer.roleJumpTo(targetPoint,0,-1,lastAc,true,speed,acceleration,true);
	}
	
	public override void dispose(){
		base.dispose();
		MsgUtil.removeEventListener("CheckJump",onCheckRolePlayerPos);
	}

	/// <summary>
	/// The object is shielded (hidden) when it has no data or its showBody flag is false.
	/// </summary>
	public override bool checkIsShield(){
		if(data==null){
			return true;
		}
		if((data as JumpData).showBody==false){
			return true;
		}
		return false;
	}
}
