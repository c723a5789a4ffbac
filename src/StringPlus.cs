/// <summary>
/// A built string passed around as one object (floating numbers, tips texts). It converts to and
/// from string both ways, so it is used wherever a string is.
/// </summary>
public class StringPlus
{
    private readonly string value;

    public StringPlus(string value)
    {
        this.value = value;
    }

    public static implicit operator StringPlus(string value)
    {
        return new StringPlus(value);
    }

    public static implicit operator string(StringPlus s)
    {
        return s == null ? null : s.value;
    }

    public override string ToString()
    {
        return value;
    }
}
