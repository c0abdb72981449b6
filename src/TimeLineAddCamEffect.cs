/*
 * Timeline step that reads entry i of "timeList" from a config string, then adds a camera effect.
 * When it runs, the effect is loaded from path and modelName, placed at pos, and registered with
 * ThingUtil and ActingManager under targetId.
 */
using UnityEngine;
public class TimeLineAddCamEffect : TimeLineData
{
    private Vector3 pos;
    private Vector3 rot;
    private string path;
    private string modelName;
    public override void decodeConfig(string configStr, int i)
    {
        base.decodeConfig(configStr, i);
        this.path = LuaConfigUtil.getConfigString(configStr,"timeList",i,"path");
        this.modelName = LuaConfigUtil.getConfigString(configStr, "timeList", i, "modelName");
        this.pos = new Vector3();
        // Vector components come from 1-based indices 1 to 3 of each list, read as integers.
        this.pos.x = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "pos",1);
        this.pos.y = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "pos", 2);
        this.pos.z = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "pos", 3);
        this.rot = new Vector3();
        this.rot.x = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "rot", 1);
        this.rot.y = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "rot", 2);
        this.rot.z = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "rot", 3);
    }

    public override void doAction()
    {
        base.doAction();
        CamEffectItem item = new CamEffectItem();
        // targetId is cast to int for both the effect's cid and the ActingManager record.
        item.cid = (int)targetId;
        item.loadEffect(this.path,this.modelName);
        item.setPos(this.pos);
        ThingUtil.instance.addCamEffect(item);
        ActingManager.getInstance().addCreateCamEffect((int)targetId);
    }
}
