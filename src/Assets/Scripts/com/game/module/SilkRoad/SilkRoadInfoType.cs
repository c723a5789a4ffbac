namespace Assets.Scripts.com.game.module.SilkRoad
{
    /// <summary>
    /// The kinds of caravan info SilkRoadControl.GetInfo asks for. The player's own run is 1.
    /// </summary>
    public class SilkRoadInfoType
    {
        public const byte HELP = 2;
    }
}
