using System.Collections.Generic;

/// <summary>
/// The own role's skills by id (filled from the skill list and skill update messages) and the time
/// of the last active skill, which starts the shared cooldown (SkillListVO.cdEnd).
/// </summary>
public class SkillDataCenter
{
    private Dictionary<int, SkillListVO> skillDic = new Dictionary<int, SkillListVO>();

    /// <summary>Time.time of the last active skill; no skill used yet means no shared cooldown.</summary>
    public float lastSkillTime = float.NegativeInfinity;

    public void UpdateSkillData(int id, SkillListVO data)
    {
        skillDic[id] = data;
    }

    public SkillListVO getSkillData(int id)
    {
        SkillListVO data;
        skillDic.TryGetValue(id, out data);
        return data;
    }

    public void Reset()
    {
        skillDic.Clear();
        lastSkillTime = float.NegativeInfinity;
    }
}
