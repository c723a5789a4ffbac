/*
 * Main copy window with one tab toggle per copy kind: materials, experience, gold, five-element
 * refine and team copy. Init shows the first four toggles only when
 * OpenLevelLimitManager.CheckOpenState passes for their activity, and records the shown ones, in
 * that order, in ShunXu. Init also binds child objects of this window as the gameObject of the
 * sub-view singletons that the tab handlers open and close. OpenNavView stores an activity to
 * preselect. After opening, TabViewHelp selects that tab, or the first recorded one, from a
 * zero-delay timer. The hhhd tip objects refresh on DailyDungeonMode and TeamCopyMode events, and
 * the materials tip also refreshes every half second.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.module.Experience;
using Com.Game.Copy;
using Com.Game.Module.Copy;
using Com.Game.Module.FiveRefine;
using Com.Game.Module.InterGroup;
using Com.Game.Module.Role;
using com.game.module.SystemData;
using Com.Game.Module.TeamCopy;
using Assets.Scripts.com.game.module.DungeonEnter;

namespace Com.Game.Module.Role
{
    public class CopyMainView : BaseView<CopyMainView>
    {
        public UIToggle ckb_materials;
        public UIToggle ckb_exp;
        public UIToggle ckb_gold;
        public UIToggle ckb_FiveRefine;
        public UIToggle ckb_TeamCopy;
        /// <summary>
        /// The last tab whose selection passed its open check. Handlers turn it back on when a new
        /// selection fails the check.
        /// </summary>
        public UIToggle curTab;
        public Button btn_close; 
        private int currentId;
        private UILabel txtTitle;
        private UIToggle lastTab;
        private UIToggle currentTab;
        /// <summary>
        /// Maps a DungeonType byte to its toggle; TabViewHelp looks it up with ShunXu[0].
        /// </summary>
        private Dictionary<byte, UIToggle> Buttons; 
        private List<byte> ShunXu;
        private CopyType CopySubtype;
        private GameObject hhhd_materials;
        private GameObject hhhd_god;
        private GameObject hhhd_exp;
        private GameObject hhhd_team;
        /// <summary>
        /// Starting at -1 makes the first Update refresh the materials tip at once.
        /// </summary>
        private float lastUpdateDownCountTime = -1;

        public override string url
        {
            get
            {
                return "UI/CopyMain/CopyMainView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override int panelID
        {
            get
            {
                return (int)PanelIdEnum.Copy;
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            hhhd_materials = FindChild("left/ckb_materials/tips");
            // This tip is set once here and then checked again by Update.
            hhhd_materials.SetActive(Singleton<CopyPointMode>.Instance.ShowCopyPointTips()); 
            
            hhhd_exp = FindChild("left/ckb_exp/hhhd");
            hhhd_god = FindChild("left/ckb_gold/hhhd");
            hhhd_team = FindChild("left/ckb_TeamCopy/hhhd");
            this.ShunXu = new List<byte>();     // 目前由于经验和金币可要求不同等级开启，所以通过列表顺序来设置默认选中
            FindInChild<Button>("btn_close").onClick = (o) =>
            {
                CloseView();
            };
            this.txtTitle = FindInChild<UILabel>("bg/title_bg/title");
            this.ckb_materials = FindInChild<UIToggle>("left/ckb_materials"); 
            if(OpenLevelLimitManager.CheckOpenState((int)ActivityNameType.DailyDungeon, false))
            {
                this.ckb_materials.gameObject.SetActive(true);
                ShunXu.Add((byte)DungeonType.materials);
            }
            else
                this.ckb_materials.gameObject.SetActive(false);

            this.ckb_exp = FindInChild<UIToggle>("left/ckb_exp");   
             if(OpenLevelLimitManager.CheckOpenState((int)ActivityNameType.DailyDungeonExp, false))                    // 经验
            {
                this.ckb_exp.gameObject.SetActive(true);
                ShunXu.Add((byte)DungeonType.Exp);
            }
            else
                this.ckb_exp.gameObject.SetActive(false);

            this.ckb_gold = FindInChild<UIToggle>("left/ckb_gold");                                 // 金币
            if(OpenLevelLimitManager.CheckOpenState((int)ActivityNameType.DailyDungeonGod, false))
            {
                this.ckb_gold.gameObject.SetActive(true);
                ShunXu.Add((byte)DungeonType.God);
            }
            else
                this.ckb_gold.gameObject.SetActive(false);

            this.ckb_FiveRefine = FindInChild<UIToggle>("left/ckb_FiveRefine");                     // 五行洗炼
            if (OpenLevelLimitManager.CheckOpenState((int)ActivityNameType.FiveRefine, false))
            {
                this.ckb_FiveRefine.gameObject.SetActive(true);
                ShunXu.Add((byte)DungeonType.FiveRefine);
            }
            else
                this.ckb_FiveRefine.gameObject.SetActive(false);

            // This toggle is not switched active or inactive and is not added to ShunXu here, so
            // it is never picked as the default tab.
            this.ckb_TeamCopy = FindInChild<UIToggle>("left/ckb_TeamCopy");                         // 多人副本，常开
            this.ckb_materials.onStateChange = onMaterials;
            this.ckb_exp.onStateChange = onExp; 
            this.ckb_gold.onStateChange = onGold;
            this.ckb_FiveRefine.onStateChange = onFiveRefine;

            this.Buttons = new Dictionary<byte, UIToggle>(); 
            this.Buttons[(byte)DungeonType.materials] = this.ckb_materials; 
            this.Buttons[(byte)DungeonType.Exp] = ckb_exp;
            this.Buttons[(byte)DungeonType.God] = ckb_gold;
            this.Buttons[(byte)DungeonType.FiveRefine] = ckb_FiveRefine;
            this.Buttons[(byte)DungeonType.TeamCopy] = ckb_TeamCopy;

            // Each sub-view singleton is given a child object of this window as its gameObject, so
            // those views live inside this window's hierarchy.
            Singleton<CopyPointView>.Instance.gameObject = FindChild("CopyView/CopyPointView");
            Singleton<FastFightView>.Instance.gameObject = FindChild("CopyView/FastFightView");
            Singleton<StarRewardView>.Instance.gameObject = FindChild("CopyView/StarRewardView");
            Singleton<DailyDungeonEnterView>.Instance.gameObject = FindChild("DailyDungeonEnterExpView");
            Singleton<DailyDungeonEnterGoldView>.Instance.gameObject = FindChild("DailyDungeonEnterGoldView");
            Singleton<FiveRefineView>.Instance.gameObject = FindChild("FiveRefineView");
            Singleton<TeamCopyView>.Instance.gameObject = FindChild("TeamCopyView");
        }

        /// <summary>
        /// type is an ActivityNameType value to preselect, and 0 means the first available tab.
        /// Both values are stored before base.OpenView so TabViewHelp can read them.
        /// </summary>
        public void OpenNavView(int type = 0, CopyType subtype = CopyType.Common)
        {
            this.currentId = type;
            this.CopySubtype = subtype;
            base.OpenView();
        }        

        public void UpdateHHHD()
        {
            hhhd_god.SetActive(Singleton<DailyDungeonMode>.Instance.ShowRemainGoldTips);
            hhhd_exp.SetActive(Singleton<DailyDungeonMode>.Instance.ShowRemainExpTips); 
            hhhd_team.SetActive(Singleton<TeamCopyMode>.Instance.ShowTeamCopyTips); 
        }

        protected override void  HandleAfterOpenView()
        {
            vp_Timer.In(0f, () =>
            {
                TabViewHelp();
            }, null);
            UpdateHHHD(); 
        }

        public override void Update()
        {
            // Checks the materials tip again at most once every 0.5 seconds of real time.
            if (Time.realtimeSinceStartup - lastUpdateDownCountTime > 0.5f && hhhd_materials != null)
            {
                hhhd_materials.SetActive(Singleton<CopyPointMode>.Instance.ShowCopyPointTips());
                
                lastUpdateDownCountTime = Time.realtimeSinceStartup;
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Closes every embedded sub-view, so none stays open after the window closes.
            Singleton<FastFightView>.Instance.CloseView();
            Singleton<StarRewardView>.Instance.CloseView();
            Singleton<CopyPointView>.Instance.CloseView();
            Singleton<DailyDungeonEnterView>.Instance.CloseView(); 
            Singleton<DailyDungeonEnterGoldView>.Instance.CloseView();
            Singleton<FiveRefineView>.Instance.CloseView();
            Singleton<TeamCopyView>.Instance.CloseView();
        }

        private void TabViewHelp()
        {
            // A nonzero currentId selects its matching toggle without consulting ShunXu; a value
            // that matches none of the four selects nothing. For example,
            // ActivityNameType.DailyDungeonGod turns on ckb_gold.
            if (this.currentId != 0)
            {
                if (currentId == (int)ActivityNameType.FiveRefine)
                {
                    currentTab = ckb_FiveRefine;
                    ckb_FiveRefine.value = true;
                }
                else if (currentId == (int)ActivityNameType.DailyDungeon)
                {
                    currentTab = ckb_materials;
                    ckb_materials.value = true;
                }
                else if (currentId == (int)ActivityNameType.DailyDungeonExp)
                {
                    currentTab = ckb_exp; 
                    ckb_exp.value = true;
                }
                else if (currentId == (int)ActivityNameType.DailyDungeonGod)
                {
                    currentTab = ckb_gold;
                    ckb_gold.value = true;                    
                }
                return; 
            }
 
            // With currentId 0, the first tab recorded in ShunXu is chosen, following the order
            // materials, experience, gold, refine. For example, if materials fails its check but
            // experience passes, experience is the default. If no tab passed, nothing is selected.
            if (ShunXu.Count == 0)
                return;
            currentTab = Buttons[ShunXu[0]];
            Buttons[ShunXu[0]].value = true; 
        } 

        private void onMaterials(bool state)
        {
            // Toggle handlers run on both select and deselect; this one ignores the deselect
            // event.
            if (!UIToggle.current.value)
                return;
            // Unlike the Init checks, the handlers pass true as the second argument.
            if (OpenLevelLimitManager.CheckOpenState((int)ActivityNameType.DailyDungeon, true))
            {
                this.curTab = UIToggle.current;
                Singleton<ExperienceMode>.Instance.Add_list_activityId((int)ActivityNameType.DailyDungeon);
            }
            else
            {
                // The Unity bool check is false for a null or destroyed toggle, so before any tab
                // has passed, the failed selection is left as it is.
                if (curTab)
                    curTab.value = true; 
            }
        }

        private void onExp(bool state)
        {
            if (!UIToggle.current.value)
            {                
                // Deselecting the experience tab closes its enter view, so a tab switch leaves
                // only the newly chosen sub-view open.
                Singleton<DailyDungeonEnterView>.Instance.CloseView();
                return;
            }
            if (OpenLevelLimitManager.CheckOpenState((int)ActivityNameType.DailyDungeonExp, true))
            {
                this.curTab = UIToggle.current;
                Singleton<ExperienceMode>.Instance.Add_list_activityId((int)ActivityNameType.DailyDungeonExp);
                // The enter view is opened for the experience activity, and the title comes from
                // localized text.
                Singleton<DailyDungeonEnterView>.Instance.Open((uint)ActivityNameType.DailyDungeonExp); 
                this.txtTitle.text = LanguageManager.GetWord("CopyMainView_200"); 
            }
            else
            {
                if (curTab)
                    this.curTab.value = true; 
            }
        }

        private void onGold(bool state)
        {
            if (!UIToggle.current.value)
            {
                // The gold tab follows the same pattern as experience, using the gold enter view
                // and its own title key.
                Singleton<DailyDungeonEnterGoldView>.Instance.CloseView();
                return;
            }
            if (OpenLevelLimitManager.CheckOpenState((int)ActivityNameType.DailyDungeonGod, true))
            {
                this.curTab = UIToggle.current;
                Singleton<ExperienceMode>.Instance.Add_list_activityId((int)ActivityNameType.DailyDungeonGod);
                Singleton<DailyDungeonEnterGoldView>.Instance.Open((uint)ActivityNameType.DailyDungeonGod);
                this.txtTitle.text = LanguageManager.GetWord("CopyMainView_300"); 
            }
            else
            {
                if (curTab)
                    this.curTab.value = true; 
            }
        }

        private void onFiveRefine(bool state)
        {
            if (!UIToggle.current.value)
            {
                // The refine tab follows the same pattern, opening FiveRefineView directly.
                Singleton<FiveRefineView>.Instance.CloseView();
                return;
            }
            if (OpenLevelLimitManager.CheckOpenState((int)ActivityNameType.FiveRefine, true))
            {
                curTab = UIToggle.current;
                Singleton<ExperienceMode>.Instance.Add_list_activityId((int)ActivityNameType.FiveRefine);
                Singleton<FiveRefineView>.Instance.OpenView();
                this.txtTitle.text = LanguageManager.GetWord("CopyMainView_400");
            }
            else
            {
                if(curTab)
                    curTab.value = true;
            }
        }
  
        public override void RegisterUpdateHandler()
        {
            // CancelUpdateHandler removes the same handlers. Removing with a new delegate instance
            // works because delegates are equal when their target and method match.
            Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(DataUpdatedWithParam);
            Singleton<TeamCopyMode>.Instance.dataUpdated += UpdateTeamCopyView; 
        }

        public override void CancelUpdateHandler()
        {
            Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(DataUpdatedWithParam);
            Singleton<TeamCopyMode>.Instance.dataUpdated -= UpdateTeamCopyView; 
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Only LIST updates sent by DailyDungeonMode itself refresh the tips.
            if (sender == Singleton<DailyDungeonMode>.Instance && code == (int)UpdateCode.LIST)
                UpdateHHHD();
        }

        private void UpdateTeamCopyView(object sender, int code)
        {
            // Only TEAMCOPY_UPDATE from TeamCopyMode refreshes the tips.
            if (code == (int)TeamCopyMode.DataUpdateCode.TEAMCOPY_UPDATE)
                UpdateHHHD(); 
        }
    }
}
