/// <summary>
/// Tab ids SkillMainView.OpenView takes; SUB is the sub-job tab (its function id, 414).
/// </summary>
public enum SubViewType
{
    SUB = 414
}
