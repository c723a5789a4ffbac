/// <summary>
/// The kind of a spreading effect (SpreadEffect.type); None marks an empty effect.
/// </summary>
public enum SpreadType
{
    None
}
