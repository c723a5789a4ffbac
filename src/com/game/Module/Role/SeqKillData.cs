namespace Com.Game.Module.Role
{
    /// <summary>
    /// A kill streak: how many kills in a row, and when it runs out (on the real-time clock) after
    /// cd seconds without a kill.
    /// </summary>
    public class SeqKillData
    {
        public int count;
        public float endTime;
        public float cd;
    }
}
