/*
 * Renders one row of the lucky-roulette reward log as two NGUI labels: the player's name and a
 * reward line built from localized words, the amount and the item name. Init must run first so
 * that both labels are bound. The row can then be filled from a locally built RouletteRewardLogVO
 * or from a server PLuckyRouletteLog. In both cases the local player's row gets a different
 * color-tag prefix.
 */
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using com.game.consts;
using com.game.data;
using PCustomDataType;

namespace com.game.module.GiftLuckyRoulette
{
    /// <summary>
    /// A SimpleView bound to one cloned log row; Init must find the "name" and "reward" children
    /// before either setInfo overload is called.
    /// </summary>
    public class RouletteRewardLogItem : SimpleView
    {
        RouletteRewardLogVO vo;
        UILabel lab_name;
        UILabel lab_reward;
        public RouletteRewardLogItem() : base()
        {
        }

        protected override void Init()
        {
            lab_name = FindInChild<UILabel>("name");
            lab_reward = FindInChild<UILabel>("reward");
            lab_name.color = ColorConst.WHITE_COLOR;
            lab_reward.color = Color.white;
        }

        public void setInfo(RouletteRewardLogVO vo)
        {
            this.vo = vo;
            // The prefix is an NGUI color tag. It is swapped when the logged name equals the local
            // player's name, so the player's own rows stand out.
            string myselfColor = "[925d3c]";
            if (this.vo.playerName == MeVo.instance.Name) 
                myselfColor = "[96612d]";
            lab_name.text = myselfColor + this.vo.playerName;

            // This fallback word stays as the name when the item table has no entry for the id.
            // Equipment ids are read from the equip table and other ids from the goods table.
            string goodName = LanguageManager.GetWord("RouletteRewardLogItem_300");//getgoodsfail
            if (GoodsConst.IsEquip(vo.goodsID))
            {
                SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(vo.goodsID);
                goodName = equipVo.name;
            }
            else
            {
                SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(vo.goodsID);
                if (goodsVo != null)
                {
                    goodName = goodsVo.name;
                }
            }
            lab_reward.text = myselfColor + LanguageManager.GetWord("RouletteRewardLogItem_100")
                + vo.num + LanguageManager.GetWord("RouletteRewardLogItem_200")
                + goodName;
        }
        /// <summary>
        /// Overload for server log entries. GoodsConst.GetNameColor supplies both the item name and
        /// its color tag, and the "[-]" closes the player color before the item color applies.
        /// </summary>
        internal void setInfo(PLuckyRouletteLog vo)
        {
            string myselfColor = "[9d7354]";
            if (vo.name == MeVo.instance.Name) myselfColor = "[96612d]";
            // The name label always opens with a fixed prefix in its own color before the player's
            // name.
            lab_name.text = "[9d7354]恭喜玩家[-]" + myselfColor + vo.name;

            string goodName;
            string goodColor;
            GoodsConst.GetNameColor(vo.goodsId, out goodName, out goodColor);
            lab_reward.text = myselfColor + LanguageManager.GetWord("RouletteRewardLogItem_100")
                + vo.num + LanguageManager.GetWord("RouletteRewardLogItem_200") + "[-]" + goodColor + goodName;
        }
    }
}
