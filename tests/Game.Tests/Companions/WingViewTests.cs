/*
 * Drives the wing view's pages by clicking, using new WingMode, WingControl, WingView and goods
 * instances for each test, with replies from wingview.script. WingView and WingControl are called
 * and read by reflection through Internal, and Find resolves a path under the view's own game
 * object. Tests that need items first ask for bag 1 and wait until the stone or pill counts
 * arrive. They then open the view, which waits for its own UPDATE_CODE_1. After each click the
 * test waits on whatever the reply or the view produces: an update code, a bag count or the guide
 * view.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Companions
{
    // The wing view (WingView, internal: reached through Internal). Its advance page asks for the
    // wing info (51_1) as it opens and shows the progress of the star; the advance button advances
    // with the feather stones of the bag (51_14); the talent pill is used from the bag (5_4) and
    // the server raises the talent (51_3). Its appearance page (WingApperanceView) exchanges a
    // wing (51_13) and wears it (51_9). Answers come from wingview.script.
    [Collection("AppNet")]
    public class WingViewTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Companions/wingview.script");
        private WingMode mode;
        private object view;
        private object control;
        private List<int> codes;

        public WingViewTests()
        {
            mode = ServerSession.Fresh<WingMode>();
            control = Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Wing.WingControl");
            view = Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Wing.WingView");
            ServerSession.Fresh<GoodsMode>();
            ServerSession.Fresh<GoodsControl>();
            ServerSession.Fresh<GoodsGuideToGetView>();
            codes = server.Record(mode);
        }

        public void Dispose()
        {
            server.Dispose();
        }

        private void OpenView(WingViewType page = WingViewType.Wing)
        {
            // The wait below is for the view's own 51_1, not one asked for before.
            codes.Clear();
            // The page and 1 are passed to the view's OpenView, and the default page is the
            // advance page.
            Internal.Call(view, "OpenView", page, 1);
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_1));
        }

        private GameObject Find(string path)
        {
            // Transform.Find returns null for a path that does not exist, so a wrong path fails
            // here with a null reference.
            return ((GameObject) Internal.Get(view, "gameObject")).transform.Find(path).gameObject;
        }

        [Fact]
        public void AdvancePressedWithStonesInTheBagRaisesTheStar()
        {
            // Three feather stones (100301) are put in the bag before the view opens, so the
            // advance has stones to spend.
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
            server.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100301) == 3);
            OpenView();
            Assert.Equal("Second grade", Find("advanced/right/new/advance/zhi/lvl").GetComponent<UILabel>().text);
            // The progress label shows exp over the grade's need, which is 50 of 100 from the
            // scripted wing info.
            Assert.Equal("50/100", Find("advanced/right/new/advance/zhi/txt").GetComponent<UILabel>().text);

            UICamera.Click(Find("advanced/right/new/advance/btn_up"));
            // After the advance the star goes from 3 to 4 and the exp to 20, and the bag update
            // takes the stones from 3 down to 1.
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_2));
            Assert.Equal(4, mode.winginfo.star);
            Assert.Equal(20u, mode.winginfo.exp);
            // The bag count comes through the goods update rather than the wing update, so it gets
            // a wait of its own.
            server.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100301) == 1);
        }

        [Fact]
        public void TalentPillPressedUsesThePillsAndTheTalentRises()
        {
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
            server.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100302) == 2);
            OpenView();
            // The codes are cleared after the view opens, so the counts below include only the
            // codes that the pill use brings.
            codes.Clear();

            // A single click uses both pills, taking item 100302 from 2 to 0.
            UICamera.Click(Find("advanced/left/item/aptitude/background"));
            server.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100302) == 0);
            // Each raise asks for the wing info again.
            server.StepUntil(() => codes.FindAll(c => c == mode.UPDATE_CODE_1).Count == 2);
            // There are two talent raises, one per pill, and each raises its own UPDATE_CODE_3.
            Assert.Equal(new List<int> { mode.UPDATE_CODE_3, mode.UPDATE_CODE_3 }, codes.FindAll(c => c == mode.UPDATE_CODE_3));
            // The pill count label follows the bag down to 0.
            Assert.Equal("0", Find("advanced/right/item/ItemTog/item1/background/count").GetComponent<UILabel>().text);
        }

        [Fact]
        public void UsePressedOnTheTalentTabUsesThePills()
        {
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
            server.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100302) == 2);
            OpenView();
            // The test switches to the talent tab and selects the first pill item before it
            // presses use.
            UICamera.Click(Find("advanced/right/TogS/t_Item"));
            UICamera.Click(Find("advanced/right/item/ItemTog/item1"));

            UICamera.Click(Find("advanced/right/item/advance/btn_Use"));
            server.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100302) == 0);
            // With pills in the bag, the guide for getting them stays closed.
            Assert.False(Singleton<GoodsGuideToGetView>.Instance.IsOpened);
        }

        [Fact]
        public void AppearancePageExchangesTheFirstWingThenWearsIt()
        {
            WingApperanceView look = ServerSession.Fresh<WingApperanceView>();
            // The list is emptied so that the exchange shows as the list going from empty to
            // holding 2001.
            mode.wingList.Clear();
            // The wing info the server pushes on entering the world.
            Internal.Call(control, "request1");
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_1));
            // The prefab's wing list: a block a grade (1, 2) and one of special wings (3), each
            // grid with its template cell "0".
            GameObject prefab = null;
            // The view's prefab is loaded through AssetManager, and the wait below lasts until the
            // callback has handed it over.
            AssetManager.Instance.LoadAsset<GameObject>("UI/Wing/WingView.assetbundle", p => prefab = p);
            server.StepUntil(() => prefab != null);
            for (int block = 1; block <= 3; block++)
            {
                prefab.transform.Find("appearance/scrollview/wing/" + block + "/grid/0");
            }
            OpenView(WingViewType.Appearance);
            server.StepUntil(() => look.IsOpened);
            Button equip = look.FindInChild<Button>("left/btn_equip");
            // The same equip button moves through three labels: the exchange text first, the wear
            // text after 51_13 and the worn text after 51_9.
            Assert.Equal("兑换", equip.label.text);

            UICamera.Click(equip.gameObject);
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_13));
            Assert.Equal(new List<uint> { 2001 }, mode.wingList);
            Assert.Equal("穿戴", equip.label.text);

            UICamera.Click(equip.gameObject);
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_9));
            // Wearing the wing sets the player's WingId to the wing that was just exchanged.
            Assert.Equal(2001u, MeVo.instance.WingId);
            Assert.Equal("已穿戴", equip.label.text);
        }

        [Fact]
        public void AdvancePressedWithoutStonesOpensTheGuideAndSendsNothing()
        {
            OpenView();
            UICamera.Click(Find("advanced/right/new/advance/btn_up"));
            // Without stones, the click opens the guide instead. Ten further steps give any
            // request room to show up before the asserts run.
            server.StepUntil(() => Singleton<GoodsGuideToGetView>.Instance.IsOpened);
            server.Step(10);

            Assert.DoesNotContain(mode.UPDATE_CODE_2, codes);
            // The star stays at the scripted 3.
            Assert.Equal(3, mode.winginfo.star);
        }
    }
}
