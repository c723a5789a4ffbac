/*
 * Runs the top currency bar. It has fixed labels for gold, diamond and binding diamond, plus a
 * third slot whose currency is picked by curSpecialType (13, 17 or 3). While registered, it
 * listens to RoleMode and GuildMode updates: it refreshes the labels on fortune or guild devotion
 * changes and plays a three-second effect on the diamond button when diamonds are added. Its
 * buttons open item-source guides, the mall in pay-only mode, or MoneyMoreView with the selected
 * currency so that list leaves it out. The effect object is hidden on close and destroyed with the
 * view.
 */
using Assets.Scripts.com.game.module.effect;
using com.game.manager;
using com.game.Public.Message;
using com.game.vo;
using Proto;
using UnityEngine;

namespace com.game.module.main
{
    using com.game.module.Achievement;
    using com.game.module.Artifact;
    using com.game.module.Mall;
    using com.game.module.Role;
    using com.game.module.test;
    using com.game.sound;
    using Assets.Scripts.com.game.consts;
    using Assets.Scripts.com.game.module.Role.Goods;
    using PCustomDataType; 
    using Com.Game.Module.Role;
    using Com.Game.Module.Guild;
    using Com.Game.Module.CommonNewItemsAlert;
    using Com.Game.Module.GratiaGiftShop;

    public class MoneyView : BaseView<MoneyView>
    {
        /// <summary>
        /// Selects the third-slot currency. The value 2 matches none of updateWealth's branches, so
        /// until a Show method or a close sets another value, only the three fixed labels are
        /// refreshed.
        /// </summary>
        private uint curSpecialType = 2;
        private Button _btnAddJinbi;
        private Button _btnAddLingshi_bd;
        private Button _btnAddLingshi;
        private Button _btnMore;
        private Button _btnGold;
        private UILabel _labJinbi;
        private UILabel _labLingshi_bd;
        private UILabel _labLingshi;
        private UILabel _labGold;

        private UISprite sp_huangjin;

        private bool isOpen = false;

        public MoneyView()
            : base()
        {
        }

        public override string url
        {
            get
            {
                return "UI/Main/MoneyView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool waiting
        {
            get { return false; }
        }

        protected override void Init()
        {
            _btnAddJinbi = FindInChild<Button>("huangjin");
            _btnAddLingshi = FindInChild<Button>("lingshi");
            _btnMore = FindInChild<Button>("btn_more");
            _labGold = FindInChild<UILabel>("gold/value");
            _labJinbi = FindInChild<UILabel>("huangjin/value");
            sp_huangjin = FindInChild<UISprite>("huangjin/icon");

            _labLingshi_bd = FindInChild<UILabel>("lingshi_bd/value");
            _labLingshi = FindInChild<UILabel>("lingshi/value");

            // The gold button opens the item guide for a fixed item id, and the diamond button
            // goes to the mall.
            _btnAddJinbi.onClick = this.BezantBoxBtnClick;
            _btnAddLingshi.onClick = this.AddLsbdBtnClick;

            _btnMore.onClick = this.OpenMoreBtnClick;

            btn_thrid = FindInChild<Button>("btn_thrid");
            btn_thrid.onClick = OnThridBtnClick;
            lab_thrid = btn_thrid.FindInChild<UILabel>("value");
            sp_thrid = btn_thrid.FindInChild<UISprite>("icon");
        }

        private GameObject panel;
        public void OpenView(GameObject panel)
        {
            isOpen = true;
            this.panel = panel;
            Adaptive();
            OpenView();
        }

        public override void CloseView()
        {
            isOpen = false;
            panel = null;
            base.CloseView();
        }

        public override void Destroy()
        {
            DestroyDimaEffect();
            base.Destroy();
        }
        public override void RegisterUpdateHandler()
        {
            // Both models' events go to one handler, which tells them apart by sender.
            Singleton<RoleMode>.Instance.dataUpdated += updateDataHandler;
            Singleton<GuildMode>.Instance.dataUpdated += updateDataHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= updateDataHandler;
            Singleton<GuildMode>.Instance.dataUpdated -= updateDataHandler;
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            updateWealth();
        }

        protected override void HandleBeforeCloseView()
        {
            // Resets the third slot to the arena coin choice on every close, so the next open
            // starts from it unless a Show method runs again.
            curSpecialType = 3;
            CloseDimaEffect();
            base.HandleBeforeCloseView();
        }

        private void Adaptive()
        {
            if (Singleton<GoodsView>.Instance.gameObject == panel)
            {
            }
        }

        public void SetLayer(int layer)
        {
            if (this.gameObject != null)
            {
                NGUITools.SetLayer(this.gameObject, layer);
            }
        }

        /// <summary>
        /// Dispatches on sender first and then on the update code. Codes not listed, including code
        /// 1 from RoleMode, change nothing.
        /// </summary>
        private void updateDataHandler(object sender, int code)
        {
            if (sender == Singleton<RoleMode>.Instance)
            {
                if (code == 1)
                {
                    
                }
                else if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code)
                {
                    updateWealth();
                }
                else if (code == Singleton<RoleMode>.Instance.UPDATE_DIMA_ADD)
                {
                    // The effect is skipped while the mall, the gratitude gift shop or the new
                    // items alert is open.
                    if (Singleton<MallView>.Instance.IsOpened || Singleton<GratiaGiftShopView>.Instance.IsOpened || Singleton<CommonNewItemsAlertView>.Instance.IsOpened)
                    { }
                    else
                        ShowDimaFlyEffect();
                }
            }
            else if (sender == Singleton<GuildMode>.Instance)
            {
                if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_DEVOTIONINFO)
                {
                    
                    updateWealth();
                }
            }
        }

        private GameObject dimaEffectGo;

        private void ShowDimaFlyEffect()
        {
            if (dimaEffectGo == null)
            {
                // The first use loads the effect asynchronously and builds it in the callback.
                AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/10263.assetbundle", (obj) =>
                {
                    if (obj != null)
                    {
                        // The callback may arrive after another load has finished or after the
                        // view has closed; in either case the loaded object is dropped.
                        if (dimaEffectGo != null || !IsOpened)
                        {
                            return;
                        }
                        obj.name = "effect";
                        dimaEffectGo = GameObject.Instantiate(obj);
                        _btnAddLingshi.transform.AddChild(dimaEffectGo.transform, true);

                        // EffectDepth is told about the diamond label on the NGUI layer, and timer
                        // and show start the three-second countdown checked in Update.
                        EffectDepth depth = dimaEffectGo.AddMissingComponent<EffectDepth>();
                        depth.AddLayer(this._labLingshi, "NGUI");
                        timer = Time.realtimeSinceStartup;
                        show = true;
                    }
                }, null, true, true);
            }
            else
            {
                // Later uses reuse the existing object: it is deactivated now and reactivated on a
                // later timer tick, but only if the view is still open.
                dimaEffectGo.SetActive(false);
                vp_Timer.In(0, delegate()
                {
                    if (IsOpened)
                    {
                        dimaEffectGo.SetActive(true);
                        EffectDepth depth = dimaEffectGo.AddMissingComponent<EffectDepth>();
                        depth.AddLayer(this._labLingshi, "NGUI");
                        timer = Time.realtimeSinceStartup;
                        show = true;
                    }
                });
            }
        }

        /// <summary>
        /// Only hides the object so it can be reused. show is cleared so Update stops counting.
        /// </summary>
        private void CloseDimaEffect()
        {
            if (dimaEffectGo != null)
            {
                dimaEffectGo.SetActive_EX(false);
            }
            show = false;
        }

        private void DestroyDimaEffect()
        {
            if (dimaEffectGo != null)
            {
                // The object is destroyed and the field is nulled, so the next ShowDimaFlyEffect
                // loads it again.
                GameObject.Destroy(dimaEffectGo);
            }
            dimaEffectGo = null;
        }

        private float timer;
        private bool show;
        public override void Update()
        {
            base.Update();
            // Uses real time, so the effect closes 3 seconds after it started even if the game
            // time scale changes.
            if (show && Time.realtimeSinceStartup - timer > 3)
            {
                CloseDimaEffect();
            }
        }

        private void updateVigour()
        {
        }
        private void updateWealth()
        {
            // Refreshes the third slot for the selected currency before the fixed labels. Each
            // Show method re-assigns the same value.
            if (curSpecialType == 13)
            {
                ShowDevotion();
            }
            else if (curSpecialType == 17)
            {
                ShowJustice();
            }
            else if (curSpecialType == 3)
            {
                ShowHonor();
            }
            _labJinbi.text = VoUtils.GetStringValue(MeVo.instance.gold);
            _labLingshi.text = MeVo.instance.diamond.ToString();
            _labLingshi_bd.text = MeVo.instance.bindingDiamond.ToString();
        }

        private void BezantBoxBtnClick(GameObject go)
        { 
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(900003); 
        }

        private void GoldBoxBtnClick(GameObject go)
        { 
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(900023);  
        }
        private void OnThridBtnClick(GameObject go)
        {
            // Opens the source guide for whatever currency the third slot currently shows.
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(VoUtils.GetMoneyId(curSpecialType));
        }
        public void AddLsbdBtnClick(GameObject go)
        { 
            ViewManager.CloseAllView();
            // After all views are closed, the main view is reopened only if its object exists but
            // is inactive, and then the mall opens in pay-only mode.
            if (Singleton<MainView>.Instance.gameObject != null && !Singleton<MainView>.Instance.gameObject.activeSelf) { Singleton<MainView>.Instance.OpenView(); }
            Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.onlyPay);
        }
        
        public void ShowGold()
        {
            
        }
        Button btn_thrid;
        UILabel lab_thrid;
        UISprite sp_thrid;
        public void ShowDevotion()
        {
            // curSpecialType is set before the fdh check, so the choice is kept for the next
            // updateWealth even when the label is not written now.
            curSpecialType = 13;
            if (!fdh) return;
            lab_thrid.text = Singleton<GuildMode>.Instance.Devotion.ToString();
            sp_thrid.SetItemIcon(VoUtils.GetMoneyIcon(13));
        }
        /// <summary>
        /// Same pattern as ShowDevotion, reading MeVo.justice and the icon for 17.
        /// </summary>
        public void ShowJustice()
        {
            curSpecialType = 17;
            if (!fdh) return;
            lab_thrid.text = MeVo.instance.justice.ToString();
            sp_thrid.SetItemIcon(VoUtils.GetMoneyIcon(17));
        }
        /// <summary>
        /// Same pattern, using MeVo.arenaCoin and the icon for 3; this is also the value
        /// HandleBeforeCloseView restores.
        /// </summary>
        public void ShowHonor()
        {
            curSpecialType = 3;
            if (!fdh) return;
            lab_thrid.text = MeVo.instance.arenaCoin.ToString();
            sp_thrid.SetItemIcon(VoUtils.GetMoneyIcon(3));
        }
        public void OpenMoreBtnClick(GameObject go)
        {
            // Passes curSpecialType so MoneyMoreView leaves out the currency already shown in the
            // third slot.
            Singleton<MoneyMoreView>.Instance.OpenView(go, curSpecialType);
        }
    }
}
