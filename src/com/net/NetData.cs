namespace com.net
{
    using com.game;
    using com.net.interfaces;
    using Proto;
    using System;
    using System.IO;

    public class NetData : INetData
    {
        private byte[] bodyBuffer;
        private MemoryStream msd;

        public NetData(int leng)
        {
            this.msd = new MemoryStream(leng);
            this.msd.SetLength((long) leng);
            this.bodyBuffer = this.msd.GetBuffer();
        }

        public uint GetCMD()
        {
            uint num = this.bodyBuffer[0];
            uint num2 = this.bodyBuffer[1];
            return ((num << 8) + num2);
        }

        public byte[] GetBuffer()
        {
            return this.bodyBuffer;
        }

        public MemoryStream GetMemoryStream()
        {
            // Writing starts after the two command bytes at the front, which GetCMD reads high
            // byte first.
            this.msd.Position = 2L;
            return this.msd;
        }

        public static byte[] Encode(MemoryStream msdata)
        {
            byte[] buffer = msdata.GetBuffer();
            byte[] buffer2 = new byte[2];
            byte[] src = new byte[1];
            byte[] buffer4 = new byte[2];
            byte[] dst = new byte[4];
            src[0] = buffer[0];
            byte[] sourceArray = new byte[1];
            sourceArray[0] = buffer[1];
            // The length field counts the frame minus itself: a 10-byte stream (2 command bytes
            // plus 8 body) gives an 18-byte frame and value 16.
            buffer2 = ByteUtil.Number2Bytes((uint) ((8L + msdata.Length) - 2L), 2);
            int uniq = AppNet.uniq + 1;
            // The sequence wraps to 0x63, not zero, once it passes 0xffff.
            if (uniq > 0xffff)
            {
                uniq = 0x63;
            }
            AppNet.uniq = uniq;
            buffer4 = ByteUtil.Number2Bytes((uint) uniq, 2);
            byte[] shard = new byte[(((((buffer2.Length + dst.Length) + src.Length) + sourceArray.Length) + msdata.Length) - 2L) + buffer4.Length];
            buffer2.CopyTo(shard, 0);
            dst.CopyTo(shard, buffer2.Length);
            buffer4.CopyTo(shard, buffer2.Length + dst.Length);
            src.CopyTo(shard, (buffer2.Length + dst.Length) + buffer4.Length);
            sourceArray.CopyTo(shard, ((buffer2.Length + dst.Length) + buffer4.Length) + src.Length);
            if (msdata.Length > 2L)
            {
                System.Array.Copy(buffer, 2L, shard, (long) ((((buffer2.Length + dst.Length) + buffer4.Length) + src.Length) + sourceArray.Length), msdata.Length - 2L);
            }
            if (NetSocket.crypto != 0)
            {
                // The frame is length(2), checksum(4), sequence(2), command(2), body; the checksum
                // covers from offset 6 and fills the zeroed slot.
                uint num3 = proto_util.CalcChecksum(shard, 6, NetSocket.crypto);
                ByteUtil.Number2Bytes(num3, 4).CopyTo(shard, buffer2.Length);
            }
            return shard;
        }
    }
}
