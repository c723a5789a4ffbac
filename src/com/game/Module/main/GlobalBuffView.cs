/*
 * Shows the main-screen global buff icon with a count, plus a paged list of the player's global
 * buffs, four per page. UpdateBuffList collects the buffs that VoUtils.IsGlobalBuff accepts and
 * appends an id 999999 entry when the world-level experience bonus is nonzero. It then refreshes
 * the count and the visible page. It reruns on open and whenever BuffMode reports a change to the
 * player's buffs or RoleMode a change of world level, and each such change is rebroadcast as
 * GlobalBuffMode.UPDATE_BUFF. The list panel starts hidden; tapping the icon shows it and tapping
 * its mask hides it.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Buff;
using com.game.module.map;
using com.game.data;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.game.consts;
using com.game.manager;
using Assets.Scripts.com.game.module;
using UnityEngine;

namespace com.game.module.main
{
    /// <summary>
    /// 主界面，全局BOFF界面
    /// </summary>
    public class GlobalBuffView : BaseView<GlobalBuffView>
    {
        /// <summary>
        /// buffICON
        /// </summary>
        List<UISprite> icons = new List<UISprite>();
        GameObject buffListView;
        UISprite listBG;
        Button btn_left;
        Button btn_right;
        ItemAsynCreater buffListCreater;
        UILabel lab_count;
        UILabel lab_page;
        int curPage = 1;
        UIWidgetContainer sp_mask;
        UIWidgetContainer btn_buff;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            btn_buff = FindInChild<UIWidgetContainer>("buffIcon");
            btn_buff.onClick = OnOpenBuffList;
            lab_count = FindInChild<UILabel>("buffIcon/value");
            btn_left = FindInChild<Button>("list/btn_left");
            lab_page = FindInChild<UILabel>("list/page");
            btn_right = FindInChild<Button>("list/btn_right");
            btn_left.onClick = (o) =>
            {
                // The left button stops at page 1.
                if (curPage > 1)
                {
                    curPage--;
                    UpdateList();
                }
            };
            btn_right.onClick = (o) =>
            {
                // The page count is (n + 3) / 4, with a minimum of 1: 9 buffs give 3 pages, and 0
                // buffs still give 1.
                if (curPage < Math.Max(1, (buffVOList.Count + 3) / 4))
                {
                    curPage++;
                    UpdateList();
                }
            };

            buffListView = FindChild("list");
            buffListView.SetActive(false);
            listBG = buffListView.GetComponent<UISprite>();
            sp_mask = FindInChild<UIWidgetContainer>("list/mask");
            sp_mask.onClick = OnHideBuffList;

            // Grid items are built from the grid's child named "0", used as the template.
            buffListCreater = NGUITools.AddMissingComponent<ItemAsynCreater>(NGUITools.FindChild(buffListView, "grid"));
            buffListCreater.itemTemplete = NGUITools.FindChild(buffListCreater.gameObject, "0");
        }

        protected override void HandleAfterOpenView()
        {
            UpdateBuffList();
        }

        public override void RegisterUpdateHandler()
        {
            // Both subscriptions feed DataUpdated. CancelUpdateHandler removes the same two
            // handlers.
            Singleton<Com.Game.Module.Buff.BuffMode>.Instance.dataUpdated += DataUpdated;
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<Com.Game.Module.Buff.BuffMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Both codes rebuild the list first and then forward GlobalBuffMode.UPDATE_BUFF, so
            // listeners hear about the change after the list is current.
            if (code == Singleton<Com.Game.Module.Buff.BuffMode>.Instance.UPDATE_ME_BUFF)
            {
                UpdateBuffList();
                Singleton<GlobalBuffMode>.Instance.DataUpdate(GlobalBuffMode.UPDATE_BUFF);
            }
            else if (code == Singleton<Com.Game.Module.Role.RoleMode>.Instance.UPDATE_WORLD_LV)
            {
                UpdateBuffList();
                Singleton<GlobalBuffMode>.Instance.DataUpdate(GlobalBuffMode.UPDATE_BUFF);
            }
        }

        public override void OpenView()
        {
            base.OpenView();
        }

        List<BuffData> buffVOList;
        /// <summary>
        /// 更新BUFFLIST列表
        /// </summary>
        private void UpdateBuffList()
        {
            buffVOList = MeVo.instance.FindtBuffAll(e =>
                {
                    return VoUtils.IsGlobalBuff(e.pBuff);
                });

            // The world-level bonus joins the list as a BuffData built from a PBuff whose only set
            // field is id 999999. GlobalBuffItem renders that id from RoleMode data.
            if (Singleton<Com.Game.Module.Role.RoleMode>.Instance.WorldLvExpAddPercent != 0)
            {
                buffVOList.Add(new BuffData(new PCustomDataType.PBuff() { id = 999999 }));
            }

            // The count includes the world-level entry when there is one.
            lab_count.text = buffVOList.Count.ToString();
            UpdateList();
        }

        /// <summary>
        /// 打开BUFFLIST列表
        /// </summary>
        /// <param name="go"></param>
        private void OnOpenBuffList(GameObject go)
        {
            buffListView.SetActive(true);
            UpdateList();
        }

        /// <summary>
        /// 更新列表
        /// </summary>
        private void UpdateList()
        {
            // Does nothing while the panel is hidden. OnOpenBuffList calls it again after showing
            // the panel.
            if (!buffListView.gameObject.activeSelf)
            {
                return;
            }

            lab_page.text = curPage + "/" + Math.Max(1, (buffVOList.Count + 3) / 4);

            List<BuffData> list = new List<BuffData>();
            // All pooled items are deactivated first. Then one item is fetched per entry on the
            // current page, by index.
            buffListCreater.SetItemListActive(false);
            for (int i = 0; i < buffVOList.Count; i++)
            {
                // Index i belongs to page i / 4 + 1, so index 5 is on page 2.
                if (i / 4 + 1 == curPage)
                {
                    list.Add(buffVOList[i]);
                }
            }

            for (int i = 0; i < list.Count; i++)
            {
                GlobalBuffItem item = buffListCreater.GetPoolItem<GlobalBuffItem>(i);
                item.SetInfo(list[i]);
            }

            buffListCreater.Reposition();
        }

        /// <summary>
        /// 隐藏BUFF列表
        /// </summary>
        /// <param name="go"></param>
        private void OnHideBuffList(GameObject go)
        {
            // Hiding the panel resets to page 1, so the next opening starts at the first page.
            curPage = 1;
            buffListView.SetActive(false);
        }
    }
}
