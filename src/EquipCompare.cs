/// <summary>
/// How a bag equipment compares with what is worn (GoodsConst.CompareOnBodyEquipt): not
/// better, better than the piece of the first equipment set, or better than the second set's.
/// </summary>
public enum EquipCompare
{
    None = 0,
    BetterThanFirst = 1,
    BetterThanSecond = 2
}
