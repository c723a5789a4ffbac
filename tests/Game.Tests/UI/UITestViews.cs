using System.Collections.Generic;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;
using com.game.module.Bag;
using com.game;
using com.game.module.main;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.UI
{
    /// <summary>
    /// The UI tests share the player loop, the UI root and the view singletons: they run alone.
    /// </summary>
    [CollectionDefinition("UI", DisableParallelization = true)]
    public class UICollection
    {
    }

    /// <summary>
    /// Helpers of the UI tests.
    /// </summary>
    public static class UITest
    {
        /// <summary>
        /// Steps frames until done() or the limit (a view's prefab arrives on the next frame).
        /// </summary>
        public static void StepUntil(System.Func<bool> done, int maxFrames = 10)
        {
            for (int i = 0; i < maxFrames && !done(); i++)
            {
                PlayerLoop.Step();
            }
        }

        /// <summary>
        /// Closes every view still open (so the next test starts with none), then clears the scene.
        /// </summary>
        public static void CloseAllAndReset()
        {
            foreach (IView view in new List<IView>(ViewManager.openViewList))
            {
                view.CloseView();
            }
            PlayerLoop.Reset();
        }

        /// <summary>
        /// The main view opened anew in the main city (the map the start leaves the hero on).
        /// </summary>
        internal static void OpenMainViewInTheCity(ServerSession session)
        {
            ServerSession.Fresh<MainView>();
            ServerSession.Fresh<MainTopGongNengView>();
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopLeftView>.Instance.IsOpened);
        }

        /// <summary>
        /// The main view's head pressed, then the function menu's entry (grid/NAME).
        /// </summary>
        public static void PressFunctionMenu(string entry)
        {
            UICamera.Click(Singleton<MainTopLeftView>.Instance.FindChild("btn_head"));
            UICamera.Click(Singleton<MainTopGongNengView>.Instance.FindChild("grid/" + entry));
        }

        /// <summary>
        /// The function menu's bag entry, then the bag's cell of the stack id: the detail view
        /// opens on it.
        /// </summary>
        internal static GoodsDetailView PressBagCell(ServerSession session, ulong id)
        {
            GoodsView bag = ServerSession.Fresh<GoodsView>();
            GoodsDetailView detail = ServerSession.Fresh<GoodsDetailView>();
            PressFunctionMenu("btn_beibao");
            BagItemView cell = null;
            session.StepUntil(() => bag.IsOpened && (cell = System.Array.Find(bag.gameObject.GetComponentsInChildren<BagItemView>(true), c => c.pGoods != null && c.pGoods.id == id)) != null);
            UICamera.Click(cell.gameObject);
            session.StepUntil(() => detail.IsOpened);
            return detail;
        }
    }

    /// <summary>
    /// A main-screen view: it opens in LowLayer, like the game's MainView.
    /// </summary>
    public class TestMainView : BaseView<TestMainView>
    {
        public override string url { get { return "UI/Test/TestMainView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.LowLayer; } }
        public override bool IsCloseCantrol { get { return false; } }
    }

    /// <summary>
    /// A full-screen view that hides the main view while open.
    /// </summary>
    public class TestFullView : BaseView<TestFullView>
    {
        public override string url { get { return "UI/Test/TestFullView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool IsHideMainView { get { return true; } }
        public override ShowTweenType isShowTween { get { return ShowTweenType.SCALE; } }
        public int tweenFinished;

        protected override void OpenTweenFinished()
        {
            tweenFinished++;
        }
    }

    /// <summary>
    /// A mode whose changes the test views listen to.
    /// </summary>
    public class TestMode : BaseMode<TestMode>
    {
        public const int UPDATE_VALUE = 1;
        public int value;

        public void SetValue(int v)
        {
            value = v;
            DataUpdate(UPDATE_VALUE);
        }
    }

    /// <summary>
    /// A kept (not destroyed) view that counts its hooks and listens to TestMode while open.
    /// </summary>
    public class TestCountView : BaseView<TestCountView>
    {
        public int initCount;
        public int afterOpenCount;
        public int beforeCloseCount;
        public int updateCount;
        public List<int> codes = new List<int>();

        public override string url { get { return "UI/Test/TestCountView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.HighLayer; } }

        protected override void Init()
        {
            initCount++;
        }

        protected override void HandleAfterOpenView()
        {
            afterOpenCount++;
        }

        protected override void HandleBeforeCloseView()
        {
            beforeCloseCount++;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TestMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TestMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<TestMode>.Instance)
            {
                codes.Add(code);
            }
        }

        public override void Update()
        {
            updateCount++;
        }
    }
}
