using System.Collections.Generic;

/// <summary>
/// One titled block of the forge view's set-bonus list: its attributes and whether the bonus is
/// reached (opend false shows it greyed).
/// </summary>
public class Propetry
{
    public string title;
    public bool opend;
    public List<PCustomDataType.PKvt> list;
}
