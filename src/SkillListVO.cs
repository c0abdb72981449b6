/*
 * Tracks one skill's state for the player (base data looked up by id, level, use count and last
 * use time) and decides whether it can be cast now. canUse combines the level, the player's mp
 * against a cost that scales with level, and the cooldown in cdEnd. Skills of skill_type 2 also
 * need at least 100 anger.
 */
using UnityEngine;

public class SkillListVO
{
    public BaseSkill data;

    public int skillID
    {
        get { return data.kid; }
        set
        {
            // Setting the id replaces the whole data reference, so costMagic, cool and skill_type
            // all follow the new id.
            data = BaseSkill.getBaseSkill(value);
        }
    }
    //上次释放时间
    public float lastUseTime = 0;
    //是否可以释放技能
    public bool canUse
    {
        get
        {
            // Level 0 means not learned, so the skill is never usable at that level.
            if (_level == 0) return false;
            if (PlayerData.getInstance().data.mp < costMagic) return false;
            if (!cdEnd) return false;
            if (data.skill_type == 2)
            {
                if (PlayerData.getInstance().data.angry < 100) return false;
            }
            return true;
        }
    }

    public int costMagic
    {
        get
        {
            return data.getCostMagic(_level);
        }
    }

    //使用次数
    public int use_times = 0;

    //平砍用的
    public int attack_step = 0;

    private int _level = 0;
    public int skillLvl
    {
        get { return _level; }
        set
        {
            _level = value;
        }
    }
    public void updateUseTime(float value)
    {
        lastUseTime = value;
    }
    public void resetCooldown()
    {
        lastUseTime = -1;
    }

    public bool cdEnd
    {
        get
        {
            // Non-base skills of type 1 also share a common cooldown, counted from the player's
            // last skill time.
            if (!data.isBaseSkill && data.skill_type == 1)
            {
                if (Time.time - PlayerData.getInstance().skillData.lastSkillTime < CommonConfig.getSkillCommonCdTime())
                {
                    return false;
                }
            }
            // A value of 0 or -1 means ready, whether it was never used or cleared by
            // resetCooldown.
            if (lastUseTime <= 0)
            {
                return true;
            }
            else
            {
                if (Time.realtimeSinceStartup - lastUseTime >= data.cool)
                {
                    // Once the cooldown has run out, the timestamp is cleared, so later reads take
                    // the fast path above.
                    lastUseTime = -1;
                    return true;
                }
                return false;
            }
        }
    }
}
