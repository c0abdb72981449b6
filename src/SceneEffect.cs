/*
 * Scene effect whose body resource path uses the hanger-config folder for its srcCid, or a default
 * effects folder when there is no item or no folder.
 */
using UnityEngine;

public class SceneEffect : ThingPlayer {
	public SceneEffect(GameObject p = null) : base(p) {}
	override protected string getBodyUrl() {
		PlayerHangerItem item = PlayerHangerConfig.instance. getHangerItem(data.srcCid);
		if(item == null || item.floder == null) {
			return LanUtil.StringProfile("/effects/scsEffects/" ,UrlManager.fixFileSuffix(data.srcCid));
		}
		return LanUtil.StringProfile( item.floder + "/" ,UrlManager.fixFileSuffix(data.srcCid));
	}
	public override void setPosPoint(float px, float py, float pz, bool toLand = true){
		// toLand is always passed as false.
		base.setPosPoint(px, py, pz, false);
	}
}
