/*
 * Empty view whose constructor and Init do nothing.
 */
using com.game.module.test;

namespace Com.Game.Module.GoldHit
{
    public class MessageView1 : BaseView<MessageView1>
    {
        public MessageView1()
        {

        }
        public void Init()
        {
        }
    }
}
