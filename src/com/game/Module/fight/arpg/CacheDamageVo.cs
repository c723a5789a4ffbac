/*
 * Keeps running attack and defence totals plus a real-damage figure for one id. AddValue adds to
 * either total by CacheType, Scale multiplies attack and real damage, and Clear zeroes those two.
 */
namespace com.game.module.fight.arpg
{
    public class CacheDamageVo
    {
        private ulong id;
        private float att;
        private float def;
        private string _Name;
        private float damageReal;

        public ulong Id { get { return id; } set { id = value; } }
        public float DamageReal
        { get { return damageReal; } set { damageReal = value; } }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // Any assignment, null included, sets IsBeUse, and no method here clears it.
                IsBeUse = true;
                _Name = value;
            }
        }
        public bool IsBeUse { get; set; }
        /// <summary>
        /// Reports att alone, with no use of def.
        /// </summary>
        public float DamageAll
        {
            get { return att; }
        }
        public float Att { get { return att; } set { att = value; } }
        public float Def { get { return def; } set { def = value; } }

        /// <summary>
        /// Other CacheType values leave both totals unchanged.
        /// </summary>
        public void AddValue(CacheType type, float value)
        {
            switch (type)
            {
                case CacheType.Att:
                    Att += value;
                    break;
                case CacheType.Def:
                    Def += value;
                    break;
            }
        }

        /// <summary>
        /// Def is never scaled.
        /// </summary>
        public void Scale(float scale)
        {
            Att *= scale;
            DamageReal *= scale;
        }

        public void Clear()
        {
            // Leaves Def, Name and IsBeUse as they were.
            Scale(0);
        }

    }

}
