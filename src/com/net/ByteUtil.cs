namespace com.net
{
    using System;

    /// <summary>
    /// Numbers in frame headers, high byte first.
    /// </summary>
    public class ByteUtil
    {
        /// <summary>
        /// The low byteCount bytes of value, high byte first: Number2Bytes(0x1234, 2) gives 12 34.
        /// </summary>
        public static byte[] Number2Bytes(uint value, int byteCount)
        {
            byte[] bytes = new byte[byteCount];
            for (int i = byteCount - 1; i >= 0; i--)
            {
                bytes[i] = (byte) value;
                value >>= 8;
            }
            return bytes;
        }

        /// <summary>
        /// The reverse of Number2Bytes: byteCount bytes at offset, high byte first.
        /// </summary>
        public static uint Bytes2Number(byte[] bytes, int offset, int byteCount)
        {
            uint value = 0;
            for (int i = 0; i < byteCount; i++)
            {
                value = (value << 8) | bytes[offset + i];
            }
            return value;
        }
    }
}
