using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.utils.Tile;
using com.game;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // Digging for treasure: with the dig sites the server sent (67_1), using the low dig item
    // from the bag (its detail's use button: DiggerModle.AutoWabao) walks the player to its site on
    // the map; on arrival the main screen's dig button (MianTipsView) shows, and pressing it digs
    // (67_2): the result wheel (DiggerView) opens with the reward among the item's show items;
    // closing it claims the reward (67_4), whose reply shows it in the new items pop-up.
    // Answers come from digger.script.
    [Collection("AppNet")]
    public class DiggerTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Welfare/digger.script");
        private object mode = Internal.Fresh("Assets.Scripts.com.game.module.WaBao.DiggerModle");
        private int level = MeVo.instance.Level;

        public DiggerTests()
        {
            // The hero's action data, with its turn from idle to run (the walk).
            ActionMgr.initActData(Resources.Load<TextAsset>("actiondata").bytes);
            Internal.Fresh("Assets.Scripts.com.game.module.WaBao.DiggerControl");
            Internal.Fresh("Assets.Scripts.com.game.module.WaBao.DiggerView");
            ServerSession.Listen<RoleControl>();
            ServerSession.Listen<GoodsControl>();
            // The goods anew: a bag registers on them as it is made and as it opens and lets go
            // once, so an earlier test's destroyed bag would take their updates first.
            ServerSession.Fresh<GoodsMode>();
            ServerSession.Fresh<TransPowerMode>();
            ServerSession.Fresh<MianTipsView>();
            // The role at level 15, where the dig button shows (pushed as the server pushes it), on
            // the main city's map as entering the scene makes it.
            server.PushLevel(15);
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            MeVo.instance.mapId = 10000;
            MapParser.Instance.MapId = 10000;
            MapParser.Instance.Phase = 1;
            Singleton<MapMode>.Instance.CurMapId = 10000;
            Singleton<MapMode>.Instance.IsFirstInToScene = false;
            ServerSession.Fresh<MapControl>().CreateMe(() => { });
            Game.Tests.UI.UITest.OpenMainViewInTheCity(server);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
            server.StepUntil(() => Singleton<MianTipsView>.Instance.IsOpened && AppMap.Instance.me != null
                && MeVo.instance.CurHp > 0 && Internal.Get(mode, "listDiggerPos") != null
                && Singleton<GoodsMode>.Instance.GetPGoodsById(503) != null);
        }

        public void Dispose()
        {
            server.Dispose();
            ServerSession.Fresh<GoodsMode>();
            AppMap.Instance.me = null;
            MapParser.Instance.MapId = 0;
            Singleton<MapMode>.Instance.CurMapId = 0;
            Singleton<MapMode>.Instance.IsFirstInToScene = true;
            MeVo.instance.mapId = 0;
            MeVo.instance.Level = level;
        }

        [Fact]
        public void DigItemWalksToItsSiteAndTheDigButtonShows()
        {
            MeDisplay me = AppMap.Instance.me;
            Assert.NotEqual(8, TileConstant.ToTile(me.Position.x));
            // The dig item's use button on its detail, which its cell in the bag opens.
            GoodsDetailView detail = Game.Tests.UI.UITest.PressBagCell(server, 503);
            UICamera.Click(detail.FindChild("background/Grid/btn_use"));
            Button dig = Singleton<MianTipsView>.Instance.btn_wabao;
            server.StepUntil(() => dig.gameObject.activeSelf);
            // Shown on arrival by the site (8, 5): the road leaves out its last tile (cut 1).
            Assert.Equal(7, TileConstant.ToTile(me.Position.x));
            Assert.Equal(5, TileConstant.ToTile(me.Position.y));
            Assert.True((bool)Internal.Get(mode, "ShowTips"));

            // The reward (3 large potions) and the 17 show items of the item's SysDigger row fill
            // the wheel's 18 slots, shuffled; pos is the reward's slot.
            object view = Internal.Instance("Assets.Scripts.com.game.module.WaBao.DiggerView");
            UICamera.Click(dig.gameObject);
            server.StepUntil(() => (bool)Internal.Get(view, "IsOpened"));
            List<PCustomDataType.PDiggerTreasure> result = (List<PCustomDataType.PDiggerTreasure>)Internal.Get(mode, "listDiggerResult");
            int pos = (int)Internal.Get(mode, "pos");
            Assert.Equal(18, result.Count);
            Assert.Equal(100002u, result[pos].id);
            Assert.Equal(3u, result[pos].num);
            ItemContainer slot = ((List<ItemContainer>)Internal.Get(view, "goodsList"))[pos];
            Assert.Equal(100002u, slot.GoodsId);
            Assert.Equal("Large potion", NGUITools.FindInChild<UILabel>(slot.gameObject, "name").text);
            Assert.False((bool)Internal.Get(mode, "ShowTips"));

            // Closing the wheel (its close button) claims the reward (67_4); the reply shows the
            // 3 large potions in the new items pop-up.
            ServerSession.Fresh<CommonNewItemsAlertView>();
            Button close = NGUITools.FindInChild<Button>((GameObject)Internal.Get(view, "gameObject"), "btn_close");
            UICamera.Click(close.gameObject);
            server.StepUntil(() => Singleton<CommonNewItemsAlertView>.Instance.IsOpened);
            PCustomDataType.PKvt shown = ((List<PCustomDataType.PKvt>)Internal.Get(Singleton<CommonNewItemsAlertView>.Instance, "needLoadItemDataList"))[0];
            Assert.Equal(100002u, shown.key);
            Assert.Equal(3u, shown.val);
        }
    }
}
