/// <summary>
/// Display types of fighters (the same numbers as EnumDisplayType) and the job of a summoned
/// helper monster.
/// </summary>
public class RoleType
{
    public const int ROLE_TYPE_PLAYER = 100;
    public const int ROLE_TYPE_MONSTER = 400;
    public const int ROLE_TYPE_PET = 402;
    /// <summary>
    /// The job a monster summoned to help its caller gets.
    /// </summary>
    public const byte ROLE_HELPER = 99;
}
