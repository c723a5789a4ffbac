/*
 * Hosts two tabs, a team-dungeon panel and a material panel. Init hands the child objects to the
 * DungeonTeamView and MaterialView singletons. Each toggle's state change opens or closes its
 * panel and sets the title. OpenView(int) records UI_GUIDE, which HandleAfterOpenView uses to
 * choose the starting tab. Closing shuts both panels and clears the team panel first.
 */
using UnityEngine;
using com.game.module.test;
using com.game;
using com.game.Public.Message;
using com.game.manager;
using com.net;
using Assets.Scripts.com.game.module.DungeonTeam;
using Com.Game.Module.Dungeon;

namespace Com.Game.Module.Dungeon
{
    public class DungeonView : BaseView<DungeonView>
    {
        public UIToggle tog_dungeonTeam;
        public UIToggle tog_material;
        public Button btn_close;
        public UILabel txtTitle;
        public MaterialView materailView;

        /// <summary>
        /// The default of 442 makes a plain OpenView() start on the material tab. The last value
        /// passed to OpenView(int) stays for later opens.
        /// </summary>
        private int UI_GUIDE = 442;

        public override string url
        {
            get
            {
                return "UI/Dungeon/DungeonView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }

        public override int panelID
        {
            get
            {
                return 441;
            }
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public void OpenView(int UI_GUIDE)
        {
            this.UI_GUIDE = UI_GUIDE;
            base.OpenView();
        }

        protected override void Init()
        {
            // The sub-panels use the objects under this view instead of loading their own.
            Singleton<DungeonTeamView>.Instance.gameObject = FindChild("DungeonTeam");
            Singleton<MaterialView>.Instance.gameObject = FindChild("Material");

            tog_dungeonTeam = FindInChild<UIToggle>("tab/tog_team");
            tog_dungeonTeam.onStateChange = onDungeonTeamStateChange;
            tog_material = FindInChild<UIToggle>("tab/tog_single");
            tog_material.onStateChange = onMaterialStateChange;
            txtTitle = FindInChild<UILabel>("bg/title_bg/title");
            btn_close = FindInChild<Button>("btn_close");
            btn_close.clickDelegate += CloseView;
        }

        protected override void AfterInit()
        {
            base.AfterInit();
        }

        private void InitToggleActiveState()
        {
            // The team toggle is hidden on every open, yet it is still selected below.
            tog_dungeonTeam.SetActive(false);
        }

        private void onMaterialStateChange(bool state)
        {
            if (!tog_material.value)
            {//关掉
                Singleton<MaterialView>.Instance.CloseView();
            }
            else
            {
                // The material panel gets the same UI_GUIDE value that picked the tab.
                Singleton<MaterialView>.Instance.InitOpenView(UI_GUIDE);
                txtTitle.text = "材料副本";
            }
        }

        private void onDungeonTeamStateChange(bool state)
        {
            if (!tog_dungeonTeam.value)
            {//关掉
                Singleton<DungeonTeamView>.Instance.CloseView();
            }
            else
            {
                Singleton<DungeonTeamView>.Instance.OpenView();
                txtTitle.text = LanguageManager.GetWord("DungeonView_200");
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            InitToggleActiveState();

            // Selected first so any value not listed below, for example 0, leaves the team tab
            // active.
            tog_dungeonTeam.value = true;

            // 62 forces the team tab; 441 and 442 force the material tab.
            switch (UI_GUIDE)
            {
                case 62:
                    tog_dungeonTeam.ForceSetValueTrue();
                    break;
                case 441:
                case 442:
                    tog_material.ForceSetValueTrue();
                    break;
                default:
                    break;
            }
        }

        public override void CloseView()
        {
            Singleton<MaterialView>.Instance.CloseView();
            // The team panel is cleared before it closes, and both panels close before this view
            // does.
            Singleton<DungeonTeamView>.Instance.Clear();
            Singleton<DungeonTeamView>.Instance.CloseView();
            base.CloseView();
        }
    }

}
