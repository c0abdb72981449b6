/*
 * Holds one playerHanger config entry: several strings, an offset and an integer copied from the
 * table, an ordered effect list, and position, rotation and scale. Each of position, rotation and
 * scale is stored as four slots, where slot 0 is the shared default and slots 1 to 3 are
 * per-career values. fromConfig fills everything in one pass and exists as a string-keyed and an
 * int-keyed twin with identical steps. Each genCareer helper receives the already-read default and
 * returns it when its numbered key is absent. The getCareer methods then read the slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerHangerItem
{
    public string floder;
    public string fileName;
    public string modelName;
    public string hang;
    public string hideShader;
    public float nameOffset;
    public int actAdd;
    /// <summary>
    /// Filled with exactly four entries by one fromConfig call: the default at index 0, then
    /// careers 1, 2 and 3. A second fromConfig call would append four more, and the getters would
    /// keep returning the first four.
    /// </summary>
    private List<Vector3> posList = new List<Vector3>();
    private List<Quaternion> rotList = new List<Quaternion>();
    private List<Vector3> scaList = new List<Vector3>();
    /// <summary>
    /// Effect names in config order, read with 1-based indices; empty when the entry lists none.
    /// </summary>
    public List<string> effects = new List<string>();

    public void fromConfig(string str)
    {
        floder = LuaConfigUtil.getConfigString("playerHanger", str, "floder");
        fileName = LuaConfigUtil.getConfigString("playerHanger", str, "fileName");
        modelName = LuaConfigUtil.getConfigString("playerHanger", str, "modelName");
        hang = LuaConfigUtil.getConfigString("playerHanger", str, "hang");
        hideShader = LuaConfigUtil.getConfigString("playerHanger", str, "hide_shader");
        nameOffset = LuaConfigUtil.getConfigFloat("playerHanger", str, "nameOffset");
        actAdd = LuaConfigUtil.getConfigInt("playerHanger", str, "act_add");
        // wing_pos is a three-element list read at indices 1, 2 and 3, which is the 1-based Lua
        // convention. Without wing_pos, the default position stays zero.
        bool hasPos = LuaConfigUtil.hasConfig("playerHanger", str, "wing_pos");
        Vector3 posDefault = Vector3.zero;
        if (hasPos)
        {
            posDefault.x = LuaConfigUtil.getConfigFloat("playerHanger", str, "wing_pos", 1);
            posDefault.y = LuaConfigUtil.getConfigFloat("playerHanger", str, "wing_pos", 2);
            posDefault.z = LuaConfigUtil.getConfigFloat("playerHanger", str, "wing_pos", 3);
        }
        // The insertion order must match the career number, so that getCareerPos(2) returns the
        // value genCareerPos built for career 2.
        posList.Add(posDefault);
        posList.Add(genCareerPos(posDefault, 1, str));
        posList.Add(genCareerPos(posDefault, 2, str));
        posList.Add(genCareerPos(posDefault, 3, str));
        // Scale defaults to one rather than zero, so an entry without wing_sca leaves the model at
        // its own size.
        Vector3 scaDefault = Vector3.one;
        if (LuaConfigUtil.hasConfig("playerHanger", str, "wing_sca"))
        {
            scaDefault.x = LuaConfigUtil.getConfigFloat("playerHanger", str, "wing_sca", 1);
            scaDefault.y = LuaConfigUtil.getConfigFloat("playerHanger", str, "wing_sca", 2);
            scaDefault.z = LuaConfigUtil.getConfigFloat("playerHanger", str, "wing_sca", 3);
        }
        scaList.Add(scaDefault);
        scaList.Add(genCareerSca(scaDefault, 1, str));
        scaList.Add(genCareerSca(scaDefault, 2, str));
        scaList.Add(genCareerSca(scaDefault, 3, str));
        // Direction2D.ZERO is used when wing_rot is absent. A configured rotation is read as Euler
        // angles and converted with Quaternion.Euler, which takes degrees.
        Quaternion rotDefault = Direction2D.ZERO;
        if (LuaConfigUtil.hasConfig("playerHanger", str, "wing_rot"))
        {
            Vector3 eu = new Vector3();
            eu.x = LuaConfigUtil.getConfigFloat("playerHanger", str, "wing_rot", 1);
            eu.y = LuaConfigUtil.getConfigFloat("playerHanger", str, "wing_rot", 2);
            eu.z = LuaConfigUtil.getConfigFloat("playerHanger", str, "wing_rot", 3);
            rotDefault = Quaternion.Euler(eu);
        }
        rotList.Add(rotDefault);
        rotList.Add(genCareerRot(rotDefault, 1, str));
        rotList.Add(genCareerRot(rotDefault, 2, str));
        rotList.Add(genCareerRot(rotDefault, 3, str));
        // A length of zero or less skips the loop, leaving effects empty.
        int len = LuaConfigUtil.getConfigLen("playerHanger", str, "effects");
        if (len > 0)
        {
            for (int n = 1; n <= len; n++)
            {
                string str2 = LuaConfigUtil.getConfigString("playerHanger", str, "effects", n);
                effects.Add(str2);
            }
        }
    }

    /// <summary>
    /// A career at or beyond the list length falls back to slot 0; for example, career 5 with four
    /// slots returns posList[0]. This needs fromConfig to have run first, because with an empty
    /// list even the fallback index 0 is out of range.
    /// </summary>
    public Vector3 getCareerPos(int career)
    {
        if (posList.Count <= career)
        {
            return posList[0];
        }
        return posList[career];
    }

    /// <summary>
    /// Same fallback as getCareerPos, applied to rotations.
    /// </summary>
    public Quaternion getCareerRot(int career)
    {
        if (rotList.Count <= career)
        {
            return rotList[0];
        }
        return rotList[career];
    }

    /// <summary>
    /// Same fallback as getCareerPos, applied to scales.
    /// </summary>
    public Vector3 getCareerSca(int career)
    {
        if (scaList.Count <= career)
        {
            return scaList[0];
        }
        return scaList[career];
    }

    /// <summary>
    /// The key is built by appending the career number, so career 2 gives wing_pos2. When that key
    /// exists, all three axes are read from it and the override fully replaces the default instead
    /// of mixing with it per axis.
    /// </summary>
    private Vector3 genCareerPos(Vector3 pos, int career, string str)
    {
        string str2 = "wing_pos" + career.ToString();
        if (!LuaConfigUtil.hasConfig("playerHanger", str, str2))
        {
            return pos;
        }
        return new Vector3()
        {
            x = LuaConfigUtil.getConfigFloat("playerHanger", str, str2, 1),
            y = LuaConfigUtil.getConfigFloat("playerHanger", str, str2, 2),
            z = LuaConfigUtil.getConfigFloat("playerHanger", str, str2, 3)
        };
    }

    /// <summary>
    /// Uses wing_sca1 to wing_sca3. A missing key returns the already-read default scale, which is
    /// one on every axis unless wing_sca was set.
    /// </summary>
    private Vector3 genCareerSca(Vector3 sca, int career, string str)
    {
        string str2 = "wing_sca" + career.ToString();
        if (!LuaConfigUtil.hasConfig("playerHanger", str, str2))
        {
            return sca;
        }
        return new Vector3()
        {
            x = LuaConfigUtil.getConfigFloat("playerHanger", str, str2, 1),
            y = LuaConfigUtil.getConfigFloat("playerHanger", str, str2, 2),
            z = LuaConfigUtil.getConfigFloat("playerHanger", str, str2, 3)
        };
    }

    /// <summary>
    /// An override's angles replace the default rotation outright rather than being combined with
    /// it.
    /// </summary>
    private Quaternion genCareerRot(Quaternion rot, int career, string str)
    {
        string str2 = "wing_rot" + career.ToString();
        if (!LuaConfigUtil.hasConfig("playerHanger", str, str2))
        {
            return rot;
        }
        Vector3 eu = new Vector3();
        eu.x = LuaConfigUtil.getConfigFloat("playerHanger", str, str2, 1);
        eu.y = LuaConfigUtil.getConfigFloat("playerHanger", str, str2, 2);
        eu.z = LuaConfigUtil.getConfigFloat("playerHanger", str, str2, 3);
        return Quaternion.Euler(eu);
    }

    /// <summary>
    /// Same steps as the string overload, keyed by an integer. Both overloads need the same edits
    /// to keep producing the same four-slot layout for either key style.
    /// </summary>
    public void fromConfig(int str)
    {
        floder = LuaConfigUtil.getConfigString("playerHanger", str, "floder");
        fileName = LuaConfigUtil.getConfigString("playerHanger", str, "fileName");
        modelName = LuaConfigUtil.getConfigString("playerHanger", str, "modelName");
        hang = LuaConfigUtil.getConfigString("playerHanger", str, "hang");
        hideShader = LuaConfigUtil.getConfigString("playerHanger", str, "hide_shader");
        nameOffset = LuaConfigUtil.getConfigFloat("playerHanger", str, "nameOffset");
        actAdd = LuaConfigUtil.getConfigInt("playerHanger", str, "act_add");
        bool hasPos = LuaConfigUtil.hasConfig("playerHanger", str, "wing_pos");
        Vector3 posDefault = Vector3.zero;
        if (hasPos)
        {
            posDefault.x = LuaConfigUtil.getConfigFloat("playerHanger", str, "wing_pos", 1);
            posDefault.y = LuaConfigUtil.getConfigFloat("playerHanger", str, "wing_pos", 2);
            posDefault.z = LuaConfigUtil.getConfigFloat("playerHanger", str, "wing_pos", 3);
        }
        posList.Add(posDefault);
        posList.Add(genCareerPos(posDefault, 1, str));
        posList.Add(genCareerPos(posDefault, 2, str));
        posList.Add(genCareerPos(posDefault, 3, str));
        Vector3 scaDefault = Vector3.one;
        if (LuaConfigUtil.hasConfig("playerHanger", str, "wing_sca"))
        {
            scaDefault.x = LuaConfigUtil.getConfigFloat("playerHanger", str, "wing_sca", 1);
            scaDefault.y = LuaConfigUtil.getConfigFloat("playerHanger", str, "wing_sca", 2);
            scaDefault.z = LuaConfigUtil.getConfigFloat("playerHanger", str, "wing_sca", 3);
        }
        scaList.Add(scaDefault);
        scaList.Add(genCareerSca(scaDefault, 1, str));
        scaList.Add(genCareerSca(scaDefault, 2, str));
        scaList.Add(genCareerSca(scaDefault, 3, str));
        Quaternion rotDefault = Direction2D.ZERO;
        if (LuaConfigUtil.hasConfig("playerHanger", str, "wing_rot"))
        {
            Vector3 eu = new Vector3();
            eu.x = LuaConfigUtil.getConfigFloat("playerHanger", str, "wing_rot", 1);
            eu.y = LuaConfigUtil.getConfigFloat("playerHanger", str, "wing_rot", 2);
            eu.z = LuaConfigUtil.getConfigFloat("playerHanger", str, "wing_rot", 3);
            rotDefault = Quaternion.Euler(eu);
        }
        rotList.Add(rotDefault);
        rotList.Add(genCareerRot(rotDefault, 1, str));
        rotList.Add(genCareerRot(rotDefault, 2, str));
        rotList.Add(genCareerRot(rotDefault, 3, str));
        int len = LuaConfigUtil.getConfigLen("playerHanger", str, "effects");
        if (len > 0)
        {
            for (int n = 1; n <= len; n++)
            {
                string str2 = LuaConfigUtil.getConfigString("playerHanger", str, "effects", n);
                effects.Add(str2);
            }
        }
    }

    /// <summary>
    /// Int-keyed twin of the string genCareerPos; it reads wing_pos1 to wing_pos3 the same way.
    /// </summary>
    private Vector3 genCareerPos(Vector3 pos, int career, int str)
    {
        string str2 = "wing_pos" + career.ToString();
        if (!LuaConfigUtil.hasConfig("playerHanger", str, str2))
        {
            return pos;
        }
        return new Vector3()
        {
            x = LuaConfigUtil.getConfigFloat("playerHanger", str, str2, 1),
            y = LuaConfigUtil.getConfigFloat("playerHanger", str, str2, 2),
            z = LuaConfigUtil.getConfigFloat("playerHanger", str, str2, 3)
        };
    }

    /// <summary>
    /// Int-keyed twin of the string genCareerSca.
    /// </summary>
    private Vector3 genCareerSca(Vector3 sca, int career, int str)
    {
        string str2 = "wing_sca" + career.ToString();
        if (!LuaConfigUtil.hasConfig("playerHanger", str, str2))
        {
            return sca;
        }
        return new Vector3()
        {
            x = LuaConfigUtil.getConfigFloat("playerHanger", str, str2, 1),
            y = LuaConfigUtil.getConfigFloat("playerHanger", str, str2, 2),
            z = LuaConfigUtil.getConfigFloat("playerHanger", str, str2, 3)
        };
    }

    /// <summary>
    /// Int-keyed twin of the string genCareerRot; the angles go through Quaternion.Euler in
    /// degrees.
    /// </summary>
    private Quaternion genCareerRot(Quaternion rot, int career, int str)
    {
        string str2 = "wing_rot" + career.ToString();
        if (!LuaConfigUtil.hasConfig("playerHanger", str, str2))
        {
            return rot;
        }
        Vector3 eu = new Vector3();
        eu.x = LuaConfigUtil.getConfigFloat("playerHanger", str, str2, 1);
        eu.y = LuaConfigUtil.getConfigFloat("playerHanger", str, str2, 2);
        eu.z = LuaConfigUtil.getConfigFloat("playerHanger", str, str2, 3);
        return Quaternion.Euler(eu);
    }
}
