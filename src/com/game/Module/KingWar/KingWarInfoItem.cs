/*
 * Binds one row of a ranking list. init caches the row's four labels and puts a head icon on its
 * "head" child, and UpdateItemInfo then fills them from one challenge record and a position
 * number. init must run before UpdateItemInfo, because UpdateItemInfo writes through the cached
 * references.
 */
using UnityEngine;
using PCustomDataType;
using com.game.module.main;

namespace Com.Game.Module.KingWar
{
    public class KingWarInfoItem
    {
        public KingWarInfoItem()
        {

        }
        private UILabel lab_n;
        private UILabel lab_name;
        private UILabel lab_power;
        private UILabel lab_num;
        private HeadSpriteIcon warHead;
        public void init(GameObject go)
        {
            lab_n = NGUITools.FindInChild<UILabel>(go, "lab_n");
            lab_name = NGUITools.FindInChild<UILabel>(go, "lab_name");
            lab_power = NGUITools.FindInChild<UILabel>(go, "lab_power");
            lab_num = NGUITools.FindInChild<UILabel>(go, "lab_num");
            GameObject headGo = NGUITools.FindChild(go, "head");
            // Both components are added only if missing, so running init again on a reused row
            // object keeps its existing UITexture and HeadSpriteIcon.
            headGo.AddMissingComponent<UITexture>();
            warHead = headGo.AddMissingComponent<HeadSpriteIcon>();
        }

        /// <summary>
        /// pos is shown exactly as given; the callers in this view pass index + 1, so the first
        /// record reads "1".
        /// </summary>
        public void UpdateItemInfo(PRoleChallenge data, int pos)
        {
            lab_n.text = pos.ToString();
            lab_name.text = data.name;
            lab_power.text = data.fightpoint.ToString();
            lab_num.text = data.popularity.ToString();
            warHead.SetInfo(data.roleId, data.job, data.turnLvl, data.customIcon, false, false, data.sex, true);
        }
    }
}
