/*
 * Drives the pet lotto draw screen. Opening sends requset166_1. The view then shows key count,
 * single and ten-draw prices, remaining buys before a guaranteed result, and the free-draw
 * countdown. It also spawns an effect under the default widget. A draw button checks free time,
 * keys and diamonds, plays the effect's draw clip and sends requset166_2 after 2.5 seconds.
 * IsplayEffect blocks further presses until ResetEffect clears it, and PetMode codes 21 and 22
 * refresh the labels and PetView's tips.
 */
using System;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.SystemData;
using com.game.utils;
using com.game.Public.Message;
using com.game.vo;
using UnityEngine;
using com.game.module.test;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.effect;
using com.game.module.Role;
using Com.Game.Module.Role;

namespace Com.Game.Module.Pet
{
    public class PetLottoView : BaseView<PetLottoView>
    {
        #region 自定义变量

        private Button btn_once;
        private Button btn_ten;
        private Button btn_show;
        private UILabel lab_onceCost;
        private UILabel lab_tenCost;
        private UILabel lab_time;
        private UILabel lab_times;
        private UISprite sp_tenIcon;
        private UISprite sp_oneIcon;
        private GameObject go_hhhd;
        private GameObject sp_keyIcon;
        private UIWidget _default;
        /// <summary>
        /// Update compares Time.time with this stamp and only updates the labels once at least one
        /// second has passed since it.
        /// </summary>
        private float time = Time.time;
        /// <summary>
        /// Set by PlayBuyEffect and cleared by ResetEffect; while it is true, draw presses are
        /// ignored.
        /// </summary>
        private bool IsplayEffect = false;

        private ItemContainer item = null;
        /// <summary>
        /// Key count cached by UpdateInfo; Update uses it to decide whether the hhhd marker shows
        /// during the countdown.
        /// </summary>
        private UInt32 num;
        #endregion

        private GameObject EffectMode;
        protected override void Init()
        {
            //1. 读取节点
            btn_once = FindInChild<Button>("btn_one");
            btn_ten = FindInChild<Button>("btn_ten");
            btn_show = FindInChild<Button>("btn_show");
            lab_onceCost = FindInChild<UILabel>("costOne");
            lab_tenCost = FindInChild<UILabel>("costTen");
            lab_time = FindInChild<UILabel>("time");
            lab_times = FindInChild<UILabel>("times");
            sp_tenIcon = FindInChild<UISprite>("costTen/icon");
            sp_oneIcon = FindInChild<UISprite>("costOne/icon");
            //2. 绑定事件
            sp_keyIcon = FindChild("key/icon");
            btn_once.onClick = (o) =>
            {
                PlayBuyEffect(1);
            };
            btn_ten.onClick = (o) =>
            {
                PlayBuyEffect(10);
            };
            btn_show.onClick = (o) =>
            {
                Singleton<PetLottoShowView>.Instance.OpenView();
            };

            //3. 更新其他信息
            SysItemVo sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(100012);
            sp_tenIcon.SetItemIcon(sysItemVo.icon);
            sp_oneIcon.SetItemIcon(sysItemVo.icon);
            _default = this.FindInChild<UIWidget>("default");
            go_hhhd = FindChild("btn_one/hhhd");
        }
        public override void OpenView()
        {
            // Requests lotto data before the base open, so later PetMode updates can refresh the
            // labels.
            Singleton<PetControl>.Instance.requset166_1();
            base.OpenView();
        }
        protected override void HandleAfterOpenView()
        {
            UpdateInfo();
            createEffect();
        }
        public override void Update()
        {
            if (Time.time - time >= 1)
            {
                // While the free time is still ahead of server time, hhhd shows only if keys are
                // held and the label counts down the difference. Once the free time passes, hhhd
                // is always shown and the label reads "免费".
                if (Singleton<PetMode>.Instance.lottoInfo.freeTime > ServerTime.Instance.Timestamp)
                {
                    // The bool cast uses Unity's object check, so a missing or destroyed marker is
                    // skipped.
                    if ((bool)go_hhhd)
                        go_hhhd.SetActive_EX(num != 0);
                    lab_time.text = TimeUtil.GetTimeHhmmss(Singleton<PetMode>.Instance.lottoInfo.freeTime - ServerTime.Instance.Timestamp);
                }
                else
                {
                    if ((bool)go_hhhd)
                        go_hhhd.SetActive_EX(true);
                    lab_time.text = "免费";
                }
            }
        }
        private void UpdateInfo()
        {
            // Reads the key count from the bag and shows it through an ItemContainer added to
            // key/icon if missing.
            num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100012);
            ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(sp_keyIcon).initContainer();
            ic.setGoods(100012);
            ic.labelNumber.text = num.ToString();
            ic.updateGoodsSprite();
            lab_onceCost.text = Singleton<PetMode>.Instance.lottoInfo.price + ")";
            lab_tenCost.text = Singleton<PetMode>.Instance.lottoInfo.price10 + ")";
            lab_times.text = "[e9c984]再购买[129f31]" + Singleton<PetMode>.Instance.lottoInfo.remainTimes + "[e9c984]次必定获得";
            if (Singleton<PetMode>.Instance.lottoInfo.freeTime > ServerTime.Instance.Timestamp)
            {
                lab_time.text = TimeUtil.GetTimeHhmmss(Singleton<PetMode>.Instance.lottoInfo.freeTime - ServerTime.Instance.Timestamp);
            }
            else
            {
                lab_time.text = "免费";
            }
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<PetMode>.Instance.dataUpdated += UpdateHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PetMode>.Instance.dataUpdated -= UpdateHandler;
        }

        private void UpdateHandler(object sender, int code)
        {
            // Codes 21 and 22 re-read the lotto data and also update PetView's tips.
            if (code == 21 || code == 22)
            {
                UpdateInfo();
                Singleton<PetView>.Instance.UpdateTips();
            }
        }

        public void DestroyEffect()
        {
            // Destroys the spawned effect and clears the reference so createEffect can build a new
            // one.
            if (EffectMode != null)
            {
                UnityEngine.Object.Destroy(EffectMode);
                EffectMode = null;
            }
        }
        public void createEffect()
        {

            // Guard that stops repeated opens from spawning a second effect.
            if (EffectMode != null)
                return;
            // The effect arrives in a callback and is parented under _default with its local
            // transform reset. EffectDepth on its EFFECT3 child then ties its layer to _default.
            EffectMgr.Instance.CreateUIEffect("10486", Vector3.zero, null, false, (GameObject obj) =>
            {
                if (obj != null)
                {
                    EffectMode = obj;
                    EffectControler effControl = obj.GetComponent<EffectControler>();
                    if (effControl != null)
                        effControl.Clear();
                    obj.SetActive(true);
                    obj.transform.parent = _default.transform;
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localScale = Vector3.one;
                    NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("NGUI"));
                    EffectDepth effectDepth = NGUITools.AddMissingComponent<EffectDepth>(NGUITools.FindChild(obj.gameObject, "10486(Clone)/EFFECT3"));
                    effectDepth.AddLayer(_default, "TopUI", true, 1);
                }


            });

        }
        private void PlayBuyEffect(byte type)
        {
            //判断钥匙和钻石是否足的一款
            if (IsplayEffect == true) return;
            // isfree means the free time has already passed.
            Boolean isfree = Singleton<PetMode>.Instance.lottoInfo.freeTime < ServerTime.Instance.Timestamp;
            Boolean isenouth = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100012) != 0;
            // A single draw is covered by any key in the bag or by diamonds at price; a ten-draw
            // needs diamonds at price10.
            Boolean iscost = type == 1 ? isenouth ? true : MeVo.instance.diamond >= Singleton<PetMode>.Instance.lottoInfo.price : MeVo.instance.diamond >= Singleton<PetMode>.Instance.lottoInfo.price10;
            // When not free, either draw type needs the cost. When free, only the ten-draw is
            // checked. For example, a free single draw with no keys and no diamonds still goes
            // ahead.
            if (!isfree)
            {
                if (!iscost)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(900001);
                    return;
                }
            }
            else if (type == 10 && !iscost)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(900001);
                return;
            }
            // Plays the draw clip on the effect's first child if it has an Animation.
            if (EffectMode != null && EffectMode.transform.childCount != 0)
            {

                Animation anim = EffectMode.transform.GetChild(0).GetComponent<Animation>();
                if (anim != null)
                {
                    anim.Play("10486_backup02");
                }
            }
            IsplayEffect = true;
            // The request waits 2.5 seconds so the clip plays first; type is 1 or 10 depending on
            // the button.
            vp_Timer.In(2.5f, () =>
            {
                Singleton<PetControl>.Instance.requset166_2(type);
            });
        }
        public void ResetEffect()
        {
            // Cleared before the null check, so presses are re-enabled even when no effect exists.
            IsplayEffect = false;
            if (EffectMode == null) return;
            Animation anim = EffectMode.transform.GetChild(0).GetComponent<Animation>();
            if (anim != null)
            {
                // PlayQueued starts the idle clip after the current clip finishes instead of
                // cutting it off.
                anim.PlayQueued("10486_backup01");
            }
        }
    }

}
