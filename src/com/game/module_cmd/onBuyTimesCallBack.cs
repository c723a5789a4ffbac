namespace com.game.module_cmd
{
    /// <summary>
    /// Answer of a buy-times confirm panel (ConfirmView3): 1 when the player cancels.
    /// </summary>
    public delegate void onBuyTimesCallBack(int result);
}
