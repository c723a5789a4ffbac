/*
 * Three message types each decode a payload from a MemoryStream into a list by passing it to the
 * element type's readLoop. Each type also exposes a static getCode number.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class WoodsFriendsInfoMsg_26_18 : BaseProto
    {
        public List<PCustomDataType.PWoodsFriendInfo> friendList = new List<PCustomDataType.PWoodsFriendInfo>();

        public WoodsFriendsInfoMsg_26_18()
        {
        }

        public static int getCode()
        {
            // 6674 equals 26*256+18, matching the 26 and 18 in the class name.
            return 6674;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PWoodsFriendInfo.readLoop(msdata, friendList);
        }
    }

    public class WoodsInsertPlayerMsg_26_9 : BaseProto
    {
        public List<PCustomDataType.PWoodsPlayer> playerList = new List<PCustomDataType.PWoodsPlayer>();

        public WoodsInsertPlayerMsg_26_9()
        {
        }

        public static int getCode()
        {
            // 6665 equals 26*256+9, the same scheme as the friends message.
            return 6665;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PWoodsPlayer.readLoop(msdata, playerList);
        }
    }

    public class WoodsPanalInfoMsg_26_0 : BaseProto
    {
        public List<PCustomDataType.PWoodsPlayer> players = new List<PCustomDataType.PWoodsPlayer>();

        public WoodsPanalInfoMsg_26_0()
        {
        }

        public static int getCode()
        {
            // 6656 equals 26*256, so the trailing 0 adds nothing.
            return 6656;
        }

        public void read(MemoryStream msdata)
        {
            // The same element type and reader as the insert message, so both fill their lists the
            // same way.
            PCustomDataType.PWoodsPlayer.readLoop(msdata, players);
        }
    }
}
