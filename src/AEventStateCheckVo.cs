/// <summary>
/// How an action event compares the figure's action state with value.
/// </summary>
public enum EqualsType : byte
{
    Equals = 0,
    Less = 1,
    Greater = 2,
    NotEqual = 3
}

/// <summary>
/// A condition of an action event: when the figure's state compares with value as eqType
/// says, the action actionId plays.
/// </summary>
public class AEventStateCheckVo
{
    public EqualsType eqType;
    public int value;
    public string actionId;
}
