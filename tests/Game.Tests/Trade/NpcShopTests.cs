using System;
using System.Collections;
using Com.Game.Module.Role;
using com.game;
using com.game.autoroad;
using com.game.module.map;
using com.game.module.NpcDialog;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The NPC shop (ShopView, opened by talking to the main city's merchant 100115, whose one
    // function it is: a tap on him walks the hero there and opens his dialog): opening asks for the goods
    // (5_18) and lists them; goods are bought (5_19) through ShopMode.AutoBuyByID, as the potion
    // auto-buy does. ShopControl hands the replies to ShopMode (all internal to the game).
    // Answers come from trade.script.
    [Collection("AppNet")]
    public class NpcShopTests : IDisposable
    {
        private const string Module = "Assets.Scripts.com.game.module.Shop.";

        private ServerSession session = new ServerSession("../Trade/trade.script");
        private object mode;
        private object view;
        private uint gold = MeVo.instance.gold;

        public NpcShopTests()
        {
            ServerSession.Listen<RoleControl>();
            mode = Internal.Fresh(Module + "ShopMode");
            Internal.Fresh(Module + "ShopControl");
            view = Internal.Fresh(Module + "ShopView");
            ServerSession.Fresh<NpcDialogModel>();
            ServerSession.Fresh<NpcDialogView>();
            TapNpcInTheCity(session, "100115");
            session.StepUntil(() => (bool)Internal.Get(view, "IsOpened") && Internal.Get(mode, "Infos") != null);
        }

        /// <summary>
        /// The server puts a new hero in the main city (4_1), whose layout places the npc; a tap on
        /// the npc (JoysticControler's hit on its display) walks the hero there, and his dialog
        /// opens on arriving.
        /// </summary>
        internal static void TapNpcInTheCity(ServerSession session, string id)
        {
            Game.Tests.Map.DisplayFrameTests.NewHero();
            GoodsLimitsShopTests.EnterCity(session, 0, 0);
            NpcDisplay npc = null;
            session.StepUntil(() => (npc = AppMap.Instance.GetNpc(id)) != null && AppMap.Instance.me != null);
            AutoRoad.intance.moveTo(npc);
        }

        public void Dispose()
        {
            Singleton<MapMode>.Instance.Clear();
            MapParser.Instance.MapId = 0;
            AppMap.Instance.me = null;
            MeVo.instance.CurHp = 0;
            session.Dispose();
            MeVo.instance.gold = gold;
        }

        private string Label(string path)
        {
            GameObject root = (GameObject)Internal.Get(view, "gameObject");
            return root.transform.Find("duihuan/StoreView/mainView/right/goodsListContainer/grid/" + path).GetComponent<UILabel>().text;
        }

        private void Buy(uint goodsId, ushort num)
        {
            Internal.Call(mode, "AutoBuyByID", goodsId, num);
        }

        [Fact]
        public void ShopListsItsGoodsAndABuyIsAnswered()
        {
            Assert.Equal(2, ((IList)Internal.Get(mode, "Infos")).Count);
            Assert.Contains("Small potion", Label("0/mz"));
            Assert.Equal("10", Label("0/price"));
            Assert.Contains("Large potion", Label("1/mz"));
            Assert.Equal("50", Label("1/price"));

            session.PushMoney(100, 0);
            Internal.Set(mode, "ShopBuyIndex", -1);
            Buy(100001, 1);
            session.StepUntil(() => (int)Internal.Get(mode, "ShopBuyIndex") == 0);
            Assert.Equal(new[] { "购买成功" }, session.Shown);
        }

        [Fact]
        public void BuyIsCutToWhatTheGoldPaysForAndNothingIsSentWhenItPaysForNone()
        {
            session.PushMoney(20, 0);
            Buy(100002, 3);
            session.Step(30);
            Assert.Empty(session.Shown);

            // 120 gold pays for two of the three 50-gold potions: the stand-in takes two only.
            session.PushMoney(120, 0);
            Buy(100002, 3);
            session.StepUntil(() => session.Shown.Count > 0);
            Assert.Equal(new[] { "购买成功" }, session.Shown);
            Assert.Equal(1, (int)Internal.Get(mode, "ShopBuyIndex"));
        }
    }
}
