/*
 * A fashion item that fulfils IPlayerEqu without supplying any model, hang point, folder, jump or
 * effect data. Every such getter returns null, and every shield and no- flag returns false. Its
 * only state is the id given to the constructor and putOnType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FasionVo : IPlayerEqu
{
    private int _fid;
    /**放置类型1：挂在枚仙后；2：枚仙变身*/
    private int _putOnType = 0;

    public FasionVo(int fid, int colorid)
    {
        _fid = fid;
    }

    /// <summary>
    /// Starts at 0, which is neither of the two values listed on the field, until a caller sets it.
    /// </summary>
    public int putOnType
    {
        get { return _putOnType; }
        set { _putOnType = value; }
    }

    public String getModelFile()
    {
        return null;
    }

    public String getModelId()
    {
        return null;
    }

    public String getModelFile2()
    {
        return null;
    }

    public String getModelId2()
    {
        return null;
    }

    public String getNormalHangPoint(int career)
    {
        return null;
    }

    public String getFightHangPoint(int career)
    {
        return null;
    }

    public bool shieldWeapon
    {
        get
        {
            return false;
        }
    }

    public bool shieldWing
    {
        get
        {
            return false;
        }
    }

    public bool shieldMount
    {
        get
        {
            return false;
        }
    }

    public bool shieldYuanShen
    {
        get
        {
            return false;
        }
    }

    public bool noJump
    {
        get { return false; }
    }

    public bool noAngry
    {
        get { return false; }
    }

    /// <summary>
    /// Callers must handle null here and from exEffectList, because neither returns an empty list.
    /// </summary>
    public List<int> getJumpActs
    {
        get { return null; }
    }

    public String getFloder()
    {
        return null;
    }

    public List<String> exEffectList
    {
        get { return null; }
    }
}
