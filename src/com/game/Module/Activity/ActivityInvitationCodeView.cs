/*
 * Shows an invitation-code panel: the player's own code, the inviting friend, rewards for entering
 * a code, and two progress targets with claim buttons. Init finds the child widgets, chooses
 * between a copy button and share buttons, then fills both sections from the ActivityMode
 * singleton's ICode and CodeTargets. OnRegiest and OnRemove add and remove a dataUpdated handler,
 * so code 14 redraws the code section and code 15 redraws the targets. Entering a code or claiming
 * a reward only calls ActivityMode; the panel changes once the model raises its event.
 */
using System;
using UnityEngine;
using com.game.Public.Message;
using Proto;
using com.game.manager;
using PCustomDataType;
using com.game.module.test;
using com.game.data;
using com.game.consts;

namespace Com.Game.Module.Activity
{
    class ActivityInvitationCodeView:SimpleView
    {
        GameObject unfinished, complete;
        UIInput input;
        UILabel labName,code;
        Button btnCopy;
        UIWidgetContainer facebook,line;
        GameObject shareTip,labNameParent;

        public ActivityInvitationCodeView()
        {
        }

        protected override void Init()
        {
            unfinished = FindChild("unfinished");
            complete = FindChild("complete");
            shareTip = FindChild("labs/l4");
            code = FindInChild<UILabel>("code");
            input = FindInChild<UIInput>("input");
            labName = FindInChild<UILabel>("name/name");
            labNameParent = FindChild("name");
            FindInChild<Button>("input/btnOk").onClick = OnInputOk;
            facebook = FindInChild<UIWidgetContainer>("facebook");
            facebook.onClick = ActivityView.fbshareOnClick;
            line = FindInChild<UIWidgetContainer>("line");
            line.onClick = ActivityView.lineShareOnClick;
            line.SetActive(false);
            btnCopy = FindInChild<Button>("btnCopy");
            btnCopy.onClick =OnCopy;
            UILabel labfx = FindInChild<UILabel>("labfx");
            // The copy button and the share widgets never show together; which set is visible
            // depends only on GameConst.IsIdPlayTw().
            if (!GameConst.IsIdPlayTw())
            {
                btnCopy.SetActive(true);
                facebook.SetActive(false);
                line.SetActive(false);
                NGUITools.SetActive(labfx, false);
                shareTip.SetActive(false);
            }
            else
            {
                btnCopy.SetActive(false);
                facebook.SetActive(true);
                line.SetActive(true);
                NGUITools.SetActive(labfx, true);
                shareTip.SetActive(true);
            }

            // Both sections are drawn here so data ActivityMode already holds appears at once;
            // later changes arrive through dataUpdated.
            initCodeData();
            initTargetsData();
        }

        void OnCopy(GameObject obj)
        {
            MessageManager.Show(LanguageManager.GetWord("ActivityInvitationCodeView_100"));
            com.game.AppNet.main.CopyToClickboard(Singleton<ActivityMode>.Instance.ICode.myCode);
        }

        protected override void OnRegiest()
        {
            // Paired with OnRemove; without the removal the singleton would keep calling this
            // handler after the view is gone.
            Singleton<ActivityMode>.Instance.dataUpdated += dataUpdated;
        }

        protected override void OnRemove()
        {
            Singleton<ActivityMode>.Instance.dataUpdated -= dataUpdated;
        }

        void dataUpdated(object sender,int code)
        {
            // Only codes 14 and 15 are handled; any other code is ignored.
            if (code == 14)
            {
                initCodeData();
            }else if(code==15){
                initTargetsData();
            }
        }


        void OnInputOk(GameObject obj)
        {
            // The typed text is sent unchanged; the input area switches to the finished state only
            // after the model raises code 14 with a non-zero friendId.
            Singleton<ActivityMode>.Instance.SetInviteCode(input.value);
        }

        void initCodeData()
        {
            if (Singleton<ActivityMode>.Instance.ICode == null)
                return;

            InviteCodeInfoMsg_89_1 d = Singleton<ActivityMode>.Instance.ICode;
            // A friendId of 0 means no inviter is bound yet: the unfinished part and input show
            // while the complete part and friend name hide; any other value reverses all four.
            unfinished.SetActive(d.friendId == 0);
            input.gameObject.SetActive(unfinished.activeSelf);
            complete.SetActive(!unfinished.activeSelf);
            labNameParent.SetActive(!unfinished.activeSelf);

            labName.text = d.friendName;
            code.text = d.myCode;

            // Three fixed slots item0 to item2; AddMissingComponent adds an ItemContainer on first
            // use and reuses it on redraws. With two rewards, item2 is hidden; rewards past the
            // third are not shown.
            for (int i = 0; i < 3; i++)
            {
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item" + i)).initContainer();
                if (i < d.reward.Count)
                {
                    item.SetActive(true);
                    item.setGoods(d.reward[i].id);
                    item.setItemCount(d.reward[i].count);
                    item.SetBind(d.reward[i].bind);
                    item.updateGoodsSprite();
                }
                else
                { 
                    item.SetActive(false); 
                }
            }
        }

        void initTargetsData()
        {
            // Drawing needs at least two targets; only the first two are used.
            if (Singleton<ActivityMode>.Instance.CodeTargets == null || Singleton<ActivityMode>.Instance.CodeTargets.Count < 2)
                return;
            for (int n = 0; n < 2; n++)
            {
                PInviteCodeTarget t = Singleton<ActivityMode>.Instance.CodeTargets[n];
                uint id = t.targetId;
                SysInviteCodeReward scr = BaseDataMgr.instance.GetDataById<SysInviteCodeReward>(id);
                // The widgets are picked by the reward's type, not by list position, so a type 1
                // target always fills tg1 and complete1.
                GameObject p = FindChild("tg" + scr.type);
                GameObject cp = FindChild("complete" + scr.type);
                // State 2 shows the completed object; state 1 gives a green count and an enabled
                // claim button; any other state gives red and disabled.
                p.SetActive(t.state != 2);
                cp.SetActive(t.state == 2);
                if (p.activeSelf)
                {
                    UILabel count = NGUITools.FindInChild<UILabel>(p, "count/count");
                    // For example n = 3 and sum = 5 give "(3/5)".
                    count.text = string.Format("({0}/{1})", t.n, t.sum);
                    count.color = t.state == 1 ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;
                    UILabel count2 = NGUITools.FindInChild<UILabel>(p, "count/l2");
                    // Type 1 text formats two condition values, every other type only the first.
                    if (scr.type == 1)
                    {
                        count2.text = string.Format(LanguageManager.GetWord("ActivityInvitationCodeView_200"), scr.condition[0], scr.condition[1]);
                    }
                    else {
                        count2.text = string.Format(LanguageManager.GetWord("ActivityInvitationCodeView_300"), scr.condition[0]);
                    }
                    
                    Button btn = NGUITools.FindInChild<Button>(p, "btnGet");
                    btn.InitView();
                    btn.isEnabled = t.state == 1;
                    // Assigning onClick replaces the previous handler, so redraws do not stack
                    // calls; id is declared inside the loop, so each button keeps its own target
                    // id.
                    btn.onClick = (o) => { OnGet(id); };
                    for (int i = 0; i < 2; i++)
                    {
                        ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(p, "item" + i)).initContainer();
                        // Each reward row holds a goods id at index 0 and a count at index 1; two
                        // slots, extras hidden.
                        if (i < scr.reward.Length)
                        {
                            item.SetActive(true);
                            item.setGoods(scr.reward[i][0]);
                            item.setItemCount(scr.reward[i][1]);
                            item.updateGoodsSprite();
                        }
                        else
                        {
                            item.SetActive(false);
                        }
                    }
                }
            }
        }

        void OnGet(uint tagId)
        {
            Singleton<ActivityMode>.Instance.GetInviteCodeReward(tagId);
        }

        private void CopyText(string text)
        {
            // Copies text to the system clipboard through a temporary Unity TextEditor: its
            // content is set, it takes focus, then Copy runs.
            TextEditor e = new TextEditor();
            e.content = new GUIContent(text);
            e.OnFocus();
            e.Copy();
        }

    }
}
