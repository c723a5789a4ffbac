/*
 * Pins the wire encoding. Records round-trip through writeLoop and readLoop, scalars are
 * big-endian, strings and lists carry a 2-byte length or count, and the frame checksum slot is
 * filled only when NetSocket.crypto is set. The checksum test puts crypto back to 0 in a finally
 * block, so a failed encode cannot leave the shared static set for the rest of the collection.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.net;
using PCustomDataType;
using Proto;
using Xunit;

namespace Game.Tests.Net
{
    [Collection("AppNet")]
    public class ProtoUtilTests
    {
        [Fact]
        public void RecordListWritesAndReadsBack()
        {
            PRelationEnemy enemy = new PRelationEnemy();
            enemy.roleId = 0x0102030405060708UL;
            enemy.name = "Wolf king";
            enemy.job = 3;
            // Values near the top of their range (60000, 4000000000) expose any field that is
            // written or read at the wrong width or signedness.
            enemy.lvl = 60000;
            enemy.guildName = "Guild of the north";
            enemy.hate = 4000000000u;
            enemy.killTime = 17;
            enemy.isOnline = 1;
            enemy.fightpoint = 123456;
            enemy.customIcon = "";
            MemoryStream ms = new MemoryStream();
            // A second, default record checks that a record with no fields set also round-trips,
            // its name coming back as an empty string.
            PRelationEnemy.writeLoop(ms, new List<PRelationEnemy> { enemy, new PRelationEnemy() });

            ms.Position = 0;
            List<PRelationEnemy> back = new List<PRelationEnemy>();
            PRelationEnemy.readLoop(ms, back);
            // The reader must consume exactly what the writer wrote; otherwise the next field of a
            // real message would be read from the wrong offset.
            Assert.Equal(ms.Length, ms.Position);
            Assert.Equal(2, back.Count);
            Assert.Equal(enemy.roleId, back[0].roleId);
            Assert.Equal(enemy.name, back[0].name);
            Assert.Equal(enemy.job, back[0].job);
            Assert.Equal(enemy.lvl, back[0].lvl);
            Assert.Equal(enemy.guildName, back[0].guildName);
            Assert.Equal(enemy.hate, back[0].hate);
            Assert.Equal(enemy.killTime, back[0].killTime);
            Assert.Equal(enemy.isOnline, back[0].isOnline);
            Assert.Equal(enemy.fightpoint, back[0].fightpoint);
            Assert.Equal(enemy.customIcon, back[0].customIcon);
            Assert.Equal("", back[1].name);
        }

        [Fact]
        public void FieldsAreBigEndianAndStringsLengthPrefixed()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUInt(ms, 0x01020304u);
            proto_util.writeString(ms, "ab");
            proto_util.writeBool(ms, true);
            proto_util.writeLoopUInt(ms, new List<uint> { 9 });
            // Worked bytes: the uint 0x01020304 is 1,2,3,4; "ab" is the length 0,2 followed by
            // 97,98; true is 1; the list is the count 0,1 followed by 9 as 0,0,0,9.
            Assert.Equal(new byte[] { 1, 2, 3, 4, 0, 2, 97, 98, 1, 0, 1, 0, 0, 0, 9 }, ms.ToArray());
        }

        [Fact]
        public void ChecksumFillsItsSlotWhenCryptoIsSet()
        {
            MemoryStream ms = Module_153.write_153_2(7);
            NetSocket.crypto = 0;
            // The same request stream is encoded once with crypto 0 and once with crypto set; with
            // 0, bytes 2 to 5 stay zero.
            byte[] plain = NetData.Encode(ms);
            NetSocket.crypto = 0x1234;
            byte[] signed;
            try
            {
                signed = NetData.Encode(ms);
            }
            finally
            {
                NetSocket.crypto = 0;
            }
            Assert.Equal(new byte[] { 0, 0, 0, 0 }, plain[2..6]);
            // The slot must equal CalcChecksum over the encoded frame from offset 6 with the same
            // key, which is the check the receiving side makes.
            Assert.Equal(ByteUtil.Number2Bytes(proto_util.CalcChecksum(signed, 6, 0x1234), 4), signed[2..6]);
            Assert.NotEqual(new byte[] { 0, 0, 0, 0 }, signed[2..6]);
            // The checksum covers sequence, command and body and is keyed: another key gives
            // another value.
            Assert.NotEqual(proto_util.CalcChecksum(signed, 6, 0x1234), proto_util.CalcChecksum(signed, 6, 0x1235));
        }
    }
}
