using System.IO;

//协议模块
namespace Proto
{
    /// <summary>
    /// 称号: the held titles and wearing them. No builder for them came with the game: the
    /// commands (73_1 the held titles, answered by TitleListMsg_73_1; 73_2 wearing a title,
    /// answered by TitlePutOnMsg_73_2; 73_3 taking it off, answered by TitlePutOffMsg_73_3) were
    /// chosen from module 73's unused ids, and the fields from RoleMode's callers in SubTitleView.
    /// </summary>
    public class Module_73
    {
        public static MemoryStream write_73_1()
        {
            MemoryStream _stream = new MemoryStream();
            proto_util.writeUByte(_stream, 73);
            proto_util.writeUByte(_stream, 1);
            return _stream;
        }

        public static MemoryStream write_73_2(uint titleId)
        {
            MemoryStream _stream = new MemoryStream();
            proto_util.writeUByte(_stream, 73);
            proto_util.writeUByte(_stream, 2);
            proto_util.writeUInt(_stream, titleId);
            return _stream;
        }

        public static MemoryStream write_73_3(uint titleId)
        {
            MemoryStream _stream = new MemoryStream();
            proto_util.writeUByte(_stream, 73);
            proto_util.writeUByte(_stream, 3);
            proto_util.writeUInt(_stream, titleId);
            return _stream;
        }
    }
}
