/// <summary>
/// Turns a placed thing into a teleport trigger. On each "CheckTeleport" message it tests whether
/// the player stands within the radius on the x-z plane and, if so, teleports the player to the
/// stored target. The first check only records whether the player started inside, and a player who
/// starts inside must leave once before entering can fire.
/// </summary>
public class TeleportPlayer:ThingPlayer{
	private bool firstCheck=true;
	private bool bornInArea=false;
	private float lastTipTime;
	
	public TeleportPlayer(UnityEngine.GameObject p=null):base(p){
		MsgUtil.addEventListener("CheckTeleport", onCheckRolePlayerPos);
	}

	public override void dispose(){
		base.dispose();
		// Removes the listener added in the constructor, so a disposed instance stops reacting.
		MsgUtil.removeEventListener("CheckTeleport", onCheckRolePlayerPos);
	}

    //为了解决瞬移导致的错误问题，先不用显示
    public override bool checkIsShield(){
        if(this.data==null) return true;
        if(!(this.data as TeleportData).showBody) return true;
        return false;
    }

	private void onCheckRolePlayerPos(object evt){
		RolePlayer player = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;
		if(player!=null){
			if(player.actionVo!=null && (player.actionVo is TeleportArriveAction)){
				return;
			}
		}		
		if(player==null || !player.ac.getCanDoAction(2)){
			//处于不可移动站立的状态下，如采蘑菇，禁止轻功使用
			return;
		}

		bool isArea = isInTeleportArea();
		if(firstCheck){
			firstCheck = false;
			bornInArea = isArea;
			return;
		}

		if(bornInArea){
			//出生就在传送门范围内，离开一定范围后会再触发传送
			if(!isArea){
				bornInArea = false;
			}
		}else{
			if(isArea){
				doTeleport();
			}		
		}
	}

	private bool isInTeleportArea(){
		RolePlayer player = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;
		if(player.curAction!=0 && player.curAction!=1){
			return false;
		}
		// Compares the squared horizontal distance with the squared radius, ignoring height: dx 3
		// and dz 4 give 25, which a radius of 5 still counts as inside.
		float w_a = (data as ThingData).px- PlayerData.getInstance().data.px;
		float w_b = 0;
		float w_c = (data as ThingData).pz- PlayerData.getInstance().data.pz;
		float w = w_a*w_a+w_b*w_b+w_c*w_c;
		float r = ((data as TeleportData).radius)*((data as TeleportData).radius);

		return w<= r;
	}

	private void doTeleport(){
		RolePlayer player = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;
		TeleportData d = (data as TeleportData);
		player.teleportTo(new UnityEngine.Vector3(d.targetX, d.targetY, d.targetZ), null);
	}

}
