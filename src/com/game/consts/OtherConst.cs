namespace com.game.consts
{
    /// <summary>
    /// Plain constants with no better home: time spans in seconds.
    /// </summary>
    public class OtherConst
    {
        public const int ONE_DAY_SECOND = 24 * 60 * 60;
    }
}
