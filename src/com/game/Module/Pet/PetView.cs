/*
 * Hosts the pet screen, whose tab toggles switch between sub-panels that are singletons bound to
 * this view's child nodes in Init. Every toggle routes to onFunChange, which opens the panel for
 * the toggle that turned on and closes the other panels listed in that branch. OpenView picks the
 * starting tab through OpenViewHelper, at once if the screen is already open or after the base
 * open completes. Five secondary dialogs are built once and kept hidden. A star-up popup is driven
 * by PetMode's parameterised update event and owns a pet model and a lazily loaded effect, which
 * CloseUpStar and CloseView release.
 */
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using com.game.Public.Message;
using com.game.manager;
using com.game;
using com.u3d.bases.display.vo;
using com.u3d.bases.consts;
using com.game.module.effect;
using com.u3d.bases.display.character;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.effect;

namespace Com.Game.Module.Pet
{
	internal class PetView : BaseView<PetView> {
		public EventDelegate.Callback UpdateCallback;

		private UIToggle tog_property;
		private UIToggle tog_embattle;
		private UIToggle tog_sprite;
		private UIToggle tog_refine;
		private UIToggle tog_lotto;
		private UIToggle tog_card;
		

		private GameObject hhhd_property;
		private GameObject hhhd_embattle;
		private GameObject hhhd_sprite;
		private GameObject hhhd_polish;
		private GameObject hhhd_lotto;

		
		private GameObject go_tips;
		private UILabel lab_fight;
		private UILabel lab_addFight;
		private UIGrid gri_attr;
		private Button btn_ok;
		private UIWidgetContainer wic; 
		private GameObject model;

        /// <summary>
        /// Tab requested by the last OpenView call, read by OpenViewHelper.
        /// </summary>
        private OpenType MainType;

        /// <summary>
        /// Last SubType passed to OpenView; the refine tab opens with true only when it is 1. The
        /// field starts at 1, but every OpenView call overwrites it, with 0 as the parameter
        /// default.
        /// </summary>
        private int subType = 1;

        /// <summary>
        /// Passed to the embattle panel when its tab turns on; set only when OpenView performs a
        /// fresh open.
        /// </summary>
        private bool showtips = false;

        public override string url
        {
			get { return "UI/Pet/PetView.assetbundle"; }
        }

        public override ShowTweenType isShowTween
        {
			get { return ShowTweenType.NORMAL; }
        }

        public override int panelID
        {
			get { return 4; }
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

		public override bool waiting {
			get {
				return true;
			}
		}

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init() {
			FindInChild<Button>("btn_close").onClick = delegate(GameObject o) {
				CloseView();
			};

			// The sub-panels are shared singletons, so binding them here on each Init points them
			// at this view's freshly found nodes.
			Singleton<PetEmbattleView>.Instance.gameObject = FindChild("embattle");
			Singleton<PetAdvanceView>.Instance.gameObject = FindChild("advanced");
			Singleton<PetSpriteView>.Instance.gameObject = FindChild("sprite");
			Singleton<PetRefineView>.Instance.gameObject = FindChild("refine");
			Singleton<PetLottoView>.Instance.gameObject = FindChild("lotto");
			Singleton<PetCombineView>.Instance.gameObject = FindChild("combine");
			Singleton<PetCardView>.Instance.gameObject = FindChild("card");

			// Each dialog builds from its own child node and stays hidden until something calls it
			// up.
			petChangeNameView.buildView( FindChild("changeName") );
			petReleaseView.buildView( FindChild("release") );
			petInheritView.buildView( FindChild("inherit") );
			petTrainView.buildView( FindChild("train") );
			petUpLevelView.buildView( FindChild("upLevel") );

			petChangeNameView.Hide();
			petReleaseView.Hide();
			petInheritView.Hide();
			petTrainView.Hide();
			petUpLevelView.Hide();



			tog_property = FindInChild<UIToggle>("toggles/ckb_pro");
			tog_embattle = FindInChild<UIToggle>("toggles/ckb_embattle");
			tog_sprite = FindInChild<UIToggle>("toggles/ckb_sprite");
			tog_refine = FindInChild<UIToggle>("toggles/ckb_refine");
			tog_lotto = FindInChild<UIToggle>("toggles/ckb_lotto");
			tog_card = FindInChild<UIToggle>("toggles/ckb_card");

			// One handler serves all six toggles; it tells them apart through UIToggle.current,
			// which NGUI sets while the change notification runs.
			tog_card.onStateChange = tog_lotto.onStateChange = tog_refine.onStateChange = tog_sprite.onStateChange = tog_embattle.onStateChange = tog_property.onStateChange = onFunChange;
			
			hhhd_property = NGUITools.FindChild(tog_property.gameObject, "hhhd");
			hhhd_embattle = NGUITools.FindChild(tog_embattle.gameObject, "hhhd");
			hhhd_sprite = NGUITools.FindChild(tog_sprite.gameObject, "hhhd");
			hhhd_polish = NGUITools.FindChild(tog_refine.gameObject, "hhhd");
			hhhd_lotto = NGUITools.FindChild(tog_lotto.gameObject, "hhhd");

			// Property, embattle and sprite dots start hidden; UpdateTips then sets property,
			// embattle and lotto from PetMode's checks.
			hhhd_property.SetActive(false);
			hhhd_embattle.SetActive(false);
			hhhd_sprite.SetActive(false);

			UpdateTips();


			go_tips = FindChild("upStarTips");

			lab_fight = FindInChild<UILabel>("upStarTips/fight");
			lab_addFight = FindInChild<UILabel>("upStarTips/addFight");
			gri_attr = FindInChild<UIGrid>("upStarTips/grid");

			btn_ok = FindInChild<Button>("upStarTips/btn");
            wic = FindInChild<UIWidgetContainer>("upStarTips/close"); 

			// The confirm button and the close widget both dismiss the star-up popup the same way.
			btn_ok.onClick = wic.onClick =delegate(GameObject o) {
				CloseUpStar();
			};


			model = FindChild("upStarTips/model");
		}

        /// <summary>
        /// Acts only when a toggle turns on; the off notification from the previously active toggle
        /// is ignored. Each branch opens its own panel and closes the others listed in it, and the
        /// refine panel opens in the mode given by subType == 1.
        /// </summary>
        private void onFunChange(bool t) {
            if (t) {
                if (UIToggle.current == tog_embattle) {
                    Singleton<PetEmbattleView>.Instance.Openview(showtips);
                    Singleton<PetSpriteView>.Instance.CloseView();
                    Singleton<PetAdvanceView>.Instance.CloseView();
                    Singleton<PetRefineView>.Instance.CloseView();
                    Singleton<PetLottoView>.Instance.CloseView();
                    Singleton<PetCombineView>.Instance.CloseView();
					Singleton<PetCardView>.Instance.CloseView();
                } else if (UIToggle.current == tog_sprite) {
                    Singleton<PetSpriteView>.Instance.OpenView();
                    Singleton<PetEmbattleView>.Instance.CloseView();
                    Singleton<PetAdvanceView>.Instance.CloseView();
                    Singleton<PetRefineView>.Instance.CloseView();
                    Singleton<PetLottoView>.Instance.CloseView();
                    Singleton<PetCombineView>.Instance.CloseView();
					Singleton<PetCardView>.Instance.CloseView();
                } else if (UIToggle.current == tog_property) {
                    Singleton<PetAdvanceView>.Instance.OpenView();
                    Singleton<PetSpriteView>.Instance.CloseView();
                    Singleton<PetEmbattleView>.Instance.CloseView();
                    Singleton<PetRefineView>.Instance.CloseView();
                    Singleton<PetLottoView>.Instance.CloseView();
                    Singleton<PetCombineView>.Instance.CloseView();
					Singleton<PetCardView>.Instance.CloseView();
                } else if (UIToggle.current == tog_refine) {
                    Singleton<PetAdvanceView>.Instance.CloseView();
                    Singleton<PetSpriteView>.Instance.CloseView();
                    Singleton<PetEmbattleView>.Instance.CloseView();
                    Singleton<PetLottoView>.Instance.CloseView();
                    Singleton<PetRefineView>.Instance.OpenView(subType == 1);
					Singleton<PetCardView>.Instance.CloseView();
				} else if (UIToggle.current == tog_lotto) {
                    Singleton<PetAdvanceView>.Instance.CloseView();
                    Singleton<PetSpriteView>.Instance.CloseView();
                    Singleton<PetEmbattleView>.Instance.CloseView();
                    Singleton<PetRefineView>.Instance.CloseView();
                    Singleton<PetLottoView>.Instance.OpenView();
                    Singleton<PetCombineView>.Instance.CloseView();
					Singleton<PetCardView>.Instance.CloseView();
				} else if (UIToggle.current == tog_card) {
                    Singleton<PetAdvanceView>.Instance.CloseView();
                    Singleton<PetSpriteView>.Instance.CloseView();
                    Singleton<PetEmbattleView>.Instance.CloseView();
                    Singleton<PetRefineView>.Instance.CloseView();
                    Singleton<PetLottoView>.Instance.CloseView();
                    Singleton<PetCombineView>.Instance.CloseView();
					Singleton<PetCardView>.Instance.OpenView();
				}
            }
        }

        public enum OpenType {
            Advance,
            Lotto,
            Embattle,
            Sprite,
			Card,
        }

        /// <summary>
        /// If the screen is already open, only the tab changes. Otherwise PetControl's request is
        /// sent and, with no pets in PetMode, a localized notice shows and the view stays closed;
        /// the base open later calls HandleAfterOpenView, which selects the tab.
        /// </summary>
        public void OpenView(OpenType MainType = OpenType.Advance, int SubType = 0,bool showtips=false) {
            this.MainType = MainType;
            this.subType = SubType;
			if (IsOpened) {
          		OpenViewHelper();
            } else {
	            Singleton<PetControl>.Instance.requset1();
				if(Singleton<PetMode>.Instance.AllPets.Count==0){
					MessageManager.Show(LanguageManager.GetWord("PetView_100"),MessageManager.ShowType.NORMAL);
					return;
				}
				this.showtips = showtips;
				base.OpenView();	
            }
        }

        /// <summary>
        /// Sub-panels close before the base close. Advance, Sprite and Embattle are also cleared,
        /// the dialogs are hidden, and the star-up popup's model and effect are released so none of
        /// them outlive the screen.
        /// </summary>
        public override void CloseView() {
            Singleton<PetAdvanceView>.Instance.CloseView();
            Singleton<PetAdvanceView>.Instance.Clear();
            Singleton<PetSpriteView>.Instance.CloseView();
            Singleton<PetSpriteView>.Instance.Clear();
            Singleton<PetEmbattleView>.Instance.CloseView();
            Singleton<PetEmbattleView>.Instance.Clear();
            Singleton<PetRefineView>.Instance.CloseView();
            Singleton<PetCombineView>.Instance.CloseView();
            Singleton<PetLottoView>.Instance.CloseView();
			Singleton<PetCardView>.Instance.CloseView();
            petChangeNameView.Hide();
            petReleaseView.Hide();
            petInheritView.Hide();
            petTrainView.Hide();
            petUpLevelView.Hide();
            CloseUpStar();
            base.CloseView();
        }

        protected override void HandleAfterOpenView() {
         	OpenViewHelper();
        }

		
		
		public PetChangeNameView petChangeNameView = new PetChangeNameView();
		public PetReleaseView petReleaseView = new PetReleaseView();
		public PetInheritView petInheritView = new PetInheritView();
		public PetTrainView petTrainView = new PetTrainView();
		public PetUpLevelView petUpLevelView = new PetUpLevelView();

        /// <summary>
        /// Advance needs no toggle change here. The other tabs set their toggle through vp_Timer
        /// with zero delay, so the change and the onFunChange it triggers run from the timer's
        /// callback rather than inside the open call.
        /// </summary>
        private void OpenViewHelper() {
            switch (MainType) {
                case OpenType.Advance:
                    break;

                case OpenType.Lotto:
                    vp_Timer.In(0, delegate {
                        tog_lotto.value = true;
                    });
                    break;

                case OpenType.Embattle:
                    vp_Timer.In(0, delegate {
                        tog_embattle.value = true;
                    });
                    break;
                case OpenType.Sprite:
                    vp_Timer.In(0, delegate {
                        tog_sprite.value = true;
                    });
                    break;
				case OpenType.Card:
					vp_Timer.In(0, delegate {
						tog_card.value = true;
					});
					break;
            }
        }

        protected override void HandleBeforeCloseView() {
            base.HandleBeforeCloseView();
        }

        public override void Update() {

        }

        /// <summary>
        /// The embattle dot lights when either of its two checks passes.
        /// </summary>
        public void UpdateTips() {
            hhhd_property.SetActive(Singleton<PetMode>.Instance.CheckAdvanceRedPoint());
            hhhd_embattle.SetActive(Singleton<PetMode>.Instance.CheckEmbattleTips() || Singleton<PetMode>.Instance.CheckMLBD());
            hhhd_lotto.SetActive(Singleton<PetMode>.Instance.CheckLottoRedPoint());
        }

        /// <summary>
        /// Must stay paired with CancelUpdateHandler; a handler left subscribed keeps PetMode
        /// calling into this view after it closes.
        /// </summary>
        public override void RegisterUpdateHandler() {
            Singleton<PetMode>.Instance.dataUpdatedWithParam += UdpatedInfo;
            Singleton<PetMode>.Instance.dataUpdated += UpdateData; 
        }

        public override void CancelUpdateHandler() {
            Singleton<PetMode>.Instance.dataUpdatedWithParam -= UdpatedInfo;
            Singleton<PetMode>.Instance.dataUpdated -= UpdateData; 
        }

        /// <summary>
        /// Code 38 closes the screen with a notice when PetMode reports no pets left; other codes
        /// are ignored here.
        /// </summary>
        private void UpdateData(object sender,int code) {
			if(code==38){
				if(Singleton<PetMode>.Instance.AllPets.Count==0){
					MessageManager.Show("当前还没有宠物",MessageManager.ShowType.NORMAL);
					this.CloseView();
				}
			}
			
		}

        #region 1.0.4
        /// <summary>
        /// Code 4 carries the star-upped pet's id as a boxed ulong; the unboxing cast throws
        /// InvalidCastException for any other boxed type.
        /// </summary>
        private void UdpatedInfo(object sender, int code, object param)
        {
			if (code==4)
            {
                UpdateStarTips((ulong)param);
            }
        }

        /// <summary>
        /// Fills and shows the star-up popup for that pet: new fight power, its gain over
        /// PetMode.lastPetVo, per-attribute values at the previous and current star, the pet model
        /// and an effect on the power label.
        /// </summary>
        private void UpdateStarTips(ulong id) {
            PetVo vo = Singleton<PetMode>.Instance.AllPets.Find(o => o.Id == id);

            go_tips.SetActive(true);
            lab_fight.text = vo.pPet.fightPoint.ToString();
            // Gain is current power minus the power stored in lastPetVo, e.g. 5200 after 4800
            // shows 400.
            lab_addFight.text = (vo.pPet.fightPoint - Singleton<PetMode>.Instance.lastPetVo.pPet.fightPoint).ToString();

            com.game.data.SysPetStar curStarData = BaseDataMgr.instance.GetDataById<com.game.data.SysPetStar>(vo.PetId, vo.pPet.star);
            // Star rows are keyed by pet id and star; the previous star's row feeds the value
            // column and the current star's row the add column.
            com.game.data.SysPetStar lastStarData = BaseDataMgr.instance.GetDataById<com.game.data.SysPetStar>(vo.PetId, vo.pPet.star - 1u);

            var items = VoUtils.GetGameObjList(gri_attr, vo.SysPet.attribute.Length);

			for (int i = 0; i < items.Count; i++)
            {
                // Each attribute row is [property id, base value]; the star row's star field
                // scales it in ten-thousandths and the result is truncated. Example: base 500 with
                // star 12000 gives 500 * 12000 / 10000 = 600.
                NGUITools.FindInChild<UILabel>(items[i], "value").text = PlayerConst.getPropertyNameById((PropertyConst)(int)vo.SysPet.attribute[i][0], false) + ": " + (int)(vo.SysPet.attribute[i][1] * lastStarData.star / 10000f);
                NGUITools.FindInChild<UILabel>(items[i], "add").text = ((int)(vo.SysPet.attribute[i][1] * curStarData.star / 10000f)).ToString();
            }
			gri_attr.Reposition();

			
            // The old model is disposed before a new one is created, so the popup holds one pet
            // model at a time.
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }

			RoleModel = DisplayCreater.CreatePet(vo);
			RoleModel.AddToUINode(model.transform, Vector3.up * vo.SysPet.height, 150, 130, LayerMask.NameToLayer("Viewport"),null,345);

            if (!Effect)
            {
				// The effect loads once and stays until CloseUpStar destroys it; the callback
				// checks lab_fight because the async load can finish after the view's widgets are
				// gone.
				AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/10457.assetbundle", delegate (GameObject obj) {
                    if (obj != null && lab_fight)
                    {
                        obj.name = "effect";
                        Effect = lab_fight.gameObject.AddChild(obj);
						var effectDpth = Effect.AddMissingComponent<EffectDepth>();
						effectDpth.AddLayer(lab_fight,"Viewport");
                    }
                });
            }
        }

        /// <summary>
        /// Hides the popup and releases what UpdateStarTips created; it checks the effect and model
        /// first, which lets CloseView call it whether or not the popup was ever shown.
        /// </summary>
        private void CloseUpStar() {
            go_tips.SetActive(false);
            if (Effect)
            {
                Object.Destroy(Effect);
                Effect = null;
            }

            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }

        }

        private GameObject Effect;

		private PetDisplay RoleModel;
        #endregion
	}
}
