/*
 * Shows the reward popup, either after a refine trial run or for a caller that supplies its own
 * rewards. Each OpenView overload stores the texts, reward list, double price and two callbacks,
 * then opens the base view, and HandleAfterOpenView fills up to three item slots. The free button
 * and the background mask both run the free callback. The double button first checks the player's
 * diamonds against doubleDiam, and all three then close the view. Before closing, both callbacks
 * are cleared, the copy is quit unless the current map type is 1 or 4, and a guide panel opens
 * when panelId is positive.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Copy;
using com.game.vo;
using Com.Game.Module.FiveRefine;
using cpGoods = PCustomDataType.PGoodsSimple;
using Proto;
using Assets.Scripts.com.game.consts;
using UnityEngine;

namespace Com.Game.Module.FiveRefine
{
    public class FiveRefineRewardView : BaseView<FiveRefineRewardView>
    {
        public override string url
        {
            get
            {
                return "UI/FiveRefine/FiveRefineRewardView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }
        public override ViewType viewType
        {
            get
            {
                return ViewType.NormalView;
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
        /// Three fixed slots found in Init; rewards beyond the third are not shown.
        /// </summary>
        private List<ItemContainer> items;
        private Button btnFree;
        private Button btnDouble;
        private UIWidgetContainer btnClose;
        private GameObject none;
        private GameObject headGO;
        private GameObject winHeadGo;
        GameObject star1;
        GameObject star2;
        GameObject star3;
        private TweenPlay tweenStar1;
        private TweenPlay tweenStar2;
        private TweenPlay tweenStar3;
        private TweenScale tweenScaleTop;
        private UIGrid grid;
        private UILabel txt1;
        private UILabel txt2;
        private string txt1Str;
        private string txt2Str;
        private List<cpGoods> rewardList;
        /// <summary>
        /// Diamond cost of the double reward. It is shown on the double button and checked in
        /// DoubleOnClick.
        /// </summary>
        private int doubleDiam;
        private int panelId;
        /// <summary>
        /// Set by OpenView, run by the button or mask that closes the view, and cleared in
        /// HandleBeforeCloseView.
        /// </summary>
        private Action btnFreeCallBack;
        private Action btnDoubleCallback;
        private bool isShowBtnDamage = true;
        /// <summary>
        /// Caches widgets and hooks the buttons. The plain header shows, while the win header and
        /// the empty-reward marker start hidden.
        /// </summary>
        protected override void Init()
        {
            txt1 = FindInChild<UILabel>("top/txt1");
            txt2 = FindInChild<UILabel>("top/txt2");
            grid = FindInChild<UIGrid>("top/rank_up/body");
            items = new List<ItemContainer>();
            for (int i = 1; i <= 3; i++)
            {
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("top/rank_up/body/item" + i)).initContainer();
                items.Add(item);
            }
            btnClose = FindInChild<UIWidgetContainer>("mask");
            btnFree = FindInChild<Button>("top/rank_up/btn_danbei");
            btnDouble = FindInChild<Button>("top/rank_up/btn_duobei");
            headGO = FindChild("head");
            winHeadGo = FindChild("winHead");
            tweenScaleTop = FindInChild<TweenScale>("winHead");
            star1 = FindChild("winHead/stars/1");
            star2 = FindChild("winHead/stars/2");
            star3 = FindChild("winHead/stars/3");
            tweenStar1 = star1.GetComponent<TweenPlay>();
            tweenStar2 = star2.GetComponent<TweenPlay>();
            tweenStar3 = star3.GetComponent<TweenPlay>();
            headGO.SetActive(true);
            winHeadGo.SetActive(false);
            none = FindChild("top/none");
            none.SetActive(false);
            btnFree.onClick = FreeOnClick;
            btnDouble.onClick = DoubleOnClick;
            btnClose.onClick = CloseOnClick;
        }

        private void FreeOnClick(UnityEngine.GameObject go)
        {
            if (btnFreeCallBack != null)
            {
                btnFreeCallBack();
            }
            CloseView();
        }
        private void DoubleOnClick(UnityEngine.GameObject go)
        {
            // With too few diamonds only a message is shown: the callback does not run and the
            // view stays open.
            if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond) < doubleDiam)
            {
                MessageManager.Show(LanguageManager.GetWord("FiveRefineRewardView_700"));
                return;
            }
            if (btnDoubleCallback != null)
            {
                btnDoubleCallback();    
            }
            CloseView();
        }
        /// <summary>
        /// Closing by the mask counts as taking the free reward, so the free claim is still sent.
        /// </summary>
        private void CloseOnClick(UnityEngine.GameObject go)
        {
            if (btnFreeCallBack != null)
            {
                btnFreeCallBack();
            }
            CloseView();
        }
        /// <summary>
        /// The callbacks are nulled first, so a later close cannot run a stale one. The copy is
        /// left here for every map type except 1 and 4.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            btnFreeCallBack = null;
            btnDoubleCallback = null;
            //防止跳转副本
            if (MapParser.Instance.MapVo.type != 1
                && MapParser.Instance.MapVo.type != 4)
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
            if (panelId > 0)
            {
                Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(panelId);
            }
        }
        /// <summary>
        /// Labels with empty text are hidden. Slots beyond rewardList.Count are hidden; e.g. two
        /// rewards show slots 0 and 1 and hide slot 2, and grid.Reposition then lays out the
        /// visible ones. With no rewards both buttons are hidden and the empty marker shows, so
        /// only the mask can close the view.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(txt1, !string.IsNullOrEmpty(txt1Str));
            NGUITools.SetActive(txt2, !string.IsNullOrEmpty(txt2Str));
            txt1.text = txt1Str;
            txt2.text = txt2Str;
            for (int i = 0; i < items.Count; i++)
            {
                if (i < rewardList.Count)
                {
                    items[i].SetActive(true);
                    uint goodsId = rewardList[i].id;
                    items[i].setGoods(goodsId, 0, true);
                    items[i].setItemCount(rewardList[i].count, true);
                    items[i].SetBind(rewardList[i].bind);
                    items[i].updateGoodsSprite();
                    NGUITools.FindInChild<UILabel>(items[i].gameObject, "name").text = BaseDataMgr.instance.getGoodsVo(goodsId).name;
                }
                else
                {
                    items[i].SetActive(false);
                }

            }
            grid.Reposition();
            if (rewardList.Count > 0)
            {
                btnFree.SetActive(true);
                btnDouble.SetActive(true);
                none.SetActive(false);
                FindInChild<UILabel>("top/rank_up/btn_duobei/reward/num").text = doubleDiam.ToString();
            }
            else
            {
                btnFree.SetActive(false);
                btnDouble.SetActive(false);
                none.SetActive(true);
            }
        }

        /// <summary>
        /// Closes every other view before opening. txt1 shows the energy cost, and txt2 shows the
        /// waves reached, coloured one way once wave has reached waveSum and another way otherwise.
        /// </summary>
        public void OpenView(DungeonTrialRewardMsg_8_42 msg)
        {
            ViewManager.CloseAllView();
            rewardList = msg.goods;
            txt1Str = LanguageManager.GetWord("FiveRefineRewardView_500") + "[00cc2d]" + msg.info.energyCost.ToString() + "[-]";
            string txtColor = msg.info.wave >= msg.info.waveSum ? "[00cc2d]" : "[DB0606]";
            txt2Str = LanguageManager.GetWord("FiveRefineRewardView_600") + txtColor + msg.info.wave + "/" + msg.info.waveSum + "[-]";
            // Sums the counts of all reward goods regardless of id. Counts of 10 and 15 give 25,
            // which GetDoubleSweepPirce turns into the double price.
            uint totalDiam = 0;
            for (int i = 0; i < rewardList.Count; i++)
            {
                totalDiam += rewardList[i].count;
            } 
            doubleDiam = Singleton<FiveRefineMode>.Instance.GetDoubleSweepPirce(totalDiam);
            // Each callback only sends the claim request, with REWARD_FREE or REWARD_DOUBLE.
            btnFreeCallBack = () => 
            { 
                Singleton<FiveRefineMode>.Instance.GetReward(FiveRefineMode.REWARD_FREE);
            };
            btnDoubleCallback = () =>
            {
                Singleton<FiveRefineMode>.Instance.GetReward(FiveRefineMode.REWARD_DOUBLE);
            };
            base.OpenView();
        }

        /// <summary>
        /// Shows caller-supplied rewards, texts, price and callbacks as given. Unlike the message
        /// overload, it does not close other views first.
        /// </summary>
        public void OpenView(List<cpGoods> rewardList, string txt1, string txt2,int doubleDiam, Action btnFreeCallBack, Action btnDoubleCallback, bool isShowBtnDamage=true)
        {
            this.rewardList = rewardList;
            this.btnFreeCallBack = btnFreeCallBack;
            this.btnDoubleCallback = btnDoubleCallback;
            txt1Str = txt1;
            txt2Str = txt2;
            this.isShowBtnDamage = isShowBtnDamage;
            this.doubleDiam = doubleDiam;
            base.OpenView();
        }

        /// <summary>
        /// Plays the header scale tween, then reveals up to three stars: star 1 at once, star 2
        /// after 0.3 s and star 3 after 0.6 s, each with the same sound. When a star's tween
        /// finishes, the matching effect under its gray slot is turned on. A grade of 0 plays only
        /// the header tween.
        /// </summary>
        private void ShowStars(int grade)
        {
            tweenScaleTop.PlayForward();
            if (grade>=1)
            { 
                EventDelegate.Add(tweenStar1.onFinished, () =>
                {
                    FindChild("winHead/stars/gray1/30042").SetActive(true);
                });
                star1.SetActive(true);
                tweenStar1.PlayForward();
                com.game.sound.SoundMgr.Instance.PlayUIAudio("3013");
            }
            if (grade>=2)
            {
                vp_Timer.In(0.3f, () =>
                {
                    EventDelegate.Add(tweenStar2.onFinished, () =>
                    {
                        FindChild("winHead/stars/gray2/30042").SetActive(true);
                    });
                    star2.SetActive(true);
                    tweenStar2.PlayForward();
                    com.game.sound.SoundMgr.Instance.PlayUIAudio("3013",0, true);
                }); 
            }
            if (grade>=3)
            {
                vp_Timer.In(0.6f, () =>
                {
                    EventDelegate.Add(tweenStar3.onFinished, () =>
                    {
                        FindChild("winHead/stars/gray3/30042").SetActive(true);
                    });
                    star3.SetActive(true);
                    tweenStar3.PlayForward();
                    com.game.sound.SoundMgr.Instance.PlayUIAudio("3013",0,true);
                });
            }
        }
    }
}
