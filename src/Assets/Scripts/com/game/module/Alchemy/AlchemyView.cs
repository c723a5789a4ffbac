/*
 * Runs the alchemy window: a row of tab toggles tied to sub-view singletons (strengthen, refine,
 * forge, attach-magic, synthesis) plus a separate reborn toggle. Init binds each sub-view to a
 * named child object and stores the tab toggles in m_toggles, indexed by the numeric AlchemyType
 * value. Each open runs HandleAfterOpenView, which wires the toggle handlers, selects the
 * requested tab or the Refine fallback, and sets the hhhd markers from mode state. Turning a tab
 * on opens its sub-view and closes the rest, and closing the window closes all of them. While the
 * window's handlers are registered, data-update events from AlchemyMode, ForgeMode and
 * SynthesisMode refresh the markers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy
{
    using game.module.Alchemy;
    using global::game.module.Alchemy.Reborn;
    using Refine;
    using Role.Equip;
    using Strengthen;

    class AlchemyView : BaseView<AlchemyView>
    {
        UILabel txtTitle;

        UIToggle chkEquipment;

        public UIToggle chkGem;
        //宝石
        public UIToggle chkPolish;
        //抛光
        public UIToggle chkRefine;
        //精炼
        public UIToggle chkReborn;
        //重生

        public UIToggle curTab;
        // 当前具体分页
        public NAVIGATION_TYPE currentClickNavID = NAVIGATION_TYPE.NAV_ALCHEMY;

        public bool canAdd = true;

        /// <summary>
        /// Marker objects named hhhd under individual tab toggles. Init finds the refine,
        /// synthesis, strengthen and forge markers and hides them until the mode checks decide.
        /// </summary>
        private GameObject hhhd_polish;
        private GameObject hhhd_qianghua;
        private GameObject hhhd_reborn;
        private GameObject hhhd_refine;
        private GameObject hhhd_forge;
        private GameObject hhhd_synthesis;

        /// <summary>
        /// Init points each sub-view singleton at its child object, and OnToggleChangedHandler
        /// opens one of them and closes the others.
        /// </summary>
        StrengthenView m_strengthenView;

        RefineView m_refineView;
        NewForgeView m_forgeView;
        Assets.Scripts.com.game.module.Alchemy.Polish.PolishView m_polishView;
        AttachMagicView m_attachMagicView;
        EquipSynthesisView m_synthesisView;

        /// <summary>
        /// Tab to select on the next open. InitOpenView sets it, and HandleAfterOpenView resets it
        /// to Strengthen after using it, so a plain open lands on Strengthen.
        /// </summary>
        AlchemyType m_curAlchemyType = AlchemyType.Strengthen;
        /// <summary>
        /// Indexed by the numeric AlchemyType value. Entries with no toggle of their own stay null.
        /// </summary>
        UIToggle[] m_toggles;
        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.NORMAL;
            }
        }

        public override string url
        {
            get { return "UI/Alchemy/Alchemy.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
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
            get { return 2; }
        }

        protected override void Init()
        {
            // Each gameObject is assigned here, before any tab handler can call OpenView on that
            // sub-view.
            m_forgeView = Singleton<NewForgeView>.Instance;
            m_forgeView.gameObject = FindChild("ForgeView");
            m_strengthenView = Singleton<StrengthenView>.Instance; m_strengthenView.gameObject = FindChild("qianghua");
            m_refineView = Singleton<RefineView>.Instance; m_refineView.gameObject = FindChild("zhuling");
            m_attachMagicView = Singleton<AttachMagicView>.Instance; m_attachMagicView.gameObject = FindChild("attachMagic");
            m_synthesisView = Singleton<EquipSynthesisView>.Instance; m_synthesisView.gameObject = FindChild("Synthesis");
            Singleton<RebornView>.Instance.gameObject = FindChild("chongsheng");
            txtTitle = FindInChild<UILabel>("title");
            FindInChild<Button>("btn_close").onClick = (GameObject o) =>
            {
                CloseView();
            };
            // Sized to Synthesis's numeric value plus one, so Synthesis and every lower
            // AlchemyType value index it directly. Only five slots are filled, and InitToggleClick
            // skips the null ones.
            m_toggles = new UIToggle[Convert.ToInt32(AlchemyType.Synthesis) + 1];
            m_toggles[(uint)AlchemyType.Strengthen] = FindInChild<UIToggle>("function/chb_menu_qianghua");
            m_toggles[(uint)AlchemyType.Refine] = FindInChild<UIToggle>("function/chb_menu_refine");
            m_toggles[(uint)AlchemyType.Forge] = FindInChild<UIToggle>("function/chb_menu_gaizao");
            m_toggles[(uint)AlchemyType.AttachMagic] = FindInChild<UIToggle>("function/chb_menu_attachMagic");
            m_toggles[(uint)AlchemyType.Synthesis] = FindInChild<UIToggle>("function/chb_menu_synthesis");
            // The reborn toggle stays out of m_toggles. Its own handler drives RebornView, so
            // OnToggleChangedHandler never sees it.
            FindInChild<UIToggle>("function/chb_menu_reborn").onStateChange = onRebornStateChange;
            hhhd_refine = NGUITools.FindChild(m_toggles[(uint)AlchemyType.Refine].gameObject, "hhhd");
            hhhd_refine.SetActive(false);
            hhhd_synthesis = NGUITools.FindChild(m_toggles[(uint)AlchemyType.Synthesis].gameObject, "hhhd");
            hhhd_synthesis.SetActive(false);
            hhhd_qianghua = NGUITools.FindChild(m_toggles[(uint)AlchemyType.Strengthen].gameObject, "hhhd");
            hhhd_qianghua.SetActive(false);
            hhhd_forge = NGUITools.FindChild(m_toggles[(uint)AlchemyType.Forge].gameObject, "hhhd");
            hhhd_forge.SetActive(false);
            base.Init();
        }
        /// <summary>
        /// 初始化Toggle可用状态
        /// </summary>
        void InitToggleActiveState()
        {
            // Each tab is shown only when OpenLevelLimitManager reports its ID open. The function
            // grid is then repositioned so the layout follows the set of shown toggles.
            m_toggles[(uint)AlchemyType.Strengthen].SetActive(OpenLevelLimitManager.CheckOpenState(2));
            m_toggles[(uint)AlchemyType.Refine].SetActive(OpenLevelLimitManager.CheckOpenState(408));
            m_toggles[(uint)AlchemyType.Forge].SetActive(OpenLevelLimitManager.CheckOpenState(435));
            m_toggles[(uint)AlchemyType.AttachMagic].SetActive(OpenLevelLimitManager.CheckOpenState(500));
            m_toggles[(uint)AlchemyType.Synthesis].SetActive(OpenLevelLimitManager.CheckOpenState(499));
            FindInChild<UIGrid>("function").Reposition();
        }
        /// <summary>
        /// 初始化Toggle点击事件
        /// </summary>
        void InitToggleClick()
        {
            // Handlers are assigned with =, not added with +=, so running this on every open never
            // stacks duplicates. They must be in place before a value is set below, because that
            // set is what opens the first sub-view.
            for (uint i = 0; i < m_toggles.Length; i++)
            {
                if (m_toggles[i] != null)
                {
                    m_toggles[i].onStateChange = OnToggleChangedHandler;
                }
            }
            //激活预选中的ToggleValueChanged事件
            if (OpenLevelLimitManager.CheckOpenState(2))
            {
                m_toggles[(uint)m_curAlchemyType].value = true;
            }
            else
            {
                m_toggles[(uint)AlchemyType.Refine].value = true;
            }
            // Visibility is applied after the preselection. HandleAfterOpenView then reads
            // activeSelf to decide whether the requested tab can be used.
            InitToggleActiveState();
        }

        /// <summary>
        /// Fires for on and off changes of every m_toggles entry, and only the on change acts. It
        /// finds the slot holding UIToggle.current and treats that index as the AlchemyType. It
        /// then opens that tab's sub-view and closes the other four. Example: clicking the toggle
        /// stored at the Forge slot opens NewForgeView and closes the other four sub-views.
        /// </summary>
        void OnToggleChangedHandler(bool state)
        {
            if (state)
            {
                for (int i = 1; i < m_toggles.Length; i++)
                {
                    if (m_toggles[i] == UIToggle.current)
                    {
                        switch ((AlchemyType)i)
                        {
                            case AlchemyType.Strengthen:
                                m_strengthenView.OpenView();
                                m_refineView.CloseView();
                                m_forgeView.CloseView();
                                m_synthesisView.CloseView();
                                m_attachMagicView.CloseView();
                                break;
                            case AlchemyType.Refine:
                                m_strengthenView.CloseView();
                                m_refineView.OpenView();
                                m_forgeView.CloseView();
                                m_synthesisView.CloseView();
                                m_attachMagicView.CloseView();
                                break;
                            // Decompose and Polish have no sub-view here, so both cases just close
                            // all five.
                            case AlchemyType.Decompose:
                                m_strengthenView.CloseView();
                                m_refineView.CloseView();
                                m_forgeView.CloseView();
                                m_synthesisView.CloseView();
                                m_attachMagicView.CloseView();
                                break;
                            case AlchemyType.Forge:
                                m_strengthenView.CloseView();
                                m_refineView.CloseView();
                                m_forgeView.OpenView();
                                m_attachMagicView.CloseView();
                                m_synthesisView.CloseView();
                                break;
                            case AlchemyType.Polish:
                                m_strengthenView.CloseView();
                                m_refineView.CloseView();
                                m_forgeView.CloseView();
                                m_attachMagicView.CloseView();
                                m_synthesisView.CloseView();
                                break;
                            case AlchemyType.AttachMagic:
                                m_strengthenView.CloseView();
                                m_refineView.CloseView();
                                m_forgeView.CloseView();
                                m_attachMagicView.OpenView();
                                m_synthesisView.CloseView();
                                break;
                            case AlchemyType.Synthesis:
                                m_synthesisView.OpenView();
                                m_strengthenView.CloseView();
                                m_refineView.CloseView();
                                m_forgeView.CloseView();
                                m_attachMagicView.CloseView();
                                break;
                        }
                        break;
                    }
                }
                
            }
        }
        /// <summary>
        /// 指定炼金界面打开
        /// </summary>
        /// <param name="alchemyType"></param>
        public void InitOpenView(AlchemyType alchemyType)
        {
            // Example: InitOpenView(AlchemyType.Forge) selects Forge if its toggle is shown and
            // Refine if it is not. The stored type then resets to Strengthen.
            m_curAlchemyType = alchemyType;
            OpenView();
        }
        /// <summary>
        /// 打开强化界面
        /// </summary>
        /// <param name="pos">穿戴装备时所在格子位置</param>
        public void OpenStrengthenView(int pos)
        {
            // The position is stored before opening, so it is in place when the open sequence
            // runs. m_curAlchemyType is left unchanged, and after any earlier open it is already
            // Strengthen.
            Singleton<SimpleEquipList>.Instance.preSelectPos = pos;
            currentClickNavID = NAVIGATION_TYPE.NAV_ALCHEMY;
            base.OpenView();
        }

        void onRebornStateChange(bool state)
        {
            if (state)
            {
                // Reborn is gated by ID 126. On success the active toggle is remembered as curTab.
                // On failure the previously remembered tab is turned back on.
                if (OpenLevelLimitManager.CheckOpenState(126, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_REBORN;
                    Singleton<RebornView>.Instance.OpenView();
                    txtTitle.text = LanguageManager.GetWord("AlchemyView_2100");

                }
                else
                {
                    curTab.value = true;
                }
            }
            else
            {
                // Turning reborn off closes only RebornView.
                Singleton<RebornView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// Follows the same flow as onRebornStateChange with ID 124. It also opens the equipment
        /// list on RefineView's panel with the Refine parent type. The restore step is skipped when
        /// no tab has been remembered.
        /// </summary>
        void onRefineStateChange(bool state)
        {
            if (state)
            {

                if (OpenLevelLimitManager.CheckOpenState(124, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_REFINE;
                    Singleton<RefineView>.Instance.OpenView();
                    openSimpleEquipList(Singleton<RefineView>.Instance.gameObject, SimpleEquipParentType.Refine);
                    txtTitle.text = LanguageManager.GetWord("AlchemyView_2400");
                }
                else if (curTab != null)
                {
                    curTab.value = true;
                }
            }
            else
            {
                Singleton<RefineView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// As a coroutine, yield return 0 waits one frame. The toggle is then marked as starting
        /// active and turned on.
        /// </summary>
        private IEnumerator delayToChangeToggle(UIToggle toggle)
        {
            yield return 0;
            toggle.startsActive = true;
            toggle.value = true;
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// Closes the equipment list and every sub-view. This includes RebornView, which
        /// OnToggleChangedHandler never closes.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<SimpleEquipList>.Instance.CloseView();
            Singleton<StrengthenView>.Instance.CloseView();
            Singleton<RebornView>.Instance.CloseView();
            Singleton<RefineView>.Instance.CloseView();
            Singleton<NewForgeView>.Instance.CloseView();
            Singleton<EquipSynthesisView>.Instance.CloseView();
            Singleton<AttachMagicView>.Instance.CloseView();
        }

        //打开背包列表
        void openSimpleEquipList(GameObject go, SimpleEquipParentType type = SimpleEquipParentType.Alchemy)
        {
            // Shows the shared equipment list on the given object's UIPanel at a fixed offset of
            // (269, -24). The parent type defaults to Alchemy.
            Singleton<SimpleEquipList>.Instance.OpenView(go.GetComponent<UIPanel>(),
                new Vector3(269, -24),
                type);
        }

        /// <summary>
        /// The order matters. InitToggleClick wires the handlers and preselects a tab, the
        /// requested tab is then forced on, m_curAlchemyType is reset, and finally the markers are
        /// set.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            transform.localPosition = Vector3.right * 10;
            m_synthesisView.CloseView();
            InitToggleClick();
            // The requested tab, if shown, is set on explicitly, after InitToggleClick's default choice;
            // else Refine, its fallback (again, as a reopening leaves it on and unreported).
            if (m_toggles[(uint)m_curAlchemyType].gameObject.activeSelf)
            {
                m_toggles[(uint)m_curAlchemyType].ForceSetValueTrue();
            }
            else
            {
                m_toggles[(uint)AlchemyType.Refine].ForceSetValueTrue();
            }
            // Because it resets here, only the open that follows InitOpenView honours its type.
            if (m_curAlchemyType != AlchemyType.Strengthen)
            {
                m_curAlchemyType = AlchemyType.Strengthen;
            }
            hhhd_refine.SetActive(Singleton<AlchemyMode>.Instance.CheckRefineShowTip());
            hhhd_qianghua.SetActive(Singleton<AlchemyMode>.Instance.CheckStrengthShowTip());
            hhhd_forge.SetActive(Singleton<ForgeMode>.Instance.ShowTips);
            hhhd_synthesis.SetActive(Singleton<global::com.game.module.Synthesis.SynthesisMode>.Instance.ShowEquipTips);
        }

        /// <summary>
        /// Refreshes the refine, strengthen and synthesis markers. The forge marker is set
        /// separately, in HandleAfterOpenView and in DataUpdate's ForgeMode branch.
        /// </summary>
        public void CheckHhhd()
        {
            hhhd_refine.SetActive(Singleton<AlchemyMode>.Instance.CheckRefineShowTip());
            hhhd_qianghua.SetActive(Singleton<AlchemyMode>.Instance.CheckStrengthShowTip());
            hhhd_synthesis.SetActive(Singleton<global::com.game.module.Synthesis.SynthesisMode>.Instance.ShowEquipTips);

        }

		/// <summary>
		/// CancelUpdateHandler removes exactly these three subscriptions. The two methods must stay
		/// in step, or DataUpdate stays attached to a mode singleton after cancelling.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
            Singleton<AlchemyMode>.Instance.dataUpdated += DataUpdate;
            Singleton<ForgeMode>.Instance.dataUpdated += DataUpdate;
            Singleton<global::com.game.module.Synthesis.SynthesisMode>.Instance.dataUpdated += DataUpdate;
		}

		public override void CancelUpdateHandler()
		{
            Singleton<AlchemyMode>.Instance.dataUpdated -= DataUpdate;
            Singleton<ForgeMode>.Instance.dataUpdated -= DataUpdate;
            Singleton<global::com.game.module.Synthesis.SynthesisMode>.Instance.dataUpdated -= DataUpdate;
		}

		/// <summary>
		/// Filters each event by sender and code. AlchemyMode code 1 and SynthesisMode code 10 both
		/// go through CheckHhhd. ForgeMode's UPDATE_FORGE_INFO updates only the forge marker, and
		/// all other events are ignored.
		/// </summary>
		private void DataUpdate(object sender, int code)
		{
            if (sender == Singleton<AlchemyMode>.Instance && code == 1)
            {
                CheckHhhd();
            }
            else if (sender == Singleton<ForgeMode>.Instance && code == ForgeMode.Instance.UPDATE_FORGE_INFO)
            {
                hhhd_forge.SetActive(Singleton<ForgeMode>.Instance.ShowTips);
            }
            else if(sender == Singleton<global::com.game.module.Synthesis.SynthesisMode>.Instance && code == 10)
            {
                CheckHhhd();
            }
		}

		/// <summary>
        /// 导航前往具体的页面
        /// </summary>
        public enum NAVIGATION_TYPE
        {
            /// <summary>
            /// The values are explicit and not contiguous. This class assigns only NAV_ALCHEMY,
            /// NAV_REBORN and NAV_REFINE.
            /// </summary>
            NAV_ALCHEMY = 1, //炼化
            NAV_Gem = 3, //宝石
            NAV_POLISH = 4, //抛光
            NAV_REBORN = 5, //重生
            NAV_REFINE = 6, //精炼
        }
    }
}
