  /*
   * Drives the gold-mining screen through three panels (no miner, mining, finished) plus a hire
   * panel and a slide-out helper list. GoldMinerModel and GoodsMode raise data events into
   * DataUpdate, which redraws only the part named by the event code. SetUiState stores the current
   * state and shows the matching panel, and most other methods read that field. Two animated
   * models and their effects are loaded on demand and chained with vp_Timer callbacks. Update
   * refreshes the countdown once a second and replays the miner idle cycle. Closing the view stops
   * the coroutine, pending timers and the looping effect.
   */
  using System;
	using System.Collections;
	using System.Collections.Generic;
	using Assets.Scripts.com.game.module.effect;
	using com.game;
	using com.game.consts;
	using com.game.data;
	using com.game.manager;
	using com.game.Public.Confirm;
	using com.game.Public.Message;
	using com.game.module.effect;
	using com.game.module.Guide;
	using com.game.module.SystemData;
	using com.game.module.test;
	using com.game.utils;
	using com.game.vo;
	using com.u3d.bases.display;
	using com.u3d.bases.display.character;
	using Com.Game.Module.Role;
	using PCustomDataType;
	using UnityEngine;
	
	    [XLua.Hotfix(XLua.HotfixFlag.Stateless)]
	    public  class GoldMinerView : BaseView<GoldMinerView>
	    {
	        #region UI组件
	
	        /// <summary>
	        /// Panel roots found by path in Init; SetUiState keeps exactly one of virgin, doing and
	        /// finish active.
	        /// </summary>
	        private GameObject m_virginObj;
	        private GameObject m_finishObj;
	        private GameObject m_doingObj;
	        private GameObject m_helpListObj;
	        private GameObject m_employObj;
	        private GameObject m_helpTipObj;
	        private GameObject m_parent;
	        private GameObject m_helpPrefab;
	        private UIGrid m_helpGrid;
	        private GameObject m_moveObj;
	        private Button m_btnHide;
	        private Button m_btnShow;
	        private UILabel m_remainTimes;
	        private Button m_btnEmploy;
	        private UILabel m_rewardRemain;
	
	        private GameObject m_maxSelect;
	        private Button m_btnMax;
	
	        private UILabel m_maxNeedDiam;
	
	        private Button m_employMiner;
	
	        private UILabel m_employRemainTime;
	
	        private Button m_btnStart;
	        private GameObject m_employGrid;
	        private GameObject m_employPrefab;
	        private Button m_employClose;
	        private GameObject m_maxPrice;
	        private UISprite m_maxPriceIcon;
	        private UISprite m_freshPriceIcon;
	
	
	        private UISlider sli_value;
	        private UILabel lab_value;
	        private Button m_btnHelp;
	        private UILabel m_myRemianTime;
	        private UISlider m_slider;
	        private UILabel m_progress;
	        private GameObject m_tipsObj;
	        private Button m_finish;
	        private UILabel m_rewardCoin;
	
	        #endregion
	
	        #region 数据变量
	
	        /// <summary>
	        /// One wrapper per child of the hire grid, built once in InitEmployList and reused by
	        /// both ChangeEmploySelectState overloads.
	        /// </summary>
	        private List<EmployItem> m_employItems = new List<EmployItem>();
	
	
	        /// <summary>
	        /// Current panel state, set only by SetUiState; animation, countdown and idle-replay
	        /// logic all branch on it.
	        /// </summary>
	        private MinerState m_curState;
	
	        //倒计时
	        private float timer = 1;
	        private float timer1 = 1;
	        private float time = -1;
	
	        #endregion
	        #region 视图参数变量
	
	        /// <summary>
	        /// Wrappers for the helper rows; rebuilt by UpdateHelpList and ticked once a second by
	        /// Update.
	        /// </summary>
	        private List<MinerHelpItem> m_helpItems = new List<MinerHelpItem>();
	
	        private int m_remainTime;
	        private GameObject effect;
	
	        #region 雇佣动画
	
	        /// <summary>
	        /// Both Animation references stay null until their model finishes loading, so null here
	        /// means not loaded yet.
	        /// </summary>
	        private Animation m_pipiAni;
	        private Animation m_boxAni;
	
	
	        private UnitDisplay pipiObj;
	        private UnitDisplay boxObj;
	
	        #endregion
	
	        /// <summary>
	        /// Seconds the miner animation has been idle; replay happens after 2.5.
	        /// </summary>
	        float timer2;
	        #endregion
	        /// <summary>
	        /// Flags read by the base view: which bundle to load, hide the main view, show
	        /// currency, middle layer, destroy on close.
	        /// </summary>
	        public override string url
	        {
	            get { return "UI/GoldMiner/GoldMinerView.assetbundle"; }
	        }
	
	        public override int panelID
	        {
	            get { return 549; }
	        }
	
	        public override bool IsHideMainView
	        {
	            get { return true; }
	        }
	
	        public override bool IsShowMoney
	        {
	            get { return true; }
	        }
	
	        public override ViewLayer layerType
	        {
	            get { return ViewLayer.MiddleLayer; }
	        }
	
	        public override bool isDestroy
	        {
	            get { return true; }
	        }
	
	        /// <summary>
	        /// Builds the hire item list before requesting miner info, so the hire-panel redraw on
	        /// the reply has items to select.
	        /// </summary>
	        protected override void HandleAfterOpenView()
	        {
	            base.HandleAfterOpenView();
	            InitEmployList();
	            Singleton<GoldMinerControl>.Instance.GetMyMinerInfo();
	        }
	
	        /// <summary>
	        /// The same handler serves both models; DataUpdate tells them apart by sender, and
	        /// CancelUpdateHandler must remove both.
	        /// </summary>
	        public override void RegisterUpdateHandler()
	        {
	            base.RegisterUpdateHandler();
	            Singleton<GoldMinerModel>.Instance.dataUpdated += DataUpdate;
	            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdate;
	        }
	
	        public override void CancelUpdateHandler()
	        {
	            base.CancelUpdateHandler();
	            Singleton<GoldMinerModel>.Instance.dataUpdated -= DataUpdate;
	            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdate;
	        }
	
	        /// <summary>
	        /// Path strings must match the prefab hierarchy. The helper list starts hidden with its
	        /// collapsed tip shown, the hire panel starts closed, and the row template is hidden so
	        /// only cloned rows show.
	        /// </summary>
	        protected override void Init()
	        {
	            base.Init();
	            m_virginObj = FindChild("virgin");
	
	            m_helpListObj = FindChild("helpList");
	            m_helpListObj.SetActive(false);
	
	            m_moveObj = FindChild("helpList/obj");
	
	            m_finishObj = FindChild("finish");
	            m_doingObj = FindChild("doing");
	            m_employObj = FindChild("employ");
	            m_employObj.SetActive(false);
	
	            m_helpTipObj = FindChild("helpListTip");
	            m_helpTipObj.SetActive(true);
	
	            m_helpPrefab = FindChild("helpList/scrollview/grid/0");
	            m_helpPrefab.SetActive(false);
	            m_helpGrid = this.FindInChild<UIGrid>("helpList/scrollview/grid");
	
	            m_rewardRemain = this.FindInChild<UILabel>("helpList/obj/surplus/num");
	
	            m_btnEmploy = this.FindInChild<Button>("virgin/btn_employ");
	
	            m_employGrid = FindChild("employ/grid");
	
	            m_maxSelect = FindChild("employ/btn_max/yes");
	            m_maxPriceIcon = this.FindInChild<UISprite>("employ/maxprice/GameObject");
	            m_freshPriceIcon = this.FindInChild<UISprite>("employ/btn_employ/fresh/GameObject (1)");
	          
	            sli_value = this.FindInChild<UISlider>("employ/slider");
	            lab_value = this.FindInChild<UILabel>("employ/slider/value");
	
	            m_maxSelect.SetActive(false);
	            m_btnMax = this.FindInChild<Button>("employ/btn_max");
	
	            m_btnStart = this.FindInChild<Button>("employ/btn_start");
	            m_btnStart.onClick = OnEmployStartClick;
	
	            m_employMiner = this.FindInChild<Button>("employ/btn_employ");
	
	            m_employRemainTime = this.FindInChild<UILabel>("employ/num");
	
	            m_employClose = this.FindInChild<Button>("employ/btn_close");
	
	            m_remainTimes = this.FindInChild<UILabel>("virgin/num");
	
	            m_btnHelp = this.FindInChild<Button>("doing/btn_help");
	            m_btnHelp.onClick = OnHelpClick;
	
	            m_slider = this.FindInChild<UISlider>("doing/hp_bg/hp_bar");
	
	            m_progress = this.FindInChild<UILabel>("doing/hp_bg/hp");
	
	            m_myRemianTime = this.FindInChild<UILabel>("doing/time");
	
	            m_maxNeedDiam = this.FindInChild<UILabel>("employ/maxprice/num");
	
	            m_maxPrice = FindChild("employ/maxprice");
	
	            m_btnHide = this.FindInChild<Button>("helpList/obj/shouqi");
	            m_btnShow = this.FindInChild<Button>("helpListTip/shouqi");
	
	            m_rewardCoin = this.FindInChild<UILabel>("finish/num");
	
	            m_tipsObj = FindChild("doing/tips");
	
	            m_btnHide.onClick = OnHideBtnClick;
	            m_btnShow.onClick = OnShowBtnClick;
	
	
	            m_finish = this.FindInChild<Button>("finish/btn_employ");
	            m_parent = FindChild("modelParent");
	            m_finish.onClick = OnGetRewardClick;
	            // Closing the hire panel only hides it; the hire data stays and is redrawn when it
	            // is opened again.
	            m_employClose.onClick = o => { m_employObj.SetActive(false); };
	            m_employMiner.onClick = OnEmployClick;
	            m_btnMax.onClick = OnMaxEmployClick;
	            m_btnEmploy.onClick = OnOpenEmployBtnClick;
	
	            // Fixed offset for the whole view, applied after all children are found.
	            transform.localPosition = new Vector3(55, -11, 0);
	            this.FindInChild<Button>("btn_close1").onClick = o =>
	            {
	                CloseView();
	            };
	        }
	
	       
	
	        /// <summary>
	        /// GoodsMode only refreshes the hire cost (SetUpConst). GoldMinerModel codes pick which
	        /// part is redrawn: 1 redraws everything, 2 switches to Doing and closes the hire
	        /// panel, 3 redraws the hire panel, 4 re-reads the state, 5 the help button, 6 helpers,
	        /// 7 reward times, 9 the effect. Any other code is ignored.
	        /// </summary>
	        private void DataUpdate(object sender, int code)
	        {
	            // Only GoodsMode item updates reach SetUpConst, so the refresh cost stays right
	            // when bag contents change while the hire panel is open.
	            if (sender == Singleton<GoodsMode>.Instance)
	            {
	                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
	                {
	                    //如果拥有矿工刷新勾，红色文字显示消耗量，反之则显示钻石雇佣价格
	                   
	                    SetUpConst();
	                }
	            }
	            else if (sender == Singleton<GoldMinerModel>.Instance)
	            {
	                if (code == 1)
	                {
	                    UpdateHelpList();
	                    UpdateRewardTimes();
	                    SetUiState((MinerState)(Singleton<GoldMinerModel>.Instance.GetMyMinerState()));
	
							//首次收到个人信息，应该播无矿的ui
                        if (Singleton<GoldMinerModel>.Instance.GetMyMinerState() == 0 && Singleton<GoldMinerModel>.Instance.MyMinerInfo.count>0)
	                    {
	                        OnOpenEmployBtnClick(null);
	                    }
	                }
                    else if (code == 9)
	                {
	                    //加载特效
	                    LoadEffect();
	                }
	                else if (code == 4)
	                {
	                    SetUiState((MinerState)(Singleton<GoldMinerModel>.Instance.GetMyMinerState()));
	                }
	                else if (code == 3)
	                {
	                    ChangeEmploySelectState();
	                    UpdateEmployInfo();
	                }
	                else if (code == 2)
	                {
	                    SetUiState(MinerState.Doing);
	                    m_employObj.SetActive(false);
	                }
	                else if (code == 6)
	                {
	                    UpdateHelpList();
	                }
	                else if (code == 7)
	                {
	                    UpdateRewardTimes();
	                }
	                else if (code == 5)
	                {
	                    UpdateHelpBtnState();
	                }
	            }
	        }
	
	        /// <summary>
	        /// Destroys any earlier copy first, so only one looping effect exists and effect always
	        /// points at it.
	        /// </summary>
	        private void LoadEffect()
	        {
	            DisposeEffect();
	            EffectMgr.Instance.CreateUIEffect("10259", Vector3.zero, null, false,
	                obj =>
	                {
	                    if (obj != null)
	                    {
	                        effect = obj;
	                        // Clears trail points recorded before the effect is reparented and
	                        // rescaled.
	                        TrailRenderer[] trails = obj.GetComponentsInChildren<TrailRenderer>(true);
	                        foreach (var trailRenderer in trails)
	                        {
	                            trailRenderer.Clear();
	                        }
	                    
	                        obj.FindInChild<EffectControler>(null).SetLoop(true);
	                        obj.transform.parent = gameObject.transform  ;
	                        obj.transform.localPosition = Vector3.zero;
	                        // The effect is parented to the UI root, hence the 350 scale;
	                        // EffectDepth then layers it against the max-price icon.
	                        obj.transform.localScale = Vector3.one*350;
	                        var script=NGUITools.AddMissingComponent<EffectDepth>(obj);
	                        script.AddLayer(m_maxPriceIcon, "TopUI", true, 1);
	                    }
	                },false,false,false);
	        }
	
	        private void DisposeEffect()
	        {
	            if (effect!=null)
	            {
	                UnityEngine.Object.Destroy(effect);
	                effect = null;
	            }
	        }
	
	        /// <summary>
	        /// The first call starts an async load of the box model; OnCreateFinish1 fills m_boxAni
	        /// and plays its idle clip. Later calls only replay the idle clip that the model picks
	        /// for the current state.
	        /// </summary>
	        private void InitBoxState()
        	{
	            if (m_boxAni == null)
	            {
	                string url = "Model/Monster/" + 60001 + "/Model/" + 60001 + ".assetbundle";
	                UnitDisplay display = DisplayCreater.CreatMount(url, OnCreateFinish1);
                    display.AddToUINode(m_parent.transform, new Vector3(-35.6f, -76.5f, 0), 80, 270);
	                display.gameObject.name = "box";
	                boxObj = display;
	            }
	            else
	            {
	                m_boxAni.Play(Singleton<GoldMinerModel>.Instance.GetBoxIdelState(m_curState));
	            }
	        }

	        /// <summary>
	        /// The miner model is never created in Notthing or Finish. Once loaded, a later Doing
	        /// state restarts its action cycle.
	        /// </summary>
	        private void UpdatePipiState()
	        {
	            if (m_pipiAni == null)
	            {
	                MinerState state = m_curState;
	                if (state == MinerState.Notthing || state == MinerState.Finish)
	                {
	                    return;
	                }
	                string url = "Model/Monster/" + 32003 + "/Model/" + 32003 + ".assetbundle";
	                UnitDisplay display = DisplayCreater.CreatMount(url, OnCreateFinish);
                    display.AddToUINode(m_parent.transform, new Vector3(0, -66.11f,36.4f), 150, 0);
	                display.gameObject.name = "pipi";
	                pipiObj = display;
	            }
	            else
	            {
	                MinerState state = m_curState;
	                if (state == MinerState.Doing)
	                {
	                    ChangePipiActionState();
	                }
	            }
	        }

	        //pipi入场动画
	        private void OnCreateFinish(BaseDisplay display)
	        {
	            // Caches the first Animation under the loaded model, then starts the cycle;
	            // ChangePipiActionState does nothing unless the state is Doing.
	            m_pipiAni = display.gameObject.transform.GetComponentInChildren<Animation>();
	            ChangePipiActionState();
	        }

	        //宝箱入场动画
	        private void OnCreateFinish1(BaseDisplay display)
	        {
	            m_boxAni = display.gameObject.transform.GetComponentInChildren<Animation>();
	            BoxIdelStateChange();
	        }

	        //宝箱呼吸状态
	        private void BoxIdelStateChange()
	        {
	            // The model maps the state to a clip name, so the box idles differently per state.
	            m_boxAni.Play(Singleton<GoldMinerModel>.Instance.GetBoxIdelState(m_curState));
	        }

	        //pipi状态切换
	        private void ChangePipiActionState()
	        {
	            MinerState state = m_curState;
	            if (state == MinerState.Doing)
	            {
	                m_pipiAni.gameObject.SetActive(true);
	                m_pipiAni.Play("idel");
	                vp_Timer.In(4.565f, BoxPlayStateChange);
	            }
	        }

	        //宝箱展开ani切换
	        private void BoxPlayStateChange()
	        {
                // Loop is set on the opening clip, but the 1.3 s timer switches the box back to
                // idle, so the open pose lasts about 1.3 s.
                m_boxAni[Singleton<GoldMinerModel>.Instance.GetBoxPlayState(m_curState)].wrapMode = WrapMode.Loop;
	            m_boxAni.Play(Singleton<GoldMinerModel>.Instance.GetBoxPlayState(m_curState));
	            vp_Timer.In(1.3f, BoxIdelStateChange);

	            // Effect 40504 comes with each box opening and removes itself after 1 s.
	            CreateEffect(40504, gameObject, true);
	        }

	        /// <summary>
	        /// Places the effect under effectParent at a fixed offset with unit scale. With
	        /// autoDestory, a 1 s timer destroys it; otherwise the caller owns it.
	        /// </summary>
	        public void CreateEffect(uint id, GameObject effectParent, bool autoDestory = false)
	        {
	            EffectMgr.Instance.CreateUIEffect(id.ToString(), Vector3.zero, null, true, (obj) =>
	            {
	                EffectControler effectContrler = obj.GetComponent<EffectControler>();
	                EffectMgr.Instance.SetEffect(obj, "Mode", new Vector3(-16.23f, -17.09f, 0), effectParent); obj.name = id.ToString();
	                if (autoDestory)
	                {
	                    vp_Timer.In(1, () => { UnityEngine.Object.Destroy(obj); });
	                }
	                obj.transform.localScale = Vector3.one;
	            }, false, false, true);
	        }

	        

	        //界面状态数据
	        private void SetUiState(MinerState state,bool PlayAni=true)
	        {
	            // Stored before anything else, because UpdatePipiState, InitBoxState and the
	            // per-state refresh all read m_curState.
	            m_curState = state;
	            m_virginObj.SetActive((state == MinerState.Notthing));
	            m_finishObj.SetActive((state == MinerState.Finish));
	            m_doingObj.SetActive((state == MinerState.Doing));
	            //播矿工动画
	            UpdatePipiState();
	            //播宝箱动画
	            if (PlayAni)
	            {
	                InitBoxState();
	            }
	            // Despite its name, this overload refreshes the panel of the given state rather
	            // than the helper rows.
	            UpdateHelpList(state);
	        }

	        
	        #region 领取奖励

	        private void OnGetRewardClick(GameObject go)
	        {
	            Singleton<GoldMinerControl>.Instance.RequestGetReward();
	        }

	        #endregion

	        #region 求助列表相关

	        #region 打开打开界面
	        /// <summary>
	        /// Activates the list before tweening so it is visible while sliding in to x -485
	        /// (panel) and -430 (grid) over 0.5 s.
	        /// </summary>
	        private void OnShowBtnClick(GameObject go)
	        {
	            m_helpListObj.SetActive(true);
	            m_helpGrid.Reposition();
	            TweenPosition.Begin(m_moveObj, 0.5f, new Vector3(-485, 0));
	            TweenPosition.Begin(m_helpGrid.gameObject, 0.5f, new Vector3(-430, 0));
	            m_helpTipObj.SetActive(false);
	        }
	        #endregion

	        #region 关闭求助列表
	        /// <summary>
	        /// Slides out to -885/-830 over 0.5 s. The tip shows at 0.48 s and the list is
	        /// deactivated at 0.5 s, so the list stays visible until the tween ends.
	        /// </summary>
	        private void OnHideBtnClick(GameObject go)
	        {
	            TweenPosition.Begin(m_moveObj, 0.5f, new Vector3(-885, 0));
	            TweenPosition.Begin(m_helpGrid.gameObject, 0.5f, new Vector3(-830, 0));
	            vp_Timer.In(0.48f, CloseHelpTip);
	            vp_Timer.In(0.5f, OpenHelpList);
	        }

	        private void CloseHelpTip()
	        {
	            m_helpTipObj.SetActive(true);
	        }

	        private void OpenHelpList()
	        {
	            m_helpListObj.SetActive(false);
	        }

	        #endregion

	        
	        /// <summary>
	        /// The strings match the method names handed to vp_Timer.In and must stay in step with
	        /// them, so renaming those methods means changing these too.
	        /// </summary>
	        private void CancelAllEvent()
	        {
	            vp_Timer.CancelAll("CloseHelpTip");
	            vp_Timer.CancelAll("OpenHelpList");
	            vp_Timer.CancelAll("BoxIdelStateChange");
	            vp_Timer.CancelAll("BoxPlayStateChange");
	        }

	        /// <summary>
	        /// Rebuilds every row from HelpersInfo; row i gets helper i, so the grid list must hold
	        /// exactly pInfos.Count objects. An empty helper list leaves no rows.
	        /// </summary>
	        private void UpdateHelpList()
	        {
	            m_helpItems.Clear();
	            List<PMinerInfo> pInfos = Singleton<GoldMinerModel>.Instance.HelpersInfo;
	            List<GameObject> goLists = VoUtils.GetGameObjList(m_helpGrid, m_helpPrefab, pInfos.Count, true);
	            for (int i = 0; i < goLists.Count; i++)
	            {
	                MinerHelpItem hItem = new MinerHelpItem(goLists[i]);
	                hItem.SetData(pInfos[i]);
	                m_helpItems.Add(hItem);
	            }
	        }
	        private void OnHelpClick(GameObject go)
	        {
	            // A guildId of 0 means no guild; the message asks the player to join a family
	            // first and sends no request.
	            if (MeVo.instance.guildId!=0)
	            {
	                Singleton<GoldMinerControl>.Instance.RequestGuildHelp();
	            }
	            else
	            {
	                MessageManager.Show("请先加入家族", MessageManager.ShowType.NORMAL);
	            }
			}
			#endregion

			#region 雇佣矿工相关
			/// <summary>
			/// At max quality the upgrade controls and max-price display are hidden and the bar
			/// shows full with "MAX". Otherwise the bar shows wish progress toward the next
			/// quality, for example MinerWish 30 with value_levelup 100 gives 0.3 and "30/100".
			/// </summary>
			private void SetObjActive(bool isMax)
			{
				m_btnMax.SetActive(!isMax);
				m_maxNeedDiam.SetActive(!isMax);
				m_maxPrice.SetActive(!isMax);
				m_employMiner.SetActive(!isMax);
				if (isMax)
				{
					sli_value.value = 1;
					lab_value.text = "MAX";
				}
				else
				{
					SysMiningGold data = BaseDataMgr.instance.GetDataById<SysMiningGold>(Singleton<GoldMinerModel>.Instance.MyMinersQuality);
					sli_value.value = Singleton<GoldMinerModel>.Instance.MinerWish / (float)data.value_levelup;
					lab_value.text = Singleton<GoldMinerModel>.Instance.MinerWish + "/" + (float)data.value_levelup;
				}
			}

			/// <summary>
			/// Stops the selection coroutine and pending timers and destroys the looping effect, so
			/// none of them run against a destroyed view.
			/// </summary>
			protected override void HandleBeforeCloseView()
			{
				base.HandleBeforeCloseView();
				if (ienumerator != null)
				{
					CoroutineManager.StopCoroutine(ienumerator);
				}
				CancelAllEvent();
				DisposeEffect();
			}
			/// <summary>
			/// The plain hire label shows only at quality 0 (nothing hired yet); at any other
			/// quality the "fresh" cost group replaces it. Uses MinerSum over MaxMinerSum as hires
			/// left, and price entry 4805 for the max-hire cost and icon.
			/// </summary>
			private void UpdateEmployInfo()
			{
				SetObjActive(Singleton<GoldMinerModel>.Instance.IsMaxQuality);
				m_employMiner.label.SetActive(Singleton<GoldMinerModel>.Instance.MyMinersQuality == 0);
				m_employMiner.FindChild("fresh").SetActive(!(Singleton<GoldMinerModel>.Instance.MyMinersQuality == 0));
				SetUpConst();
				m_employRemainTime.text = Singleton<GoldMinerModel>.Instance.MinerSum.ToString() + "/" + Singleton<GoldMinerModel>.Instance.MaxMinerSum.ToString();
				SysPriceVo priceData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4805);
				ItemSpriteExt.SetItemIcon(m_maxPriceIcon, VoUtils.GetMoneyIcon((uint)priceData.money));
				m_maxNeedDiam.text = priceData.diam[0] + "）";
			}
			//更新求助按钮状态
			private void UpdateHelpBtnState()
			{
				// The help button and its tip show only while IsAid is 0; once aid is set both
				// hide.
				m_btnHelp.SetActive(Singleton<GoldMinerModel>.Instance.IsAid == 0);
				m_tipsObj.SetActive(Singleton<GoldMinerModel>.Instance.IsAid == 0);
			}

			/// <summary>
			/// MyRemainTime is an end timestamp, so remaining time is end minus server time,
			/// clamped at 0. Example: end 1000, now 700 gives 300; with gold_miner_cd 600 the bar
			/// is 0.5 and the label "50%". The bar empties as time runs down.
			/// </summary>
			private void UpdateDoingInfo()
			{
				int remaintime = Singleton<GoldMinerModel>.Instance.MyRemainTime - ServerTime.Instance.Timestamp < 0 ? 0 : Singleton<GoldMinerModel>.Instance.MyRemainTime - ServerTime.Instance.Timestamp;
				m_myRemianTime.text = TimeUtil.GetTimeHhmmss(remaintime);
				SysMiningGold sysMId = BaseDataMgr.instance.GetDataById<SysMiningGold>(Singleton<GoldMinerModel>.Instance.MyMinersQuality);
				double value = Convert.ToDouble(remaintime) / Convert.ToDouble(sysMId.gold_miner_cd);
				m_slider.value = (float)value;
				string s = (int)(value * 100) + "%";
				m_progress.text = s;

			}

			private void UpdateFinishInfo()
			{
				// Shows the coin reward the model computes for the finished run.
				m_rewardCoin.text = Singleton<GoldMinerModel>.Instance.GetRewardCoin().ToString();
			}


			private void UpdateNotthingInfo()
			{
				// Shows remaining count over MaxMinerSum on the no-miner panel.
				m_remainTimes.text = Singleton<GoldMinerModel>.Instance.MyMinerInfo.count + "/" + Singleton<GoldMinerModel>.Instance.MaxMinerSum;
			}

			#region 操作按钮事件

			#region 开始挖矿
			private void OnEmployStartClick(GameObject go)
			{
                // MinerSum 0 means no hires are left today; the message says so and nothing is
                // sent.
                if (Singleton<GoldMinerModel>.Instance.MinerSum == 0)
				{
					MessageManager.Show("今日挖矿次数已达最大", MessageManager.ShowType.NORMAL);
					return;
				}
				// Any quality other than 4 outside a guide asks for confirmation, since daily
				// hires are limited and the master miner is the best value. Quality 4, or being in
				// a guide, starts at once.
				if (Singleton<GoldMinerModel>.Instance.MyMinersQuality != 4&&!GuideScriptManager.Instance.IsInGuide)
				{
					ConfirmMgr.Instance.ShowSelectOneAlert(string.Format("每日的雇佣次数有限，确认不雇佣最划算的大师矿工吗？"), "SELECT_ONE", delegate
					{
						Singleton<GoldMinerControl>.Instance.StartMiner();
					}, string.Empty, null, string.Empty);
				}
				else
				{
					Singleton<GoldMinerControl>.Instance.StartMiner();
				}
			}
			#endregion

			#region 最大Kful矿工选择
			private void OnMaxEmployClick(GameObject go)
			{
				// Toggles the max-hire tick, then redraws the cost because the price source
				// depends on it.
				m_maxSelect.SetActive(!(m_maxSelect.activeSelf));
				SetUpConst();
			}
			/// <summary>
			/// Picks the cost shown on the hire button. With max ticked it shows price 4805 in
			/// diamonds. Otherwise a refresh item 100024 in the bag shows as "count/1" (for example
			/// "3/1", always green here since the count is at least 1), and with none it falls back
			/// to price 4882. Diamond costs turn red when the player has fewer diamonds than the
			/// price.
			/// </summary>
			private void SetUpConst()
			{
				
				
			        UILabel remindLabel =m_employMiner.FindInChild<UILabel>("fresh/num");
			        if (m_maxSelect.activeSelf)
			        {
			            SysPriceVo priceData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4805);
			            remindLabel.text = priceData.diam[0].ToString();
			            remindLabel.color = MeVo.instance.diamond >= priceData.diam[0] ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;
			            ItemSpriteExt.SetItemIcon(m_freshPriceIcon, VoUtils.GetMoneyIcon((uint)priceData.money));
			        }
			        else
			        {
			            //如果拥有矿工刷新勾，红色文字显示消耗量，反之则显示钻石雇佣价格
			            uint goodCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100024, -1);
			            if (goodCount > 0)
			            {
			                remindLabel.text = goodCount + "/1";
			                remindLabel.color = goodCount >= 1 ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;
			                ItemSpriteExt.SetItemIcon(m_freshPriceIcon, 100024);
			            }
			            else
			            { 
			                SysPriceVo priceData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4882);
			                remindLabel.text = priceData.diam[0].ToString();
			                remindLabel.color = MeVo.instance.diamond >= priceData.diam[0] ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;
			                ItemSpriteExt.SetItemIcon(m_freshPriceIcon, VoUtils.GetMoneyIcon((uint)priceData.money));
			            }
			        }
			}
			#endregion

			#region 雇佣矿工
			private void OnEmployClick(GameObject go)
			{
                if (Singleton<GoldMinerModel>.Instance.MinerSum == 0)
				{
					MessageManager.Show("今日挖矿次数已达最大", MessageManager.ShowType.NORMAL);
					return;
				}
				// Argument 1 hires straight at max quality, as the tick requests; 0 is a normal
				// hire.
				if (m_maxSelect.activeSelf)
				{
					Singleton<GoldMinerControl>.Instance.EmployMiners(1);
				}
				else
				{
					Singleton<GoldMinerControl>.Instance.EmployMiners(0);
				}
			}
			#endregion


			/// <summary>
			/// Refuses to open with no hires left. Otherwise it redraws the cost and selection
			/// before showing the panel, so no stale data flashes.
			/// </summary>
			private void OnOpenEmployBtnClick(GameObject go)
			{
                if (Singleton<GoldMinerModel>.Instance.MinerSum == 0)
				{
                    ErrorCodeManager.ShowError("次数已用完");
					return;

				}
				UpdateEmployInfo();
				ChangeEmploySelectState();
				m_employObj.SetActive(true);
			} 
			#endregion

			/// <summary>
			/// Expects the grid children to be named "0", "1" and so on; child i becomes item i+1,
			/// and all start unselected.
			/// </summary>
			private void InitEmployList()
			{
				m_employItems.Clear();
				for (int i = 0; i < m_employGrid.transform.childCount; i++)
				{
					GameObject go = NGUITools.FindChild(m_employGrid.gameObject, i.ToString());
					EmployItem emItem = new EmployItem(go);
					emItem.InitData((uint)(i + 1), (uint)(i + 1));
					emItem.ChangeSelectState(false);
					m_employItems.Add(emItem);
				}
			}

			/// <summary>
			/// Highlights only the item whose Pos matches the current miner quality; if none
			/// matches, all stay unselected.
			/// </summary>
			private void ChangeEmploySelectState()
			{
				for (int i = 0; i < m_employItems.Count; i++)
				{
					m_employItems[i].ChangeSelectState(m_employItems[i].Pos == Singleton<GoldMinerModel>.Instance.MyMinersQuality);
				}
			}
			
			private void ChangeEmploySelectState(int index)
			{
				// Selects only the item whose Pos equals index; used by StartPlay to move the
				// highlight step by step.
				for (int i = m_employItems.Count - 1; i >= 0; i--)
				{
					m_employItems[i].ChangeSelectState(m_employItems[i].Pos == index);
				}
			}

			private void UpdateRewardTimes()
			{
                // Also rebuilds the helper rows, so rows and the remaining reward count update
                // together.
                m_rewardRemain.text = Singleton<GoldMinerModel>.Instance.HelpRewardTimes.ToString();
			    UpdateHelpList();
			}
			private void UpdateHelpList(MinerState state)
			{
				switch (state)
				{
					case MinerState.Notthing:
						UpdateNotthingInfo();
						UpdateHelpList();
						break;
					case MinerState.Doing:
						UpdateDoingInfo();
						UpdateHelpBtnState();
						break;
					case MinerState.Finish:
						UpdateFinishInfo();
						break;
					default:
						break;
				}
			}
			

			public override void Update()
			{
				base.Update();
				// Runs at most once per second: refreshes the countdown only while Doing and not
				// yet past the end time, and ticks every helper row.
				if (Time.time - timer > 1)
				{
					timer = Time.time;
					if (m_curState == MinerState.Doing && Singleton<GoldMinerModel>.Instance.MyRemainTime >= ServerTime.Instance.Timestamp)
					{
						UpdateDoingInfo();
					}
					for (int i = 0; i < m_helpItems.Count; i++)
					{
						m_helpItems[i].Update();
					}
				}

				// Keeps the miner visible only while its clip plays. In Doing or Finish, after 2.5
				// s of no animation it restarts the cycle, which only acts in Doing.
				ChangePipiActive();
				if (m_curState == MinerState.Doing || m_curState == MinerState.Finish)
				{
					if (m_pipiAni==null)
					{
						
						return;
					}
					if (!m_pipiAni.isPlaying)
					{
						
						timer2 += Time.deltaTime;
						if (timer2> 2.5f)
						{
							timer2 = 0;
							ChangePipiActionState();
						}
					}
				}



			}

			/// <summary>
			/// Handle of the running selection coroutine, kept so a new run or closing the view can
			/// stop it.
			/// </summary>
			CoroutineTask ienumerator;

			/// <summary>
			/// Stops any run in progress before starting a new one, so two highlight loops never
			/// fight over the items.
			/// </summary>
			private void PlaySelectAnimation()
			{
				if (ienumerator != null)
				{
					CoroutineManager.StopCoroutine(ienumerator);
				}

				ienumerator = CoroutineManager.StartCoroutine(StartPlay(4,0.1f, Singleton<GoldMinerModel>.Instance.GetIndexByQuanlity(Singleton<GoldMinerModel>.Instance.MyMinersQuality)), true);
			}

			private void ChangePipiActive()
			{
			    if (m_pipiAni==null)
			    {
			        return;
			    }
				if (!m_pipiAni.isPlaying)
				{
					if (pipiObj.gameObject.activeSelf)
					{
						pipiObj.gameObject.SetActive(false);
					}
				}
				else
				{
					if (!pipiObj.gameObject.activeSelf)
					{
						pipiObj.gameObject.SetActive(true);
					}
				}
			}

			/// <summary>
			/// Moves the highlight across items 1 to 4 every time seconds, wrapping to 1 and
			/// counting rounds, and stops after highlighting index in the final round. Example:
			/// round 4, index 2 gives three full passes, then 1 and 2, so 14 steps, about 1.4 s at
			/// 0.1 s. It expects index between 0 and 4 so the stop is reached in that round.
			/// </summary>
			private IEnumerator StartPlay(uint round,float time,uint index)
			{

                uint curRound = 1;
                int curIndex = 1;
				float timer = 0f;
				while (true)
				{
					timer += Time.deltaTime;
					if (timer > time)
					{
						timer = 0;
						ChangeEmploySelectState(curIndex);
						curIndex++;
						if (curIndex > index && curRound == round)
						{
						    break;
						}
						if (curIndex>4)
						{
							curRound ++;
							curIndex = 1;
						}
					}
					yield return null;
				}
				yield return null;

			}
			#endregion

		}
