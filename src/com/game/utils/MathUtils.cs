using System;

namespace com.game.utils
{
    /// <summary>
    /// Random numbers for game rules. Random() is a roll in ten-thousandths (0 to 10000), the
    /// int forms exclude their upper bound (for indexes), the uint form (a value between a min and
    /// a max stat) includes it.
    /// </summary>
    public class MathUtils
    {
        private static readonly Random random = new Random();

        public static int Random()
        {
            return random.Next(0, 10001);
        }

        public static int Random(int count)
        {
            return count <= 0 ? 0 : random.Next(count);
        }

        public static int Random(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }

        public static uint Random(uint min, uint max)
        {
            if (max <= min) return min;
            return min + (uint)(random.NextDouble() * (max - min + 1.0));
        }

        /// <summary>
        /// An index drawn with the given weights (a weight of 0 is never drawn).
        /// </summary>
        public static int RandomByWeights(int[] weights)
        {
            int total = 0;
            foreach (int w in weights) total += Math.Max(w, 0);
            if (total <= 0) return 0;
            int roll = random.Next(total);
            for (int i = 0; i < weights.Length; i++)
            {
                roll -= Math.Max(weights[i], 0);
                if (roll < 0) return i;
            }
            return weights.Length - 1;
        }
    }
}
