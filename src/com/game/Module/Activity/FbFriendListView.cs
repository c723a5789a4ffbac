/*
 * Shows a paged list of friends to invite and writes the checked ones out for an SDK call. Item
 * objects are pooled: a hidden template from the layout seeds the pool, more copies are made as
 * ActivityMode's friend list grows, and each active item is named after its index. The invite
 * button reads that index back from the name to find the friend, saves ids to a file and names to
 * ActivityMode, then calls the SDK extension. The add-more entry advances ActivityMode's page
 * counter and rebuilds the list.
 */
using System;
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.utils;
using com.game.module.test;
using UnityEngine;
using com.game.data;
using com.game.start;
using System.IO;
using com.game.Main;

namespace Com.Game.Module.Activity
{
    public class FbFriendListView : BaseView<FbFriendListView>
    {
        private Button btnOk;
        public UIScrollView scrollView;
        public UIGrid grid;

        public GameObject baseGridItem;
        private List<GameObject> inviteFriends;
        private Button btnClose;
        private Button btnInvite;
        private GameObject addMore;

        /// <summary>
        /// Set on open and cleared after the first refresh, so loading later pages keeps the
        /// current scroll position.
        /// </summary>
        private bool resetScrollView;

        public override string url
        {
            get { return "UI/Activity/FbInviteFriendList.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            btnClose = this.FindInChild<Button>("btn_close");
            btnClose.onClick = (obj) =>
            {
                CloseView();
            };

            btnInvite = this.FindInChild<Button>("btn_ok");
            btnInvite.onClick = InviteOnClick;

            // The layout's first item serves as the template: it starts hidden and unchecked, and
            // it is also the first pooled entry.
            baseGridItem = FindChild("right_invite/grid/1");
            baseGridItem.SetActive(false);
            baseGridItem.FindInChild<UIToggle>("ckbSelect").value = false;

            inviteFriends = new List<GameObject>();
            inviteFriends.Add(baseGridItem);

            scrollView = this.FindInChild<UIScrollView>("right_invite");
            grid = this.FindInChild<UIGrid>("right_invite/grid");

            addMore = FindChild("right_invite/grid/z");
            // The add-more entry lives in the same grid as the friend items.
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMoreOnClick;
        }

        public override void RegisterUpdateHandler()
        {

        }

        public override void CancelUpdateHandler()
        {

        }

        protected override void HandleAfterOpenView()
        {
            resetScrollView = true;

            // Each opening starts over at page 1.
            Singleton<ActivityMode>.Instance.FbInviteCurPage = 1;
            UpdateInviteInfo();
        }

        private void UpdateInviteInfo()
        {
            List<InviteFriend> temp = Singleton<ActivityMode>.Instance.GetInviteFriends;
            // With no friend list, the items already shown stay unchanged.
            if (temp == null)
            {
                return;
            }
            int count = temp.Count;
            int tempItemCount = inviteFriends.Count;
            // Only grows the pool. When count does not exceed the pool size the loop runs zero
            // times, and surplus items are hidden below. For example, 25 friends with 10 pooled
            // items makes 15 copies.
            for (int i = 0; i < count - tempItemCount; i++)
            {
                GameObject go = UnityEngine.Object.Instantiate(baseGridItem);
                go.transform.parent = grid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;

                // New copies start unchecked.
                go.FindInChild<UIToggle>("ckbSelect").value = false;

                inviteFriends.Add(go);
            }

            for (int i = 0; i < inviteFriends.Count; i++)
            {
                if (i < count)
                {
                    inviteFriends[i].SetActive(true);
                    // The zero-padded name carries the friend's index, so item 7 becomes
                    // item_0007; InviteOnClick parses this back.
                    inviteFriends[i].name = "item_" + i.ToString().PadLeft(4, '0');
                    inviteFriends[i].FindInChild<UILabel>("ckbSelect/label").text = temp[i].name;
                }
                else
                {
                    inviteFriends[i].SetActive(false);
                }
            }

            // Add-more is shown only while the current page is below the total page count.
            addMore.SetActive(Singleton<ActivityMode>.Instance.FbInviteCurPage < Singleton<ActivityMode>.Instance.FbInviteTotalPage);

            grid.Reposition();

            if (resetScrollView)
            {
                scrollView.ResetPosition();
                resetScrollView = false;
            }
        }

        private void AddMoreOnClick(GameObject go)
        {
            if (Singleton<ActivityMode>.Instance.FbInviteCurPage < Singleton<ActivityMode>.Instance.FbInviteTotalPage)
            {
                Singleton<ActivityMode>.Instance.FbInviteCurPage++;
                UpdateInviteInfo();
            }
        }

        private void InviteOnClick(GameObject go)
        {
            string filePath = AppStart.PersistentDataPath + "/fb_to_invite_friend_list.txt";
            List<string> selectIds = new List<string>();
            List<string> selectNames = new List<string>();
            // Walks every grid child, including the add-more entry, and keeps the active ones
            // whose ckbSelect toggle is checked; children without that toggle are skipped.
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                Transform t = grid.transform.GetChild(i);
                if (NGUITools.GetActive(t.gameObject))
                {
                    GameObject toggle = t.gameObject.FindChild("ckbSelect");
                    if (toggle != null && toggle.GetComponent<UIToggle>().value)
                    {
                        // Stripping the prefix recovers the index into GetInviteFriends, so
                        // item_0012 gives 12.
                        int index = int.Parse(t.name.Replace("item_", string.Empty));
                        selectIds.Add(Singleton<ActivityMode>.Instance.GetInviteFriends[index].userid);
                        selectNames.Add(Singleton<ActivityMode>.Instance.GetInviteFriends[index].name);
                    }
                }
            }

            // With nothing checked, a message is shown and no file is written.
            if (selectIds.Count == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("FbFriendListView_100"), MessageManager.ShowType.NORMAL);
                return;
            }

            // Names are joined with the "#@$" separator and ids with commas, and the file is
            // written before the SDK call.
            Singleton<ActivityMode>.Instance.TempInviteUsers = string.Join("#@$", selectNames.ToArray());
            File.WriteAllText(filePath, string.Join(",", selectIds.ToArray()));

            MySDKManager.extFunc("fb_invite_friends", string.Empty);
        }
    }
}
