/*
 * Plain data: owner id, shape id and position; selfId is ownerId plus 10000000000, e.g. 42 becomes
 * 10000000042.
 */
using UnityEngine;

public class JingLingAddData
{

    /// <summary>
    /// 所属玩家id
    /// </summary>
    public long ownerId;


	/// <summary>
	/// 精灵形象id
	/// </summary>
	public int sharpId;
	
    public long selfId
    {
        get
        {
            return ownerId + 10000000000L;
        }
    }

    public float px;
    public float py;
    public float pz;
}
