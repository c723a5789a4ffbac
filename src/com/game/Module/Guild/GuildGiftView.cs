/*
 * A popup listing guild members who can still be given a gift box, together with the box count
 * against its maximum. On open it draws from GuildMode's cached gift info and first-page member
 * list. If no list is cached, it requests one, shows the waiting overlay, and redraws when
 * GuildMode raises UPDATE_GUILD_MEMBERS2. Member rows are pooled: the template row starts the
 * pool, clones are added when there are more members than rows, and surplus rows are hidden rather
 * than destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using Proto;
using com.game.Public.Message;
using PCustomDataType;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.Guild
{
    public class GuildGiftView : BaseView<GuildGiftView>
    {
        	#region 属性接口

        public override string url
        {
            get { return "UI/Guild/GuildGiftBox.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override int panelID
        {
            get { return 130; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        #endregion
        #region 变量
        private UILabel labNum;
        private Button btnClose;
        private UIGrid memberGrid;
        private UIScrollView memberScrollView;

        private List<GuildBoxItem> memberItemList;
        private GameObject memberItemObj;

        private GameObject memberAddMore;

        /// <summary>
        /// Set on open so that only the first redraw after opening resets the scroll position;
        /// later data updates keep where the list was scrolled.
        /// </summary>
        private bool resetScrollView;

        #endregion

        protected override void Init()
        {
            labNum = FindInChild<UILabel>("num");

            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = (GameObject go) => { CloseView(); };

            memberGrid = FindInChild<UIGrid>("memberlist/ScrolView/grid");
            memberScrollView = FindInChild<UIScrollView>("memberlist/ScrolView");
            memberItemList = new List<GuildBoxItem>();
            // The template row becomes the first pooled item and is hidden here; later clones are
            // copied from it.
            memberItemObj = memberGrid.transform.Find("item").gameObject;
            GuildBoxItem item = new GuildBoxItem();
            item.Init(memberItemObj);
            memberItemList.Add(item);
            memberItemObj.SetActive(false);

            // The "z" entry under the grid acts as the load-more button and is toggled by
            // UpdateBoxInfo.
            memberAddMore = FindChild("memberlist/ScrolView/grid/z");
            memberAddMore.SetActive(false);
            memberAddMore.GetComponent<UIWidgetContainer>().onClick = new UIWidgetContainer.VoidDelegate(MemberAddMoreOnClick);
            
        }

        protected override void HandleAfterOpenView()
        {
            resetScrollView = true;
            UpdateBoxInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += UpdateBoxHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateBoxHandle;
        }

        private void UpdateBoxHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_GUILD_MEMBERS2 == type)
            {
                UpdateBoxInfo();
            }
        }

        private void MemberAddMoreOnClick(GameObject go)
        {
            // Requests the member list with argument 1 and shows the waiting overlay until the
            // data comes back.
            Singleton<GuildMode>.Instance.GetMemberList(1);
            Singleton<WaitingView>.Instance.OpenView();
        }

        private void UpdateBoxInfo()
        {
            GuildWelfareMsg_31_45 msg = Singleton<GuildMode>.Instance.GiftInfo;
            if (msg != null)
            {
                labNum.text = string.Format(LanguageManager.GetWord("GuildGiftView_100"), msg.boxCount, msg.boxCountMax);
            }

            GuildBoxRoleMsg_31_53 msg2 = Singleton<GuildMode>.Instance.GetGuildMembers(1);
            if (msg2 == null)
            {
                // With no cached list, it sends the request and stops; the redraw comes later
                // through UpdateBoxHandle.
                MemberAddMoreOnClick(null);
                return;
            }
            List<PGuildMember> allMemberList = new List<PGuildMember>();
            List<ulong> grantRoles = Singleton<GuildMode>.Instance.GrantRoles;
            // Leaves out members whose id is in GrantRoles. For example, 10 members with 3 of them
            // listed there gives 7 rows.
            for (int i = 0; i < msg2.list.Count; i++)
            {
                if (!grantRoles.Contains(msg2.list[i].id))
                    allMemberList.Add(msg2.list[i]);
            }
            
            int allCount = allMemberList.Count;
            int status = memberItemList.Count;

            // Clones only the shortfall. For 7 members and a pool of 1, six clones are made; with
            // a pool of 9, none are made and rows 7 and 8 are hidden below.
            for (int i = 0; i < allCount - status; i++)//克隆多余的item
            {
                GameObject clone = GameObject.Instantiate(memberItemObj);
                clone.gameObject.name = memberItemObj.gameObject.name;
                clone.transform.parent = memberItemObj.transform.parent;
                clone.transform.localPosition = Vector3.zero;
                clone.transform.localRotation = Quaternion.identity;
                clone.transform.localScale = Vector3.one;
                GuildBoxItem mbitem = new GuildBoxItem();
                mbitem.Init(clone);
                memberItemList.Add(mbitem);
            }

            for (int i = 0; i < memberItemList.Count; i++)
            {
                if (i < allCount)
                {
                    memberItemList[i].SetMemberInfo(allMemberList[i],i);
                }
                else
                {
                    memberItemList[i].guildMemberGameObejct.SetActive(false);
                }
            }

            //allMemberList减去正在领取的人
            memberAddMore.SetActive(msg2.page < msg2.sum);
            // The load-more entry shows only while page is below sum. Repositioning runs after
            // every row has been toggled, so the grid lays out only the active ones.
            memberGrid.Reposition();
            if (resetScrollView)
            {
                memberScrollView.ResetPosition();
                resetScrollView = false;
            }
        }

    }
}
