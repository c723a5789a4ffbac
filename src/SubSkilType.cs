/// <summary>
/// The secondary professions (the id of a PSubjob and the type of its goods rows); tables indexed
/// by it start at 1, and the ironsmith crafts only by assignment.
/// </summary>
public enum SubSkilType
{
    Cook = 1,
    Doctor = 2,
    IronSmith = 3
}
