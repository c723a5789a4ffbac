/*
 * Lists the reward items stored for the current treasure event in a scrollable grid inside
 * LordTreasureView's RewardWareHouse panel. LordTreasureView sets go first, then calls
 * HandleAfterOpenView on each warehouse button press, which runs Init and then updateItems.
 */
using Com.Game.Module;
using com.game.module.test;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using com.net.interfaces;
using com.game.consts;

namespace Com.Game.Module.LordTreasure
{
    public class RewardWareHouseView : Singleton<RewardWareHouseView>
    {
        public GameObject go;
        UIGrid grid;
        UIScrollView scrollView;
        GameObject item;
        public RewardWareHouseView()
        {
        }
        /// <summary>
        /// Finds the list, its template row items/0 and that row's icon container. It wires the
        /// close button to hide the panel and turn LordTreasureView's reel camera back on, and it
        /// runs again on every open.
        /// </summary>
        void Init() {
            grid = NGUITools.FindInChild<UIGrid>(go, "items");
            scrollView = NGUITools.FindInChild<UIScrollView>(go, "items");
            item = NGUITools.FindChild(go, "items/0");
            NGUITools.FindChild(item,"icon").AddMissingComponent<ItemContainer>().initContainer();
            NGUITools.FindInChild<Button>(go, "btnClose").onClick=(o) => {
                go.SetActive(false);
                Singleton<LordTreasureView>.Instance.camera.SetActive(true);
            };
        }

        public void HandleAfterOpenView() {
            Init();
            updateItems();
        }

        /// <summary>
        /// Fills rows from LordTreasureMode.StorageList, walking up to the larger of the item count
        /// and the existing row count. It then re-lays the grid and resets the scroll position.
        /// </summary>
        private void updateItems()
        {
            IList<UInt32> arr = Singleton<LordTreasureMode>.Instance.StorageList;
            int len = arr.Count;
            int count = grid.transform.childCount;
            int n = len > count ? len : count;
            GameObject tmp = item;
            GameObject container = grid.gameObject;
            for (int i = 0; i < n; i++)
            {
                // Rows past the existing children are cloned from the template and named by index,
                // while index 0 reuses the template itself. For example, 7 items over 5 rows
                // clones rows 5 and 6.
                if (i + 1 > count)
                {
                    if (i != 0)
                    {
                        tmp = NGUITools.AddChild(container, item);
                    }
                    tmp.name = i.ToString();
                    setInfo(tmp, arr[i]);
                }
                else
                {
                    // Existing rows past the item count are hidden; for example, 3 items over 5
                    // rows hides rows 3 and 4.
                    if (i + 1 > len)
                    {
                        NGUITools.FindChild(container, i.ToString()).SetActive(false);
                    }
                    else
                    {
                        setInfo(NGUITools.FindChild(container, i.ToString()), arr[i]);
                    }
                }
            }
            grid.Reposition();
            scrollView.ResetPosition();
        }

        /// <summary>
        /// Each row shows the item icon with a count of 1 and the item's name in the color
        /// GoodsConst gives for it.
        /// </summary>
        private void setInfo(GameObject go,uint itemId)
        {
            go.SetActive(true);
            ItemContainer icon = NGUITools.FindInChild<ItemContainer>(go,"icon");
            icon.setGoods(itemId,0,true);
            icon.setItemCount(1,true,false,false,1);
            icon.updateGoodsSprite();
            string name, color;
            GoodsConst.GetNameColor(itemId, out name, out color);
            NGUITools.FindInChild<UILabel>(go, "name").text = com.game.utils.ColorUtils.GetColorText(color,name);
        }
    }
}
