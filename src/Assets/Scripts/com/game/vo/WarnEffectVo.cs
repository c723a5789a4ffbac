/*
 * Builds a warning-effect description from an integer array in which trailing entries may be left
 * out. Missing entries fall back to defaults.
 */
namespace Assets.Scripts.com.game.vo
{
    public class WarnEffectVo
    {
        public int effectId;
        public float scaleX;
        public float scaleY;
        public float xOffset;
        public float yOffset;
        public WarnType type;
        public float delay;
        public float time;

        public static WarnEffectVo GetEffectVo(int[] args)
        {
            if (args != null)
            {
                int length = args.Length;
                // A null or empty array yields null instead of an object.
                if (length <= 0)
                {
                    return null;
                }
                // Entries 1–4 are divided by 100 and entries 6–7 by 1000. Missing entries default
                // to scale 1, offset 0, type 1, and delay and time 0. For example, {5, 150} gives
                // scaleX 1.5 and scaleY 1.
                return new WarnEffectVo { effectId = args[0], scaleX = (length <= 1) ? 1 : (args[1] / 100f), scaleY = (length <= 2) ? 1 : (args[2] / 100f), xOffset = (length <= 3) ? 0 : (args[3] / 100f), yOffset = (length <= 4) ? 0 : (args[4] / 100f), type = (WarnType) ((length <= 5) ? 1 : args[5]), delay = (length <= 6) ? 0 : (args[6] / 1000f), time = (length <= 7) ? 0 : (args[7] / 1000f) };
            }
            return null;
        }
    }
}
