/*
 * Drives the boss hub's tabs against a scripted server session, one fresh session per test because
 * xUnit builds a new class instance for every test. The constructor resets the boss controls and
 * modes, then moves the map to 10000 and waits for it before ChangeSceneOver, so every test starts
 * in that map. Tests click buttons through UICamera and pump the session with StepUntil until a
 * visible result appears. Where nothing should happen, they step a fixed number of times instead.
 * Dispose clears the map and resets the battle panels that OpenBattleView opens, so no panel stays
 * open into the next test.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.module.battle;
using com.game.module.map;
using com.game.module.test;
using com.game.module.WorldLeader.view;
using Com.Game.Module.Activity;
using Com.Game.Module.BOSS;
using Com.Game.Module.Guild.GuildBoss;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Boss
{
    // The boss hub (DungeonBossView) opened as the main screen's boss button opens it: its VIP tab
    // asks for the VIP bosses' attempts (VIPBossControl -> VIPBossMode), lists them and its enter
    // buttons go to the boss map; the hub's drop log (BossRemindControl -> BossRemindMode) shows
    // who got what; the abyss tab's add button buys an attempt through the purchase panel
    // (ConfirmView3, 136_4); entering a boss's map opens that boss's battle panel in BattleView,
    // which MapControl opens on entering a map off the city (the tests open it as that opener
    // does). Answered by the server stand-in from boss.script.
    [Collection("AppNet")]
    public class BossHubTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Boss/boss.script");
        private MapMode map;

        public BossHubTests()
        {
            // Every control and mode the tests touch goes through Fresh, so answers recorded by an
            // earlier test in the AppNet collection cannot satisfy this test's waits.
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<VIPBossControl>();
            ServerSession.Fresh<VIPBossMode>();
            ServerSession.Fresh<BossRemindControl>();
            ServerSession.Fresh<BossRemindMode>();
            ServerSession.Fresh<BossResurgenceRemindSettingView>();
            ServerSession.Fresh<BloodBossControl>();
            ServerSession.Fresh<BloodBossModel>();
            ServerSession.Fresh<ZorkDoorBossControl>();
            ServerSession.Fresh<ZorkDoorBossMode>();
            // Order matters: changeScene asks for map 10000, StepUntil pumps the session until
            // CurMapId reports it, and only then ChangeSceneOver finishes the change. The refusal
            // tests later assert 10000u to show that no map change followed.
            map = Singleton<MapMode>.Instance;
            map.Clear();
            map.changeScene(10000);
            session.StepUntil(() => map.CurMapId == 10000);
            map.ChangeSceneOver();
        }

        public void Dispose()
        {
            // The map is cleared before the session is disposed, and the battle panels are reset
            // afterwards because the singletons would otherwise still report IsOpened in a later
            // test.
            map.Clear();
            session.Dispose();
            ServerSession.Fresh<BattleView>();
            ServerSession.Fresh<DarkBossBattleView>();
            ServerSession.Fresh<ZorkDoorBossBattleView>();
            ServerSession.Fresh<WorldLeaderBattleView>();
        }

        // BattleView, with the object the main view gives it, opened on the map entered as
        // MapControl opens it.
        private void OpenBattleView()
        {
            BattleView battle = ServerSession.Fresh<BattleView>();
            // The view gets its game object before OpenView, since the assertions that follow only
            // look at which panel it opened.
            battle.gameObject = GameObject.CreatePlaceholder("BattleView");
            battle.OpenView();
        }

        // The row of the VIP tab's list showing this boss.
        private GameObject VipRow(string name)
        {
            // Only labels named "name" that carry this exact text and are active in the hierarchy
            // count, so hidden rows are skipped; the row is the label's parent. If no label
            // matches, Array.Find returns null and the .transform access throws, failing the test.
            return Array.Find(UnityEngine.Object.FindObjectsOfType<UILabel>(), l => l.name == "name" && l.text == name && l.gameObject.activeInHierarchy).transform.parent.gameObject;
        }

        private void OpenVipTab()
        {
            UIGuideConst.openByUIGuideID(UIGuideConst.UI_VIPBOSS);
            // The wait also needs ShowTips, so the attempts answer has arrived before any row is
            // read.
            session.StepUntil(() => Singleton<VIPBossView>.Instance.IsOpened && Singleton<VIPBossMode>.Instance.ShowTips);
        }

        [Fact]
        public void VipTabListsTheBossesWithTheirAttemptsAndEntersTheBossMap()
        {
            OpenVipTab();
            // From the script, Ember lord needs VIP0 and has 2 attempts left, while Frost lord has
            // 1. Entering Ember lord is then awaited as the move to map 30801.
            GameObject ember = VipRow("Ember lord");
            Assert.Equal("VIP0", ember.FindInChild<UILabel>("vip").text);
            Assert.Equal("剩余次数:2", ember.FindInChild<UILabel>("times").text);
            Assert.Equal("剩余次数:1", VipRow("Frost lord").FindInChild<UILabel>("times").text);

            Button enter = ember.FindInChild<Button>("btn_enter");
            UICamera.Click(enter.gameObject);
            session.StepUntil(() => map.CurMapId == 30801);
        }

        [Fact]
        public void ABossAboveThePlayersVipLevelIsNotEntered()
        {
            OpenVipTab();
            Button enter = VipRow("Frost lord").FindInChild<Button>("btn_enter");
            UICamera.Click(enter.gameObject);
            // There is nothing to wait for on a refusal, so five steps are pumped and the refusal
            // message and the unchanged map are checked afterwards.
            session.Step(5);
            Assert.Equal("VIP等级不足", session.LastMessage);
            Assert.Equal(10000u, map.CurMapId);
        }

        [Fact]
        public void DropLogShowsWhoGotWhatFromWhichBoss()
        {
            OpenVipTab();
            // The log button is pressed only after exactly one drop record has reached
            // BossRemindMode. The hub itself is not public, so its game object is read by type
            // name through Internal.
            session.StepUntil(() => Singleton<BossRemindMode>.Instance.logList.Count == 1);
            GameObject hub = (GameObject)Internal.Get(Internal.Instance("Com.Game.Module.BOSS.DungeonBossView"), "gameObject");
            Button log = hub.FindInChild<Button>("btn_log");
            UICamera.Click(log.gameObject);

            // The desc label joins coloured segments (player, boss, item), so the test checks the
            // fixed front part and the item name separately.
            GameObject row = hub.FindChild("log/scrollview/scrollView/grid/0");
            Assert.True(hub.FindChild("log").activeSelf);
            Assert.Contains("[925d3c]玩家[129f31]Hero[925d3c]击杀了[0d71a8]Stone giant[925d3c]掉落了", row.FindInChild<UILabel>("desc").text);
            Assert.Contains("Small potion", row.FindInChild<UILabel>("desc").text);
            Assert.StartsWith("野外首领  ", row.FindInChild<UILabel>("time").text);
        }
    
        // The abyss bosses' info is asked for on entering the scene (as the start does); the tab
        // shows it when opened.
        private void OpenAbyssTab()
        {
            Singleton<BloodBossControl>.Instance.RequestBloodBossInfo();
            // The tab is opened only once the remaining attempts (2) are known, so its ticket
            // label is filled when it first shows.
            session.StepUntil(() => Singleton<BloodBossModel>.Instance.GetRemainTimes() == 2);
            UIGuideConst.openByUIGuideID(UIGuideConst.UI_BLOOD_BOSS);
            session.StepUntil(() => Singleton<BloodBossView>.Instance.IsOpened);
        }

        [Fact]
        public void AbyssBossTabListsTheBossesAndItsChallengeEntersTheChosenOnesMap()
        {
            OpenAbyssTab();
            BloodBossView view = Singleton<BloodBossView>.Instance;

            Assert.Equal("[fff5df]剩余次数:2", view.FindInChild<UILabel>("go_info/go_tickets/lab_num").text);
            // Grid children are named by boss id: 3040001 is the fiend and 3040002 the tyrant,
            // each with its own level in lab_lv.
            GameObject fiend = view.FindChild("go_copy/sv_/grid_/3040001");
            Assert.Equal("[ffffff]Abyss fiend  0级", fiend.FindInChild<UILabel>("lab_lv").text);
            Assert.Equal("[DB0606]Abyss tyrant  99级", view.FindChild("go_copy/sv_/grid_/3040002").FindInChild<UILabel>("lab_lv").text);
            // The boss the player can fight is chosen at once.
            Assert.Equal("< Abyss fiend >", view.FindInChild<UILabel>("go_info/go_title/lab_title").text);

            Button challenge = view.FindInChild<Button>("go_info/btn_challenge");
            UICamera.Click(challenge.gameObject);
            // Challenging the selected fiend is awaited as the move to map 30401.
            session.StepUntil(() => map.CurMapId == 30401);
            // The abyss pool is an abyss boss's map: the boss maps' panel, not the field boss's.
            OpenBattleView();
            // Only the dark boss panel may open for this map; the world leader panel staying
            // closed shows that BattleView picked a panel by map kind.
            Assert.True(Singleton<DarkBossBattleView>.Instance.IsOpened);
            Assert.False(Singleton<WorldLeaderBattleView>.Instance.IsOpened);
        }

        [Fact]
        public void RefusedAbyssAttemptPurchaseShowsTheError()
        {
            // ActivityMode's codes are recorded so the test can show that the ticket-bought update
            // never fires after the refusal.
            List<int> codes = session.Record(ServerSession.Fresh<ActivityMode>());
            ServerSession.Fresh<ActivityControl>();
            // The purchase panel is made fresh before the click, so its IsOpened can only turn
            // true through this test.
            ConfirmView3 panel = ServerSession.Fresh<ConfirmView3>();
            OpenAbyssTab();
            // No ticket in the bag: the add button opens the purchase panel on misc row 1041.
            Button add = Singleton<BloodBossView>.Instance.FindInChild<Button>("go_info/go_tickets/btn_add");
            UICamera.Click(add.gameObject);
            session.StepUntil(() => panel.IsOpened);
            Assert.Equal("[925d3c](今日还可购买[129F31]3[-]次)", panel.FindInChild<UILabel>("go_goods/lab_desc1").text);

            // The server refuses the confirmed purchase, and Shown ends up holding that error text
            // alone.
            UICamera.Click(panel.FindChild("btns/btn_confirm"));
            session.StepUntil(() => session.Shown.Count > 0);
            Assert.Equal(new[] { "No purchases of this left today" }, session.Shown);
            Assert.DoesNotContain(ActivityMode.UPDATE_TICKESTS_BUYSUCC, codes);
        }

        [Fact]
        public void AnAbyssBossAboveThePlayersLevelIsNotChallenged()
        {
            OpenAbyssTab();
            BloodBossView view = Singleton<BloodBossView>.Instance;
            GameObject tyrant = view.FindChild("go_copy/sv_/grid_/3040002");
            // Clicking a row selects that boss, which the title label then names.
            UICamera.Click(tyrant);
            Assert.Equal("< Abyss tyrant >", view.FindInChild<UILabel>("go_info/go_title/lab_title").text);

            Button challenge = view.FindInChild<Button>("go_info/btn_challenge");
            UICamera.Click(challenge.gameObject);
            // Five fixed steps, then the level refusal message and the unchanged map 10000.
            session.Step(5);
            Assert.Equal("等级不满足要求", session.LastMessage);
            Assert.Equal(10000u, map.CurMapId);
        }

        [Fact]
        public void AbyssReminderSettingsFollowTheBossTickedAndLockTheOneAboveThePlayersLevel()
        {
            OpenAbyssTab();
            Button setting = Singleton<BloodBossView>.Instance.FindInChild<Button>("go_setting");
            UICamera.Click(setting.gameObject);
            BossResurgenceRemindSettingView settings = Singleton<BossResurgenceRemindSettingView>.Instance;
            session.StepUntil(() => settings.IsOpened);

            // Rows are found by boss id. Because the tyrant needs level 99, its tick button is
            // hidden and its description states the level requirement.
            GameObject tyrant = settings.FindChild("go_root/list/sv_/grid_").transform.Find("3040002").gameObject;
            Assert.False(tyrant.FindChild("btn_").activeSelf);
            Assert.StartsWith("[af0000]需要等级达到99级", tyrant.FindInChild<UILabel>("lab_desc").text);
            GameObject fiend = settings.FindChild("go_root/list/sv_/grid_").transform.Find("3040001").gameObject;
            Assert.Equal("[402d27]Abyss fiend", fiend.FindInChild<UILabel>("lab_name").text);
            Button tick = fiend.FindInChild<Button>("btn_");
            UICamera.Click(tick.gameObject);

            Button ok = settings.FindInChild<Button>("btn_ok");
            UICamera.Click(ok.gameObject);
            // Pressing ok sends the ticked boss; the wait ends when BossRemindMode reports the
            // fiend (3040001) as followed, and by then the settings panel has closed.
            session.StepUntil(() => Singleton<BossRemindMode>.Instance.GetFouceState(BossRemindMode.BossType.BloodBoss, 3040001));
            Assert.False(settings.IsOpened);
        }

        [Fact]
        public void ZorkDoorTabShowsTheOpenGatesAndEntersOneAfterTheWarning()
        {
            UIGuideConst.openByUIGuideID(UIGuideConst.UI_ZORK_DOOR);
            ZorkDoorBossView view = Singleton<ZorkDoorBossView>.Instance;
            session.StepUntil(() => view.IsOpened);
            // The placeholder prefab has no gate row; the gate list gets the first one, as its
            // prefab has, before the door's info arrives.
            view.FindChild("grid/0");
            // The gate list is filled once the door's info lists one alive map.
            session.StepUntil(() => Singleton<ZorkDoorBossMode>.Instance.aliveMaps.Count == 1);

            Assert.Equal("已开启", view.FindInChild<UILabel>("lab_time").text);
            GameObject gate = view.FindChild("grid/0");
            Assert.Equal("Gate of flame", gate.FindInChild<UILabel>("lab_1").text);
            // An inactive "suo" child under the button marks the gate as open to enter.
            Assert.False(gate.FindChild("btn/suo").activeSelf);

            // The gate's reward preview.
            Button reward = gate.FindInChild<Button>("item/challenge");
            UICamera.Click(reward.gameObject);
            session.StepUntil(() => Singleton<DropShowView>.Instance.IsOpened);
            // The drop preview is closed so that the following click reaches the gate.
            Singleton<DropShowView>.Instance.CloseView();

            Button enter = gate.FindInChild<Button>("btn");
            UICamera.Click(enter.gameObject);
            // Entering shows a warning dialog first; without PressConfirmOk the map never changes
            // to 30601.
            session.PressConfirmOk();
            session.StepUntil(() => map.CurMapId == 30601);
            OpenBattleView();
            Assert.True(Singleton<ZorkDoorBossBattleView>.Instance.IsOpened);
            Assert.False(Singleton<WorldLeaderBattleView>.Instance.IsOpened);
        }

        [Fact]
        public void GuildBossTabOpensWithTheGuildBossRules()
        {
            OpenVipTab();
            object hub = Internal.Instance("Com.Game.Module.BOSS.DungeonBossView");
            // The guild boss tab is a child of the hub's "function" node, clicked through the
            // hub's game object.
            UICamera.Click(((GameObject)Internal.Get(hub, "gameObject")).FindChild("function/GuildBoss"));
            GuildBossView view = Singleton<GuildBossView>.Instance;
            session.StepUntil(() => view.IsOpened);
            Assert.StartsWith("The guild's boss comes every day", view.FindInChild<UILabel>("right/info/desc/ScrollView/lab_desc").text);
        }
    
        [Fact]
        public void ZorkDoorFollowButtonFollowsItsGatesAndAgainUnfollowsThem()
        {
            UIGuideConst.openByUIGuideID(UIGuideConst.UI_ZORK_DOOR);
            ZorkDoorBossView view = Singleton<ZorkDoorBossView>.Instance;
            session.StepUntil(() => view.IsOpened);
            Button follow = view.FindInChild<Button>("follow");
            // The flag child shows the follow state. Each click waits for the server's answer to
            // flip it, so the second click must undo the first.
            GameObject flag = follow.gameObject.FindChild("flag");
            Assert.False(flag.activeSelf);

            UICamera.Click(follow.gameObject);
            session.StepUntil(() => flag.activeSelf);
            UICamera.Click(follow.gameObject);
            session.StepUntil(() => !flag.activeSelf);
        }
    }
}
