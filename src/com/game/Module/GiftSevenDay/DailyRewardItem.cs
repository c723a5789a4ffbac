/*
 * Wraps one daily-reward slot of the seven-day panel. The constructor caches the slot's progress
 * label, reads its title text once into name, and attaches an ItemContainer. SetData writes the
 * progress as (n/max) and shows the first reward of the player's job row using the configured
 * icon.
 */
using com.game.data;
using com.game.module.test;
using com.game.vo;
using Proto;
using Com.Game.Module.Manager;
using UnityEngine;

namespace com.game.module.GiftSevenDay
{
    class DailyRewardItem
    {
        UILabel labReach;
        public ItemContainer itemContainer;
        public string name;
        public DailyRewardItem(GameObject obj)
        {
            labReach = NGUITools.FindInChild<UILabel>(obj, "reach");
            name = NGUITools.FindInChild<UILabel>(obj, "name").text;
            itemContainer = NGUITools.AddMissingComponent<ItemContainer>(obj).initContainer();
        }

        public void SetData(SysSevenDayRewardVo data, PCustomDataType.PSevenDayDailyReward achieve)
        {
            labReach.text = string.Format("({0}/{1})", achieve.n, achieve.max);
            itemContainer.setTipsActive(false);
            // reward is indexed by job minus one, so job 1 reads row 0. Only the first entry of
            // that row is shown: [0] is the goods id and [1] is the count.
            itemContainer.setGoods(data.reward[MeVo.instance.job - 1][0][0], 0, true);
            itemContainer.setItemCount(data.reward[MeVo.instance.job - 1][0][1], true, false, false);
            itemContainer.SetBind(0);
            itemContainer.updateGoodsSprite();
            // These lines run after updateGoodsSprite, so the configured icon atlas and sprite are
            // set last.
            itemContainer.spriteIcon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(data.icon);
            itemContainer.spriteIcon.spriteName = data.icon.ToString();
        }
    }
}
