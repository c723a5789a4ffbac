using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Arena
{
    /// <summary>
    /// The arena's main page, and the place that says how a tier (段位) is written: its name from
    /// the tier's SysArenaRank row and the label colours it is shown with.
    /// </summary>
    public class ArenaMainView : BaseView<ArenaMainView>
    {
        /// <summary>
        /// A tier; its number is the id of its SysArenaRank row (1 is the lowest).
        /// </summary>
        public enum Dan
        {
        }

        /// <summary>
        /// How a tier's name is shown: with IsChange the label runs a gradient from colorTog (top)
        /// to colorButtom (bottom), otherwise it is colorTog; colorEffect is its outline.
        /// </summary>
        public class DanVo
        {
            public string name = string.Empty;
            public bool IsChange;
            public Color colorTog = Color.white;
            public Color colorButtom = Color.white;
            public Color colorEffect = Color.black;
        }

        public override string url
        {
            get { return "UI/Arena/ArenaMainView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        /// <summary>
        /// The tier's name is that of its SysArenaRank row (empty for a tier the table lacks).
        /// </summary>
        public DanVo GetDanInfo(Dan dan)
        {
            DanVo vo = new DanVo();
            SysArenaRank rank = BaseDataMgr.instance.GetDataById<SysArenaRank>((uint)dan);
            if (rank != null)
            {
                vo.name = rank.name;
            }
            return vo;
        }
    }
}
