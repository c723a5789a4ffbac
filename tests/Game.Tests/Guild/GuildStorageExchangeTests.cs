using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Guild;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.consts;
using PCustomDataType;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Guild
{
    // The guild hall's storage (depot tab), answered by default.script as on a player's start: its
    // info (31_51) holds an iron armour and forge stones and 100 points; the armour is exchanged
    // (31_55) for its 60 points, reaches the bag and is logged, a forge stone (150) is refused for
    // want of them. The equipment and materials tabs are a group, and the depot of the hall opened
    // again (31_51 after the exchange) lists the armour no more.
    [Collection("AppNet")]
    public class GuildStorageExchangeTests : IDisposable
    {
        private ServerSession session = new ServerSession("../../../stubs/GameServer/default.script");
        private GuildView hall;

        public GuildStorageExchangeTests()
        {
            ServerSession.Fresh<GuildMode>();
            ServerSession.Fresh<GuildControl>();
            ServerSession.Listen<GoodsControl>();
            ServerSession.Fresh<GoodsMode>();
            hall = ServerSession.Fresh<GuildView>();
            ServerSession.Fresh<GuildDonateView>();
            // The hero, as login sets it, leads the guild 9 he made.
            MeVo.instance.guildId = 9;
            MeVo.instance.guildPosition = (byte)GuildPosition.LEADER;
            Game.Tests.UI.UITest.OpenMainViewInTheCity(session);
            Game.Tests.UI.UITest.PressFunctionMenu("btn_gonghui");
            session.StepUntil(() => hall.IsOpened);
        }

        public void Dispose()
        {
            hall.CloseView();
            MeVo.instance.guildId = 0;
            MeVo.instance.guildPosition = 0;
            session.Dispose();
            ServerSession.Fresh<GoodsMode>();
        }

        [Fact]
        public void AStorageItemIsExchangedForItsPointsAndOneCostingMoreIsRefused()
        {
            UICamera.Click(hall.FindChild("function/ckb_depot"));
            UILabel score = hall.FindInChild<UILabel>("depot/left/depot_score/num");
            session.StepUntil(() => score.text == "100");
            GameObject slot = hall.FindChild("depot/right/scrollview/grid/0/0");
            Assert.Equal(101000201u, slot.GetComponent<ItemContainer>().GoodsId);
            UICamera.Click(slot);
            Assert.Equal("60", hall.FindInChild<UILabel>("depot/left/exchange_need/num").text);
            UICamera.Click(hall.FindChild("depot/right/btns/btn_exchange"));
            session.StepUntil(() => score.text == "40");
            Assert.Equal(1u, Singleton<GoodsMode>.Instance.getGoodsCountInBag(101000201));
            Assert.Equal(1u, slot.GetComponent<ItemContainer>().GoodsId);
            Transform log = hall.FindChild("depot/left/scrollview").transform;
            Assert.Equal("2025-12-13 Hero兑换了Iron armour", log.GetChild(1).GetComponentInChildren<UILabel>().text);

            UIToggle equip = hall.FindInChild<UIToggle>("depot/right/toggles/ckb_equip");
            UIToggle materials = hall.FindInChild<UIToggle>("depot/right/toggles/ckb_materials");
            UICamera.Click(materials.gameObject);
            Assert.False(equip.value);
            Assert.Equal(100311u, slot.GetComponent<ItemContainer>().GoodsId);
            UICamera.Click(slot);
            GuildDonateView exchange = Singleton<GuildDonateView>.Instance;
            session.StepUntil(() => exchange.IsOpened);
            Assert.Equal("150", exchange.FindInChild<UILabel>("need/num").text);
            UICamera.Click(exchange.FindChild("btn_confirm"));
            session.StepUntil(() => session.Shown.Contains("Not enough storage points for this exchange"));
            Assert.Equal("40", score.text);
            Assert.Equal(0u, Singleton<GoodsMode>.Instance.getGoodsCountInBag(100311));

            // Pressed while shown, the materials tab stays on; the equipment tab switches it off.
            UICamera.Click(materials.gameObject);
            Assert.True(materials.value);
            UICamera.Click(equip.gameObject);
            Assert.True(equip.value && !materials.value);
            Assert.Equal(1u, slot.GetComponent<ItemContainer>().GoodsId);
            // The hall closed by its button and opened again, the depot (31_51) lists the armour no more.
            UICamera.Click(hall.FindChild("btn_close"));
            session.StepUntil(() => !hall.IsOpened);
            Game.Tests.UI.UITest.PressFunctionMenu("btn_gonghui");
            session.StepUntil(() => hall.IsOpened);
            List<int> codes = session.Record(Singleton<GuildMode>.Instance);
            UICamera.Click(hall.FindChild("function/ckb_depot"));
            session.StepUntil(() => codes.Contains(Singleton<GuildMode>.Instance.UPDATE_DEPOT_ITEM));
            session.Step(2);
            Assert.Equal(1u, hall.FindChild("depot/right/scrollview/grid/0/0").GetComponent<ItemContainer>().GoodsId);
            Assert.Equal("40", hall.FindInChild<UILabel>("depot/left/depot_score/num").text);
        }

        /// <summary>
        /// The guild depot view (guide 132) opened on a depot list of one item, then refilled by the
        /// depot's update (31_51, asked by the hall's depot tab): its grid holds one fill of the 48
        /// slots of a level 1 guild, the item keyed once.
        /// </summary>
        [Fact]
        public void TheDepotViewRefilledByADepotUpdateHoldsOneFill()
        {
            GuildMode mode = Singleton<GuildMode>.Instance;
            GuildDepotView depot = ServerSession.Fresh<GuildDepotView>();
            session.StepUntil(() => mode.GetGuildItem(9) != null);
            mode.DepotItems = new List<PGuildItem> { new PGuildItem { id = 1, goodsId = 100002 } };
            List<int> codes = session.Record(mode);
            UIGuideConst.openByUIGuideID(132);
            session.StepUntil(() => depot.IsOpened);
            UICamera.Click(hall.FindChild("function/ckb_depot"));
            session.StepUntil(() => codes.Contains(mode.UPDATE_DEPOT_ITEM));
            session.Step(40);
            // The grid's hidden template and 48 cells.
            Assert.Equal(49, depot.FindChild("left/content/grid").transform.childCount);
            Assert.Equal(100002u, depot.itemDic[1].item.GoodsId);
            depot.CloseView();
        }
    }
}
