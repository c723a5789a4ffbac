using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Arena
{
    /// <summary>
    /// The arena screen. Callers open it on its main page through OpenArenaMainView, which asks
    /// for the player's arena info first. It hosts its pages: the main page (ArenaMainView), the
    /// score ranking (ArenaDanRankView) and the rewards (ArenaRewardView), which the main page's
    /// buttons open over it.
    /// </summary>
    public class ArenaView : BaseView<ArenaView>
    {
        public override string url
        {
            get { return "UI/Arena/ArenaView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) => CloseView();
            Singleton<ArenaMainView>.Instance.gameObject = FindChild("main");
            Singleton<ArenaDanRankView>.Instance.gameObject = FindChild("rank");
            Singleton<ArenaRewardView>.Instance.gameObject = FindChild("reward");
            Singleton<ArenaDanRankView>.Instance.CloseView();
            Singleton<ArenaRewardView>.Instance.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            Singleton<ArenaMainView>.Instance.OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            Singleton<ArenaMainView>.Instance.CloseView();
            Singleton<ArenaDanRankView>.Instance.CloseView();
            Singleton<ArenaRewardView>.Instance.CloseView();
        }

        public void OpenArenaMainView()
        {
            Singleton<ArenaMode>.Instance.ApplyArenaInfo();
            OpenView();
        }
    }
}
