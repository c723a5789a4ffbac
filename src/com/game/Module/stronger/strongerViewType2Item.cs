/*
 * Builds one strengthen-guide row that has no power figure. The constructor finds the widgets
 * under the given GameObject, stores the entry and fills the row at once. Filling shows the icon,
 * name and description, and uses lvl_section[0] as the minimum player level for the go button.
 * Clicking follows the entry's link_id, with a guild check for some entries.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Pet;
using Com.Game.Module.Role;
using PCustomDataType;
using UnityEngine;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Com.Game.Module.stronger
{
    public class strongerViewType2Item
    {
        private UISprite Icon_Type2;
        private UILabel Name_Type2;
        private UILabel desc_Type2;
        private UILabel lvl_Type2;

        private Button btn_go_Type2;
        public SysStrenthenGuide CurVo;


        public strongerViewType2Item(GameObject go, SysStrenthenGuide vo)
        {
            Icon_Type2 = NGUITools.FindInChild<UISprite>(go, "Icon");
            Name_Type2 = NGUITools.FindInChild<UILabel>(go, "lab_name");
            desc_Type2 = NGUITools.FindInChild<UILabel>(go, "lab_desc");
            lvl_Type2 = NGUITools.FindInChild<UILabel>(go, "lab_lvl");
            btn_go_Type2 = NGUITools.FindInChild<Button>(go, "btn_go");
            CurVo = vo;
            UpdateItem();
        }
        private void UpdateItem()
        {
            if (CurVo.icon[0] == "1")
            {
                Icon_Type2.SetItemIcon(CurVo.icon[1]);
            }
            else
            {
                Icon_Type2.SetCommon(CurVo.icon[1]);
            }
            Name_Type2.text = CurVo.name;
            desc_Type2.text = CurVo.desc;
            // flag is true below lvl_section[0]. The label then shows the unlock-level message and
            // the button is hidden, e.g. a level 30 player against 35.
            bool flag = MeVo.instance.Level < CurVo.lvl_section[0];
            lvl_Type2.text = flag ? string.Format("角色等级{0}开启", CurVo.lvl_section[0]) : string.Empty; ;
            btn_go_Type2.SetActive(!flag);
            btn_go_Type2.label.text = CurVo.link_tips;
            btn_go_Type2.onClick = this.OnClick;
        }
        private void OnClick(GameObject go)
        {
            if (CurVo.link_id[0] == 1)//道具菜单 
            {
                Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(CurVo.link_id[1]);
            }
            else
            {
                // Entries 2003, 2004 and 2006 need a guild. With guildId 0 or less, the player is
                // sent to UI guide 418 and the entry's own link is not followed.
                if(CurVo.id==2003||CurVo.id==2004||CurVo.id==2006)
                {
                    if(MeVo.instance.guildId<=0)
                    {
                        UIGuideConst.openByUIGuideID2(418);
                        return;
                    }
                }
                UIGuideConst.openByUIGuideID2((int)CurVo.link_id[1]);
            }
        }

    }
}
