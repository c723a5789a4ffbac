/*
 * Shows a popup that compares the player's current achievement title with the next one, and offers
 * a button that jumps to panel 226. Init wires the buttons, then fills each row through
 * SetTargetAtts, first for the current level and then for the level above it. SetTargetAtts writes
 * the point requirement, joins the min/max attack bounds into one range line, and lists every
 * other nonzero attribute.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Achievement;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace com.game.module.Role.Tips
{
    /// <summary>
    /// 前往功能界面(成就系统)
    /// </summary>
    class GotoTips_AchievementView : BaseView<GotoTips_AchievementView>
    {
        public override string url
        {
            get { return "UI/Role/GotoTips_AchievementView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }
        
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (o) => { CloseView(); };
            FindInChild<Button>("btn").onClick = OnOk;

            UITable table = FindInChild<UITable>("panel/Table");
            // After SetTargetAtts fills the current-level label, the next line re-wraps that text
            // with Color4Text.
            SetTargetAtts(MeVo.instance.AchieveLvl, NGUITools.FindInChild<UILabel>(table.gameObject, "attnow"), NGUITools.FindInChild<UILabel>(table.gameObject, "now/sp"));
            NGUITools.FindInChild<UILabel>(table.gameObject, "attnow").text = ColorConst.Color4Text(NGUITools.FindInChild<UILabel>(table.gameObject, "attnow").text);
            SetTargetAtts(MeVo.instance.AchieveLvl+1,NGUITools.FindInChild<UILabel>(table.gameObject, "attnext"), NGUITools.FindInChild<UILabel>(table.gameObject, "next/sp"));
            // [a0a0a0]…[-] is NGUI colour markup, which greys the next-level row.
            NGUITools.FindInChild<UILabel>(table.gameObject, "attnext").text = string.Format("[a0a0a0]{0}[-]", NGUITools.FindInChild<UILabel>(table.gameObject, "attnext").text);
            // Runs after both labels change so the table rows lay out by their new text.
            table.Reposition();
        }

        void OnOk(GameObject go)
        {
            openOtherView(226);
        }

        void openOtherView(int panelId)
        {
            // When the panel fails its open-level check, only this popup closes; otherwise every
            // view closes before the guide opens the panel.
            if (OpenLevelLimitManager.CheckOpenState(panelId, true))
            {
                ViewManager.CloseAllView(false);
                UIGuideConst.openByUIGuideID(panelId);
            }
            else
            {
                CloseView();
            }
        }

        private void SetTargetAtts(uint id, UILabel label, UILabel sprite)
        {
            SysAchievementTitleVo vo = BaseDataMgr.instance.GetDataById<SysAchievementTitleVo>(id);
            // An id with no config row shows a fixed text and clears the title label.
            if (vo == null)
            {
                label.text = LanguageManager.GetWord("GotoTips_AchievementView_100");
                sprite.text = null;
                return;
            }
            uint[][] atts = vo.att;
            // All six bounds start at 0 so the range checks below never read a missing key.
            Dictionary<PropertyConst, uint> dic = new Dictionary<PropertyConst, uint>();
            dic[PropertyConst.att_p_min] = 0;
            dic[PropertyConst.att_p_max] = 0;
            dic[PropertyConst.att_m_min] = 0;
            dic[PropertyConst.att_m_max] = 0;
            dic[PropertyConst.att_min] = 0;
            dic[PropertyConst.att_max] = 0;
            string attstr = string.Format(LanguageManager.GetWord("GotoTips_AchievementView_200"), vo.achievement);
            // With 30 of 50 points, the heading gains "(30/50)" with 30 in red; once the points
            // reach 50, the whole heading turns blue instead.
            uint need = Singleton<AchievementMode>.Instance.MyPoint;
            if (need < vo.achievement)
            {
                attstr += string.Format("({0}/{1})", string.Format("[DB0606]{0}[-]"+"", need), vo.achievement) + "\n";
            }
            else
            {
                attstr = string.Format("[00aeee]{0}[-]", attstr) + "\n";
            }

            string newstr = string.Empty;
            foreach (uint[] at in atts)
            {
                PropertyConst type = (PropertyConst)at[0];
                // Each entry is a type and a value; zero values are skipped, so they neither set a
                // bound nor add a line.
                if (at[1] == 0)
                {
                    continue;
                }
                // Min and max attack bounds are held back so each pair can be joined into one
                // range line.
                if (type == PropertyConst.att_p_max || type == PropertyConst.att_p_min || type == PropertyConst.att_m_max || type == PropertyConst.att_m_min || type == PropertyConst.att_max || type == PropertyConst.att_min)
                {
                    dic[type] = at[1];
                    continue;
                }
                else
                    newstr += VoUtils.RoleAttrFormat(type, at[1], false, true, true, ":", string.Empty, string.Empty, false) + "\n";
            }
            // Only the first pair with a nonzero bound is written, in the order physical, magic,
            // then general, under the max property's name; for example, att_p_min 10 and att_p_max
            // 20 give "name:10-20".
            if (dic[PropertyConst.att_p_max] != 0 || dic[PropertyConst.att_p_min] != 0)
                attstr += string.Format("{0}:{1}-{2}\n", PlayerConst.getPropertyNameById(PropertyConst.att_p_max), dic[PropertyConst.att_p_min], dic[PropertyConst.att_p_max]);
            else if (dic[PropertyConst.att_m_max] != 0 || dic[PropertyConst.att_m_min] != 0)
                attstr += string.Format("{0}:{1}-{2}\n", PlayerConst.getPropertyNameById(PropertyConst.att_m_max), dic[PropertyConst.att_m_min], dic[PropertyConst.att_m_max]);
            else if (dic[PropertyConst.att_max] != 0 || dic[PropertyConst.att_min] != 0)
                attstr += string.Format("{0}:{1}-{2}\n", PlayerConst.getPropertyNameById(PropertyConst.att_max), dic[PropertyConst.att_min], dic[PropertyConst.att_max]);
            label.text = attstr + newstr;
            // The title name is coloured by the row's color value.
            sprite.text = ColorUtils.GetEquipColor(vo.color, vo.title_name);
        }
    }
}
