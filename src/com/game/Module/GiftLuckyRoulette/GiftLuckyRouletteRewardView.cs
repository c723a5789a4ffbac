/*
 * Shows the ten goods won by a ten-draw in a full-screen, top-layer popup. Init captures the
 * current activity, places ten icon slots on a circle, and wires the OK and "again" buttons; it
 * then starts the reveal if a reward list is already set. OpenView(list) stores the goods and
 * either replays the reveal in an open view or opens the view, which runs Init. The startPlaying
 * coroutine fills and shows the slots one at a time, and closing stays blocked until the last slot
 * appears. Closing stops the reveal, writes the goods into the mode's reward log under the
 * player's name, and refreshes the roulette view's log.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;

namespace com.game.module.GiftLuckyRoulette {
    public class GiftLuckyRouletteRewardView : BaseView<GiftLuckyRouletteRewardView> {

        /// <summary>
        /// Number of slots, and also the multiplier for the ten-draw price.
        /// </summary>
        private const int ItemCount = 10;

        private GameObject items;
        private TweenRotation pic2tr;
        /// <summary>
        /// False while the reveal is running; both buttons ignore clicks until startPlaying reaches
        /// the last slot.
        /// </summary>
        private bool canClose;

        private List<GameObject> list_items = new List<GameObject>();
        /// <summary>
        /// Goods from the latest ten-draw, set by OpenView before Init or InitItem reads them.
        /// </summary>
        private List<PCustomDataType.PGoodsSimple> reward;

        private PCustomDataType.PLuckyRoulette pvo;
        
        UILabel rouletteNum;
        UILabel linshiNum;
        Button btn_again;

        public override string url {
            get { return "UI/GiftLuckyRoulette/GiftLuckyRouletteRewardView.assetbundle"; }
        }
        public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }

        public override bool isDestroy {
            get {
                return true;
            }
        }

        public override bool IsFullUI {
            get {
                return true;
            }
        }

        protected override void Init() {
            // Keeps a reference to the shared activity object, so the count changes made below
            // also change it in the mode.
            pvo = Singleton<GiftLuckyRouletteMode>.Instance.currRouletteVO;
            this.items = this.FindChild("icon");
            this.pic2tr = FindInChild<TweenRotation>("pic2");

            rouletteNum = this.FindInChild<UILabel>("price");
            updateTimes();

            linshiNum = FindInChild<UILabel>("linshi");
            NGUITools.SetActive(linshiNum, false);
           
            // Type 4 shows an extra label with the ten-draw price; a price of 20 shows 200.
            if (pvo.type == 4) {
                NGUITools.SetActive(linshiNum, true);
                linshiNum.text = LanguageManager.GetWord("GiftLuckyRouletteRewardView_100") + (pvo.price * ItemCount).ToString();
            }

            for (int i = 0; i < ItemCount; i++) {
                // Slots go on a circle of radius 165, starting at the top and moving clockwise 36°
                // per step. i = 0 puts slot 9 at (0, 165); i = 1 puts slot 8 at roughly (97, 133).
                int index = ItemCount - i - 1;
                TweenPosition tp = NGUITools.AddMissingComponent<TweenPosition>(this.FindChild("icon/" + index));

                tp.transform.localScale = new Vector3(0.7f, 0.7f);

                float radian = 360f * i / ItemCount * Mathf.Deg2Rad;
                tp.to.x = 165 * Mathf.Sin(radian);   // X轴位置
                tp.to.y = 165 * Mathf.Cos(radian);   // Y轴位置

                tp.method = UITweener.Method.EaseIn;
                tp.duration = 0.2f;
            }

            this.FindInChild<Button>("btn_ok").onClick = (go) => {
                if (canClose) {
                    CloseView();
                }
            };
            btn_again = this.FindInChild<Button>("btn_again");
            // Enabled when draws are unlimited (limit 0) or at least ten draws remain.
            btn_again.isEnabled = pvo.limit == 0 || pvo.count >= 10;
            this.btn_again.onClick = (go) => {
                if (canClose) {
                    // Returns without sending when isDiamEnough returns false. The callback passed
                    // to it closes this view and the roulette view.
                    if (consts.GoodsConst.isDiamEnough(pvo.price * ItemCount, () => {
                        CloseView();
                        Singleton<TurnPlate.GiftLuckyRouletteView>.Instance.CloseView();
                    }) == false) {
                        return;
                    }
                    // The local count drops by ten right away, so the button state and label
                    // reflect the spend until a server count update overwrites it.
                    pvo.count -= 10;
                    btn_again.isEnabled = pvo.limit == 0 || !(pvo.count < 10);
                    Singleton<GiftLuckyRouletteControl>.Instance.SendOpenTenRoulette(pvo.id);
                    updateTimes();
                }
            };
            // Slots are collected in index order and hidden, so reward[i] is drawn into slot i.
            for (int i = 0; i < ItemCount; i++) {
                GameObject go = this.FindChild("icon/" + i);
                go.SetActive(false);
                list_items.Add(go);
            }
            // When OpenView(list) opened this view, the goods are already set and the reveal
            // starts immediately.
            if (reward != null) {
                InitItem(reward);
            }
        }

        private void updateTimes() {
            // A limit of 0 shows the unlimited text; otherwise the label shows the count and sum.
            if (pvo.limit == 0) {
                rouletteNum.text = LanguageManager.GetWord("GiftLuckyRouletteRewardView_200");
            } else {
                rouletteNum.text = string.Format(LanguageManager.GetWord("GiftLuckyRouletteView_300"), pvo.count, pvo.sum);
            }
        }

        private void CheckItem(int index, Action callback) {
            if (callback != null) {
                sound.SoundMgr.Instance.PlayUIAudio("3005");
                callback();
            }
        }

        private void InitItem(List<PCustomDataType.PGoodsSimple> reward) {
            this.canClose = false;

            this.pic2tr.duration = 0.5f;

            items.SetActive(true);

            if (this.list_items.Count > 0) {
                foreach (GameObject av in this.list_items) {
                    av.SetActive(false);
                }
            }

            // The handle is kept so that HandleBeforeCloseView can stop the reveal.
            task1 = CoroutineManager.StartCoroutine(this.startPlaying(), true);
            
        }

        private void SetTrumpStar(GameObject pet, uint starnum) {
            List<GameObject> list = new List<GameObject>();
            // Hides the seven star children stars/1 to stars/7 of the item.
            for (int i = 0; i < 7; i++) {
                list.Add(NGUITools.FindChild(pet, @"stars/"+(i+1).ToString()));
                list[i].SetActive(false); ;
            }
        }

        public void OpenView(List<PCustomDataType.PGoodsSimple> reward ) {
            this.reward = reward;
            // An open view replays the reveal with the new goods; otherwise OpenView runs Init,
            // which then calls InitItem.
            if (this.IsOpened) {
                InitItem(reward);
            } else {
                this.OpenView();
            }
        }
        CoroutineTask task1;
        effect.EffectControler _effectBgControler;
        protected override void HandleBeforeCloseView() {
            if (_effectBgControler != null) {
                _effectBgControler.Clear(true);
                _effectBgControler = null;
            }
            if (task1!=null)
                CoroutineManager.StopCoroutine( task1);
            vp_Timer.CancelAll("DelayInitItem");
            // Goods are logged from last to first, so reward[0] ends up newest. AddLog keeps 4
            // entries, so only reward[3] down to reward[0] remain.
            for (int i = reward.Count - 1; i >= 0; i--) {
                Singleton<GiftLuckyRouletteMode>.Instance.AddLog(com.game.vo.MeVo.instance.Name,reward[i].id, reward[i].count);
            }
            Singleton<TurnPlate.GiftLuckyRouletteView>.Instance.UpdateRewardLog();
        }

        public override void OnReConnect() {
            CloseView();
        }

        IEnumerator startPlaying() {
            if (this.IsOpened) {
                // Reveals from slot 9 down to 0, which runs clockwise from the top of the circle.
                for (int i = 9; i >= 0; i--) {
                    // Waits one frame before filling each slot.
                    yield return null;
                    GameObject item = list_items[i];
                    ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
                    container.spriteIcon.depth = 1003;
                    uint goodsId = reward[i].id;
                    uint num = reward[i].count;
                    bool isTrump = consts.GoodsConst.IsTrump(goodsId);
                    container.setTipsActive(!isTrump);
                    container.setGoods(goodsId);
                    // Trump goods show no count and get their own trump tips registration.
                    container.setItemCount(isTrump ? 0 : num);
                    container.updateGoodsSprite();
                    if (isTrump) {
                        SetTrumpStar(container.gameObject, num );
                        Singleton<Com.Game.Module.Tips.TipsManager>.Instance.regisetTipsByTrump(goodsId, container,Com.Game.Module.Tips.PopupRule.A_AutoRule);
                    } else {
                        SetTrumpStar(container.gameObject, 0);
                    }

                    TweenPosition tp = item.GetComponent<TweenPosition>();
                    tp.ResetToBeginning();
                    tp.PlayForward();

                    item.SetActive(true);
                    // After 0.15 s of the 0.2 s tween, an effect spawns at the slot's current
                    // position on the TopUI layer.
                    yield return new WaitForSeconds(0.15f);
                    effect.EffectMgr.Instance.CreateUIEffect("30011", Vector3.zero, null, true, (o) => {
                        o.transform.position = tp.transform.position;
                        NGUITools.SetLayer(o, LayerMask.NameToLayer("TopUI"));
                    });
                    // Closing is allowed only once the last slot, index 0, has been shown.
                    if (i == 0) {
                        this.canClose = true;
                    }
                }
            }
        }

        private delegate void CallBack();
    }
}
