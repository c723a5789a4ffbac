/*
 * Shows two top-up reward panels: a daily panel with three tier toggles and a left grid of the
 * chosen tier's rewards, and a right grid of rewards for cumulative top-up days. Opening the view
 * asks CActivityControl for both lists. The view then redraws from CActivityMode when it raises
 * code 8 (daily tiers) or code 10 (cumulative list), and it patches buttons in place on code 9 or
 * 11, which carry an index. curDailyPayType is the tier index shared by the claim button, the
 * toggles and the left grid. Both grids reuse pooled rows held in static lists, which are emptied
 * when the view closes.
 */
using System;
using System.Collections.Generic;
using Proto;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.debug;
using UnityEngine;

namespace Assets.Scripts.com.game.module.CActivity
{
    internal class LeiChongView : BaseView<LeiChongView>
    {
        public override string url
        {
            get { return "UI/Mall/LeiChongView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsHideMainView
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 436; }
        }

        /// <summary>
        /// Index of the selected daily tier, 0 to 2, matching the toggle names; it starts on the
        /// last of the three tiers, and the claim button reads it to pick which tier's diam to
        /// send.
        /// </summary>
        private byte curDailyPayType = 2;

        private class LeftGrid
        {
            public UIGrid grid;

            /// <summary>
            /// Grows the static pool to the tier's reward count, hides surplus containers, fills
            /// the rest in order, then sets the shared claim button from the tier state. For
            /// example, a pool of 4 with 2 rewards fills containers 0-1 and hides 2-3.
            /// </summary>
            public void SetGrid(PCustomDataType.PDailyPayGrade grade)
            {
                if (leftList == null)
                {
                    leftList = new List<ItemContainer>();
                }
                while (leftList.Count < grade.reward.Count)
                {
                    ItemContainer item = NGUITools.AddMissingChild(grid.gameObject, leftList.Count).AddMissingComponent<ItemContainer>().initContainer();
                    leftList.Add(item);
                }
                for (int i = grade.reward.Count; i < leftList.Count; i++)
                {
                    leftList[i].SetActive(false);
                }

                for (int i = 0; i < grade.reward.Count; i++)
                {
                    leftList[i].SetActive(true);
                    leftList[i].setGoods(grade.reward[i].id, 0, true);
                    leftList[i].setItemCount(grade.reward[i].count, true);
                    leftList[i].updateGoodsSprite();
                }
                grid.Reposition();
                // The button is read from the view singleton, so Init must have run before any
                // grid is filled.
                SetBtn(Singleton<LeiChongView>.Instance.btn_get, grade.state);
            }
        }

        private LeftGrid leftGrid = new LeftGrid();

        /// <summary>
        /// Maps a reward state to the button text and enabled flag, and is shared by the daily
        /// button and every cumulative row; a state other than 0, 1 or 2 leaves the button as it
        /// was.
        /// </summary>
        public static void SetBtn(Button btn, byte state)
        {
            switch (state)
            {
                case 0://不可领
                    btn.label.text = "领取";
                    btn.isEnabled = false;
                    break;
                case 1://可领
                    btn.label.text = "领取";
                    btn.isEnabled = true;
                    break;
                case 2://已领取
                    btn.label.text = "已领取";
                    btn.isEnabled = false;
                    break;
            }
        }

        /// <summary>
        /// One row of the cumulative grid, bound to child objects named icon, name, tips and
        /// btn_get.
        /// </summary>
        private class ItemRight
        {
            private UILabel lab_name;
            public ItemContainer icon;
            public Button btn_get;
            public UISprite tip;

            public ItemRight(GameObject go)
            {
                icon = NGUITools.FindChild(go, "icon").AddMissingComponent<ItemContainer>().initContainer();
                lab_name = NGUITools.FindInChild<UILabel>(go, "name");
                tip = NGUITools.FindInChild<UISprite>(go, "tips");
                btn_get = NGUITools.FindInChild<Button>(go, "btn_get");
                btn_get.onClick = ClickGet;
            }

            private uint _days;

            public uint days
            {
                get { return _days; }
                // Setting days also rewrites the label with the mode's diam, its totalDays
                // progress and this row's target days, so the label stays in step with the claim
                // key.
                set
                {
                    _days = value;
                    lab_name.text = string.Format("累计充值{0}彩贝天数({1}/{2})",
                        Singleton<CActivityMode>.Instance.diam,
                        Singleton<CActivityMode>.Instance.totalDays,
                        days);
                }
            }

            private void ClickGet(GameObject go)
            {
                // The row's days, cast to byte, are the key the claim request sends.
                Singleton<CActivityControl>.Instance.GetTotalPayReward((byte)days);
            }

            /// <summary>
            /// Only the first reward entry is shown, and the tips sprite appears only in state 1,
            /// the claimable state.
            /// </summary>
            public void SetValue(PCustomDataType.PTotalPayGrade vo)
            {
                days = vo.days;
                icon.setGoods(vo.reward[0].id, 0, true);
                icon.setItemCount(vo.reward[0].count, true);
                icon.updateGoodsSprite();
                NGUITools.SetActive(tip, vo.state == 1);
                SetBtn(btn_get, vo.state);
            }
        }

        private class RightGrid
        {
            public UIGrid grid;

            /// <summary>
            /// Pools rows the same way LeftGrid does: rows are added until the pool matches the
            /// list, surplus rows have their icon hidden, and row i takes valueList[i], so the
            /// index passed back with code 11 lines up with rightList.
            /// </summary>
            public void SetGrid(List<PCustomDataType.PTotalPayGrade> valueList)
            {
                if (rightList == null)
                {
                    rightList = new List<ItemRight>();
                }
                while (rightList.Count < valueList.Count)
                {
                    ItemRight item = new ItemRight(NGUITools.AddMissingChild(grid.gameObject, rightList.Count));
                    rightList.Add(item);
                }
                for (int i = valueList.Count; i < rightList.Count; i++)
                {
                    rightList[i].icon.SetActive(false);
                }

                for (int i = 0; i < valueList.Count; i++)
                {
                    rightList[i].icon.SetActive(true);
                    rightList[i].SetValue(valueList[i]);
                }
                grid.Reposition();
            }
        }

        private RightGrid rightGrid = new RightGrid();
        private UIToggle[] tog = new UIToggle[3];
        private UILabel[] lab_tog = new UILabel[3];
        private UISprite[] hhhd_tog = new UISprite[3];
        private Button btn_get;
        private UILabel lab_progress;
        /// <summary>
        /// Static pools shared by the nested grid classes; HandleBeforeCloseView empties them so
        /// the next open builds fresh rows.
        /// </summary>
        private static List<ItemContainer> leftList;
        private static List<ItemRight> rightList;
        protected override void Init()
        {
            btn_get = FindInChild<Button>("btn_get");
            // Claims the selected daily tier by sending that tier's diam value.
            btn_get.onClick = delegate (GameObject o)
            {
                Singleton<CActivityControl>.Instance.GetDailyPayReward(
                    Singleton<CActivityMode>.Instance.dailyPayList[curDailyPayType].diam
                );
            };
            // Toggles are named 0, 1 and 2 under menu, and TogChange parses those names back into
            // the tier index.
            for (int i = 0; i < 3; i++)
            {
                tog[i] = FindInChild<UIToggle>("menu/" + i);
                lab_tog[i] = FindInChild<UILabel>("menu/" + i + "/label");
                tog[i].onStateChange = TogChange;
                hhhd_tog[i] = FindInChild<UISprite>("menu/" + i + "/tips");
            }
            FindInChild<UIGrid>("menu").Reposition();
            leftGrid.grid = FindInChild<UIGrid>("left");
            rightGrid.grid = FindInChild<UIGrid>("right/grid");
            FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };
            lab_progress = FindInChild<UILabel>("progress");
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            if (leftList != null)
            {
                leftList.Clear();
            }
            if (rightList != null)
            {
                rightList.Clear();
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Nothing is drawn here; the grids fill when the mode raises codes 8 and 10 to
            // DataUpdate.
            Singleton<CActivityControl>.Instance.RequestForDailyPaylist();
            Singleton<CActivityControl>.Instance.RequestForGiftTotalPaylist();
        }

        void TogChange(bool state)
        {
            if (state)
            {
                // The toggle's object name is its tier index, since Init found it as menu/i.
                curDailyPayType = byte.Parse(UIToggle.current.gameObject.name);
                leftGrid.SetGrid(Singleton<CActivityMode>.Instance.dailyPayList[curDailyPayType]);
            }
        }

        void UpdateToggle()
        {
            for (int i = 0; i < 3; i++)
            {
                // Tiers missing from the list keep their old label and are logged instead.
                if (Singleton<CActivityMode>.Instance.dailyPayList != null && Singleton<CActivityMode>.Instance.dailyPayList.Count > i)
                {
                    lab_tog[i].text = "累充" + Singleton<CActivityMode>.Instance.dailyPayList[i].diam + "彩贝";
                    NGUITools.SetActive(hhhd_tog[i], Singleton<CActivityMode>.Instance.dailyPayList[i].state == 1);
                }
                else
                {
                    Log.error(this, "每日累充档位数据异常-->" + i);
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<CActivityMode>.Instance.dataUpdated += DataUpdate;
            Singleton<CActivityMode>.Instance.dataUpdatedWithParam += DataUpdateWithParam;
        }

        /// <summary>
        /// Removes the same two handlers RegisterUpdateHandler added, so the mode stops calling
        /// this view.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<CActivityMode>.Instance.dataUpdated -= DataUpdate;
            Singleton<CActivityMode>.Instance.dataUpdatedWithParam -= DataUpdateWithParam;
        }

        public void DataUpdate(object sender, int code)
        {
            if (code == 8)
            {
                UpdateToggle();
                // Progress is hasPay against the diam of the last tier in the list.
                lab_progress.text = string.Format("今日充值进度({0}/{1})",
                    Singleton<CActivityMode>.Instance.hasPay,
                    Singleton<CActivityMode>.Instance
                        .dailyPayList[Singleton<CActivityMode>.Instance.dailyPayList.Count - 1].diam);
                // If the chosen toggle is already on, the grid is redrawn directly; otherwise
                // switching it on runs TogChange, which does the redraw.
                curDailyPayType = FindBestPage();
                if (tog[curDailyPayType].value)
                {
                    leftGrid.SetGrid(Singleton<CActivityMode>.Instance.dailyPayList[curDailyPayType]);
                }
                else
                {
                    tog[curDailyPayType].value = true;
                }
            }
            else if (code == 10)
            {
                rightGrid.SetGrid(Singleton<CActivityMode>.Instance.totalPayList);
            }
        }

        /// <summary>
        /// Scans tiers from highest to lowest and returns the first one with state 1; failing that,
        /// the highest tier with state 0; failing that, the last tier. For example, states [1, 2,
        /// 0] give 0, because a claimable tier wins over a state 0 tier, while [2, 0, 0] give 2 and
        /// [2, 2, 2] give 2.
        /// </summary>
        private byte FindBestPage()
        {
            int maxPage = Singleton<CActivityMode>.Instance.dailyPayList.Count - 1;
            int firstCanReward = -1;

            for (int i = maxPage; i >= 0; i--)
            {
                if (Singleton<CActivityMode>.Instance.dailyPayList[i].state == 1)
                {
                    return (byte)i;
                }
                if (Singleton<CActivityMode>.Instance.dailyPayList[i].state == 0 && firstCanReward == -1)
                {
                    firstCanReward = i;
                }
            }
            if (firstCanReward != -1)
            {
                return (byte)firstCanReward;
            }
            return (byte)maxPage;
        }

        public void DataUpdateWithParam(object sender, int code, object param)
        {
            // Code 9 carries the index of the tier whose toggle tip is hidden; the selection moves
            // to the next tier, or on the last tier the button is set to state 2.
            if (code == 9)
            {
                if (curDailyPayType < Singleton<CActivityMode>.Instance.dailyPayList.Count - 1)
                {
                    curDailyPayType++;
                    tog[curDailyPayType].value = true;
                }
                else
                {
                    SetBtn(btn_get, 2);
                }
                NGUITools.SetActive(hhhd_tog[(int)param], false);
            }
            else if (code == 11)
            {
                // Code 11 carries the rightList index of the claimed row, whose button and tip are
                // updated without a redraw.
                SetBtn(rightList[(int)param].btn_get, 2);
                NGUITools.SetActive(rightList[(int)param].tip, false);
            }
        }
    }
}
