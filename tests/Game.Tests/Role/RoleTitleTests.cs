using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.RoleTitle;
using com.game;
using com.game.module.map;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.Public.Message;
using com.game.vo;
using Game.Tests.Net;
using PCustomDataType;
using Xunit;

namespace Game.Tests.Role
{
    [Collection("AppNet")]
    public class RoleTitleTests : IDisposable
    {
        private ServerSession client = new ServerSession("../Role/role.script");

        public RoleTitleTests()
        {
            ServerSession.Listen<RoleTitleControl>();
        }

        public void Dispose()
        {
            client.Dispose();
            ServerSession.Fresh<GoodsMode>();
            AppMap.Instance.me = null;
        }

        /// <summary>
        /// The eternal tower's title button (the tower opened by the events screen's daily row 514)
        /// opens the role window on its title panel, which asks for the held title (132_1: none);
        /// the panel's upgrade button sends 132_2, answered with the first title, 11 (rank one
        /// grade one): RoleTitleControl closes the views and RoleTitleMode raises UPDATE_TITLE_UP.
        /// Opened again, the panel is told 11 and shows rank one grade one; the next upgrade (12)
        /// shows grade one before and grade two after.
        /// </summary>
        [Fact]
        public void UpgradePressedInTitleViewMovesToTheNextTitle()
        {
            RoleTitleMode mode = Singleton<RoleTitleMode>.Instance;
            mode.currentTitle = 0;
            TitleView view = Singleton<TitleView>.Instance;
            // The hero, on whom the first title's medal effect plays.
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            ServerSession.Fresh<MapControl>().CreateMe(() => { });
            // (no floor cleared: the tower offers its next floor and the title button)
            ServerSession.Fresh<MysteriousPlacesMode>();
            MysteriousPlacesView tower = ServerSession.Fresh<MysteriousPlacesView>();
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(client, "514");
            client.StepUntil(() => tower.IsOpened);
            List<int> codes = client.Record(mode);
            UICamera.Click(tower.FindChild("go_towerRoot/go_can/btn_title"));
            client.StepUntil(() => view.IsOpened && codes.Contains(RoleTitleMode.UPDATE_INFO));
            Assert.Equal(101u, mode.nextTitleVo.title);

            codes.Clear();
            UICamera.Click(view.FindChild("bottom/bottomMain/btn_upgrade"));
            client.StepUntil(() => codes.Count > 0);

            Assert.Equal(new List<int> { RoleTitleMode.UPDATE_TITLE_UP }, codes);
            Assert.Equal(11u, mode.currentTitle);
            Assert.False(view.IsOpened);
            Assert.False(Singleton<RoleView>.Instance.IsOpened);
            Assert.False(tower.IsOpened);

            codes.Clear();
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(client, "514");
            client.StepUntil(() => tower.IsOpened);
            UICamera.Click(tower.FindChild("go_towerRoot/go_can/btn_title"));
            client.StepUntil(() => view.IsOpened && codes.Contains(RoleTitleMode.UPDATE_INFO));
            Assert.Equal(11u, mode.currentTitle);
            Assert.Equal(1u, view.ViewOrder);
            Assert.Equal(1u, view.ViewRank);

            codes.Clear();
            UICamera.Click(view.FindChild("bottom/bottomMain/btn_upgrade"));
            client.StepUntil(() => codes.Count > 0);
            Assert.Equal(12u, mode.currentTitle);
            Assert.Equal("Grade one", view.FindInChild<UILabel>("middle/RoleTitleUpView/txt/title_up/before").text);
            Assert.Equal("Grade two", view.FindInChild<UILabel>("middle/RoleTitleUpView/txt/title_up/after").text);
        }

        /// <summary>
        /// A refused medicine use (132_11) shows the error code's text and asks for nothing more.
        /// </summary>
        [Fact]
        public void RefusedMedicineUseShowsTheErrorText()
        {
            PKeyValue medicine = new PKeyValue();
            medicine.key = 100001;
            medicine.val = 1;
            Singleton<RoleTitleControl>.Instance.Send_132_11(new List<PKeyValue> { medicine });
            client.StepUntil(() => MessageManager.messages.Contains("Title: not enough medicine"));
        }

        /// <summary>
        /// The medicine panel's use button on the large potion (in the bag, used once of the five
        /// times title 13 allows) sends it (132_11); the server takes it and the medicines used
        /// are asked again (132_10): RoleTitleMode raises UPDATE_USE_ITEM and UPDATE_MEDICINE.
        /// </summary>
        [Fact]
        public void MedicineUsedFromTheMedicinePanelIsCounted()
        {
            RoleTitleMode mode = Singleton<RoleTitleMode>.Instance;
            // The held title, as the start's 132_1 answer sets it.
            mode.currentTitle = 13;
            mode.MedicineList = new List<PKeyValue>();
            ServerSession.Listen<GoodsControl>();
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
            client.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100002) == 1);
            MedicineView view = Singleton<MedicineView>.Instance;
            Singleton<RoleView>.Instance.OpenMedicineView();
            client.StepUntil(() => view.IsOpened && mode.MedicineList.Count == 1);
            Assert.Equal("[00cc2d]1 / 5", view.FindInChild<UILabel>("bottom/useMaxTimes/label").text);

            List<int> codes = client.Record(mode);
            UICamera.Click(view.FindChild("bottom/btn_use"));
            client.StepUntil(() => codes.Contains(RoleTitleMode.UPDATE_MEDICINE));

            Assert.Equal(new List<int> { RoleTitleMode.UPDATE_USE_ITEM, RoleTitleMode.UPDATE_MEDICINE }, codes);
        }
    }
}
