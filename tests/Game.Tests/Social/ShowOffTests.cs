using System;
using com.game.consts;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Chat;
using Com.Game.Module.Role;
using Game.Tests.Net;
using PCustomDataType;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("AppNet")]
    public class ShowOffTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Social/social.script");
        private PGoods sword = new PGoods { id = 5, goodsId = 101000101 };

        public ShowOffTests()
        {
            Singleton<ChatMode>.Instance.Clear();
            MeVo.instance.Id = 1001;
            Singleton<RoleMode>.Instance.equipList.Add(sword);
        }

        public void Dispose()
        {
            Singleton<RoleMode>.Instance.equipList.Remove(sword);
            Singleton<ChatMode>.Instance.Clear();
            server.Dispose();
        }

        /// <summary>
        /// Showing off my worn sword (as the equipment tips' show button does, no guild: the world
        /// channel) sends a world line (10-1) holding the sword's link; the broadcast comes back as
        /// a world line others can open.
        /// </summary>
        [Fact]
        public void ShownOffSwordGoesToTheWorldChannelAsItsLink()
        {
            ServerSession.Listen<ChatControl>().ReqShowEquip(5, ChatType.World);
            server.StepUntil(() => Singleton<ChatMode>.Instance.GetChatList(ChatType.World).Count == 1);
            ChatVo line = Singleton<ChatMode>.Instance.GetChatList(ChatType.World)[0];
            Assert.Equal(GoodsConst.GetEquipLinkName(101000101, 1001, 5), line.content);
        }
    }
}
