namespace com.game.public_enum
{
    /// <summary>
    /// Transfer point kinds (SysTransPosVo.type). The cross-server kind's number is named nowhere
    /// in the source (1 and 2 are copy points, 4 star-maze points): -1 matches no point until it
    /// is known.
    /// </summary>
    public enum TransferEnum
    {
        CrossServerTransEnum = -1
    }
}
