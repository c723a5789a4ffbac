using System;
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using com.game.vo;
using com.game.Public.Message;
using Com.Game.Module.Guild;
using com.game.module.Mall;
using Assets.Scripts.com.game.module.Role.Goods;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Guild
{
    // The guild hall of a player who leads guild 9 (guildhall.script): its info page asks for the
    // guild's log (31_15) and lists it a day a group, newest first; the benefit tab asks for the
    // welfare (31_45), and the gift view (guide 130) asks for the members a box may be granted to
    // (31_53) and lists them; the guild skill page (guide 71) asks for the guild's skills (31_36),
    // lists them and learns a next level (31_37);
    // the weal tab opens the guild shop (mall page 7), paid with devotion (31_38).
    // GuildControl hands the replies to GuildMode.
    [Collection("AppNet")]
    public class GuildHallTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Guild/guildhall.script");
        private GuildMode mode;
        private GuildView hall;

        public GuildHallTests()
        {
            mode = ServerSession.Fresh<GuildMode>();
            ServerSession.Fresh<GuildControl>();
            hall = ServerSession.Fresh<GuildView>();
            MeVo.instance.guildId = 9;
            MeVo.instance.guildPosition = (byte)GuildPosition.LEADER;
            GuildPrefab.Shape(hall.url, "main/log/scrollview/grid/item",
                "member/left/guild_info/list/sv_/grid/item", "depot/left/scrollview/item",
                "mall/scrollview/grid/0", "activity/ScrolView/grid/item");
            hall.OpenView();
            session.StepUntil(() => hall.IsOpened && mode.GetGuildItem(9) != null && mode.LogData != null);
            PlayerLoop.Step();
        }

        public void Dispose()
        {
            session.Dispose();
            MeVo.instance.guildId = 0;
            MeVo.instance.guildPosition = 0;
        }

        private string Label(GameObject root, string path)
        {
            return root.transform.Find(path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void InfoPageListsTheGuildsLogADayAGroupNewestFirst()
        {
            // The first group is the log grid's first row, the next a clone of it.
            Assert.Equal("公会升到3级", Label(hall.gameObject, "main/log/scrollview/grid/item/content/0/0"));
            Assert.Equal("公会升到2级", Label(hall.gameObject, "main/log/scrollview/grid/1/content/0/0"));
        }

        [Fact]
        public void BenefitTabAsksForTheWelfareAndTheGiftViewListsTheMembersToGrantTo()
        {
            UICamera.Click(hall.togBenefit.gameObject);
            session.StepUntil(() => mode.GiftInfo != null);
            Assert.Equal(3u, mode.GiftInfo.boxCount);
            Assert.Equal(5u, mode.GiftInfo.boxCountMax);

            GuildGiftView gift = ServerSession.Fresh<GuildGiftView>();
            GuildPrefab.Shape(gift.url, "memberlist/ScrolView/grid/item");
            UIGuideConst.openByUIGuideID(130);
            session.StepUntil(() => gift.IsOpened && mode.GetGuildMembers(1) != null);
            PlayerLoop.Step();

            Transform grid = gift.FindChild("memberlist/ScrolView/grid").transform;
            Assert.Equal("Ann", Label(grid.gameObject, "item_0000/fmlname"));
            Assert.Equal("40", Label(grid.gameObject, "item_0000/level"));
            Assert.Equal("900", Label(grid.gameObject, "item_0000/hiscontri"));
            Assert.Equal("Bo", Label(grid.gameObject, "item_0001/fmlname"));
            // One page of one: no "more" row.
            Assert.False(gift.FindChild("memberlist/ScrolView/grid/z").activeSelf);
        }

        /// <summary>
        /// The weal tab opens the guild shop, which asks for its goods (15_2 page 7): one large
        /// potion bought (15_1) leaves 10 of the 30 devotion (31_38), and a second is refused by
        /// the shop (the guide to more devotion opens). The activity tab lists the config's
        /// activities.
        /// </summary>
        [Fact]
        public void WealTabsShopSellsForDevotionAndActivityTabListsTheActivities()
        {
            ServerSession.Fresh<MallMode>();
            ServerSession.Listen<MallControl>();
            ServerSession.Fresh<GoodsGuideToGetView>();
            session.StepUntil(() => mode.Devotion == 30);
            UICamera.Click(hall.FindChild("function/ckb_weal"));
            GuildMallView shop = Singleton<GuildMallView>.Instance;
            session.StepUntil(() => shop.IsOpened && Singleton<MallMode>.Instance.limit.ContainsKey(7));
            PlayerLoop.Step();
            Assert.Equal("Large potion", Label(shop.gameObject, "scrollview/grid/0/name"));

            UICamera.Click(shop.FindChild("buyView/info/btn_buy"));
            session.StepUntil(() => mode.Devotion == 10);
            UICamera.Click(shop.FindChild("buyView/info/btn_buy"));
            session.StepUntil(() => GoodsGuideToGetView.Instance.IsOpened);
            GoodsGuideToGetView.Instance.CloseView();

            UICamera.Click(hall.FindChild("function/ckb_activity"));
            session.StepUntil(() => Singleton<GuildActivityView>.Instance.IsOpened);
            Transform grid = Singleton<GuildActivityView>.Instance.FindChild("ScrolView/grid").transform;
            Assert.Equal("Guild sign-in", Label(grid.gameObject, "1/name"));
            Assert.Equal("Guild bonfire", Label(grid.gameObject, "3/name"));
        }

        [Fact]
        public void SkillPageListsTheGuildsSkillsAndLearnsANextLevel()
        {
            UIGuideConst.openByUIGuideID(UIGuideConst.UI_GUIDE_GUILD_SKILL);
            session.StepUntil(() => mode.GuildSkills != null);

            GuildSkillView page = Singleton<GuildSkillView>.Instance;
            Assert.True(page.IsOpened);
            Assert.Equal(new uint[] { 70001, 71001 }, mode.GuildSkills);
            Assert.Equal("Guild might", Label(page.gameObject, "skills/grid/71/name"));

            // Learning might's next level (31_37) replaces 71001 by 71002, its last level.
            UICamera.Click(page.FindChild("skills/grid/71/btn_learn"));
            session.StepUntil(() => mode.GuildSkills.Contains(71002));
            Assert.Equal("Lv.2", Label(page.gameObject, "skills/grid/71/lvl"));
            Assert.False(page.FindChild("skills/grid/71/btn_learn").activeSelf);

            // Vigour's next level costs more devotion than the hero has: refused, nothing changes.
            int shown = MessageManager.messages.Count;
            UICamera.Click(page.FindChild("skills/grid/70/btn_learn"));
            session.StepUntil(() => GuildJoinTests.ShownSince(shown, "Not enough devotion to learn this skill"));
            Assert.Equal(new uint[] { 70001, 71002 }, mode.GuildSkills);
        }

        /// <summary>
        /// The guild's settings panel opens on the guild's stored recruitment (31_6): anyone
        /// (type 1) from level 30.
        /// </summary>
        [Fact]
        public void SettingsPanelOpensOnTheGuildsStoredRecruitment()
        {
            GuildManageView panel = ServerSession.Fresh<GuildManageView>();
            ServerSession.Fresh<OtherGuildView>();
            session.StepUntil(() => mode.VerifyList != null);
            panel.OpenView();
            session.StepUntil(() => panel.IsOpened);
            Assert.Equal("30", Label(panel.gameObject, "shezhi/djxz/label"));
            Assert.Equal("Guild.AceeptType1", Label(panel.gameObject, "shezhi/zplx/label"));
            panel.CloseView();
        }
    }
}
