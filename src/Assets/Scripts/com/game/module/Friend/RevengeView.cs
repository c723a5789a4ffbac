/*
 * Lists the player's revenge entries in a scrolling grid and lets each one be removed after a
 * confirmation. Show hides the current rows and asks FriendControl for fresh data. The rows are
 * rebuilt from FriendMode.revengeList only when FriendMode raises dataUpdated, which the view
 * listens to between OnRegiest and OnRemove. Rows are pooled grid children: existing ones are
 * reused by position, and new ones are cloned from a hidden template.
 */
using com.game.Public.Confirm;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.Friend;
using Com.Game.Module.Guild;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Friend
{
    public class RevengeView : SimpleView
    {
        /// <summary>
        /// Row prototype that lives under the grid itself, so it counts in the grid's childCount
        /// and GetChild can return it.
        /// </summary>
        private GameObject template;
        private UIGrid grid;
        private UIScrollView scrollView;

        protected override void Init()
        {
            this.template = base.FindChild("panel/grid/0");
            this.template.SetActive(false);
            this.grid = base.FindInChild<UIGrid>("panel/grid");
            this.scrollView = base.FindInChild<UIScrollView>("panel");
        }

        /// <summary>
        /// Codes 7 and 8 both rebuild and reposition the rows, but only 7 also resets the scroll
        /// view to its start, so 8 keeps the current scroll offset. Other codes are ignored.
        /// </summary>
        private void DataUpdate(object send, int code)
        {
            switch (code)
            {
                case 7:
                    {
                        this.UpdateList();
                        this.grid.Reposition();
                        this.scrollView.ResetPosition();
                        return;
                    }
                case 8:
                    {
                        this.UpdateList();
                        this.grid.Reposition();
                        return;
                    }
            }
        }

        /// <summary>
        /// Keeps rows from the previous showing hidden until the requested data arrives and
        /// UpdateList turns them back on.
        /// </summary>
        private void HideAllItems()
        {
            for (int i = 0; i < this.grid.transform.childCount; i++)
            {
                this.grid.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        protected override void OnRegiest()
        {
            base.OnRegiest();
            Singleton<FriendMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdate);
        }

        protected override void OnRemove()
        {
            base.OnRemove();
            // Delegates compare equal by target and method, so this new delegate detaches the one
            // added in OnRegiest.
            Singleton<FriendMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdate);
        }

        public override void Show()
        {
            base.Show();
            this.HideAllItems();
            Singleton<FriendControl>.Instance.RequestRevengeInfo();
        }

        /// <summary>
        /// Entry i of the list is written into grid child i, and the template is cloned when the
        /// grid has no child at that position yet.
        /// </summary>
        private void UpdateList()
        {
            List<PRelationEnemy> revengeList = Singleton<FriendMode>.Instance.revengeList;
            int index = 0;
            for (index = 0; index < revengeList.Count; index++)
            {
                PRelationEnemy element = revengeList[index];
                GameObject itemObj = null;
                if (this.grid.transform.childCount <= index)
                {
                    itemObj = NGUITools.AddChild(this.grid.transform.gameObject, this.template);
                }
                else
                {
                    itemObj = this.grid.transform.GetChild(index).gameObject;
                }
                itemObj.SetActive(true);
                NGUITools.FindInChild<UILabel>(itemObj, "name").text = element.name;
                // An empty or null guild name shows a localized fallback; otherwise the second
                // entry returned by GetGuildNameIcon is shown.
                NGUITools.FindInChild<UILabel>(itemObj, "guilde").text = string.IsNullOrEmpty(element.guildName) ? LanguageManager.GetWord("RevengeView_100") : Singleton<GuildMode>.Instance.GetGuildNameIcon(element.guildName)[1];
                NGUITools.FindInChild<UILabel>(itemObj, "value").text = element.hate.ToString();
                NGUITools.FindInChild<UILabel>(itemObj, "grade").text = element.lvl.ToString();
                NGUITools.FindInChild<UILabel>(itemObj, "powervalue").text = element.fightpoint.ToString();
                // element is declared inside the loop body, so each row's handler captures its own
                // entry; the delete request goes out only from the confirmation's callback.
                NGUITools.FindInChild<Button>(itemObj, "btn").onClick = delegate (UnityEngine.GameObject obj) {
                    ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("RevengeView_300"), element.name), "SELECT_ONE", delegate {
                        Singleton<FriendControl>.Instance.RequestDeleteRevenge(element.roleId);
                    },"", null, "", 0, null);
                };
                // Rows alternate backgrounds by position: index 0 gets liebiaodi1, index 1
                // liebiaodi2, index 2 liebiaodi1 again.
                itemObj.GetComponent<UISprite>().spriteName = (index % 2 == 0) ? "liebiaodi1" : "liebiaodi2";
                HeadSpriteIcon component = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(itemObj, "btn_head/background"));
                component.SetInfo(element.roleId, element.job, 0, element.customIcon, true, false, 1, true);
            }
            // After the loop, index equals the list length, so this hides the child just past the
            // last filled row; e.g. going from 5 entries to 4 hides child 4.
            if (this.grid.transform.childCount > index)
            {
                this.grid.transform.GetChild(index).gameObject.SetActive(false);
            }
        }
    }
}
