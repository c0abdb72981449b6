/// <summary>
/// Skill config skill_type values (SkillConst.SKILL_TYPE_*).
/// </summary>
public static class TYPE
{
    public const int ACTIVE = SkillConst.SKILL_TYPE_CAREER;
    public const int ACTIVE_ANGRY = SkillConst.SKILL_TYPE_ANGRY;
    public const int JUMP = SkillConst.SKILL_TYPE_JUMP;
}
