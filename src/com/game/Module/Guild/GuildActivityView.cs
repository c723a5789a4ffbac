/*
 * Fills a scrollable grid with one row per SysGuildListVo record from BaseDataMgr. The scene's
 * "item" child is both the first row and the template that extra rows are cloned from. Rows are
 * never destroyed; surplus rows are only hidden. GuildMode dataUpdated events refresh single rows:
 * UPDATE_QIFU refreshes record 2, and code 74 refreshes record 1. Opening the view also sets
 * GuildMode.openActivityView to true.
 */
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    public class GuildActivityView : BaseView<GuildActivityView>
    {
        private UIGrid grid;

        UIScrollView scrollView;

        List<GuildActivityItem> itemList;
        GameObject itemObj;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        protected override void Init()
        {
            grid = FindInChild<UIGrid>("ScrolView/grid");
            scrollView = FindInChild<UIScrollView>("ScrolView");
            // Every Reposition also resets the scroll view, so each full refresh returns the list
            // to its start.
            grid.onReposition = scrollView.ResetPosition;

            itemList = new List<GuildActivityItem>();
            itemObj = grid.transform.Find("item").gameObject;
            GuildActivityItem item = new GuildActivityItem();
            item.Init(itemObj);
            itemList.Add(item);

            // The template is hidden after being wrapped, and clones made later copy this inactive
            // state.
            itemObj.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            UpdateActivityItems();
            Singleton<GuildMode>.Instance.openActivityView = true;
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += UpdateLuckDiceHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateLuckDiceHandle;
        }

        void UpdateLuckDiceHandle(object sender, int type)
        {
            if(Singleton<GuildMode>.Instance.UPDATE_QIFU == type)
            {
                UpdateActivityItem(2);
            }
            else if (type == 74)
            {
                UpdateActivityItem(1);
            }
        }

        void UpdateActivityItems()
        {
            List<SysGuildListVo> actiVitys = BaseDataMgr.instance.GetDataListByType<SysGuildListVo>();
            if (actiVitys == null)
                return;
            int itemCount = itemList.Count;
            int count = actiVitys.Count;

            // Only the shortfall is cloned. With 1 row and 5 records, 4 clones are added; when
            // there are more rows than records, the count is negative and the loop does not run.
            for (int i = 0; i < count - itemCount; i++)
            {
                GameObject obj = GameObject.Instantiate(itemObj);
                GuildActivityItem item = new GuildActivityItem();
                item.Init(obj);
                obj.name = itemObj.name;
                // Each clone goes under the template's parent with an identity local transform and
                // the NGUI layer, so it lays out like the template.
                obj.transform.parent = itemObj.transform.parent;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localScale = Vector3.one;
                NGUITools.SetLayer(obj, LayerMask.NameToLayer("NGUI"));

                itemList.Add(item);
            }

            for (int i = 0; i < itemList.Count; i++)
            {
                if (i < count)
                {
                    itemList[i].SetInfo(actiVitys[i]);
                }else
                {
                    // Surplus rows are hidden rather than removed, so they can be reused if the
                    // record count grows.
                    itemList[i].guildMemberGameObejct.SetActive(false);
                }
            }
            grid.Reposition();
        }

        void UpdateActivityItem(uint Id)
        {
            // The record is looked up once by id and passed to SetInfo as returned.
            SysGuildListVo actiVitys = BaseDataMgr.instance.GetDataById<SysGuildListVo>(Id);

            for (int i = 0; i < itemList.Count; i++)
            {
                // Only the first visible row whose memberInfo.id matches is refreshed; hidden rows
                // holding an old record are skipped.
                if(itemList[i].memberInfo.id == Id && itemList[i].guildMemberGameObejct.activeSelf)
                {
                    itemList[i].SetInfo(actiVitys);
                    break;
                }
            }
        }
    }
}
