/// <summary>
/// What is being gathered (the type byte of the collect messages).
/// </summary>
public enum CollectType : byte
{
    Trap = 1,
    Monster = 2
}
