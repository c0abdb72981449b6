/*
 * Keeps the player's skill records in step with two server messages: the full skill list, and a
 * single added or changed skill. init registers both handlers by message id. Each handler decodes
 * the body into its proto type and writes SkillListVO entries into PlayerData's skill data.
 */
using UnityEngine;

public class SkillProxy : BaseProxy
{

    public SkillProxy()
    {
    }

    public override string name
    {
        get { return "SkillProxy"; }
    }

    public override void init()
    {
        MsgUtil.addEventListener("50400701", rSkillList);
        MsgUtil.addEventListener("80400109", rAddSkill);

    }

    //技能列表
    private void rSkillList(object bc)
    {
        Proto.Proto50400701 msg = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto50400701)) as Proto.Proto50400701;
        // Each entry is passed to UpdateSkillData by its id, and lastUseTime is not set here.
        for (int i = 0; i < msg.skill_list.Count; i++)
        {
            SkillListVO data = new SkillListVO();
            data.skillID = msg.skill_list[i].skill_id;
            data.skillLvl = msg.skill_list[i].skill_level;
            data.use_times = msg.skill_list[i].use_sec;
            PlayerData.getInstance().skillData.UpdateSkillData(data.skillID, data);
        }

    }

    //新增技能
    private void rAddSkill(object bc)
    {
        Proto.Proto80400109 msg = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400109)) as Proto.Proto80400109;
        SkillListVO data = PlayerData.getInstance().skillData.getSkillData(msg.skill.skill_id);

        if (data == null)
        {
            data = new SkillListVO();
        }

        data.skillID = msg.skill.skill_id;
        data.skillLvl = msg.skill.skill_level;
        data.use_times = msg.skill.use_sec;        
        PlayerData.getInstance().skillData.UpdateSkillData(data.skillID, data);
        long cur_time = GlobalVar.cur_tick;
        // Here use_sec is compared with the current tick. For example, use_sec 1000 and tick 990,
        // with cool 15 at realtime 100, give lastUseTime 100 + 10 - 15 = 95. A use_sec that is not
        // later than the tick gives 0.
        if (msg.skill.use_sec > cur_time)
        {
            int secs = msg.skill.use_sec - (int)cur_time;
            data.lastUseTime = Time.realtimeSinceStartup + secs - data.data.cool;
        }
        else
        {
            data.lastUseTime = 0;
        }
        // The UI events fire only after the record has been updated, and the second event carries
        // the decoded message.
        MsgUtil.callFunc("UPDATE_SKILL_ICON_LIST");
        MsgUtil.callFunc("R_SKILL_UPGRADE",msg);

    }
}
