/// <summary>
/// The player's own gold miner, as GoldMinerModel.GetMyMinerState gives it (as a byte): none
/// hired (0), digging, or finished with rewards waiting.
/// </summary>
public enum MinerState
{
    Notthing,
    Doing,
    Finish
}
