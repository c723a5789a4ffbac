namespace com.game.Public.core
{
    /// <summary>
    /// Holders that keep a role's numbers mixed with a key of their own instead of plainly in
    /// memory. Value reads and writes the plain number.
    /// </summary>
    public class UlongMixer
    {
        private static ulong nextKey = 0x5DEECE66DUL;
        private readonly ulong key;
        private ulong mixed;

        public UlongMixer(ulong value = 0)
        {
            nextKey = nextKey * 6364136223846793005UL + 1442695040888963407UL;
            key = nextKey;
            Value = value;
        }

        public ulong Value
        {
            get { return mixed ^ key; }
            set { mixed = value ^ key; }
        }
    }

    public class UintMixer
    {
        private readonly UlongMixer inner;

        public UintMixer(uint value = 0)
        {
            inner = new UlongMixer(value);
        }

        public uint Value
        {
            get { return (uint)inner.Value; }
            set { inner.Value = value; }
        }
    }

    public class IntMixer
    {
        private readonly UlongMixer inner;

        public IntMixer(int value = 0)
        {
            inner = new UlongMixer((uint)value);
        }

        public int Value
        {
            get { return (int)(uint)inner.Value; }
            set { inner.Value = (uint)value; }
        }
    }
}
