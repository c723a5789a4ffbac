using System.IO;

//协议模块
namespace Proto
{
    /// <summary>
    /// 衣橱: the wardrobe's requests. No builder for them came with the game: the commands (72_1 the
    /// wardrobe info, answered by WardrobeInfoMsg_72_1; 72_2 saving a suit, answered by
    /// WardrobeSuitMsg_72_2; 72_3 wearing a suit, answered by WardrobeUseSuitMsg_72_3) were chosen
    /// from module 72's unused ids, and the fields from ClosetControl's callers in ClosetView.
    /// </summary>
    public class Module_72
    {
        public static MemoryStream write_72_1()
        {
            MemoryStream _stream = new MemoryStream();
            proto_util.writeUByte(_stream, 72);
            proto_util.writeUByte(_stream, 1);
            return _stream;
        }

        public static MemoryStream write_72_2(byte suitId, uint head, uint fashion, uint weapon, uint glasses, uint mouth, uint bubble, uint hair)
        {
            MemoryStream _stream = new MemoryStream();
            proto_util.writeUByte(_stream, 72);
            proto_util.writeUByte(_stream, 2);
            proto_util.writeUByte(_stream, suitId);
            proto_util.writeUInt(_stream, head);
            proto_util.writeUInt(_stream, fashion);
            proto_util.writeUInt(_stream, weapon);
            proto_util.writeUInt(_stream, glasses);
            proto_util.writeUInt(_stream, mouth);
            proto_util.writeUInt(_stream, bubble);
            proto_util.writeUInt(_stream, hair);
            return _stream;
        }

        public static MemoryStream write_72_3(byte suitId)
        {
            MemoryStream _stream = new MemoryStream();
            proto_util.writeUByte(_stream, 72);
            proto_util.writeUByte(_stream, 3);
            proto_util.writeUByte(_stream, suitId);
            return _stream;
        }
    }
}
