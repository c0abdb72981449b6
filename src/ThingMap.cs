using System;
using System.Collections.Generic;

/// <summary>
/// Registry of the scene's things keyed by data.roleId, for ThingUtil. thingIds keeps the ids in the
/// order they were added. Removing a thing disposes it.
/// </summary>
public class ThingMap
{
    public List<long> thingIds = new List<long>();
    public Dictionary<long, ThingPlayer> thingDic = new Dictionary<long, ThingPlayer>();

    public ThingPlayer get(long id)
    {
        ThingPlayer thing;
        thingDic.TryGetValue(id, out thing);
        return thing;
    }

    /// <summary>
    /// Looks a thing up by an id in text, such as the name of a clicked collider. Text that is not
    /// a number gives null.
    /// </summary>
    public ThingPlayer get(string id)
    {
        long key;
        if (!long.TryParse(id, out key))
        {
            return null;
        }
        return get(key);
    }

    /// <summary>
    /// A different thing already holding the id is disposed and replaced, the rule ThingUtil also
    /// uses for camera effects; adding the same thing again changes nothing.
    /// </summary>
    public void add(ThingPlayer thing)
    {
        long id = thing.data.roleId;
        ThingPlayer old = get(id);
        if (old == thing)
        {
            return;
        }
        if (old != null)
        {
            old.dispose();
        }
        else
        {
            thingIds.Add(id);
        }
        thingDic[id] = thing;
    }

    /// <summary>
    /// The first thing whose data has that config id (objId), or null.
    /// </summary>
    public ThingPlayer getThingByObjId(int objId)
    {
        for (int i = 0; i < thingIds.Count; i++)
        {
            ThingPlayer thing = thingDic[thingIds[i]];
            if (thing.data != null && thing.data.objId == objId)
            {
                return thing;
            }
        }
        return null;
    }

    /// <summary>
    /// Removes and disposes the thing, if this map holds it under its id.
    /// </summary>
    public void remove(ThingPlayer thing)
    {
        if (thing == null || thing.data == null || get(thing.data.roleId) != thing)
        {
            return;
        }
        remove(thing.data.roleId);
    }

    public void remove(long id)
    {
        ThingPlayer thing = get(id);
        if (thing == null)
        {
            return;
        }
        thingDic.Remove(id);
        thingIds.Remove(id);
        thing.dispose();
    }

    /// <summary>
    /// Calls fun for every thing, over a copy of the list, so fun may add or remove things.
    /// </summary>
    public void eachValue(Action<ThingPlayer> fun)
    {
        List<long> ids = new List<long>(thingIds);
        for (int i = 0; i < ids.Count; i++)
        {
            ThingPlayer thing = get(ids[i]);
            if (thing != null)
            {
                fun(thing);
            }
        }
    }

    /// <summary>
    /// removeType 0 disposes everything. 1 and 2 keep the own role (GlobalVar.roleId); 1 also resets
    /// it by stopping its movement, 2 leaves it untouched so its running effects are not replayed.
    /// </summary>
    public void disposeAllThing(int removeType)
    {
        ThingPlayer self = null;
        if (removeType == 1 || removeType == 2)
        {
            self = get(GlobalVar.roleId);
        }
        List<long> ids = new List<long>(thingIds);
        for (int i = 0; i < ids.Count; i++)
        {
            if (self == null || ids[i] != GlobalVar.roleId)
            {
                remove(ids[i]);
            }
        }
        if (self != null && removeType == 1 && self is AnimalPlayer)
        {
            (self as AnimalPlayer).stopMove(true);
        }
    }
}
