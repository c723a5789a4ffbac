using System;
using System.IO;
using com.game;
using com.game.module.battle;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Guild;
using Game.Tests.Net;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Guild
{
    // The guild's activities as the leader of guild 9 reaches them (guild.script), from the guild
    // hall the head's function menu's guild button opens (UIGuideConst 7): the hall's war tab
    // (FamilyWarView) signs the guild up for the clan war and, on the war's day, enters its field
    // (23201), where the battle view opens the war panel; the hall's go button enters the guild's
    // land (42000), where the main view shows the bonfire panel (CampfireBattleView) and the
    // transfer button (MainRightView btn_trans) lists the online members to invite (145_2); the
    // hall's member page hires (31_21) and its activity page signs in (31_78) and donates (31_83).
    [Collection("AppNet")]
    public class GuildLandTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Guild/guild.script");
        private GuildView hall;
        private MapMode map;

        public GuildLandTests()
        {
            ServerSession.Fresh<GuildMode>();
            ServerSession.Fresh<GuildControl>();
            hall = ServerSession.Fresh<GuildView>();
            ServerSession.Fresh<FamilyWarModel>();
            ServerSession.Fresh<FamilyWarControl>();
            ServerSession.Fresh<FamilyWarView>();
            ServerSession.Fresh<CampfireMode>();
            ServerSession.Fresh<CampfireControl>();
            ServerSession.Fresh<CampfireBattleView>();
            ServerSession.Fresh<TransPowerMode>();
            ServerSession.Listen<TransPowerControl>();
            ServerSession.Fresh<MapControl>();
            map = Singleton<MapMode>.Instance;
            map.Clear();
            // The hero, as login sets it, leads guild 9 and has its members (31_7), as making the
            // guild brings them.
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            MeVo.instance.guildId = 9;
            MeVo.instance.guildPosition = (byte)GuildPosition.LEADER;
            Singleton<GuildMode>.Instance.GetGuildMembersInfo(9);
            session.StepUntil(() => Singleton<GuildMode>.Instance.GetGuildMembersList(9) != null);
            Game.Tests.UI.UITest.OpenMainViewInTheCity(session);
            Game.Tests.UI.UITest.PressFunctionMenu("btn_gonghui");
            session.StepUntil(() => hall.IsOpened && Singleton<GuildMode>.Instance.GetGuildItem(9) != null);
        }

        public void Dispose()
        {
            hall.CloseView();
            map.Clear();
            AppMap.Instance.me = null;
            // The kinds of the maps entered stay with MapParser until another map is loaded.
            MapParser.Instance.IsGuildWar = false;
            MapParser.Instance.IsGuildMap = false;
            MapParser.Instance.MapId = 0;
            MeVo.instance.guildId = 0;
            MeVo.instance.guildPosition = 0;
            session.Dispose();
            ServerSession.Fresh<BattleView>();
            ServerSession.Fresh<GuildWarBattleView>();
            // A transfer started holds the player still (TransPowerMode.IsHook).
            ServerSession.Fresh<TransPowerMode>();
            ServerSession.Fresh<CampfireMode>();
        }

        [Fact]
        public void OpenedHallIsToldItsPrayersStatesHiringAndApplicants()
        {
            GuildMode mode = Singleton<GuildMode>.Instance;
            session.StepUntil(() => mode.GetPrayInfoByType(3) != null && mode.canSalary && mode.hiringTimes == 3 && mode.VerifyList != null);
            Assert.Equal(1, mode.GetPrayInfoByType(1).maxPrayTimes);
            Assert.Equal((byte)GuildPosition.LEADER, mode.Pos);
            Assert.True(mode.canSign);
            Assert.Equal(100u, mode.hiringCost);
            Assert.Empty(mode.VerifyList);
            // The hall opens with its main page and info row alone.
            Assert.True(hall.FindChild("main").activeSelf && hall.FindChild("togInfo").activeSelf);
            foreach (string hidden in new[] { "benefit", "activity", "togWeal", "togActivity" })
                Assert.False(hall.FindChild(hidden).activeSelf, hidden);
            // The waiting view the hall opened closed on the guild's info (31_6).
            Assert.False(Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.IsOpened);
        }

        /// <summary>
        /// The member page's hiring takes its cost (100) from the guild's fund (150), which the main
        /// page shows; the activity page's sign-in loses its dot and its donation is counted
        /// (1/1, then 0/1). A second of each is refused with its message.
        /// </summary>
        [Fact]
        public void HallsHiringSignInAndDonationShowTheirResultsAndASecondIsRefused()
        {
            GuildMode mode = Singleton<GuildMode>.Instance;
            session.StepUntil(() => mode.hiringCost == 100 && mode.canSign && mode.GetPrayInfoByType(3) != null);
            UILabel fund = hall.FindInChild<UILabel>("main/left/guild_info/grid/5/left/labelLeft");
            Assert.Equal("150", fund.text);
            UICamera.Click(hall.FindChild("togInfo/ckb_member"));
            // A row's tabs are a group: the member page takes the main page's place.
            Assert.False(hall.FindChild("main").activeInHierarchy);
            UICamera.Click(hall.FindChild("member/btn_oneKey"));
            UICamera.Click(hall.FindChild("member/btn_oneKey"));
            session.StepUntil(() => session.Shown.Contains("The guild's fund is too low to hire"));
            // The main page, its tab pressed back, shows the fund left.
            UICamera.Click(hall.FindChild("togInfo/ckb_main"));
            session.StepUntil(() => fund.text == "50");

            UICamera.Click(hall.FindChild("function/ckb_activity"));
            session.StepUntil(() => Singleton<GuildActivityView>.Instance.IsOpened);
            // Pressed again while shown, the tab stays on with its page; the info row is gone.
            UICamera.Click(hall.FindChild("function/ckb_activity"));
            Assert.True(Singleton<GuildActivityView>.Instance.IsOpened);
            Assert.False(hall.FindChild("togInfo").activeSelf);
            Assert.True(hall.FindChild("togActivity").activeSelf && hall.FindChild("activity").activeSelf);
            Transform grid = Singleton<GuildActivityView>.Instance.FindChild("ScrolView/grid").transform;
            GameObject signDot = grid.Find("1/btn_open/hhhd").gameObject;
            Assert.True(signDot.activeSelf);
            UICamera.Click(grid.Find("1/btn_open").gameObject);
            session.StepUntil(() => !signDot.activeSelf);
            UICamera.Click(grid.Find("1/btn_open").gameObject);
            session.StepUntil(() => session.Shown.Contains("You have signed in to the guild today"));

            UILabel donation = grid.Find("2/name").GetComponent<UILabel>();
            Assert.Equal("Guild donation(1/1)", donation.text);
            UICamera.Click(grid.Find("2/btn_open").gameObject);
            session.PressConfirmOk();
            session.StepUntil(() => donation.text == "Guild donation(0/1)");
            UICamera.Click(grid.Find("2/btn_open").gameObject);
            session.PressConfirmOk();
            session.StepUntil(() => session.Shown.Contains("No donations left today"));
        }

        [Fact]
        public void WarTabSignsUpAndOnTheWarsDayEntersTheFieldWhereTheWarPanelOpens()
        {
            UICamera.Click(hall.FindChild("function/ckb_activity"));
            UICamera.Click(hall.FindChild("togActivity/ckb_war"));
            FamilyWarView war = Singleton<FamilyWarView>.Instance;
            FamilyWarModel mode = Singleton<FamilyWarModel>.Instance;
            Button apply = war.FindInChild<Button>("btn_Apply");
            session.StepUntil(() => war.IsOpened && apply.label.text == "报名");
            UICamera.Click(apply.gameObject);
            session.StepUntil(() => mode.CanJoin());
            Assert.Equal("已报名", apply.label.text);

            // The war's day begins (55_1: fight, may join, no matches, zone 2, no zones, turn 1).
            session.Push(new MemoryStream(new byte[] { 55, 1, 2, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 5, 0, 0, 0, 2, 0, 0, 1, 1, 0, 0, 0, 0 }));
            session.StepUntil(() => apply.label.text == "进入");
            UICamera.Click(apply.gameObject);
            // The field is the guild war map: the battle view opens the war panel, the totems free.
            GuildWarBattleView panel = Singleton<GuildWarBattleView>.Instance;
            session.StepUntil(() => map.CurMapId == 23201 && panel.IsOpened && mode.warInfo != null);
            Assert.True(MapParser.Instance.IsGuildWar);
            Assert.Equal("tuteng_0", panel.FindInChild<UISprite>("container/panel/task/0").spriteName);
        }

        [Fact]
        public void GoButtonEntersTheLandWhoseBonfireTakesAnAnswerAndRefusesACheer()
        {
            UICamera.Click(hall.FindChild("main/left/btns/btn_go"));
            CampfireBattleView fire = Singleton<CampfireBattleView>.Instance;
            session.StepUntil(() => map.CurMapId == 42000 && fire.IsOpened && Singleton<CampfireMode>.Instance.roleNeed == 10);
            Assert.Equal("1 / 10", fire.FindInChild<UILabel>("info/lab_progress").text);

            UICamera.Click(fire.FindChild("btns/btn_questions"));
            UICamera.Click(fire.FindChild("questionsView/info/function/2"));
            session.PressConfirmOk();
            session.StepUntil(() => Singleton<CampfireMode>.Instance.isSelect);
            Assert.Equal(2, Singleton<CampfireMode>.Instance.answer);

            UICamera.Click(fire.FindChild("btns/btn_entertain"));
            UICamera.Click(fire.FindChild("entertainView/info/btnOK"));
            session.StepUntil(() => session.Shown.Contains("The bonfire has been cheered its most today"));
        }

        // The transfer list's shown row of the member with this name (null: none yet).
        private static GameObject Member(MainRightView right, string name)
        {
            Transform grid = right.FindChild("btn_trans/tips/scrollview/ScrolView/grid").transform;
            foreach (Transform row in grid)
            {
                if (row.gameObject.activeSelf && row.gameObject.FindInChild<UILabel>("name").text == name)
                {
                    return row.gameObject;
                }
            }
            return null;
        }

        [Fact]
        public void OnTheLandAnInvitationAcceptedStartsATransferAndTheTransferButtonInvitesAMember()
        {
            UICamera.Click(hall.FindChild("main/left/btns/btn_go"));
            MainRightView right = Singleton<MainRightView>.Instance;
            session.StepUntil(() => map.CurMapId == 42000 && right.IsOpened);

            // Ann (2001) invites the hero (145_3: level 30, name Ann); OK answers yes (145_4) and
            // the session starts with the hero helping (145_5 type 2, 145_6 state 2).
            session.Push(new MemoryStream(new byte[] { 145, 3, 0, 0, 0, 30, 0, 3, 65, 110, 110, 0, 0, 7, 209 }));
            session.PressConfirmOk();
            TransPowerMode mode = TransPowerMode.Instance;
            session.StepUntil(() => mode.state == 2);
            Assert.Equal(2, mode.type);

            // The transfer button lists the online members but the hero; Bo is refused (14501),
            // Ann accepts (145_7).
            GameObject trans = right.FindChild("btn_trans");
            Assert.True(trans.activeSelf);
            UICamera.Click(trans);
            session.StepUntil(() => Member(right, "Bo") != null);
            UICamera.Click(Member(right, "Bo"));
            session.PressConfirmOk();
            session.StepUntil(() => session.Shown.Contains("Power transfer: no transfers left today"));
            UICamera.Click(Member(right, "Ann"));
            session.PressConfirmOk();
            session.StepUntil(() => session.Shown.Contains("Ann同意了你的邀请"));
        }
    }
}
