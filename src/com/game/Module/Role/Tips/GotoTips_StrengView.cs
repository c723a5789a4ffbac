/*
 * Shows a popup comparing the attribute bonus of the current equipment strengthening tier with the
 * next tier, plus a button that jumps to panel 2. GetAtt takes the lowest strengthening level
 * across all equipment positions and walks down to the nearest config row that has attributes. It
 * then walks up to the next such row and counts the positions that already reach it. GetTargetAtts
 * turns each row into the text that Init tints, greys and lays out.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using System.Collections.Generic;
using Com.Game.Module.Role;
using UnityEngine;

namespace com.game.module.Role.Tips
{
    /// <summary>
    /// 前往功能界面(熔炼系统)
    /// </summary>
    class GotoTips_StrengView : BaseView<GotoTips_StrengView>
    {
        public override string url
        {
            get { return "UI/Role/GotoTips_StrengView.assetbundle"; }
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

            string nowAtt, nextAtt;
            GetAtt(out nowAtt, out nextAtt);

            UITable table = FindInChild<UITable>("panel/Table");
            NGUITools.FindInChild<UILabel>(table.gameObject, "attnow").text = ColorConst.Color4Text(nowAtt);
            NGUITools.FindInChild<UILabel>(table.gameObject, "attnext").text = string.Format("[a0a0a0]{0}[-]", nextAtt);
            table.Reposition();
        }

        void OnOk(GameObject go)
        {
            openOtherView(2);
        }

        void openOtherView(int panelId)
        {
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

        /// <summary>
        /// 得到装备熔炼信息
        /// </summary>
        private void GetAtt(out string nowAtt, out string nextAtt)
        {
            // The lowest stren across the positions is the starting tier; with an empty list it
            // stays uint.MaxValue.
            List<PEquipPos> equipList = Singleton<RoleMode>.Instance.equipPos;
            uint strenthstate = uint.MaxValue;
            foreach(PEquipPos ep in equipList)
            {
                if (ep.stren < strenthstate)
                {
                    strenthstate = ep.stren;
                }
            }
            SysStrenthVo vo = null;
            // Looks the level up, steps down, and repeats while the row exists but has no
            // attributes. For example, with lowest stren 7, empty rows 7 and 6, and attributes at
            // row 5, it reads 7, 6 and 5 and ends with strenthstate 4. A missing row ends the loop
            // with vo null.
            do {
                vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(strenthstate);
                strenthstate--;
            } while(vo != null && vo.att.Length == 0);
            nowAtt = GetTargetAtts(vo);

            //下阶熔炼情况
            uint nstrenthstate = strenthstate+1;
            do {
                nstrenthstate++;
                vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(nstrenthstate);
            } while (vo != null && vo.att.Length == 0);

            int num = 0;
            // Counts the positions already at or above the next tier, shown as progress toward it.
            foreach(PEquipPos ep in equipList)
            {
                if(ep.stren >= nstrenthstate)
                {
                    num += 1;
                }
            }
            nextAtt = GetTargetAtts(vo, num);
        }

        /// <summary>
        /// 获取相应装备熔炼等级的属性
        /// </summary>
        private string GetTargetAtts(SysStrenthVo vo, int num = -1)
        {
            // A missing row, or a row with no attributes, gives the fixed fallback text.
            if (vo == null || vo.att.Length == 0)
            {
                return LanguageManager.GetWord("GotoTips_StrengView_100");
            }
            int[][] atts = vo.att;
            string attstr = string.Format(LanguageManager.GetWord("GotoTips_StrengView_200"), vo.strenlvl);
            // num is -1 for the current tier, which gives a blue heading; a count such as 3 with 8
            // positions adds "(3/8)" with 3 in red.
            if(num >= 0)
            {
                attstr += string.Format("({0}/{1})", string.Format("[DB0606]{0}[-]", num)
                            , Singleton<RoleMode>.Instance.equipPos.Count) + "\n";
            }else
            {
                attstr = string.Format("[00aeee]{0}[-]", attstr) + "\n";
            }
            // All six bounds start at 0 so the checks below never read a missing key.
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            dic[PropertyConst.att_p_min] = 0;
            dic[PropertyConst.att_p_max] = 0;
            dic[PropertyConst.att_m_min] = 0;
            dic[PropertyConst.att_m_max] = 0;
            dic[PropertyConst.att_min] = 0;
            dic[PropertyConst.att_max] = 0;
            string newstr = string.Empty;
            foreach (int[]att in atts)
            {
                PropertyConst type = (PropertyConst)att[0];
                if (att[1]==0)
                {
                    continue;
                }
                if(type == PropertyConst.att_p_max || type == PropertyConst.att_p_min || type == PropertyConst.att_m_max || type == PropertyConst.att_m_min || type == PropertyConst.att_max || type == PropertyConst.att_min)
                {
                    dic[type] = att[1];
                    continue;
                }
                else
                    newstr += VoUtils.RoleAttrFormat(type, (uint)att[1], false, true, true, ":", string.Empty, string.Empty, false) + "\n";
            }
            string strend = string.Empty;
            // Only the first pair with a nonzero bound is written, in the order physical, magic,
            // then general; for example, att_m_min 5 and att_m_max 12 give "name:5-12".
            if (dic[PropertyConst.att_p_max] != 0 || dic[PropertyConst.att_p_min] != 0)
                strend = string.Format("{0}:{1}-{2}\n", PlayerConst.getPropertyNameById(PropertyConst.att_p_max), dic[PropertyConst.att_p_min], dic[PropertyConst.att_p_max]);
            else if (dic[PropertyConst.att_m_max] != 0 || dic[PropertyConst.att_m_min] != 0)
                strend = string.Format("{0}:{1}-{2}\n", PlayerConst.getPropertyNameById(PropertyConst.att_m_max), dic[PropertyConst.att_m_min], dic[PropertyConst.att_m_max]);
            else if (dic[PropertyConst.att_max] != 0 || dic[PropertyConst.att_min] != 0)
                strend = string.Format("{0}:{1}-{2}\n", PlayerConst.getPropertyNameById(PropertyConst.att_max), dic[PropertyConst.att_min], dic[PropertyConst.att_max]);

            // The result is the heading, then the range, then the other attributes, one per line.
            return attstr + strend + newstr;
        }
    }
}
