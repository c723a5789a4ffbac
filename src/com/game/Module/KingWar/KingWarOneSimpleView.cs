/*
 * Phase one of the King War screen. It shows a 3×3 task board with line rewards, the current
 * challenge target with its inspire bonus and rewards, and buttons that spend bag items to inspire
 * or challenge. Show rebuilds the rewards first, then the tasks, then the challenge panel. Tasks
 * must follow rewards because finishing a task appends to FinishId and updates entries in
 * awardItemS, and InitAwardInfo resets both. Later, DataUpdate rebuilds everything, updates one
 * task, the inspire label or one reward depending on the mode's code, and refreshes the cost
 * labels on goods changes.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Role;
using PCustomDataType;
using UnityEngine;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.module.Role.Goods;
using System.Collections.Generic;
using com.game.module.main;

namespace Com.Game.Module.KingWar
{
    public class KingWarOneSimpleView : SimpleView
    {
        UIGrid award_grid1;
        UIGrid award_grid2;
        GameObject award_ItemMode1;
        GameObject award_ItemMode2;
        UIGrid bag_grid;
        GameObject bag_itemMode;
        UILabel lab_title;
        UILabel lab_name;
        UILabel lab_power;
        UILabel lab_add;
        UILabel lab_guwuCount;
        UILabel lab_warCount;
        UISprite title_icon;
        HeadSpriteIcon warHead;
        GameObject killIcon;
        GameObject challenge;
        GameObject getAward;
        UIGrid award_grid;
        GameObject award_itemMode;
        Button btn_guwu;
        Button btn_go;
        Button btn_add;
        Button btn_get;
        GameObject btn_go_hhhd;


        /// <summary>
        /// Reward slots keyed by their 1-based index in the sorted reward list; task items look
        /// them up through awardpos1 and awardpos2.
        /// </summary>
        public Dictionary<uint,KingWarAwardItem> awardItemS=new Dictionary<uint, KingWarAwardItem>();
        /// <summary>
        /// Task items keyed by task id, which UpdateTaskInfo uses to find the task the mode
        /// reports.
        /// </summary>
        public Dictionary<uint, KingWarTaskItem> bagItemS =new Dictionary<uint, KingWarTaskItem>();
        /// <summary>
        /// Board positions of finished tasks, shared by every reward slot to test its line; a
        /// position added twice does not change the Exists checks.
        /// </summary>
        public List<uint> FinishId=new List<uint>();
        SysMiscClient guwuVo;
        SysMiscClient randomVo;

        public KingWarOneSimpleView()
        {
        }

        protected override void Init()
        {
            // On each row, num[0] holds an item id and a required count: the first row is the cost
            // checked by OnGuWu, the second the cost checked by OnGo and OnAddItme.
            guwuVo = BaseDataMgr.instance.GetDataById<SysMiscClient>(1018);
            randomVo = BaseDataMgr.instance.GetDataById<SysMiscClient>(1019);

            award_grid1 = FindInChild<UIGrid>("award/grid1");
            award_grid2 = FindInChild<UIGrid>("award/grid2");

            // The existing children named "0" and "3" serve as clone templates and are reused as
            // the first slot of each grid, because InitAwardInfo looks children up by index name.
            award_ItemMode1 = FindChild("award/grid1/0");
            award_ItemMode2 = FindChild("award/grid2/3");

            bag_grid = FindInChild<UIGrid>("bag/grid");
            bag_itemMode = FindChild("bag/grid/0");

            lab_title = FindInChild<UILabel>("war/lab_Title");
            lab_name = FindInChild<UILabel>("war/lab_name");
            lab_power = FindInChild<UILabel>("war/lab_power");
            lab_add = FindInChild<UILabel>("war/lab_add");

            challenge = FindChild("war/challenge");
            lab_guwuCount = FindInChild<UILabel>("war/challenge/guwuCount");
            lab_warCount = FindInChild<UILabel>("war/challenge/warCount");

            // The cost icons are set once here; the counts beside them are refreshed by
            // UpdateItemCost.
            FindInChild<UISprite>("war/challenge/guwuCount/typeIcon").SetItemIcon(BaseDataMgr.instance.GetDataById<SysItemVo>(guwuVo.num[0][0]).icon);
            FindInChild<UISprite>("war/challenge/warCount/typeIcon").SetItemIcon(BaseDataMgr.instance.GetDataById<SysItemVo>(randomVo.num[0][0]).icon);

            title_icon = FindInChild<UISprite>("war/lab_Title/icon");
            GameObject war_Icon = FindChild("war/Icon");
            war_Icon.AddMissingComponent<UITexture>();
            warHead = war_Icon.AddMissingComponent<HeadSpriteIcon>();
            killIcon = FindChild("war/Icon/ok");

            award_grid = FindInChild<UIGrid>("war/award/scrollView/grid");
            award_itemMode = FindChild("war/award/scrollView/grid/0");

            btn_guwu = FindInChild<Button>("war/challenge/btn_guwu");
            btn_go = FindInChild<Button>("war/challenge/btn_go");
            btn_go_hhhd = FindChild("war/challenge/btn_go/hhhd");
            btn_add = FindInChild<Button>("war/challenge/btn_add");

            getAward = FindChild("war/getAward");
            btn_get = FindInChild<Button>("war/getAward/btn_get");

            btn_guwu.onClick = OnGuWu;
            btn_go.onClick = OnGo;
            btn_add.onClick = OnAddItme;
            btn_get.onClick = OnGetAward;
        } 

        public override void Show()
        {
            base.Show();
            InitAwardInfo();
            InitTaskInfo();
            InitWarInfo();
        }

        /// <summary>
        /// Reuses the child named after the index or clones the template, so a rebuild does not
        /// duplicate rows; task i becomes board position i + 1.
        /// </summary>
        void InitTaskInfo()
        {
            bagItemS.Clear();
            List<PKeyValue> listTask = KingWarMode.Instance.aptitude;
            for (int i = 0; i < listTask.Count; i++)
            {
                GameObject d = NGUITools.FindChild(bag_grid.gameObject, i.ToString());
                if (d == null)
                {
                    d = NGUITools.AddChild(bag_grid.gameObject, bag_itemMode);
                    d.name = i.ToString();
                }

                SysKingTask vo = BaseDataMgr.instance.GetDataById<SysKingTask>(listTask[i].key);
                d.FindInChild<UILabel>("lab_desc").text = vo.desc;
                KingWarTaskItem task = new KingWarTaskItem();
                task.Init(d, vo, (uint)(i + 1));
                task.UpdateTaskItemInfo(listTask[i].val);
                // A finished task updates its row reward and its column reward; FinishId grows
                // first so the current task counts toward both lines.
                if (task.IsFinish)
                {
                    FinishId.Add(task.pos);
                    awardItemS[task.awardpos1].UpdateAwardItemInfo(FinishId);
                    awardItemS[task.awardpos2].UpdateAwardItemInfo(FinishId);
                }
                // bagItemS is cleared on entry, so Add only collides if the task list repeats an
                // id.
                bagItemS.Add(listTask[i].key, task);
            }

            bag_grid.Reposition();
        }

        void UpdateTaskInfo()
        {
            // Handles code 15: the mode carries one task id and its new progress, and only that
            // task and its two line rewards are refreshed.
            ushort taskId = KingWarMode.Instance.taskId;
            uint taskPro = KingWarMode.Instance.taskProgress;

            KingWarTaskItem task = bagItemS[taskId];

            task.UpdateTaskItemInfo(taskPro);
            if (task.IsFinish)
            {
                FinishId.Add(task.pos);
                awardItemS[task.awardpos1].UpdateAwardItemInfo(FinishId);
                awardItemS[task.awardpos2].UpdateAwardItemInfo(FinishId);
            }

        }

        void InitAwardInfo()
        {
            awardItemS.Clear();
            FinishId.Clear();
            List<PKvt> listAward = KingWarMode.Instance.taskReward;
            // Sorts ascending by key so index i becomes slot i + 1; the unsigned difference is
            // cast to int, so keys 2 and 5 compare as -3.
            listAward.Sort((o2, o1) => (int)(o2.key - o1.key));
            for (int i = 0; i < listAward.Count; i++)
            {
                // The first three entries go to grid1 as row rewards, the rest to grid2 as column
                // rewards; names continue from the index, so grid2 children start at "3".
                GameObject gridGp = i < 3 ? award_grid1.gameObject : award_grid2.gameObject;
                GameObject temGp = i < 3 ? award_ItemMode1 : award_ItemMode2;
                GameObject d = NGUITools.FindChild(gridGp, i.ToString());
                if (d == null)
                {
                    d = NGUITools.AddChild(gridGp.gameObject, temGp);
                    d.name = i.ToString();
                }
                KingWarAwardItem item = new KingWarAwardItem();
                item.init(d, listAward[i]);
                // FinishId is empty here, so no slot starts claimable; claimed or gray depends
                // only on the accomplish list until InitTaskInfo fills in finished lines.
                item.UpdateAwardItemInfo(FinishId);
                awardItemS.Add((uint)(i + 1), item);

            }
        }

        void InitWarInfo()
        {
            btn_go_hhhd.SetActive(KingWarMode.Instance.KingWarTips);

            // Loads the config for the next rank: nobility 2 loads SysKing id 3, whose id also
            // selects the title sprite "jw_03".
            SysKing kingVo = BaseDataMgr.instance.GetDataById<SysKing>((uint)(KingWarMode.Instance.nobility + 1));


            title_icon.spriteName = "jw_0" + kingVo.id;
            lab_title.text = kingVo.name + "挑战";

            List<PRoleChallenge> challengeObj = KingWarMode.Instance.challengeObject;
            // Only the first challenge target is shown; with none, the name, power and head keep
            // their previous values.
            if (challengeObj != null && challengeObj.Count > 0)
            {
                var chaVo = challengeObj[0];
                lab_name.text = chaVo.name;
                lab_power.text = "战力：" + chaVo.fightpoint;
                warHead.SetInfo(chaVo.roleId, chaVo.job, chaVo.turnLvl, chaVo.customIcon, false, false, chaVo.sex, true);
            }

            // inspire is divided by 100 for display, so 2500 shows as 25%.
            lab_add.text = string.Format("鼓舞加成:{0}%", KingWarMode.Instance.inspire / 100);

            SysDrop dropVo = BaseDataMgr.instance.GetDropVo(kingVo.challenge_reward);
            uint[][] drop_list = dropVo.drop_list;
            List<GameObject> awardlist = VoUtils.GetGameObjList(award_grid, drop_list.Length);
            for (int i = 0; i < awardlist.Count; i++)
            {
                ItemContainer item = awardlist[i].AddMissingComponent<ItemContainer>().initContainer();
                item.SetItem(drop_list[i][0], drop_list[i][1], true);
            }

            // Once a result exists, the challenge controls are hidden and the claim panel and kill
            // mark are shown.
            challenge.SetActive(!KingWarMode.Instance.isResult);
            getAward.SetActive(KingWarMode.Instance.isResult);
            killIcon.SetActive(KingWarMode.Instance.isResult);

            UpdateItemCost();
        }

        void UpdateItemCost()
        {
            uint itemCostCount = GoodsMode.Instance.getGoodsCountInBag(guwuVo.num[0][0]);
            // Uses NGUI color tags: the owned count is red when below the cost and green
            // otherwise, so owning 1 of 3 shows a red 1 followed by /3.
            var tmpColor = itemCostCount < guwuVo.num[0][1] ? "[DB0606]" : "[00cc2d]";
            lab_guwuCount.text = string.Format(tmpColor + "{0}[-][62432b]/{1}[-]", itemCostCount, guwuVo.num[0][1]);

            itemCostCount = GoodsMode.Instance.getGoodsCountInBag(randomVo.num[0][0]);
            tmpColor = itemCostCount < randomVo.num[0][1] ? "[DB0606]" : "[00cc2d]";
            lab_warCount.text = string.Format(tmpColor + "{0}[-][62432b]/{1}[-]", itemCostCount, randomVo.num[0][1]);
        }

        void OnAddItme(GameObject go)
        {
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(randomVo.num[0][0]);
        }

        void OnGuWu(GameObject go)
        {
            // Sends the inspire request only when the bag holds enough of the item; otherwise it
            // opens the where-to-get view for that item.
            if (GoodsMode.Instance.getGoodsCountInBag(guwuVo.num[0][0]) >= guwuVo.num[0][1])
            {
                KingWarControl.Instance.Send_155_6();
            }
            else {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(guwuVo.num[0][0]);
            }
        }

        void OnGo(GameObject go)
        {
            // Challenges the first target by role id; with enough items but no target, nothing is
            // sent.
            if (GoodsMode.Instance.getGoodsCountInBag(randomVo.num[0][0]) >= randomVo.num[0][1])
            {
                List<PRoleChallenge> challengeObj = KingWarMode.Instance.challengeObject;
                if (challengeObj != null && challengeObj.Count > 0)
                    KingWarControl.Instance.Send_155_5(0, challengeObj[0].roleId);
            }
            else {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(randomVo.num[0][0]);
            }
        }

        void OnGetAward(GameObject go)
        {
            // Asks for confirmation first, since claiming the board reward refreshes tasks and
            // targets; the request sends 1 with position 0.
            ConfirmMgr.Instance.ShowCommonAlert(string.Format("领取奖励后，挑战任务和对象将刷新,是否领取"), "OK_CANCEL",
                () => {
                    KingWarControl.Instance.Send_155_14(1, 0);
                });
        }

        /// <summary>
        /// OnRemove must unsubscribe the same handler from both modes, or a rebuilt view would
        /// receive each update more than once.
        /// </summary>
        protected override void OnRegiest()
        {
            base.OnRegiest();
            KingWarMode.Instance.dataUpdated += DataUpdate;
            GoodsMode.Instance.dataUpdated += DataUpdate;
        }

        protected override void OnRemove()
        {
            base.OnRemove();
            KingWarMode.Instance.dataUpdated -= DataUpdate;
            GoodsMode.Instance.dataUpdated -= DataUpdate;
        }

        void DataUpdate(object send, int code)
        {
            if (send == KingWarMode.Instance)
            {
                // Code 4 rebuilds all three parts in Show's order, but only below nobility 7; at 7
                // and above, the parent view switches to phase two instead.
                if (code == 4)
                {
                    if (KingWarMode.Instance.nobility < 7)
                    {
                        InitAwardInfo();
                        InitTaskInfo();
                        InitWarInfo();
                    }

                }
                else if (code == 15)
                {
                    UpdateTaskInfo();
                }
                else if (code == 6)
                {
                    lab_add.text = string.Format("鼓舞加成:{0}%", KingWarMode.Instance.inspire / 100);
                }
                else if (code == 14)
                {

                    int pos = KingWarMode.Instance.awardPos;
                    // Position 0 answers the board-wide claim, so finished tasks are cleared and
                    // Send_155_4 is issued.
                    if (pos == 0)
                    {
                        FinishId.Clear(); 
                        KingWarControl.Instance.Send_155_4();
                    }
                    else {
                        // Any other position refreshes just that slot, so it can pick up its
                        // claimed state from the mode.
                        awardItemS[(uint)pos].UpdateAwardItemInfo(FinishId);
                    }
                }
            }
            else if (send == GoodsMode.Instance)
            {
                 // Bag changes affect only the two cost labels.
                 if (code == GoodsMode.Instance.UPDATE_GOODS)
                     UpdateItemCost();
            }

        }
       


    }
}
