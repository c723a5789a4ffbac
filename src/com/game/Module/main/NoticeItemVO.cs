/*
 * Holds one notice: its NoticeType and the text that NoticeController puts on the banner label.
 */
namespace com.game.module.main
{
    public class NoticeItemVO
    {
        public NoticeType type;
        public string content;

        public NoticeItemVO(NoticeType type, string content)
        {
            this.type = type;
            this.content = content;
        }
    }
}
