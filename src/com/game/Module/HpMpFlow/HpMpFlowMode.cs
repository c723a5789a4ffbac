using com.game.module.test;
using PCustomDataType;
using System.Collections.Generic;

namespace com.game.module.HpMpFlow
{
    /// <summary>
    /// The HP (type 1) and MP (type 2) auto-refill pools, and the refill rates shown beside them
    /// as fractions (0.05 = 5%).
    /// </summary>
    public class HpMpFlowMode : BaseMode<HpMpFlowMode>
    {
        // The rates outside / inside safe zones. Nothing in src sets them yet.
        public static float hpnosafe;
        public static float hpsafe;
        public static float mpnosafe;
        public static float mpsafe;

        private Dictionary<int, PBottle> recoverInfo = new Dictionary<int, PBottle>();

        /// <summary>
        /// The pool of the given type, or null before one is known. No message in src/Proto
        /// carries the pools yet.
        /// </summary>
        public PBottle GetRecoverInfo(int type)
        {
            PBottle bottle;
            recoverInfo.TryGetValue(type, out bottle);
            return bottle;
        }
    }
}
