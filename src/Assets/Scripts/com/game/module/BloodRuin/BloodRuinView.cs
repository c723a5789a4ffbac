/*
 * Main blood ruin map. It shows one layer of 15 stages at a time and lets the player page between
 * layer 1 and the layer reached. It also opens the sweep view. Each stage slot is a BloodRuinItem
 * child named by its index and set up once in Init. UpdateView takes every value from
 * BloodRuinMode: the layer's stages, the two cloud overlays that hide later slots, the slot to
 * scroll to and mark with the arrow, the sweep button and the remaining count. Each UPDATE_INFO
 * event redraws the view and jumps back to the current layer.
 */
using UnityEngine;
using com.game.data;
using System.Collections.Generic;
using com.game.manager;
using com.game.consts;
using com.game.vo;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.BloodRuin
{
    public class BloodRuinView : BaseView<BloodRuinView>
    {
        public override string url
        {
            get { return "UI/BloodRuin/BloodRuinView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }
        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.NORMAL; }
        }
        public override bool IsShowMoney
        {
            get { return true; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }
        public override bool IsHideMainView
        {
            get { return true; }
        }

        private UILabel lab_level;
        private UILabel lab_reamin;

        private Button btn_last;
        private Button btn_next;
        private Button btn_1;
        private Button btn_2;
        private Button btn_3;
        private Button btn_4;
        private Button btn_5;

        private Button btn_sweep;

        private GameObject entrys;
        private GameObject yunwu1;
        private GameObject yunwu2;
        private UIScrollView scrollView;
        private List<BloodRuinItem> items;
        private UILabel level;
        private Transform arrow;

        /// <summary>
        /// Layer being viewed, from 1 up to BloodRuinMode.GetCurLevel(); UpdateView(0) resets it to
        /// the current layer.
        /// </summary>
        private uint curLevel;//当前查看的级数的物品

        protected override void Init()
        {
            base.Init();

            lab_level = FindInChild<UILabel>("operate/level/title");
            lab_reamin = FindInChild<UILabel>("lab_reamin");

            btn_last = FindInChild<Button>("operate/btn_last");
            btn_next = FindInChild<Button>("operate/btn_next");
            btn_last.onClick = OnLast;
            btn_next.onClick = OnNext;

            btn_sweep = FindInChild<Button>("lab_reamin/btn_sweep");
            btn_sweep.onClick = OnSweep;

            entrys = FindChild("entrys");

            arrow = NGUITools.FindChild(entrys, "jiantou").transform;
            yunwu1 = NGUITools.FindChild(entrys, "yunwu/yun1");
            yunwu2 = NGUITools.FindChild(entrys, "yunwu/yun2");
            
            scrollView = entrys.GetComponent<UIScrollView>();
            GameObject item = null;
            items = new List<BloodRuinItem>();
            // Expects children named "0" through "14" under entrys, one per stage slot in order.
            for (int i = 0; i < BloodRuinMode.Instance.LevelNum; i++)
            {
                item = NGUITools.FindChild(entrys, i+"");
                BloodRuinItem box = item.AddMissingComponent<BloodRuinItem>();
                items.Add(box);
            }
        }

        private void OnSweep(GameObject go)
        {
            // Checked here so the sweep view does not open with no challenges left.
            if (BloodRuinMode.Instance.RemainTimes <= 0)
            {
                MessageManager.Show("次数不足");
                return;
            }
            BloodRuinSweepView.Instance.OpenView();
        }

        private void OnLast(GameObject go)
        {
            if ( curLevel > 1)
            {
                --curLevel;
                UpdateView(curLevel);
            }
        }
        private void OnNext(GameObject go)
        {
            // Paging stops at the layer the player has reached, so later layers cannot be browsed.
            if (curLevel < BloodRuinMode.Instance.GetCurLevel())
            {
                ++curLevel;
                UpdateView(curLevel);
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            UpdateView();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }

        public override void RegisterUpdateHandler()
        {
            BloodRuinMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            BloodRuinMode.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            switch (code)
            {
                case BloodRuinMode.UPDATE_INFO:
                    UpdateView();
                    break;
            }
        }

        /// <summary>
        /// Level 0 means the layer reached. The arrow is hidden at the start and shown again only
        /// if a slot below reports itself as the marked one.
        /// </summary>
        private void UpdateView(uint level = 0)
        {
            // 设置查看的层级
            arrow.gameObject.SetActive(false);
            if (level == 0)
            {
                curLevel = BloodRuinMode.Instance.GetCurLevel();
            }
            else
            {
                curLevel = level;
            }

            SysMiscClient vo = global::com.game.manager.BaseDataMgr.instance.GetDataById<SysMiscClient>(1073);

            // The sweep button shows when the current stage id divided by 1000 is above the first
            // value of misc config 1073, or equal to it with three stars.
            btn_sweep.gameObject.SetActive_EX(vo.num[0][0] < (BloodRuinMode.Instance.CurLayer / 1000)
                || (vo.num[0][0] == (BloodRuinMode.Instance.CurLayer / 1000)
                && BloodRuinMode.Instance.CurStar == 3));

            lab_level.text = string.Format("第{0}重", curLevel);
            btn_last.SetActive(curLevel > 1);
            btn_next.SetActive(curLevel < BloodRuinMode.Instance.GetCurLevel());

            List<SysAdventure> list = BloodRuinMode.Instance.GetInfo(curLevel);

            uint curLayer = BloodRuinMode.Instance.CurLayer;

            // Cloud 1 hides slots 5 and up, and cloud 2 hides slots 10 and up; cloud 1 is checked
            // first, so it decides when both are on.
            bool yunwu1_state = BloodRuinMode.Instance.IsShowYun(1, curLevel);
            bool yunwu2_state = BloodRuinMode.Instance.IsShowYun(2, curLevel);
            yunwu1.SetActive(yunwu1_state);
            yunwu2.SetActive(yunwu2_state);

            byte curStar = BloodRuinMode.Instance.CurStar;

            // Null when no stage has been played; it is passed as is to each slot.
            SysAdventure curVo = curLayer == 0 ? null : BaseDataMgr.instance.GetDataById<SysAdventure>(curLayer);
            for (int i = 0; i < items.Count; i++)
            {
                if(list.Count> i)
                {
                    BloodRuinItem item = items[i];

                    // UpdateData runs on every slot that has a stage, hidden or not, so a true
                    // result can still move the scroll view and the arrow.
                    bool flag = item.UpdateData(list[i], curVo, curStar) ;
                    if (yunwu1_state && i >= 5)
                    {
                        item.gameObject.SetActive_EX(false);
                    }
                    else if (yunwu2_state && i >= 10)
                    {
                        item.gameObject.SetActive_EX(false);
                    }
                    else
                    {
                        item.gameObject.SetActive_EX(true);
                    }
                    if (flag)
                    {
                        // Clamps the slot's x to −183..337, then shifts the scroll view so the
                        // slot lands at a fixed spot. For example, a slot at x 100 with the scroll
                        // view at x 101 gives 283 and 0, a move of −283.
                        float posX = item.transform.localPosition.x;
                        if(posX>337f)
                        {
                            posX = 337f;
                        }
                        else if(posX<-183f)
                        {
                            posX = -183f;
                        }
                        float tempPos = posX + 183f;
                        float tempPos2 = scrollView.transform.localPosition.x - 101f;
                        scrollView.MoveRelative(new Vector2(-tempPos - tempPos2, 0));

                        // The arrow is re-parented to the marked slot so it moves with it; if
                        // several slots return true, the last one keeps it.
                        arrow.transform.parent = item.transform;
                        arrow.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // Slots past the end of the layer's stage list are hidden, as when the table
                    // holds fewer than 15 stages for a layer.
                    items[i].gameObject.SetActive_EX(false);
                }
            }
            string tips = string.Format("{0}/{1}", BloodRuinMode.Instance.RemainTimes, BloodRuinMode.Instance.MaxTimes);
            // The remaining count shows green while challenges are left and red at zero.
            if (BloodRuinMode.Instance.RemainTimes > 0)
            {
                tips = tips.GreenText();
            }
            else
            {
                tips = tips.RedText();
            }

            lab_reamin.text = tips;
        }
    }
}
