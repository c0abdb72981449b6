/*
 * Carries one attack's ids, target list, death states, skill data, aim point and angle;
 * attackPlayer and targetPlayer resolve the ids through ThingUtil on every read instead of caching
 * them.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttackVO
{
    public Vector3 targetPoint;

    public long attacker;

    public long target;

    public List<long> targets;

    public List<int> targetsDeathState = new List<int>();

    public SkillListVO skillData;

    public float angle;

    public float add_time;

    public ThingPlayer attackPlayer
    {
        get
        {
            return ThingUtil.instance.getThingById(this.attacker);
        }
    }

    public ThingPlayer targetPlayer
    {
        get
        {
            return ThingUtil.instance.getThingById(this.target);
        }
    }
}
