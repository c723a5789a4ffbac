/*
 * Main guild window: it builds tab toggles and sub-panels over child objects of one asset and
 * routes every toggle change through TabViewOnClick, which dispatches on UIToggle.current. The
 * outer tabs togInfo, togActivity and togWeal show a group of inner toggles and force one of them
 * on; toggleIndex picks which one, and the handler resets it to IndexInfo once it has been used.
 * OpenView sets toggleIndex before opening. HandleAfterOpenView then switches on the matching
 * outer tab and sends the guild data requests. Update refreshes red dots at most once a second,
 * and closing hides every sub-panel.
 */
using UnityEngine;
using System;
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.game;
using com.game.utils;
using com.game.Public.LocalVar;
using Com.Game.Module.Guild;
using com.game.vo;
using com.game.module.main;

namespace Com.Game.Module.Guild
{
    public class GuildView : BaseView<GuildView>
    {
        /// <summary>
        /// Values passed to OpenView to choose the starting tab. HandleAfterOpenView maps
        /// IndexBenefit, IndexMall and IndexSalary all to togWeal, and has no branch for GuildList,
        /// so that value switches no tab on but still sends the requests.
        /// </summary>
        public enum ToggleIndex
        {
            IndexInfo = 1,
            IndexMember = 2,
            IndexBenefit = 3,
            IndexActivity = 4,
            IndexApply = 5,
            IndexMall = 6,
            War = 7,
            GuildList = 8, //公会列表        
            IndexSalary = 9

        }
        private Button m_btnClose;
        private UIToggle togInfo;
        public UIToggle togBenefit;
        private UIToggle togWeal;
        private UIToggle togMember;
        private UIToggle togStorage;
        private UIToggle togMall;
        private UIToggle togWar;
        private UIToggle togMain;
        private UIToggle togList;
        private UIToggle togRedPackage;
        private UIToggle togSalary;
        private UIToggle togActivity;
        private UIToggle togDevote;

        private GameObject hhhd_war;
        private GameObject hhhd_GuildApply;
        private GameObject hhhd_activity;
        private GameObject hhhd_mall;
        private GameObject hhhd_salary;
        private GameObject hhhd_weal;
        private GameObject hhhd_main;
        private GameObject hhhd_info;

        private GameObject go_togInfo;
        private GameObject go_togWeal;
        private GameObject go_togActivity;

        /// <summary>
        /// Requested starting tab. The info, activity and weal handlers set it back to IndexInfo
        /// after acting on IndexMember, War or IndexSalary, so a later manual switch falls back to
        /// the default inner tab.
        /// </summary>
        public ToggleIndex toggleIndex = ToggleIndex.IndexInfo;

        public int OpenMenberManageType = 1;
        /// <summary>
        /// Sub-panels owned by this window. Init builds them on child objects, and they are shown
        /// and hidden rather than opened as separate views, unlike the singleton panels.
        /// </summary>
        GuildInfoView m_guildInfoView = new GuildInfoView();
        GuildMenberView m_memberView = new GuildMenberView();
        GuildMallView m_mallView = new GuildMallView();
        GuildSalaryView m_salary = new GuildSalaryView();
        public GuildStorageView m_storageView = new GuildStorageView();

        public override string url
        {
            get
            {
                return "UI/Guild/GuildNewView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override bool IsHideMainView
        {
            get { return true; }
        }

        public override int panelID
        {
            get
            {
                return 7;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Destroys the family war view whose gameObject Init bound to a child of this window.
        /// </summary>
        public override void Destroy()
        {
            Singleton<FamilyWarView>.Instance.Destroy();
        }



        /// <summary>
        /// The benefit tab's red dot is on when GuildMode.RedPoints contains 1 or 2.
        /// </summary>
        public void UpdateRedPointState()
        {
            GameObject hhhd = NGUITools.FindChild(togBenefit.gameObject, "hhhd");
            hhhd.SetActive(Singleton<GuildMode>.Instance.RedPoints.Contains(1) ||
                           Singleton<GuildMode>.Instance.RedPoints.Contains(2));
        }
        protected override void Init()
        {
            m_btnClose = FindInChild<Button>("btn_close");
            togMain = FindInChild<UIToggle>("togInfo/ckb_main");
            hhhd_main = togMain.FindChild("hhhd");
            togInfo = FindInChild<UIToggle>("function/ckb_home");
            hhhd_info = togInfo.FindChild("hhhd");
            togMall = FindInChild<UIToggle>("togWeal/ckb_mall");
            togList = FindInChild<UIToggle>("togInfo/ckb_list");

            togBenefit = FindInChild<UIToggle>("function/ckb_benefit");//福利节点
            togWar = FindInChild<UIToggle>("togActivity/ckb_war");
            hhhd_war = togWar.FindChild("hhhd");
            // Must follow the togBenefit lookup above, since UpdateRedPointState reads togBenefit.
            UpdateRedPointState();

            togSalary = FindInChild<UIToggle>("togWeal/ckb_salary");//俸禄
            hhhd_salary = togSalary.FindChild("hhhd");

            togWeal = FindInChild<UIToggle>("function/ckb_weal");//福利
            togMember = FindInChild<UIToggle>("togInfo/ckb_member");
            hhhd_weal = togWeal.FindChild("hhhd");
            togDevote = FindInChild<UIToggle>("togActivity/ckb_devote");
            togActivity = FindInChild<UIToggle>("function/ckb_activity");
            togStorage = FindInChild<UIToggle>("function/ckb_depot");

            togRedPackage = FindInChild<UIToggle>("togWeal/ckb_redPackage");

            // Each panel is built and then hidden, so nothing shows until its toggle turns on.
            m_guildInfoView.buildView(FindChild("main"));
            m_guildInfoView.Hide();

            
            // Singleton views take a child of this window as their gameObject and are closed at
            // once; their toggles open them later.
            Singleton<GuildMallView>.Instance.gameObject = FindChild("mall");
            Singleton<GuildMallView>.Instance.CloseView();
            
            m_memberView.buildView(FindChild("member"));
            m_memberView.Hide();

            m_salary.buildView(FindChild("salary"));
            m_salary.Hide();

            m_storageView.buildView(FindChild("depot"));
            m_storageView.Hide();

            hhhd_activity = FindChild("function/ckb_activity/hhhd");
            hhhd_activity.SetActive(false);

            hhhd_mall = FindChild("function/ckb_mall/hhhd");

            go_togInfo = FindChild("togInfo");
            go_togWeal = FindChild("togWeal");
            go_togActivity = FindChild("togActivity");

            Singleton<GuildBenefitView>.Instance.gameObject = FindChild("benefit");
            Singleton<GuildActivityView>.Instance.gameObject = FindChild("activity");
            Singleton<GuildRedPacketView>.Instance.gameObject = FindChild("redPackage");
            Singleton<GuildRedPacketView>.Instance.CloseView();
            Singleton<GuildRuleView>.Instance.gameObject = FindChild("menu");
            Singleton<GuildRuleView>.Instance.CloseView();

            Singleton<FamilyWarView>.Instance.gameObject = FindChild("FamilyWarView");
            Singleton<FamilyWarView>.Instance.CloseView();

            Singleton<GuildListView>.Instance.gameObject = FindChild("guildList");
            Singleton<GuildListView>.Instance.CloseView();

            m_btnClose.onClick = CloseOnClick;
            // With startsActive false, these toggles do not switch themselves on when enabled;
            // HandleAfterOpenView decides which tab starts on.
            togInfo.startsActive = false;
            togMember.startsActive = false;
            togBenefit.startsActive = false;
            togWeal.startsActive = false;
            togStorage.startsActive = false;
            togMall.startsActive = false;

            togWar.startsActive = false;
            EventDelegate.Add(togInfo.onChange, TabViewOnClick);
            EventDelegate.Add(togMember.onChange, TabViewOnClick);
            EventDelegate.Add(togBenefit.onChange, TabViewOnClick);
            EventDelegate.Add(togWeal.onChange, TabViewOnClick);
            EventDelegate.Add(togStorage.onChange, TabViewOnClick);
            EventDelegate.Add(togMall.onChange, TabViewOnClick);
            EventDelegate.Add(togWar.onChange, TabViewOnClick);
            EventDelegate.Add(togList.onChange, TabViewOnClick);
            EventDelegate.Add(togMain.onChange, TabViewOnClick);
            EventDelegate.Add(togWeal.onChange, TabViewOnClick);
            EventDelegate.Add(togRedPackage.onChange, TabViewOnClick);
            EventDelegate.Add(togSalary.onChange, TabViewOnClick);
            EventDelegate.Add(togDevote.onChange, TabViewOnClick);
            EventDelegate.Add(togActivity.onChange, TabViewOnClick);

            // Shifts the whole window 30 units to the right each time Init runs.
            this.transform.localPosition += Vector3.right * 30;
        }

        /// <summary>
        /// Hides every sub-panel so none stays visible; the next opening chooses the tab again in
        /// HandleAfterOpenView.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            m_memberView.Hide();
            Singleton<GuildBenefitView>.Instance.CloseView();
            Singleton<GuildActivityView>.Instance.CloseView();
            Singleton<FamilyWarView>.Instance.CloseView();
            Singleton<GuildMallView>.Instance.CloseView();
            m_guildInfoView.Hide();
            m_storageView.Hide();
            Singleton<GuildRedPacketView>.Instance.CloseView();
            Singleton<GuildListView>.Instance.CloseView();
            m_salary.Hide();
        }

        /// <summary>
        /// Next Time.time at which red dots are re-evaluated; Update moves it one second ahead each
        /// time.
        /// </summary>
        float nextShowTipsTime = 0f;

        public override void Update()
        {
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1;
                // Order matters: the weal and info dots copy activeSelf from the salary and main
                // dots, so those two must be set first in each pass.
                hhhd_activity.SetActive_EX(Singleton<GuildMode>.Instance.CanPray || Singleton<CampfireMode>.Instance.ShowTips);
                hhhd_mall.SetActive_EX(Singleton<GuildMode>.Instance.RedPoints.Contains(4));
                hhhd_salary.SetActive_EX(Singleton<GuildMode>.Instance.CheckSalaryHhhd());
                hhhd_weal.SetActive_EX(hhhd_salary.activeSelf);
                hhhd_main.SetActive_EX(Singleton<GuildMode>.Instance.ApplySettingHHHD() || Singleton<GuildMode>.Instance.canApplay);
                hhhd_info.SetActive_EX(hhhd_main.activeSelf);
            }
            // The member and salary panels update every frame, outside the one-second throttle.
            m_memberView.Update();
            m_salary.Update();
        }

        /// <summary>
        /// Set by OpenPowerView and passed to the member panel when the member tab turns on.
        /// </summary>
        bool isPower = false;

        /// <summary>
        /// Runs for both on and off changes of every registered toggle. Off hides or closes the
        /// toggle's panel, and on shows it; group toggles also show or hide their inner toggle row.
        /// </summary>
        private void TabViewOnClick()
        {
            UIToggle tog = UIToggle.current;
            if (UIToggle.current.Equals(togInfo))
            {
                if (!tog.value)
                {
                    go_togInfo.SetActive(false);
                    m_guildInfoView.Hide();
                    Singleton<GuildListView>.Instance.CloseView();
                    m_memberView.Hide();
                }
                else
                {
                    go_togInfo.SetActive(true);
                    // Consumes an IndexMember request by forcing the member tab on; otherwise the
                    // main info tab is forced on.
                    if (toggleIndex == ToggleIndex.IndexMember)
                    {
                        togMember.ForceSetValueTrue();
                        toggleIndex = ToggleIndex.IndexInfo;
                    }
                    else
                    {
                        togMain.ForceSetValueTrue();
                    }
                }
            }
            else if (UIToggle.current.Equals(togActivity))
            {
                if (!tog.value)
                {
                    go_togActivity.SetActive(false);
                    Singleton<FamilyWarView>.Instance.CloseView();
                    Singleton<GuildActivityView>.Instance.CloseView();
                }
                else
                {
                    go_togActivity.SetActive(true);
                    // A War request makes the war toggle the one marked startsActive and forces it
                    // on; otherwise the devote toggle gets that role.
                    if (toggleIndex == ToggleIndex.War)
                    {
                        togDevote.startsActive = false;
                        togWar.startsActive = true;
                        togWar.ForceSetValueTrue();
                        toggleIndex = ToggleIndex.IndexInfo;
                    }
                    else
                    {
                        togWar.startsActive = false;
                        togDevote.startsActive = true;
                        togDevote.ForceSetValueTrue();
                    }
                }
            }
            else if (UIToggle.current.Equals(togSalary))
            {
                if (!tog.value)
                {
                    m_salary.Hide();
                }
                else
                {
                    m_salary.Show();
                }
            }
            else if (UIToggle.current.Equals(togWeal))
            {
                if (!tog.value)
                {
                    go_togWeal.SetActive(false);
                    Singleton<GuildRedPacketView>.Instance.CloseView();
                    Singleton<GuildMallView>.Instance.CloseView();
                    m_salary.Hide();
                }
                else
                {
                    go_togWeal.SetActive(true);
                    // Consumes an IndexSalary request by forcing the salary tab on; otherwise the
                    // mall tab is forced on.
                    if (toggleIndex == ToggleIndex.IndexSalary)
                    {
                        togSalary.ForceSetValueTrue();
                        toggleIndex = ToggleIndex.IndexInfo;
                    }
                    else
                    {
                        togMall.ForceSetValueTrue();
                    }
                }
            }
            else if (UIToggle.current.Equals(togList))
            {
                if (!tog.value)
                {
                    Singleton<GuildListView>.Instance.CloseView();
                }
                else
                {
                    Singleton<GuildListView>.Instance.OpenView();
                }
            }
            else if (UIToggle.current.Equals(togRedPackage))
            {
                if (!tog.value)
                {
                    Singleton<GuildRedPacketView>.Instance.CloseView();
                }
                else
                {
                    Singleton<GuildRedPacketView>.Instance.OpenView();
                }
            }
            else if (UIToggle.current.Equals(togMain))
            {
                if (!tog.value)
                {
                    m_guildInfoView.Hide();
                }
                else
                {
                    m_guildInfoView.Show();
                }
            }
            else if (UIToggle.current.Equals(togMall))
            {
                if (!tog.value)
                {
                    Singleton<GuildMallView>.Instance.CloseView();
                }
                else
                {
                    Singleton<GuildMallView>.Instance.OpenView();
                }
            }
            else if (UIToggle.current.Equals(togStorage))
            {
                if (!tog.value)
                {
                    m_storageView.Hide();
                }
                else
                {
                    m_storageView.Show();
                }
            }
            else if (UIToggle.current.Equals(togBenefit))
            {
                if (!tog.value)
                {
                    Singleton<GuildBenefitView>.Instance.CloseView();
                }
                else
                {
                    // Gift info is requested before the benefit view opens, so its data is on its
                    // way when it displays.
                    Singleton<GuildMode>.Instance.GetGuildGiftInfo();
                    Singleton<GuildBenefitView>.Instance.OpenView();
                }
            }
            else if (UIToggle.current.Equals(togDevote))
            {
                if (!tog.value)
                {
                    Singleton<GuildActivityView>.Instance.CloseView();
                }
                else
                {
                    Singleton<GuildActivityView>.Instance.OpenView();
                }
            }
            else if (UIToggle.current.Equals(togWar))
            {
                if (!tog.value)
                {
                    Singleton<FamilyWarView>.Instance.CloseView();
                }
                else
                {
                    Singleton<FamilyWarView>.Instance.OpenView();
                }
            }
            else if (UIToggle.current.Equals(togMember))
            {
                if (!tog.value)
                {
                    m_memberView.Hide();
                }
                else
                {
                    // The member panel opens with isPower, which is only set through
                    // OpenPowerView.
                    m_memberView.OpenTheView(isPower);
                }
            }
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }
        /// <summary>
        /// Switches the money bar back to gold, undoing the devotion display that
        /// HandleAfterOpenView sets.
        /// </summary>
        public override void CloseView()
        {
            Singleton<MoneyView>.Instance.ShowGold();
            base.CloseView();
        }
        /// <summary>
        /// Refuses to open, with a message, while guildId is 0. The index is stored before
        /// base.OpenView because opening runs HandleAfterOpenView. The first opening ever recorded
        /// in local storage sets NeedReCheckTips.
        /// </summary>
        public void OpenView(ToggleIndex index = ToggleIndex.IndexInfo)
        {
            if (MeVo.instance.guildId == 0)
            {
                com.game.Public.Message.MessageManager.Show("请先加入公会", com.game.Public.Message.MessageManager.ShowType.NORMAL);
                return;
            }
            toggleIndex = index;
            base.OpenView();

            if (!LocalVarManager.GetBool("Guild_View_Has_Open"))
            {
                LocalVarManager.SetBool("Guild_View_Has_Open", true);
                Singleton<GuildMode>.Instance.NeedReCheckTips = true;
            }
        }

        /// <summary>
        /// Like OpenView but without the guildId check; it always starts on the info tab and marks
        /// the member panel for isPower.
        /// </summary>
        public void OpenPowerView()
        {
            isPower = true;
            toggleIndex = ToggleIndex.IndexInfo;
            base.OpenView();

            if (!LocalVarManager.GetBool("Guild_View_Has_Open"))
            {
                LocalVarManager.SetBool("Guild_View_Has_Open", true);
                Singleton<GuildMode>.Instance.NeedReCheckTips = true;
            }
        }
        protected override void HandleAfterOpenView()
        {
            // Each index switches on its outer tab; the toggle's onChange then runs
            // TabViewOnClick, which picks the inner tab.
            if (toggleIndex == ToggleIndex.IndexInfo)
            {
                togInfo.value = true;
            }
            else if (toggleIndex == ToggleIndex.IndexActivity)
            {
                togActivity.value = true;
            }
            else if (toggleIndex == ToggleIndex.IndexBenefit)
            {
                togWeal.value = true;
            }
            else if (toggleIndex == ToggleIndex.IndexMall)
            {
                togWeal.value = true;
            }
            else if (toggleIndex == ToggleIndex.IndexMember)
            {
                togInfo.value = true;
            }
            else if (toggleIndex == ToggleIndex.IndexApply)
            {
                // IndexApply opens GuildApplyView 0.1 seconds later and returns, so none of the
                // data requests below are sent in that case.
                vp_Timer.In(0.1f, () => { Singleton<GuildApplyView>.Instance.OpenView(); });
                return;
            }
            else if (toggleIndex == ToggleIndex.War)
            {
                togActivity.value = true;
            }
            else if (toggleIndex == ToggleIndex.IndexSalary)
            {
                togWeal.value = true;
            }

            Singleton<GuildMode>.Instance.RequestPrayInfo();
            Singleton<GuildMode>.Instance.GetGuildBaseInfo(MeVo.instance.guildId);
            Singleton<GuildMode>.Instance.GetGuildMembersInfo(MeVo.instance.guildId);
            Singleton<GuildMode>.Instance.GetGuildGiftInfo();
            Singleton<GuildControl>.Instance.Request_31_81();
            Singleton<GuildMode>.Instance.GetHiringInfo();
            // Cached verify, member and depot data are cleared so the panels wait for fresh
            // responses.
            Singleton<GuildMode>.Instance.VerifyList = null;
            Singleton<GuildMode>.Instance.ClearMemberList(1);
            Singleton<GuildMode>.Instance.DepotItems = null;

            // The guild verification list is requested only when CheckPermission passes.
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
                Singleton<GuildMode>.Instance.VerifyGuildList();
            }

            Singleton<WaitingView>.Instance.OpenView();

            hhhd_war.SetActive_EX(Singleton<FamilyWarModel>.Instance.ShowTips && !MapParser.Instance.IsGuildWar);

            // After one second the money bar switches to devotion, but only if the window is still
            // open by then.
            vp_Timer.In(1, () =>
            {
                if (IsOpened)
                {
                    Singleton<MoneyView>.Instance.ShowDevotion();
                }
            }
            );
        }



        public override void RegisterUpdateHandler()
        {
            // GuildMode feeds two handlers: one watches for a guild id change and the other runs
            // the shared DataUpdated.
            Singleton<GuildMode>.Instance.dataUpdated += UpdateGuildIdChangedHandle;
            Singleton<FamilyWarModel>.Instance.dataUpdated += DataUpdated;
            Singleton<GuildMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateGuildIdChangedHandle;
            Singleton<FamilyWarModel>.Instance.dataUpdated -= DataUpdated;
            Singleton<GuildMode>.Instance.dataUpdated -= DataUpdated;
        }

        private void UpdateGuildIdChangedHandle(object sender, int type)
        {
            // After a guild id change leaves the player with no guild (guildId 0), the window
            // closes itself.
            if (Singleton<GuildMode>.Instance.UPDATE_GUILD_ID_CHANGED == type)
            {
                if (MeVo.instance.guildId == 0)
                {
                    CloseView();
                }
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            // Refreshes the war red dot for FamilyWarModel code 16, using the same expression as
            // HandleAfterOpenView.
            if (((sender == Singleton<FamilyWarModel>.Instance) && (code == 16)))
            {
                hhhd_war.SetActive_EX(Singleton<FamilyWarModel>.Instance.ShowTips && !MapParser.Instance.IsGuildWar);
            }
        }
    }
}
