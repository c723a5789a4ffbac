/*
 * Displays one row of the global buff list: name, description, icon and remaining time. SetInfo
 * fills the row either from a real buff's config row or, for the id 999999 entry that
 * GlobalBuffView appends, from the world-level experience bonus, which is labelled permanent and
 * has no countdown. Update counts down the remaining time for real buffs. Tapping the row shows
 * its description panel, and tapping that panel hides it.
 */
using UnityEngine;
using System;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.consts;
using com.game.vo;

namespace com.game.module.main
{
    /// <summary>
    /// 全局BUFF,item
    /// </summary>
    public class GlobalBuffItem : MonoBehaviour
    {
        /// <summary>
        /// 结束时间
        /// </summary>
        private float endTime;
        private SysBuffVo buffVO;
        private UILabel lab_time;
        private UISprite icon;
        private UILabel lab_name;
        private UILabel lab_desc;
        private UIWidgetContainer wc_bg;
        private uint buffId;
        private float lastUpdateTime;

        void Awake()
        {
            lab_name = NGUITools.FindInChild<UILabel>(gameObject, "lab_name");
            lab_desc = NGUITools.FindInChild<UILabel>(gameObject, "desc/lab_desc");
            lab_time = NGUITools.FindInChild<UILabel>(gameObject, "lab_time");
            icon = NGUITools.FindInChild<UISprite>(gameObject, "sp_icon");
            wc_bg = NGUITools.FindInChild<UIWidgetContainer>(gameObject, "desc");
            wc_bg.onClick = (o) =>
                {
                    o.SetActive(false);
                };

            var container = NGUITools.FindInChild<UIWidgetContainer>(gameObject);
            container.onClick = (o) =>
                {
                    wc_bg.SetActive(true);
                };
        }

        void Update()
        {
            // An unfilled item (id 0) and the world-level entry show no countdown.
            if (buffId == 0 || buffId == 999999)
            {
                return;
            }
            // Remaining seconds are computed from endTime against realtimeSinceStartup, so endTime
            // must be on that clock. Convert.ToInt32 rounds to the nearest whole second.
            int surplusTime = Convert.ToInt32(endTime - Time.realtimeSinceStartup);

            if (surplusTime > 0)
            {
                // The label is rewritten at most once per second of Time.time.
                if (Time.time - lastUpdateTime >= 1)
                {
                    lab_time.text = TimeUtil.GetTimeHhmmss(surplusTime);
                    lastUpdateTime = Time.time;
                }
            }
            else
            {
                // An expired buff shows a fixed zero time.
                lab_time.text = "00：00";
            }
        }

        public void SetInfo(Com.Game.Module.Buff.BuffData buff)
        {
            // Items are fetched from a pool by index, so the description panel is hidden on every
            // fill.
            wc_bg.SetActive(false);
            if (buff.id == 999999)
            {
                buffId = 999999;
                lab_name.text = ColorUtils.GetColorText("[00cc2d]", LanguageManager.GetWord("GlobalBuffItem_100") + Singleton<Com.Game.Module.Role.RoleMode>.Instance.WorldLv);
                // Example: world level 60, player level 50 and WorldLvExpAddPercent 2500 are
                // formatted as 60, 10 and "25%".
                lab_desc.text = "[ba926e]" + string.Format(LanguageManager.GetWord("GlobalBuffItem_300"), Singleton<Com.Game.Module.Role.RoleMode>.Instance.WorldLv, Singleton<Com.Game.Module.Role.RoleMode>.Instance.WorldLv - MeVo.instance.Level, Singleton<Com.Game.Module.Role.RoleMode>.Instance.WorldLvExpAddPercent * 0.01 + "%");
                lab_time.text = "永久";
                icon.SetSkillIcon(95300);
            }
            else
            {
                // The buff config is looked up by id and level. endTime is copied so Update can
                // count down.
                buffVO = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                endTime = buff.endTime;
                buffId = buff.id;
                lab_name.text = ColorConst.GreenText(buffVO.name);
                lab_desc.text = "[ba926e]" + buffVO.desc;
                icon.SetSkillIcon(buffVO.res);
            }
        }
    }
}
