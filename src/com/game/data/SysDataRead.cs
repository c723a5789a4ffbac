namespace com.game.data
{
    public partial class SysDataRead
    {
    }
}
