/*
 * Finds scene objects. getConainer caches GameObject.Find results by name, findBoneTransform
 * searches a transform hierarchy depth-first for a named descendant, and genName builds a
 * slash-joined name from an object's ancestors.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ContainerUtil
{
    private static Dictionary<string, GameObject> _dic = new Dictionary<string, GameObject>();

    public static void clearAll()
    {
        _dic = new Dictionary<string, GameObject>();
    }

    public static GameObject getConainer(string name)
    {
        // The name is looked up again when it is missing from the cache or its entry compares
        // equal to null, which covers objects destroyed since caching. A failed Find stores null,
        // so the next call retries.
        if (!_dic.ContainsKey(name) || _dic[name] == null)
        {
            _dic[name] = GameObject.Find(name);
        }
        return _dic[name];
    }

    public static Transform findBoneTransform(Transform parent, string bone)
    {
        return findBoneTransform(parent, bone, null);
    }

    public static Transform findBoneTransform(Transform parent, string bone, string ignoreStr)
    {
        // A subtree whose root name contains ignoreStr is skipped entirely, and this includes the
        // starting parent itself.
        if (ignoreStr != null)
        {
            if (parent.name.IndexOf(ignoreStr) != -1)
            {
                return null;
            }
        }

        // Find checks direct children, or a relative path, first, so a match at this level wins
        // before the search recurses child by child in index order.
        Transform tri = parent.Find(bone);
        if (tri != null)
        {
            return tri;
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            tri = findBoneTransform(parent.GetChild(i), bone, ignoreStr);
            if (tri != null)
            {
                return tri;
            }
        }
        return null;
    }

    public static string genName(GameObject go, string stopName = "uiContainer")
    {
        string resultName = go.name;
        Transform t = go.transform;
        // Walks upward until an ancestor named stopName, which is left out of the result, or until
        // the root, which is included.
        while (t.parent != null)
        {
            t = t.parent;
            if (t.name == stopName)
            {
                break;
            }
            else
            {
                resultName = LanUtil.StringProfile(t.name, "/", resultName);
            }
        }
        return resultName;
    }
}
