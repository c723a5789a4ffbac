namespace com.game.module.fight.arpg
{
    /// <summary>
    /// What else a hit's damage came with, passed to the passive skills.
    /// </summary>
    public class DamageParms
    {
        public bool isCrit;
        public bool isDodge;
        public bool isParry;
        public uint skillId;
    }
}
