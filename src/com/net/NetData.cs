/*
 * Wraps a received packet body in a fixed-size stream whose first two bytes are the command, and
 * frames outgoing stream data into a packet. An outgoing frame has a 2-byte length, a 4-byte
 * checksum, a 2-byte sequence number, a 2-byte command, then the payload. The checksum is filled
 * in only when NetSocket.crypto is nonzero.
 */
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
            this.msd.SetLength(leng);
            // SetLength before GetBuffer makes the backing array span the whole body, so bytes
            // written into it are what GetCMD and the stream read.
            this.bodyBuffer = this.msd.GetBuffer();
        }

        public uint GetCMD()
        {
            uint high = this.bodyBuffer[0];
            uint low = this.bodyBuffer[1];
            // The command is read with the high byte first: bytes 0x01 and 0x02 give 258.
            return ((high << 8) + low);
        }

        public byte[] GetBuffer()
        {
            return this.bodyBuffer;
        }

        public MemoryStream GetMemoryStream()
        {
            // Position 2 skips the command, so readers start at the payload.
            this.msd.Position = 2L;
            return this.msd;
        }

        public static byte[] Encode(MemoryStream msdata)
        {
            byte[] buffer = msdata.GetBuffer();
            byte[] lengthBytes = new byte[2];
            byte[] cmdHigh = new byte[1];
            byte[] sequenceBytes = new byte[2];
            byte[] checksumBytes = new byte[4];
            cmdHigh[0] = buffer[0];
            byte[] cmdLow = new byte[1];
            cmdLow[0] = buffer[1];
            // The length counts every byte after the length field. For a 10-byte stream (command
            // plus 8 payload bytes) the frame is 18 bytes and the length is 16.
            lengthBytes = ByteUtil.Number2Bytes((uint) ((8L + msdata.Length) - 2L), 2);
            int uniq = AppNet.uniq + 1;
            // Wrapping keeps the sequence number within its 2-byte field.
            if (uniq > 0xffff)
            {
                uniq = 0x63;
            }
            AppNet.uniq = uniq;
            sequenceBytes = ByteUtil.Number2Bytes((uint) uniq, 2);
            byte[] shard = new byte[(((((lengthBytes.Length + checksumBytes.Length) + cmdHigh.Length) + cmdLow.Length) + msdata.Length) - 2L) + sequenceBytes.Length];
            lengthBytes.CopyTo(shard, 0);
            checksumBytes.CopyTo(shard, lengthBytes.Length);
            sequenceBytes.CopyTo(shard, lengthBytes.Length + checksumBytes.Length);
            cmdHigh.CopyTo(shard, (lengthBytes.Length + checksumBytes.Length) + sequenceBytes.Length);
            cmdLow.CopyTo(shard, ((lengthBytes.Length + checksumBytes.Length) + sequenceBytes.Length) + cmdHigh.Length);
            if (msdata.Length > 2L)
            {
                System.Array.Copy(buffer, 2L, shard, (((lengthBytes.Length + checksumBytes.Length) + sequenceBytes.Length) + cmdHigh.Length) + cmdLow.Length, msdata.Length - 2L);
            }
            if (NetSocket.crypto != 0)
            {
                // The checksum is computed over the assembled frame and written into the four
                // bytes reserved after the length.
                uint checksum = proto_util.CalcChecksum(shard, 6, NetSocket.crypto);
                ByteUtil.Number2Bytes(checksum, 4).CopyTo(shard, lengthBytes.Length);
            }
            return shard;
        }
    }
}
