namespace Assets.Scripts.com.game.module.copy
{
    /// <summary>
    /// 输出品级: a teammate's damage rating in a team copy; CopyAwardView prints the name of
    /// ratings 3 and above.
    /// </summary>
    public enum CopyDamageRateEnum
    {
        C = 1,
        B = 2,
        A = 3,
        S = 4,
        SS = 5,
        SSS = 6,
    }
}
