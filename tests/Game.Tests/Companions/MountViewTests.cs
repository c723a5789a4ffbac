/*
 * Drives the mount view against answers scripted in mountview.script, one fresh set of singletons
 * per test since xUnit builds a new instance of the class for each test. The constructor loads the
 * bag, fetches the mount info, clears the recorded codes, then opens the view from the city's
 * function menu and switches to the advance page. Tests press widgets by path, step the scripted
 * server until the mount mode raises the awaited update code, then check labels and mode state.
 * Because codes is cleared before the view opens, every test starts with exactly one 68_1 already
 * recorded, from the view's own request.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game;
using com.game.module.map;
using com.game.module.test;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Equip;
using Com.Game.Module.Role;
using com.game.vo;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Companions
{
    // The mount view (MountView). Its advance page (MountAdvanceView, internal: reached through
    // Internal) needs the mount info (68_1) before it opens and shows the rank, the exp bar and
    // the name of the mount in use; the use button advances with the selected goods (68_2); the
    // talent and growth pills are used from the bag (5_4) and the server raises the talent (68_3)
    // or the growth (68_4). Answers come from mountview.script.
    [Collection("AppNet")]
    public class MountViewTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own session on the script; Dispose releases it.
        /// </summary>
        private ServerSession server = new ServerSession("../Companions/mountview.script");
        private MountMode mode;
        private MountControl control;
        private MountView view;
        /// <summary>
        /// Every update code raised by the mount mode, in order, as Record collects them; tests
        /// count entries here rather than reading a single latest value.
        /// </summary>
        private List<int> codes;

        public MountViewTests()
        {
            // Mode and control are made before the view so the view binds to these instances, not
            // ones left by another test.
            mode = ServerSession.Fresh<MountMode>();
            control = ServerSession.Fresh<MountControl>();
            view = ServerSession.Fresh<MountView>();
            // MountAdvanceView is internal, so it is made by its name through Internal.
            Internal.Fresh("MountAdvanceView");
            ServerSession.Fresh<MountApperanceView>();
            ServerSession.Fresh<MountEquipView>();
            ServerSession.Fresh<GoodsMode>();
            ServerSession.Fresh<GoodsControl>();
            ServerSession.Fresh<GoodsGuideToGetView>();
            // Recording starts before any request so setup's own answers are seen by the waits
            // below.
            codes = server.Record(mode);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
            // Blocks until the scripted bag answer leaves two of goods 100401 in the bag; without
            // it the advance page would open with an empty goods slot.
            server.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100401) == 2);
            control.request1();
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_1));
            // Cleared so the tests' counts of 68_1 begin with the answer to the view's opening
            // request.
            codes.Clear();
            // The head's function menu's mount entry opens the view on its gear page; the mount
            // tab (ckb_wing) shows the advance page.
            Game.Tests.UI.UITest.OpenMainViewInTheCity(server);
            Game.Tests.UI.UITest.PressFunctionMenu("btn_zuoqi");
            // The view asks for the mount info again as it opens.
            server.StepUntil(() => view.IsOpened && codes.Contains(mode.UPDATE_CODE_1));
            Press("toggles/ckb_wing");
        }

        public void Dispose()
        {
            AppMap.Instance.me = null;
            server.Dispose();
        }

        private string Text(string path)
        {
            // A wrong path makes Find return null and the test fails with an exception rather than
            // an assertion.
            return view.gameObject.transform.Find(path).gameObject.GetComponent<UILabel>().text;
        }

        private void Press(string path)
        {
            // Clicks through UICamera so the widget's own click handlers run as for a player's
            // tap.
            UICamera.Click(view.gameObject.transform.Find(path).gameObject);
        }

        [Fact]
        public void AdvancePressedRaisesTheExpAndOpensTheBreakthrough()
        {
            Assert.Equal("Third rank", Text("advanced/new/attr/advance/zhi/lvl"));
            // Starting exp is 10 of the rank's 400.
            Assert.Equal("10/400", Text("advanced/new/attr/advance/zhi/txt"));
            Assert.Equal("Swift", Text("advanced/left/name/jieshu"));
            Assert.Equal("Windrunner", Text("advanced/left/name/name"));
            Assert.Equal("生命：", Text("advanced/new/attr/advance/attr/0/name"));

            Press("advanced/new/attr/advance/jinjie/btn_use");
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_2));
            // One advance adds 30 exp, 10 to 40, and the answer sets breakThrough to 1, which
            // shows the break panel.
            Assert.Equal("40/400", Text("advanced/new/attr/advance/zhi/txt"));
            Assert.Equal(1u, mode.m_CurMountInfo.breakThrough);
            Assert.True(view.gameObject.transform.Find("advanced/new/attr/advance/break").gameObject.activeSelf);
        }

        [Fact]
        public void BreakthroughPressedWithTheStoneRaisesTheRankAndGivesItsSkill()
        {
            // A breakthrough reloads the player's passive skills: the player's display is made
            // first, as entering a scene makes it.
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            ServerSession.Fresh<MapControl>().CreateMe(() => { });
            // The break button is only reached after an advance has opened the break panel.
            Press("advanced/new/attr/advance/jinjie/btn_use");
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_2));

            Press("advanced/new/attr/advance/break/btn_use");
            // The new mount info follows the breakthrough.
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_13) && codes.FindAll(c => c == mode.UPDATE_CODE_1).Count == 2);
            Assert.Equal("Fourth rank", Text("advanced/new/attr/advance/zhi/lvl"));
            Assert.False(view.gameObject.transform.Find("advanced/new/attr/advance/break").gameObject.activeSelf);
            // The new rank's skill 6801 ends up as the only entry in the player's mount skill
            // list.
            Assert.Equal(new List<uint> { 6801 }, MeVo.instance.mountSkillList);
        }

        [Fact]
        public void AppearancePageWearsTheOwnedMountPicked()
        {
            Press("toggles/ckb_appearance");
            Assert.True(Singleton<MountApperanceView>.Instance.IsOpened);
            // The mount in use is picked first; both mounts owned give the two-mount collection.
            Assert.Equal("已穿戴", Text("appearance/left/btn_equip/label"));
            Assert.Equal("收藏属性(2/2)", Text("appearance/panel/attrAll/attrtitle"));

            // Picking the owned mount 6802 changes the shown name and the equip button's label
            // before anything is sent.
            Press("appearance/right/mount/0/grid/6802");
            Assert.Equal("Ironhoof", Text("appearance/left/name/name"));
            Assert.Equal("穿戴", Text("appearance/left/btn_equip/label"));
            Press("appearance/left/btn_equip");
            // The wear request is answered with 68_5, which moves inUse from 6801 to 6802.
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_5));
            Assert.Equal(6802u, mode.m_CurMountInfo.inUse);
            Assert.Equal("已穿戴", Text("appearance/left/btn_equip/label"));
        }

        // The gear page's forge button (btn_equip) or dismantle button (btn_destroy) closes the
        // mount view and opens the wing piece forge screen on that tab: forging grade 1
        // position 1, its replies going to WingControl (internal) and WingMode, or dismantling
        // through Equip1Control and Equip1Mode.
        private WingEquipForgeView OpenForge(List<int> wingCodes, string button = "btn_equip")
        {
            // WingControl is internal and made by name; the forge replies it handles surface as
            // WingMode update codes, copied into the caller's list.
            Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Wing.WingControl");
            WingMode wing = ServerSession.Fresh<WingMode>();
            wing.dataUpdated += (sender, code) => wingCodes.Add(code);
            ServerSession.Listen<Equip1Control>();
            ServerSession.Fresh<Equip1Mode>();
            ServerSession.Fresh<CommonNewItemsAlertView>();
            ServerSession.Fresh<WingEquipDestoryView>();
            WingEquipForgeView forge = ServerSession.Fresh<WingEquipForgeView>();
            Press("toggles/ckb_equip");
            Press("equip/" + button);
            server.StepUntil(() => forge.IsOpened);
            // Opening the forge screen closes the mount view.
            Assert.False(view.IsOpened);
            return forge;
        }

        [Fact]
        public void DismantleTabBreaksThePickedPiece()
        {
            OpenForge(new List<int>(), "btn_destroy");
            WingEquipDestoryView dismantle = Singleton<WingEquipDestoryView>.Instance;
            Assert.True(dismantle.IsOpened);
            // Count of picked pieces over pieces offered; it reads 1/1 after one pick, and 0/0
            // once the dismantle answer empties the bag of wing pieces.
            Assert.Equal("0/1", dismantle.FindInChild<UILabel>("num").text);

            UICamera.Click(dismantle.FindChild("equip/grid/0"));
            Assert.Equal("1/1", dismantle.FindInChild<UILabel>("num").text);
            UICamera.Click(dismantle.FindChild("btn_destroy"));
            server.StepUntil(() => Singleton<CommonNewItemsAlertView>.Instance.IsOpened);
            Assert.Equal("0/0", dismantle.FindInChild<UILabel>("num").text);
            Assert.Empty(Singleton<GoodsMode>.Instance.GetAllWingEquips());
        }

        [Fact]
        public void ForgeOpenedFromTheGearPageUsesAForgeStone()
        {
            List<int> wingCodes = new List<int>();
            WingEquipForgeView forge = OpenForge(wingCodes);
            // Two forge stones in the bag; one forge brings this to 1/1.
            Assert.Equal("2/1", forge.FindInChild<UILabel>("forge/left/lowItem/num").text);
            Assert.Equal("Dawn plume", forge.FindInChild<UILabel>("forge/left/equip/0/label").text);
            Assert.Equal("70%", forge.FindInChild<UILabel>("forge/left/equip/0/rate").text);

            UICamera.Click(forge.FindChild("forge/left/btn_equip"));
            server.StepUntil(() => wingCodes.Contains(Singleton<WingMode>.Instance.UPDATE_CODE_14));
            Assert.Equal("1/1", forge.FindInChild<UILabel>("forge/left/lowItem/num").text);
        }

        [Fact]
        public void FineForgeWithoutTheDiamondsIsRefusedWithItsError()
        {
            List<int> wingCodes = new List<int>();
            WingEquipForgeView forge = OpenForge(wingCodes);
            // Switching to the fine forge shows none of its stones owned, so the request depends
            // on diamonds.
            UICamera.Click(forge.FindChild("forge/left/use_hight"));
            Assert.Equal("0/1", forge.FindInChild<UILabel>("forge/left/lowItem/num").text);
            Assert.Equal("Storm plume", forge.FindInChild<UILabel>("forge/left/equip/1/label").text);

            UICamera.Click(forge.FindChild("forge/left/btn_equip"));
            server.StepUntil(() => wingCodes.Contains(Singleton<WingMode>.Instance.UPDATE_CODE_14));
            // The refusal still raises WingMode's 14 code; the error text is taken from the
            // messages the session recorded as shown.
            Assert.Contains("Not enough diamonds to buy the forge stones", server.Shown);
            // The refused forge leaves goods 100311 at two in the bag.
            Assert.Equal(2u, Singleton<GoodsMode>.Instance.getGoodsCountInBag(100311));
        }

        [Fact]
        public void OneKeyAdvanceWithNoneOfTheSelectedGoodsOpensTheGuideAndSendsNothing()
        {
            // The second goods slot (oat sacks, none in the bag).
            Press("advanced/new/attr/advance/jinjie/1");
            Press("advanced/new/attr/advance/jinjie/btn_oneKey");
            server.StepUntil(() => Singleton<GoodsGuideToGetView>.Instance.IsOpened);
            // Ten more steps give any late advance request time to arrive before asserting none
            // did.
            server.Step(10);

            Assert.DoesNotContain(mode.UPDATE_CODE_2, codes);
            // Exp stays at the 10 the setup fetched.
            Assert.Equal(10, mode.m_CurMountInfo.exp);
        }

        [Fact]
        public void DismantleViewShowsEachOwnedMountAndPicksThemByQuality()
        {
            MountDestroyView destroy = ServerSession.Fresh<MountDestroyView>();
            // Opened directly rather than from a button; the first grid cell holds the mount in
            // use, 6801.
            destroy.OpenView();
            server.StepUntil(() => destroy.IsOpened);
            Assert.Equal(6801u, destroy.FindChild("equip/grid/0").GetComponent<ItemContainer>().Id);
            // Both owned mounts (qualities 2 and 1) are of the blue group.
            UICamera.Click(destroy.FindChild("type/ckb_blue"));
            // The blue group picks both owned mounts, two of two.
            Assert.Equal("2/2", destroy.FindInChild<UILabel>("num").text);
        }

        [Fact]
        public void TalentPillPressedUsesItAndTheTalentRises()
        {
            uint talent = 0;
            // The talent is read at the moment 68_3 is raised, so the check sees that answer's
            // value.
            mode.dataUpdated += (sender, code) => { if (code == mode.UPDATE_CODE_3) talent = mode.m_CurMountInfo.talent; };
            Press("advanced/item/aptitude/background");
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_3));
            Assert.Equal(1u, talent);
            // A raise asks for the mount info again.
            server.StepUntil(() => codes.FindAll(c => c == mode.UPDATE_CODE_1).Count == 2);
        }

        [Fact]
        public void TalentTipUsePressedAsksTheMountsTalentRaise()
        {
            ZizhitipsView tip = ServerSession.Fresh<ZizhitipsView>();
            tip.OpenView(new[] { 100403, 10 }, mode.m_CurMountInfo.talent);
            server.StepUntil(() => tip.IsOpened);
            // The tip's use button must route to the mount control, so the wait is on the mount
            // mode's 68_3.
            UICamera.Click(tip.FindChild("use"));
            // The mount's talent raise answers (68_3), not the wing's.
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_3));
        }

        [Fact]
        public void TrainPressedOnTheGrowthPageUsesTheGrowthPillAndTheGrowthRises()
        {
            uint grow = 0;
            mode.dataUpdated += (sender, code) => { if (code == mode.UPDATE_CODE_4) grow = mode.m_CurMountInfo.grow; };
            // The ckb_skill tab shows the growth page that holds the train button.
            Press("advanced/func/ckb_skill");
            Press("advanced/new/attr/grow/grow/btn_use");
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_4));
            // One use of the growth pill raises growth from 0 to 1, read when 68_4 is raised.
            Assert.Equal(1u, grow);
        }
    }
}
