using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.DevilsTower;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Role;
using Game.Tests.Net;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests.Companions
{
    // The spirit jade view (YuLingView) opened through its guide ids: 438 opens its spirit map page
    // (YuLingRLView), whose upgrade button raises the map's level (148_3) or, short of spirit
    // power, opens the guide to get more; 437 opens its jade page (YuLingDZView), whose auto-equip
    // button inlays the best jades of the bag (148_5). Answers come from jadepages.script.
    [Collection("AppNet")]
    public class YuLingViewTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Companions/jadepages.script");
        private YuLingModel jades;
        private YuLingView view;
        private GameObject prefab;

        public YuLingViewTests()
        {
            jades = ServerSession.Fresh<YuLingModel>();
            ServerSession.Fresh<YuLingControl>();
            ServerSession.Fresh<DevilsTowerMode>();
            ServerSession.Fresh<GoodsControl>();
            ServerSession.Fresh<GoodsMode>();
            view = ServerSession.Fresh<YuLingView>();
            jades.YuLingLevel = 1;
            AssetManager.Instance.LoadAsset<GameObject>(view.url, p => prefab = p);
            server.StepUntil(() => prefab != null);
            // The prefab's spirit map: its six stones and their five lines, the attribute row
            // template, and the level label holding a number. Its jade page: the total toggle and the
            // group toggle template with its four jade slots.
            for (int i = 0; i < 6; i++)
            {
                prefab.transform.Find("ronglian/left/balls/" + i);
            }
            for (int i = 0; i < 5; i++)
            {
                prefab.transform.Find("ronglian/left/lines/" + i);
            }
            prefab.transform.Find("dazao/left/scrollview/grid/0");
            for (int i = 0; i < 4; i++)
            {
                prefab.transform.Find("dazao/left/scrollview/grid/1/Lingshi/" + i);
            }
            prefab.transform.Find("ronglian/right/grid/0");
            prefab.transform.Find("ronglian/right/title/level").GetComponent<UILabel>().text = "0";
        }

        public void Dispose()
        {
            server.Dispose();
        }

        private string Label(string path)
        {
            return view.FindInChild<UILabel>(path).text;
        }

        private void OpenMap(uint power)
        {
            jades.m_lingLi = power;
            UIGuideConst.openByUIGuideID(UIGuideConst.UI_YULING_RL);
            server.StepUntil(() => view.IsOpened);
            Assert.True(view.m_rongLianView.IsVisible);
        }

        [Fact]
        public void UpgradePressedOnTheSpiritMapRaisesItsLevel()
        {
            OpenMap(50);
            Assert.Equal("1", Label("ronglian/right/title/level"));
            Assert.Equal("10", Label("ronglian/right/cost/0/value"));
            Assert.Equal("50", Label("ronglian/right/cost/1/value"));

            UICamera.Click(view.FindChild("ronglian/right/btn_upgrade"));
            server.StepUntil(() => Label("ronglian/right/title/level") == "2");
            Assert.Equal(2u, jades.YuLingLevel);
            Assert.Equal("20", Label("ronglian/right/cost/0/value"));
            Assert.Equal("1阶魂图", Label("ronglian/left/title/name"));
        }

        [Fact]
        public void UpgradeShortOfSpiritPowerOpensTheGuideInstead()
        {
            GoodsGuideToGetView guide = ServerSession.Fresh<GoodsGuideToGetView>();
            OpenMap(5);
            UICamera.Click(view.FindChild("ronglian/right/btn_upgrade"));
            server.StepUntil(() => guide.IsOpened);
            server.Step(10);
            Assert.Equal(1u, jades.YuLingLevel);
            Assert.Equal("1", Label("ronglian/right/title/level"));
        }

        private void OpenJades()
        {
            UIGuideConst.openByUIGuideID(UIGuideConst.UI_YULING_DZ);
            server.StepUntil(() => view.IsOpened && view.m_daZaoView.m_lingZhuItems.Count == 1);
            Assert.True(view.m_daZaoView.IsVisible);
        }

        [Fact]
        public void AutoEquipInlaysTheBagsJadeIntoItsGroup()
        {
            // Fire jades (level 11) are worn once the tower's floor 11 is cleared.
            Singleton<DevilsTowerMode>.Instance.maxLevel = 11;
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(22);
            server.StepUntil(() => jades.m_bagGoods.Count == 1);
            OpenJades();

            UICamera.Click(view.FindChild("dazao/right/btn_autoEquip"));
            server.StepUntil(() => jades.m_bagGoods.Count == 0);
            PPearlInlay group = jades.m_pearList.Find(o => o.type == 1);
            Assert.Equal(60001u, group.inlayList.Find(o => o.key == 1).val);
            UISprite slot = ((List<UISprite>) Internal.Get(view.m_daZaoView.m_lingZhuItems[0], "m_lingshi"))[0];
            Assert.Equal("kapai_2", slot.spriteName);
            Assert.Equal("1阶", slot.gameObject.FindInChild<UILabel>("Label").text);
            Assert.Empty(server.Shown);
            // Red dots wait a second for the burst of inlays to end.
            server.StepUntil(() => jades.canUpdateRedPoint);
        }

        [Fact]
        public void AutoEquipWithNoWearableJadeSaysSo()
        {
            // The bag's fire jade needs floor 11 of the tower; floor 10 is cleared.
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(22);
            server.StepUntil(() => jades.m_bagGoods.Count == 1);
            OpenJades();

            UICamera.Click(view.FindChild("dazao/right/btn_autoEquip"));
            server.Step(10);
            Assert.Equal(new List<string> { "没有可穿戴的装备" }, server.Shown);
            Assert.Empty(jades.m_pearList);
            Assert.Single(jades.m_bagGoods);
        }
    }
}
