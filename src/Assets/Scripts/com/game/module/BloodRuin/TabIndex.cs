namespace Assets.Scripts.com.game.module.BloodRuin
{
    /// <summary>
    /// Function ids of the blood-ruin panels, as the guide's jump table opens them.
    /// </summary>
    public class TabIndex
    {
        public const int BloodRuin = 508;
    }
}
