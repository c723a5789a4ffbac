/*
 * Builds the module 143 command 1 message, writing prepareFishing, fishingStatus and distanceAngle
 * as ushorts after the header on a new MemoryStream.
 */
namespace Proto
{
    using System.IO;

    public class Module_143
    {
        public Module_143()
        {
        }

        //钓鱼同步状态
        public static MemoryStream write_143_1(ushort prepareFishing, ushort fishingStatus, ushort distanceAngle)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 143);
            proto_util.writeUByte(stream, 1);
            proto_util.writeUShort(stream, prepareFishing);
            proto_util.writeUShort(stream, fishingStatus);
            proto_util.writeUShort(stream, distanceAngle);
            return stream;
        }
    }
}
