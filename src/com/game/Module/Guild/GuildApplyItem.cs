/*
 * Shows one pending join application and lets the viewer accept or reject it. Init caches the
 * widgets and binds the two buttons, and SetMemberInfo then fills the row from a PGuildApplyMember
 * and its list index. Each button handler checks GuildMode.CheckPermission. If it passes, the
 * handler opens the waiting view and sends Verify with the stored applicant id, true to accept and
 * false to reject. If it fails, the handler shows a localized message instead.
 */
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Chat;
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    public class GuildApplyItem
    {
        public GameObject guildMemberGameObejct;

        private PGuildApplyMember memberInfo;
        private UILabel labLevel;
        private UILabel labName;
        private UILabel labJob;
        private Button btnCancel;
        private Button btnAccept;

        private int index;
        private UISprite bgSprite;
        //touxian
        private UILabel touxian;
        //titleIcon
        private UISprite touxianSpr;

        public void Init(GameObject obj)
        {
            guildMemberGameObejct = obj;
            initView();
        }

        private void initView()
        {
            btnCancel = NGUITools.FindInChild<Button>(guildMemberGameObejct, "btn_reject");
            btnAccept = NGUITools.FindInChild<Button>(guildMemberGameObejct, "btn_accept");
            labLevel = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "level");
            labName = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "fmlname");
            labJob = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "job");
            bgSprite = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "bg");

            touxian = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "touxian");
            touxianSpr = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "titleIcon");
            btnCancel.onClick = CancelOnClick;
            btnAccept.onClick = AcceptOnClick;
        }

        public void SetMemberInfo(PGuildApplyMember info, int i)
        {
            index = i;
            memberInfo = info;
            labLevel.text = memberInfo.lvl.ToString();
            labName.text = memberInfo.name;
            labJob.text = PlayerConst.GetJobName((byte)memberInfo.job, memberInfo.turnLvl);
            guildMemberGameObejct.SetActive(true);
            // Only one of the text title and the title icon is visible: the label when
            // fightPointTitle is 0, the sprite otherwise.
            NGUITools.SetActive(touxian, info.fightPointTitle == 0);
            NGUITools.SetActive(touxianSpr, info.fightPointTitle != 0);
            if (info.fightPointTitle != 0)
            {
                touxianSpr.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
                // fightPointTitle packs two lookup keys: the tens part and the last digit. For
                // example, 23 looks up (2, 3).
                string title = BaseDataMgr.instance.GetDataById<SysFightPointTitleVo>(info.fightPointTitle / 10, info.fightPointTitle % 10).title.ToString();
                touxianSpr.SetTitleIcon(title);
            }
            // Even indices get one background and odd indices the other, which stripes the list.
            bgSprite.spriteName = index % 2 == 0 ? "diban15" : "diban16";
        }

        void CancelOnClick(GameObject go)
        {
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
                // The waiting view opens before the request goes out, so the pending state is
                // visible while Verify runs with false, which rejects.
                Singleton<WaitingView>.Instance.OpenView();
                Singleton<GuildMode>.Instance.Verify(memberInfo.id, false);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildApplyItem_100"), MessageManager.ShowType.NORMAL);
            }
        }

        void AcceptOnClick(GameObject go)
        {
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
                Singleton<WaitingView>.Instance.OpenView();
                Singleton<GuildMode>.Instance.Verify(memberInfo.id, true);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildApplyItem_200"), MessageManager.ShowType.NORMAL);
            }

        }

        void ChatOnClick(GameObject go)
        {
            // Requests the applicant's role info from ChatMode by the stored id, passing 1.
            Singleton<ChatMode>.Instance.requestChatRoleInfo(memberInfo.id, 1);
        }
    }
}
