using System.Collections.Generic;
using PCustomDataType;

/// <summary>
/// One property's bonus from the talent and grow items of wings and mounts: value is the total
/// the items give now; pkv holds [item id, bonus per use] for the talent item, then the grow
/// item.
/// </summary>
public class ItemSAttr
{
    public List<PKeyValue> pkv;
    public uint value;
}
