using System;

namespace Assets.Scripts.com.game.utils.Tile
{
    [Serializable]
    public class MapTransferVo
    {
        public int id;//配置id
        public int tx;
        public int ty;

        /// <summary>
        /// x and y, like tar_x and tar_z, are read from thousandths, so 2500 becomes 2.5.
        /// </summary>
        public float x;//传送点
        public float y;

        public int tar_Map;
        public int tar_tx;
        public int tar_ty;
        /// <summary>
        /// 传送dao目标点
        /// </summary>
        public float tar_x;

        public float tar_z;
        /// <summary>
        /// 传送点 阻挡类型
        /// 0: 无阻挡
        /// 1:全部阻挡
        /// 2：左下方阻挡
        /// 3：右下方阻挡
        /// 4：右上方阻挡
        /// 5：左上方阻挡
        /// </summary>
        public int hw;
        /// <summary>
        /// 以上点 阻挡范围
        ///  hwXX 13X14 = 182
        /// </summary>
        public int yl;
        public int wl;

        public int minLevel;
        public int maxLevel;
        public string avatarId;
        public MapTransferVo()
        {

        }
    }
}
