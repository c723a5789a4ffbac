/*
 * Renders one rank-reward row of the competitive ranking panel from a SysListActivityVo config row
 * and the selected CompeteRankVo. Ranks 1 to 3 show the role holding that place, with medal
 * sprites. Other rows show the row's name and a button that requests the rank info. In both cases
 * the drop list fills one main ItemContainer and a grid with the rest.
 */
using com.game.module.test;
using com.game.data;
using com.game.manager;
using System;
using UnityEngine;
using Assets.Scripts.com.game.module.Activity;

namespace Com.Game.Module.Activity
{
    public class RankRewardItem : MonoBehaviour
    {
        private Boolean isInited;

        private UILabel lab_rank;
        private UILabel lab_name;
        private UILabel lab_lvl;
        private UILabel lab_conditions;

        private UISprite rank;
        private ItemContainer item;
        private UISprite itemBg;

        private UIGrid grid_items;
        private Button btn_rank;

        /// <summary>
        /// Looks up the child widgets once and creates the main ItemContainer on the "item" child.
        /// </summary>
        public void Init()
        {
            if (!isInited)
            {
                isInited = true;

                lab_rank = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_rank");
                lab_name= NGUITools.FindInChild<UILabel>(this.gameObject, "lab_name");
                lab_lvl = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_lvl");
                lab_conditions = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_conditions");

                rank = NGUITools.FindInChild<UISprite>(this.gameObject, "rank");
                item = NGUITools.AddMissingComponent<ItemContainer>(gameObject.FindChild("item")).initContainer();
                itemBg = NGUITools.FindInChild<UISprite>(this.gameObject, "bg");

                grid_items = NGUITools.FindInChild<UIGrid>(this.gameObject, "items/grid_items");
                btn_rank = NGUITools.FindInChild<Button>(this.gameObject, "btn_rank");
            }
        }

        public void UpdateData(SysListActivityVo vo,CompeteRankVo selectVo)
        {
            Init();
            switch (vo.rank)
            {
                case 1:
                case 2:
                case 3:
                    // Shows a role only if the list reaches this rank, so rank 3 needs at least 3
                    // roles; otherwise the row shows no name and "暂无".
                    if (selectVo.rankRole.Count > vo.rank - 1)
                    {
                        PCustomDataType.PRankActivityRole prole = selectVo.rankRole[vo.rank - 1];
                        lab_name.text = prole.roleName;
                        lab_lvl.text = "等级：" + prole.lvl;
                    }
                    else
                    {
                        lab_name.text = string.Empty;
                        lab_lvl.text = "暂无";
                    }
                    
                    lab_rank.text = string.Empty;

                    // Sprite names are built from the rank, so rank 2 uses "pm_2" and "dw_2";
                    // other rows use "dw_4".
                    rank.spriteName = "pm_" + vo.rank;
                    itemBg.spriteName = "dw_" + vo.rank;
                    itemBg.MakePixelPerfect();

                    btn_rank.SetActive(false);
                    break;
                default:
                    lab_name.text = string.Empty;
                    lab_lvl.text = string.Empty;
                    lab_rank.text = vo.name;

                    rank.spriteName = string.Empty;
                    itemBg.spriteName = "dw_4";
                    itemBg.MakePixelPerfect();

                    btn_rank.SetActive(true);
                    // The handler is reassigned on every update, so it captures the current
                    // selectVo.
                    btn_rank.onClick = delegate(GameObject o)
                    {
                        Singleton<ActivityControl>.Instance.RequestRankInfo((UInt16)selectVo.info.rankType);
                    };
                    break;
            }

            SysDrop drop = BaseDataMgr.instance.GetDropVo(vo.reward);
            uint[][] drops = drop.drop_list;

            // The first drop goes into the main item and the rest into the grid, so with 3 drops
            // the grid gets 2 entries, each reading drops[i + 1]. Each drop row passes its [0] and
            // [1] values to SetItem.
            var list = VoUtils.GetGameObjList(grid_items, drops.Length - 1);
            item.SetItem(drops[0][0], drops[0][1], true);

            for (int i = 0; i < list.Count; i++)
            {
                GameObject im = list[i].FindChild("item");

                var c = NGUITools.AddMissingComponent<ItemContainer>(im).initContainer();
                c.SetItem(drops[i + 1][0], drops[i + 1][1], true);
            }
        }
    }
}
