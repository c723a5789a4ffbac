/*
 * Renders one guild member row with a grant button. Init caches the widgets and binds the button.
 * SetMemberInfo fills the level, name, office text, VIP sprite and current and historical devotion
 * from a PGuildMember. It also enables the grant button only when GuildMode.CheckPresident returns
 * true. Clicking the button opens the waiting view.
 */
using Com.Game.Module.Guild;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using Assets.Scripts.com.game.consts;
using com.game.vo;
using Com.Game.Module.Waiting;
using com.game.Public.UICommon;

namespace Com.Game.Module.Guild
{
    public class GuildBoxItem
    {
        public GameObject guildMemberGameObejct;

        private PGuildMember memberInfo;
        private UILabel labLevel;
        private UILabel labName;
        private UILabel labOffice;
        private UISprite sprVip;
        private UILabel labHisContri;
        private UILabel labContri;
        private Button btnPresent;

        private int index;
        private UISprite bgSprite;


        public void Init(GameObject obj)
        {
            guildMemberGameObejct = obj;
            initView();
        }

        private void initView()
        {
            labLevel = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "level");
            labName = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "fmlname");
            labOffice = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "office");
            labContri = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "contri");
            labHisContri = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "hiscontri");
            sprVip = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "vip");
            btnPresent = NGUITools.FindInChild<Button>(guildMemberGameObejct, "btn_grant");
            bgSprite = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "bg");

            btnPresent.onClick = PresentOnClick;
        }

        public void SetMemberInfo(PGuildMember info, int i)
        {
            index = i;
            memberInfo = info;
            labLevel.text = memberInfo.lvl.ToString();
            labName.text = memberInfo.name;
            // The raw position is cast to GuildPosition, and GuildMode supplies its display text.
            labOffice.text = Singleton<GuildMode>.Instance.GetPositionStr((GuildPosition)memberInfo.position);
            sprVip.spriteName = UIUtils.GetVipSpriteName(memberInfo.vip);
            labContri.text = memberInfo.devotion.ToString();
            labHisContri.text = memberInfo.totalDevotion.ToString();
            guildMemberGameObejct.SetActive(true);
            // This is checked again on every SetMemberInfo, so a change in the viewer's role shows
            // on the next refresh.
            btnPresent.isEnabled = Singleton<GuildMode>.Instance.CheckPresident();
            // The index is padded to four digits, so 7 becomes "item_0007". Names then sort in
            // index order as strings up to 9999.
            guildMemberGameObejct.name = "item_" + index.ToString().PadLeft(4, '0');
            // Even and odd indices alternate two backgrounds.
            bgSprite.spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
        }

        void PresentOnClick(GameObject go)
        {
            Singleton<WaitingView>.Instance.OpenView();
        }

    }
}
