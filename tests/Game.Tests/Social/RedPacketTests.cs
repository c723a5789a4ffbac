using System;
using Assets.Scripts.com.game.module.RedPacket;
using com.game.module.test;
using com.game.Public.Message;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("AppNet")]
    public class RedPacketTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Social/social.script");
        private RedPacketMode mode = Singleton<RedPacketMode>.Instance;
        private RedPacketControl control;

        public RedPacketTests()
        {
            mode.lastTakeMoney = 0;
            control = new RedPacketControl();
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// The red packet view asks for the pools on opening (27-0) and lists the world pool;
        /// pressing a packet's grab button grabs it (27-1) and the pools are asked for again.
        /// </summary>
        [Fact]
        public void OpenedViewListsTheWorldPoolAndItsGrabButtonGrabsThePacket()
        {
            RedPacketView view = Singleton<RedPacketView>.Instance;
            view.OpenView(RedPacketView.RedPacketType.World);
            server.StepUntil(() => view.IsOpened && view.FindInChild<UILabel>("ScrollView/grid/0/name").text == "Bo");
            Assert.Equal(3u, mode.remainTimes);
            Assert.Equal("Happy new year", view.FindInChild<UILabel>("ScrollView/grid/0/desc").text);
            Assert.Equal("100", view.FindInChild<UILabel>("ScrollView/grid/0/amount").text);

            UICamera.Click(view.FindChild("ScrollView/grid/0/btn"));
            server.StepUntil(() => mode.lastTakeMoney == 20);
        }

        /// <summary>
        /// Grabbing a packet already empty is refused with code 1204; with no grabs left today the
        /// view refuses before asking the server.
        /// </summary>
        [Fact]
        public void EmptyPacketIsRefusedAndNoGrabsLeftIsRefusedAtOnce()
        {
            control.SnatchRedPacket(6);
            server.StepUntil(() => MessageManager.messages.Count >= 1);
            Assert.Equal("This red packet is empty", MessageManager.messages[0]);
            Assert.Equal(0u, mode.lastTakeMoney);

            RedPacketView view = Singleton<RedPacketView>.Instance;
            view.OpenView(RedPacketView.RedPacketType.World);
            server.StepUntil(() => view.IsOpened && view.FindInChild<UILabel>("ScrollView/grid/0/name").text == "Bo");
            mode.remainTimes = 0;
            UICamera.Click(view.FindChild("ScrollView/grid/0/btn"));
            Assert.Equal("今日次数已用完", MessageManager.messages[MessageManager.messages.Count - 1]);
        }

        /// <summary>
        /// The deliver button of the red packet view opens the send panel; a packet of 100 in 5
        /// parts sent from it (27-3) is taken and offered on the main view (27-2). Parts above
        /// the money are refused before anything is sent, more diamonds than held by the server.
        /// </summary>
        [Fact]
        public void PacketSentFromTheDeliverPanelIsOfferedOnTheMainView()
        {
            mode.packetIdInMainView = 0;
            RedPacketView view = Singleton<RedPacketView>.Instance;
            view.OpenView(RedPacketView.RedPacketType.World);
            Game.Tests.UI.UITest.StepUntil(() => view.IsOpened);
            UICamera.Click(view.FindChild("btn_deliver"));
            DeliverView deliver = Singleton<DeliverView>.Instance;
            Game.Tests.UI.UITest.StepUntil(() => deliver.IsOpened);

            deliver.FindInChild<UIInput>("money").value = "5";
            deliver.FindInChild<UIInput>("num").value = "6";
            UICamera.Click(deliver.FindChild("btn_send"));
            Assert.Equal("请输入正确的金额和个数", MessageManager.messages[MessageManager.messages.Count - 1]);
            Assert.True(deliver.IsOpened);

            deliver.FindInChild<UIInput>("money").value = "100";
            deliver.FindInChild<UIInput>("num").value = "5";
            deliver.FindInChild<UIInput>("content").value = "Good luck";
            UICamera.Click(deliver.FindChild("btn_send"));
            server.StepUntil(() => mode.packetIdInMainView == 9);
            Assert.True(mode.ShowMainViewTips);
            Assert.False(deliver.IsOpened);

            // A packet of more diamonds than the hero holds is refused by the server.
            UICamera.Click(view.FindChild("btn_deliver"));
            Game.Tests.UI.UITest.StepUntil(() => deliver.IsOpened);
            deliver.FindInChild<UIInput>("money").value = "1000";
            deliver.FindInChild<UIInput>("num").value = "5";
            UICamera.Click(deliver.FindChild("btn_send"));
            server.StepUntil(() => MessageManager.messages[MessageManager.messages.Count - 1] == "Not enough diamonds to send this red packet");
        }
    }
}
