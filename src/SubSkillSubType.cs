/// <summary>
/// The two skills of a secondary profession (the id of a PSubjobSkill and the type of its level
/// rows): skill 1 gathers and crafts, skill 2 works on scene items.
/// </summary>
public enum SubSkillSubType
{
    CollectSkill = 1,
    SceneSkill = 2
}
