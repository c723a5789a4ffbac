/// <summary>
/// Spread settings record; Clear resets only type, other fields keep values.
/// </summary>
public struct SpreadEffect
{
    public SpreadType type;
    public int maxNum;
    public int num;
    public float x;
    public float frequency;
    public float checkDelay;

    public void Clear()
    {
        type = SpreadType.None;
    }
}
