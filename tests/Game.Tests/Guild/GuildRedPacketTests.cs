using System;
using Assets.Scripts.com.game.module.RedPacket;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Guild;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Guild
{
    // The guild hall's red packet tab (GuildView's weal group, GuildRedPacketView): opening it
    // asks for the pools (27_0) and lists the guild's; a packet of the player's own is sent out
    // from its row (27_3), another's is grabbed (27_1), through RedPacketControl and
    // RedPacketMode. Answers come from guild.script.
    [Collection("AppNet")]
    public class GuildRedPacketTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Guild/guild.script");
        private RedPacketMode mode;

        public GuildRedPacketTests()
        {
            new GuildControl();
            mode = ServerSession.Fresh<RedPacketMode>();
            ServerSession.Fresh<RedPacketControl>();
            ServerSession.Fresh<GuildView>();
            MeVo.instance.guildId = 9;
            MeVo.instance.guildPosition = (byte)GuildPosition.LEADER;
        }

        public void Dispose()
        {
            session.Dispose();
            // The hall is built anew by the next test that opens it (its object is gone), and the
            // guild data it asked for (guild 9) is not kept for the next test.
            ServerSession.Fresh<GuildView>();
            ServerSession.Fresh<GuildMode>();
            MeVo.instance.guildId = 0;
            MeVo.instance.guildPosition = 0;
        }

        [Fact]
        public void RedPacketTabListsTheGuildsPacketsAndItsRowsSendAndGrabThem()
        {
            GuildPrefab.Shape(Singleton<GuildView>.Instance.url, "main/log/scrollview/grid/item",
                "member/left/guild_info/list/sv_/grid/item", "depot/left/scrollview/item");
            GuildView hall = Singleton<GuildView>.Instance;
            hall.OpenView(GuildView.ToggleIndex.IndexMall);
            session.StepUntil(() => hall.IsOpened);
            UICamera.Click(hall.FindChild("togWeal/ckb_redPackage"));
            GuildRedPacketView tab = Singleton<GuildRedPacketView>.Instance;
            session.StepUntil(() => mode.poolList[1].Count == 2);

            Assert.True(tab.IsOpened);
            Assert.Equal("Hero", tab.FindInChild<UILabel>("ScrollView/grid/0/name").text);
            Assert.Equal("btn_fa", tab.FindInChild<UISprite>("ScrollView/grid/0/btn").spriteName);
            Assert.Equal("For the guild", tab.FindInChild<UILabel>("ScrollView/grid/1/desc").text);
            Assert.Equal("btn_qiang", tab.FindInChild<UISprite>("ScrollView/grid/1/btn").spriteName);

            UICamera.Click(tab.FindChild("ScrollView/grid/0/btn"));
            session.StepUntil(() => mode.packetIdInMainView == 11);

            UICamera.Click(tab.FindChild("ScrollView/grid/1/btn"));
            session.StepUntil(() => mode.lastTakeMoney == 30);
        }
    }
}
