using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.module.WorldLeader;
using com.game.vo;
using Com.Game.Module.Activity;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Boss
{
    // The field (world) bosses as the program joins them: the boss hub opened on its field-boss
    // tab (as the main screen's function button opens it) asks for the boss list, WorldLeaderControl
    // hands it to WorldLeaderMode, the tab lists the bosses and its challenge button goes to the
    // boss's map; its add button, with no attempt item in the bag, opens the purchase panel on misc
    // row 1038 (ConfirmView3), whose confirm buys an attempt (136_4); its reminder settings follow
    // a boss, whose respawn (136_3) on a wild map opens the reminder (BossResurgenceRemindView).
    // Answered by the server stand-in from boss.script.
    [Collection("AppNet")]
    public class WorldLeaderTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Boss/boss.script");
        private WorldLeaderMode mode;
        private MapMode map;
        private byte job = MeVo.instance.job;
        private byte sex = MeVo.instance.sex;

        public WorldLeaderTests()
        {
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<WorldLeaderControl>();
            mode = ServerSession.Fresh<WorldLeaderMode>();
            map = Singleton<MapMode>.Instance;
            map.Clear();
        }

        public void Dispose()
        {
            map.Clear();
            session.Dispose();
            // The main view opened on the wild map keeps its skill buttons, which the session
            // destroyed: a later test's pet list (PetMode.SetRoleSkill) would reach them.
            ServerSession.Fresh<MainView>();
            AppMap.Instance.me = null;
            MeVo.instance.job = job;
            MeVo.instance.sex = sex;
        }

        // A widget of the hub's field-boss tab ("wild"), once it is shown.
        private static T Widget<T>(string parent, string name) where T : Component
        {
            return Array.Find(UnityEngine.Object.FindObjectsOfType<T>(), w => w.name == name && w.transform.parent.name == parent && w.gameObject.activeInHierarchy);
        }

        [Fact]
        public void BossListShowsTheFieldBossesAndChallengeGoesToTheBossMap()
        {
            // In the main city, where the tab's preview model stands.
            map.changeScene(10000);
            session.StepUntil(() => map.CurMapId == 10000);
            map.ChangeSceneOver();
            UIGuideConst.openByUIGuideID(UIGuideConst.UI_GUIDE_WILDBOSS);
            session.StepUntil(() => mode.bossInfo.maxTimes == 5 && Widget<UILabel>("right", "lab_num") != null);

            Assert.Equal(3, mode.bossInfo.remainTimes);
            Assert.True(mode.HasRemainTimes);
            Assert.Equal("首领疲劳:3/5", Widget<UILabel>("right", "lab_num").text);
            // The row of the boss (named by its level + 10000) shows its name and level, in red
            // while the player (no role data here: level 0) is below it.
            Assert.Equal("[DB0606]Stone giant  1级", Widget<UILabel>("10001", "lab_name").text);
            // The boss's preview model gets its AI, which takes the monster's speed (3000: 3 a second).
            com.u3d.bases.display.character.MonsterDisplay model = (com.u3d.bases.display.character.MonsterDisplay)Internal.Get(Internal.Instance("Com.Game.Module.BOSS.WorldLeaderView"), "m_Model");
            session.StepUntil(() => model.MoveSpeed == 3f);

            Button challenge = Widget<Button>("right", "btn_button");
            Assert.True(challenge.isEnabled);
            UICamera.Click(challenge.gameObject);
            session.StepUntil(() => map.CurMapId == 30001);
        }

        [Fact]
        public void OnAWildMapTheFieldBossFollowedFromItsTabIsRemindedOfWhenBack()
        {
            ServerSession.Fresh<BossRemindControl>();
            ServerSession.Fresh<BossRemindMode>();
            BossResurgenceRemindView view = ServerSession.Fresh<BossResurgenceRemindView>();
            BossResurgenceRemindSettingView settings = ServerSession.Fresh<BossResurgenceRemindSettingView>();
            // The hero as login sets it, whom entering the map puts on it.
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            map.changeScene(99401);
            session.StepUntil(() => map.CurMapId == 99401);
            map.ChangeSceneOver();
            session.StepUntil(() => MapParser.Instance.IsWildMap);

            // The map opens the main view, whose boss button opens the hub.
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened);
            UICamera.Click(Singleton<MainTopRightView>.Instance.btn_dungeonBoss.gameObject);
            object hub = Internal.Instance("Com.Game.Module.BOSS.DungeonBossView");
            session.StepUntil(() => (bool)Internal.Get(hub, "IsOpened"));
            UICamera.Click(((GameObject)Internal.Get(hub, "gameObject")).FindChild("function/wildBoss"));
            object tab = Internal.Instance("Com.Game.Module.BOSS.WorldLeaderView");
            session.StepUntil(() => (bool)Internal.Get(tab, "IsOpened") && mode.bossInfo.remainTimes == 3);
            UICamera.Click(((GameObject)Internal.Get(tab, "gameObject")).FindChild("go_setting"));
            GameObject giant = null;
            session.StepUntil(() => settings.IsOpened && (giant = settings.FindChild("go_root/list/sv_/grid_").transform.Find("3010001")?.gameObject) != null);
            UICamera.Click(giant.FindChild("btn_"));
            UICamera.Click(settings.FindChild("btn_ok"));

            session.StepUntil(() => view.IsOpened);
            Assert.True(Singleton<BossRemindMode>.Instance.GetFouceState(BossRemindMode.BossType.WorldLeader, 3010001));
            Assert.Equal("[402d27]您关注的Giant rock field-Stone giant已复活", view.FindInChild<UILabel>("root/lab_").text);
            UICamera.Click(view.FindChild("root/btn_ok"));
            Assert.False(view.IsOpened);
            Internal.Call(hub, "CloseView");
            view.CloseView();
        }

        [Fact]
        public void RefusedAttemptPurchaseKeepsTheCountsAndAnAcceptedOneUpdatesThem()
        {
            Singleton<WorldLeaderControl>.Instance.Requeset_135_1();
            session.StepUntil(() => mode.bossInfo.maxTimes == 5);
            List<int> codes = session.Record(mode);
            // The refused answer (code 5) arrives first and changes nothing.
            Singleton<WorldLeaderControl>.Instance.Requeset_135_7(9);
            Singleton<WorldLeaderControl>.Instance.Requeset_135_7(1);
            session.StepUntil(() => codes.Count > 0);
            Assert.Equal(new List<int> { WorldLeaderMode.UPDATE_TIMES }, codes);
            Assert.Equal(4, mode.bossInfo.remainTimes);
            Assert.Equal(3, mode.bossInfo.remain);
        }
    
        [Fact]
        public void DamageRankingOnTheBossMapIsKept()
        {
            // Asked for by the boss map's battle panel (WorldLeaderBattleView) when it opens.
            List<int> codes = session.Record(mode);
            Singleton<WorldLeaderControl>.Instance.Requiest_135_3(30001);
            session.StepUntil(() => codes.Contains(2));
            Assert.Equal(12345u, mode.battleInfo.myDamage);
            Assert.Equal(2u, mode.battleInfo.myRank);
            Assert.Equal("Bo", mode.battleInfo.ranks[0].name);
            Assert.Equal(20000u, mode.battleInfo.ranks[0].extra[0]);
        }

        [Fact]
        public void AddButtonBuysAnAttemptThroughThePurchasePanel()
        {
            List<int> codes = session.Record(ServerSession.Fresh<ActivityMode>());
            ServerSession.Fresh<ActivityControl>();
            ConfirmView3 panel = ServerSession.Fresh<ConfirmView3>();
            UIGuideConst.openByUIGuideID(UIGuideConst.UI_GUIDE_WILDBOSS);
            session.StepUntil(() => mode.bossInfo.maxTimes == 5 && Widget<UILabel>("right", "lab_num") != null);

            Button add = Array.Find(UnityEngine.Object.FindObjectsOfType<Button>(), b => b.name == "add_btn" && b.gameObject.activeInHierarchy);
            UICamera.Click(add.gameObject);
            session.StepUntil(() => panel.IsOpened);
            // Four buys made of five: the next costs the last price, 50 small potions, for a large
            // potion (the attempt item).
            Assert.Equal("[925d3c]是否消耗        [db0606]50[-]Small potion购买Large potion", panel.FindInChild<UILabel>("go_goods/lab_desc").text);
            Assert.Equal("[925d3c](今日还可购买[129F31]1[-]次)", panel.FindInChild<UILabel>("go_goods/lab_desc1").text);

            UICamera.Click(panel.FindChild("btns/btn_confirm"));
            session.StepUntil(() => codes.Contains(ActivityMode.UPDATE_TICKESTS_BUYSUCC));
            Assert.False(panel.IsOpened);
            Assert.Empty(session.Shown);
        }
    }
}
