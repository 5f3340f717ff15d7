/// <summary>
/// Kinds of argument a ResSkillLog text takes; the values match ResSkillLog.param.
/// </summary>
public enum FightLogParamType
{
    Generator = 1,
    Carrier = 2,
    AffectedTarget = 3,
    SkillName = 4,
    BuffAffectName = 5,
    BuffAffectValue = 6,
}
