/*
 * Builds the weekly activity timetable from the SysWeekActivityVo config list, one WeekItem row
 * per entry, and scrolls to the row whose slot holds the current server time. Init keeps the
 * prefab row as the first WeekItem and resets the shared clock cache. Each open runs updateInfos,
 * which fills or clones rows and then calls Reposition; the grid's onReposition callback then runs
 * setPos to scroll. Both the slot search and the row open test compare each entry with the next
 * one, so entries are expected in ascending start-time order.
 */
using com.game.manager;
using com.game.data;
using com.game.module.test;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Week
{
    class WeekView : BaseView<WeekView>
    {

        private List<SysWeekActivityVo> listVos;
        private UIGrid gridItems;
        private UIScrollView svItems;

        GameObject goTemplate;

        private List<WeekItem> listWeekItems = new List<WeekItem>();
        private bool isInited;

        public override bool IsLazyUI
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.NORMAL;
            }
        }

        protected override void Init()
        {
            // The config list is fetched only while the field is null and is kept across re-inits.
            listVos = listVos ?? BaseDataMgr.instance.GetDataListByType<SysWeekActivityVo>();
            goTemplate = FindChild("items/Grid/item");
            WeekItem tmpWeekItem = new WeekItem();
            tmpWeekItem.Init(goTemplate);
            listWeekItems.Add(tmpWeekItem);

            WeekItem.dt = DateTime.MinValue; //必须放在setData之前调用

            gridItems = FindInChild<UIGrid>("items/Grid");
            svItems = FindInChild<UIScrollView>("items");

            gridItems.onReposition = setPos;

            FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
            {
                CloseView();
            };
        }

        /// <summary>
        /// Runs after each grid reposition. If all active rows fit inside the panel height, nothing
        /// scrolls. Otherwise it finds the first entry that starts at or before now and whose next
        /// entry starts later, or the final entry. If no entry has started yet, it falls back to
        /// row 0.
        /// </summary>
        void setPos()
        {
            float listViewH = svItems.panel.height;
            float cellHeight = gridItems.cellHeight;
            int activeChildCount = global::com.game.utils.Tools.getActiveChildCount(gridItems.gameObject);
            if (activeChildCount * cellHeight <= listViewH)
            {
                return;
            }
            int count = listVos.Count;
            uint minIndex = 0;

            for (uint i = 0; i < count; i++)
            {
                SysWeekActivityVo vo = listVos[(int)i];
                DateTime dt = global::com.game.utils.TimeUtil.GetTime(global::com.game.module.SystemData.ServerTime.Instance.Timestamp);
                int time = dt.Hour * 3600 + dt.Minute * 60 + dt.Second;
                if (vo.id <= time)
                {
                    if (i == count - 1)
                    {
                        minIndex = i;
                    }
                    else
                    {
                        SysWeekActivityVo voNext = listVos[(int)i + 1];
                        if (voNext.id > time)
                        {
                            minIndex = i;
                            break;
                        }
                    }
                }
            }

            // The row's offset is scrolled only by the part beyond one panel height. E.g.
            // cellHeight 60, panel height 300 and minIndex 8 give moveX 480 and a relative move of
            // 180.
            float moveX = minIndex * cellHeight;
            if (moveX <= listViewH)
            {
                return;
            }

            svItems.MoveRelative(new Vector2(0, moveX - listViewH));
        }

        protected override void HandleAfterOpenView()
        {
            updateInfos();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }

        public override void Clear()
        {

        }

        /// <summary>
        /// Resets the scroll, then walks up to the larger of the data count and the row count.
        /// Indexes past the existing rows are cloned from the template and filled, rows past the
        /// data are hidden, and the rest are refilled. E.g. 10 entries and 1 row give 9 clones.
        /// </summary>
        private void updateInfos()
        {
            svItems.ResetPosition();

            int countData = listVos.Count;
            int countItems = listWeekItems.Count;

            int maxCount = countData > countItems ? countData : countItems;
            for (int i = 0; i < maxCount; i++)
            {
                bool isInstantiate = i + 1 > countItems;
                bool isActive = i + 1 > countData;

                if (isInstantiate)
                {
                    GameObject goCloneItem = NGUITools.AddChild(gridItems.gameObject, goTemplate);
                    goCloneItem.SetActive_EX(true);
                    WeekItem weekItem = new WeekItem();
                    weekItem.Init(goCloneItem);
                    listWeekItems.Add(weekItem);
                    // The next entry marks the end of this row's slot, and the last entry gets
                    // null. i % 2 alternates 0 and 1 from row to row.
                    weekItem.SetInfo(listVos[i], (byte)(i % 2), i + 2 > countData ? null : listVos[i + 1]);
                }
                else
                {
                    if (isActive)
                    {
                        listWeekItems[i].SetActive(false);
                    }
                    else
                    {
                        listWeekItems[i].SetInfo(listVos[i], (byte)(i % 2), i + 2 > countData ? null : listVos[i + 1]);
                    }
                }
            }
            // NGUI's Reposition invokes onReposition, so setPos scrolls only after the layout is
            // final.
            gridItems.Reposition();
        }
    }
}
