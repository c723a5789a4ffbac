/*
 * Walks the rebirth flow through the real views on a scripted session. The constructor resets the
 * hang-up, workshop and rebirth singletons and funds the player. It loads the bag and worn set
 * until item 804 is in GoodsMode, then opens the main view on map 10000. The test clicks from the
 * main view through the hang-up tips and screen into the workshop and its reborn tab, picks two
 * pieces in the bag picker and sends them. Dispose closes the workshop and resets the map id and
 * GoodsMode, so later tests start without them.
 */
using System;
using com.game;
using com.game.manager;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.HangUp;
using Com.Game.Module.Role;
using Game.Tests.Net;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Items
{
    // The rebirth (RebornView) as the player reaches it: the main view's hang-up button, the tips'
    // button and the hang-up screen's up button open the workshop (AlchemyView), whose reborn tab
    // (function/chb_menu_reborn) opens the rebirth with its bag picker (SimpleBagView); the two
    // pieces pressed in the picker fill its slots and its up button sends them (14_19), answered
    // from reborn.script through RebornControl and RebornMode.
    [Collection("AppNet")]
    public class RebornTests : IDisposable
    {
        private const string Alchemy = "Assets.Scripts.com.game.module.Alchemy.";
        private ServerSession session = new ServerSession("../Items/reborn.script");

        public RebornTests()
        {
            ServerSession.Listen<GoodsControl>();
            ServerSession.Fresh<HangUpControl>();
            ServerSession.Fresh<HangUpMode>();
            ServerSession.Fresh<HangUpTipsView>();
            ServerSession.Fresh<HangUpMainView>();
            // The workshop types are reached through Internal by full type name. Their prefixes
            // differ (with and without Assets.Scripts.com), and each string must match its type
            // exactly.
            Internal.Fresh(Alchemy + "AlchemyView");
            Internal.Fresh("game.module.Alchemy.Reborn.RebornControl");
            Internal.Fresh("game.module.Alchemy.Reborn.RebornMode");
            Internal.Fresh("game.module.Alchemy.Reborn.RebornView");
            Internal.Fresh("com.game.module.Alchemy.SimpleBag.SimpleBagView");
            session.PushMoney(5000, 100);
            AppNet.gameNet.send(Module_5.write_5_1(1));
            AppNet.gameNet.send(Module_5.write_5_1(2));
            session.StepUntil(() => Singleton<GoodsMode>.Instance.GoodsDic.ContainsKey(804));
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened);
        }

        public void Dispose()
        {
            Internal.Call(Internal.Instance(Alchemy + "AlchemyView"), "CloseView");
            MapParser.Instance.MapId = 0;
            session.Dispose();
            ServerSession.Fresh<GoodsMode>();
        }

        private static void Press(Transform root, string path)
        {
            // Sends a click through UICamera to the object at path under root. Find returns null
            // for a wrong path, so a renamed prefab node fails here with a null reference rather
            // than with an assertion.
            UICamera.Click(root.Find(path).gameObject);
        }

        [Fact]
        public void RebornTabOpensTheRebirthWhoseTwoPiecesPickedAreSent()
        {
            // The picker's cell template (missing art), which it clones by index.
            GameObject prefab = null;
            // The picker's prefab is loaded from the url field of the SimpleBagView instance and
            // awaited before any click, so it is available when the picker opens.
            AssetManager.Instance.LoadAsset<GameObject>((string)Internal.Get(Internal.Instance("com.game.module.Alchemy.SimpleBag.SimpleBagView"), "url"), p => prefab = p);
            session.StepUntil(() => prefab != null);
            prefab.transform.Find("equipList/0");

            Press(Singleton<MainTopRightView>.Instance.transform, "container/content/horizontal/btn_HangUp");
            HangUpTipsView tips = Singleton<HangUpTipsView>.Instance;
            // Liveness above zero is awaited as well as the tips opening, so the go button is
            // pressed only after the hang-up data has arrived.
            session.StepUntil(() => tips.IsOpened && Singleton<HangUpMode>.Instance.liveness > 0);
            Press(tips.transform, "btn_go");
            session.StepUntil(() => Singleton<HangUpMainView>.Instance.IsOpened);
            Press(Singleton<HangUpMainView>.Instance.transform, "curMonster/btn_up");
            object hub = Internal.Instance(Alchemy + "AlchemyView");
            session.StepUntil(() => (bool)Internal.Get(hub, "IsOpened"));
            Transform workshop = ((GameObject)Internal.Get(hub, "gameObject")).transform;

            Press(workshop, "function/chb_menu_reborn");
            object view = Internal.Instance("game.module.Alchemy.Reborn.RebornView");
            session.StepUntil(() => (bool)Internal.Get(view, "IsOpened"));
            Assert.Equal("重生", workshop.Find("title").GetComponent<UILabel>().text);
            Transform reborn = workshop.Find("chongsheng");
            Press(reborn, "SimpleBag/onbag");
            // The same index 0 is pressed twice. The first press fills item1 with 804, and the
            // cell at index 0 then gives 803 for item2, as the next assertion requires.
            Press(reborn, "SimpleBag/equipList/0");
            Press(reborn, "SimpleBag/equipList/0");
            ItemContainer first = reborn.Find("item1").GetComponent<ItemContainer>();
            ItemContainer second = reborn.Find("item2").GetComponent<ItemContainer>();
            Assert.Equal(new uint[] { 804, 803 }, new[] { first.Id, second.Id });

            // chb_left is pressed before the up button. The wait ends when the script's reply
            // empties item2 (GoodsId 0), while item1 still holds 804.
            Press(reborn, "chb_left");
            Press(reborn, "btn_up");
            session.StepUntil(() => second.GoodsId == 0);
            Assert.Equal(804u, first.Id);
        }
    }
}
