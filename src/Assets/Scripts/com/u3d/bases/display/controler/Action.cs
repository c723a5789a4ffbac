namespace Assets.Scripts.com.u3d.bases.display.controler
{
    /// <summary>
    /// Action states of the common-attack combo (ActionMgr's numbers): standing, running, the
    /// four attacks in order, and the slow-motion state.
    /// </summary>
    public class Action
    {
        public const int standAct = 0;
        public const int walkAct = 1;
        public const int commonAck = 3;
        public const int skillAct1 = 4;
        public const int skillAct2 = 5;
        public const int skillAct3 = 6;
        /// <summary>
        /// Slow motion (no clip maps to it; set while a finishing blow plays slowly).
        /// </summary>
        public const int bulletTime = 136;
    }
}
