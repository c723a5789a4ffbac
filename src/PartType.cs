/// <summary>
/// The animated parts of a figure, each with its own Animation.
/// </summary>
public enum PartType
{
    BODY,
    HEAD,
    HAIR,
    MOUNT
}
