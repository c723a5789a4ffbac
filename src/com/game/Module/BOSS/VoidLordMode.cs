using com.game.module.test;

namespace Com.Game.Module.BOSS
{
    /// <summary>
    /// The void lord boss attempts. Views read info.remainTimes / info.maxTimes and redraw on
    /// UPDATE_START.
    /// </summary>
    public class VoidLordMode : BaseMode<VoidLordMode>
    {
        /// <summary>
        /// The attempt counts of the void lord boss.
        /// </summary>
        public class VoidLordInfo
        {
            public int remainTimes;
            public uint maxTimes;
        }

        // Read through the instance by the views, so it is a field rather than a const.
        public readonly int UPDATE_START = 1;

        public VoidLordInfo info = new VoidLordInfo();

        public bool HasTimes
        {
            get { return info.remainTimes > 0; }
        }

        /// <summary>
        /// Asks for fresh attempt counts. The void lord request and reply are not among the
        /// protocol messages in src/Proto, so nothing is sent until they exist; the reply is to
        /// set info and raise UPDATE_START.
        /// </summary>
        public void GetInfo()
        {
        }
    }
}
