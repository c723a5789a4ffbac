/// <summary>
/// Which forge suit ForgeMode works on; Brave is the one it starts with.
/// </summary>
public enum ForgeType
{
    Brave = 0
}
