/// <summary>
/// Which buttons an equipment tips view shows: none (0, the state of a tips nobody set up),
/// wear from the bag, the bag with the worn piece beside it for comparison, take off from the
/// equipment list, no buttons at all, or the function buttons its opener added.
/// </summary>
public enum EquiptTipsState
{
    None = 0,
    BagShow = 1,
    BagShowCompare = 2,
    EquipListShow = 3,
    NoBtns = 4,
    FuncBtns = 5
}
