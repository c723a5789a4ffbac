/*
 * Drives the war tab of the King War screen: the popularity ranking, the player's own popularity
 * and head, the challenge targets with their costs, a countdown and a popup history log. Init
 * caches widgets and three config records, and wires buttons that either send a request through
 * KingWarControl or, when the bag holds too few of the required item, open the get-item guide for
 * it. Show builds the ranking and war panel from KingWarMode. After that, dataUpdated events
 * refresh parts of the view: codes 8, 9 and 11 from KingWarMode, and goods updates from GoodsMode.
 * Update ticks the countdown each second and polls with Send_155_8 every five seconds while the
 * ranking is non-empty.
 */
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.data;
using com.game.module.main;
using com.game.module.test;
using UnityEngine;
using com.game.utils;
using System;
using PCustomDataType;
using System.Collections.Generic;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.module.SystemData;

namespace Com.Game.Module.KingWar
{
    public class KingWarTwoSimpleView : SimpleView
    {
        #region 变量

        private UIScrollView info_scrollview;
        private UIGrid info_grid;
        private GameObject Info_ItemMode;
        /// <summary>
        /// One binder per ranking row, kept in the same order as KingWarMode.contention; UpdateInfo
        /// rewrites existing entries and appends only for indices past its end.
        /// </summary>
        private List<KingWarInfoItem> InfoItem = new List<KingWarInfoItem>();
        private UILabel lab_num;
        private HeadSpriteIcon warHead;
        private UILabel zadanCount;
        private UILabel warCount;

        /// <summary>
        /// In each of these records, num[0][0] is used as an item id and num[0][1] as the amount of
        /// it that an action requires: specifiedVo for challenging a chosen target, ZaDanVo for
        /// btn_zadan and randomVo for btn_go.
        /// </summary>
        private SysMiscClient specifiedVo;
        private SysMiscClient ZaDanVo;
        private SysMiscClient randomVo;

        private UILabel remainTime;
        private GameObject kingLogView;
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject logNone;

        private GameObject war_grid;
        private GameObject war_ItemMode;
        private GameObject warNone;

        private GameObject btn_go_hhhd;

        /// <summary>
        /// Time.time stamps of the last one-second tick and the last five-second poll; starting at
        /// 0 lets both branches in Update fire on the first frame after Time.time passes 1 and 5.
        /// </summary>
        private float UpdateTime = 0;
        private float refreshTime = 0;
        #endregion

        #region 建立 初始化UI


        protected override void Init()
        {
            // Loaded before anything else because the icon setup further down reads their num
            // fields.
            specifiedVo = BaseDataMgr.instance.GetDataById<SysMiscClient>(1020);
            ZaDanVo = BaseDataMgr.instance.GetDataById<SysMiscClient>(1021);
            randomVo = BaseDataMgr.instance.GetDataById<SysMiscClient>(1019);

            remainTime = FindInChild<UILabel>("title/time");
            info_scrollview = FindInChild<UIScrollView>("info/scrollView");
            info_grid = FindInChild<UIGrid>("info/scrollView/grid");
            // Template row named "0"; UpdateInfo clones it for ranking indices that have no row
            // object yet.
            Info_ItemMode = FindChild("info/scrollView/grid/0");
            // Scroll back to the top when the grid lays a rebuilt list out again, so it does not
            // keep a stale offset. The periodic refresh in UpdateInfo keeps the player's offset.
            info_grid.onReposition += info_scrollview.ResetPosition;
            GameObject warHeadGo = FindChild("war/lab_num/icon");
            warHeadGo.AddMissingComponent<UITexture>();
            warHead = warHeadGo.AddMissingComponent<HeadSpriteIcon>();

            lab_num = FindInChild<UILabel>("war/lab_num");
            war_grid = FindChild("war/award");
            war_ItemMode = FindChild("war/award/0");
            warNone = FindChild("war/award/none");

            zadanCount = FindInChild<UILabel>("war/zadanCount");
            warCount = FindInChild<UILabel>("war/warCount");

            // Each cost label's icon is the icon of the item whose id sits in num[0][0] of the
            // matching config record.
            FindInChild<UISprite>("war/zadanCount/typeIcon").SetItemIcon(BaseDataMgr.instance.GetDataById<SysItemVo>(ZaDanVo.num[0][0]).icon);
            FindInChild<UISprite>("war/warCount/typeIcon").SetItemIcon(BaseDataMgr.instance.GetDataById<SysItemVo>(randomVo.num[0][0]).icon);

            kingLogView = FindChild("kingLogView");
            scrollView = FindInChild<UIScrollView>("kingLogView/scrollView");
            grid = FindInChild<UIGrid>("kingLogView/scrollView/grid");
            logNone = FindChild("kingLogView/none");

            FindInChild<Button>("kingLogView/mask").onClick = (o) =>
            {
                kingLogView.SetActive(false);
            };

            FindInChild<Button>("war/btn_show").onClick = (o) =>
            {
                Singleton<KingWarControl>.Instance.Send_155_11();
            };
            FindInChild<Button>("war/btn_refresh").onClick = (o) =>
            {
                Singleton<KingWarControl>.Instance.Send_155_9();
            };
            FindInChild<Button>("war/btn_zadan").onClick = (o) =>
            {
                // Sends only when the bag count reaches the required amount; for example, with 1
                // required and 0 held, the guide opens for that item instead.
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(ZaDanVo.num[0][0]) >= ZaDanVo.num[0][1])
                {
                    Singleton<KingWarControl>.Instance.Send_155_7(0);
                }
                else
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(ZaDanVo.num[0][0]);
                }
            };
            btn_go_hhhd = FindChild("war/btn_go/hhhd");
            FindInChild<Button>("war/btn_go").onClick = (o) =>
            {
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(randomVo.num[0][0]) >= randomVo.num[0][1])
                {
                    // The first argument is 1 here with no role id; the per-target buttons in
                    // UpdateWarchallenge send 2 with the chosen role's id.
                    Singleton<KingWarControl>.Instance.Send_155_5(1, 0);
                }
                else
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(randomVo.num[0][0]);
                }
            };
            FindInChild<Button>("war/btn_add").onClick = (o) =>
            {
                // Unlike the two buttons above, this one opens the guide without checking the bag.
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(randomVo.num[0][0]);
            }; 

        }

        public override void Show()
        {
            base.Show();
            // InitInfo rebuilds the ranking rows, and InItWarInfo fills the player's head, the
            // item costs and the target list.
            InitInfo();
            InItWarInfo();
        }

        public void InitInfo()
        {
            // The list is cleared before rebinding, so InfoItem matches the row objects requested
            // for the current contention count, with rank i + 1 for index i.
            InfoItem.Clear();
            List<GameObject> objs = VoUtils.GetGameObjList(info_grid, Singleton<KingWarMode>.Instance.contention.Count);
            for (int i = 0; i < objs.Count; i++)
            {
                KingWarInfoItem backView = new KingWarInfoItem();
                backView.init(objs[i]);
                backView.UpdateItemInfo(Singleton<KingWarMode>.Instance.contention[i], (i + 1));
                InfoItem.Add(backView);
            }
        }

        public void UpdateInfo()
        {
            for (int i = 0; i < Singleton<KingWarMode>.Instance.contention.Count; i++)
            {
                if (i<InfoItem.Count)
                {
                    InfoItem[i].UpdateItemInfo(Singleton<KingWarMode>.Instance.contention[i], (i + 1));
                }
                else
                {
                    // A row beyond InfoItem is found by the name i, or cloned from the template
                    // and given that name, so later lookups by index find it.
                    GameObject go = NGUITools.FindChild(info_grid.gameObject,i.ToString());
                    if (go==null)
                    {
                        go = NGUITools.AddChild(info_grid.gameObject, Info_ItemMode);
                        go.name = i.ToString();
                    }
                    KingWarInfoItem backView = new KingWarInfoItem();
                    backView.init(go);
                    backView.UpdateItemInfo(Singleton<KingWarMode>.Instance.contention[i], (i + 1));
                    InfoItem.Add(backView);
                }
            }
            // The handler was added once in Init, so removing it and adding it back right after
            // Reposition leaves exactly one subscription.
            info_grid.onReposition -= info_scrollview.ResetPosition;
            info_grid.Reposition();
            info_grid.onReposition += info_scrollview.ResetPosition;
            PRoleChallenge m = Singleton<KingWarMode>.Instance.MyInfo;
            // A null MyInfo shows 0 rather than throwing, so the label stays valid before the
            // player's own record arrives.
            lab_num.text = m == null ? "我的人气\n0" : string.Format("我的人气\n{0}", m.popularity);
        }

        public void InItWarInfo()
        {
            // The red dot on btn_go follows KingWarMode.KingWarTips each time the war panel is
            // filled.
            btn_go_hhhd.SetActive(Singleton<KingWarMode>.Instance.KingWarTips);
            PRoleChallenge m = Singleton<KingWarMode>.Instance.MyInfo;            
            lab_num.text = m == null ? "我的人气\n0" : string.Format("我的人气\n{0}", m.popularity);
            // Without MyInfo the head keeps whatever it showed before; only the popularity label
            // falls back to 0.
            if (m != null)
            {
                warHead.SetInfo(m.roleId, m.job, m.turnLvl, m.customIcon, false, false, m.sex, true);
            }
            UpdateItemCost();
            UpdateWarchallenge();
        }

        void UpdateItemCost()
        {
            uint currentCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(ZaDanVo.num[0][0]);
            // The first color tag marks a shortfall and the second a sufficient count; for
            // example, holding 2 with 3 required gives "[DB0606]2[-][62432b]/3[-]".
            string color = currentCount < ZaDanVo.num[0][1] ? "[DB0606]" : "[00cc2d]";
            zadanCount.text = string.Format(color + "{0}[-][62432b]/{1}[-]", currentCount, ZaDanVo.num[0][1]);

            currentCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(randomVo.num[0][0]);
            color = currentCount < randomVo.num[0][1] ? "[DB0606]" : "[00cc2d]"; ;
            warCount.text = string.Format(color + "{0}[-][62432b]/{1}[-]", currentCount, randomVo.num[0][1]);
        }

        public void UpdateWarchallenge()
        {
            List<PRoleChallenge> datalist = Singleton<KingWarMode>.Instance.challengeObject;
            // The "none" placeholder shows only for an empty target list; any row objects left
            // from an earlier, longer list are handled by the loop after this one.
            warNone.SetActive(datalist.Count == 0);
            for (int i = 0; i < datalist.Count; i++)
            {
                PRoleChallenge role = datalist[i];
                // Row objects are found or created by the name i, which is also how
                // UpdateChallengeList and the cleanup loop below find them.
                GameObject go = NGUITools.FindChild(war_grid, i.ToString());
                if (go == null)
                {
                    go = NGUITools.AddChild(war_grid, war_ItemMode);
                    go.name = i.ToString();
                }
                go.SetActive(true);
                NGUITools.FindInChild<UILabel>(go, "lab_num").text = role.popularity.ToString();
                GameObject Icon = NGUITools.FindChild(go, "Icon");
                Icon.AddMissingComponent<UITexture>();
                HeadSpriteIcon headIcon = Icon.AddMissingComponent<HeadSpriteIcon>();
                headIcon.SetInfo(role.roleId, role.job, role.turnLvl, role.customIcon, false, false, role.sex, true);
                // onClick is assigned, not added, so a reused row keeps only the latest handler;
                // role is declared inside the loop, so each lambda captures its own target.
                NGUITools.FindInChild<Button>(go, "btn_go").onClick = (o) =>
                {
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(specifiedVo.num[0][0]) >= specifiedVo.num[0][1])
                    {
                        Singleton<KingWarControl>.Instance.Send_155_5(2, role.roleId);
                    }
                    else
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(specifiedVo.num[0][0]);
                    }                    
                };                

                SysItemVo itemdata = BaseDataMgr.instance.GetDataById<SysItemVo>(specifiedVo.num[0][0]);
                NGUITools.FindInChild<UILabel>(go, "btn_go/cost").text =  specifiedVo.num[0][1].ToString();
                NGUITools.FindInChild<UISprite>(go, "btn_go/cost/typeIcon").SetItemIcon(itemdata.icon);
                // Rows are placed by hand 65 units apart, so index 2 sits at y = -130.
                go.transform.localPosition = new Vector3(0, (i * -65));
            }

            // Hides leftover rows after a shorter list; for example, with one target, rows "1" and
            // "2" are deactivated if they exist.
            for (int i = datalist.Count; i < 3; i++)
            {
                GameObject go = NGUITools.FindChild(war_grid, i.ToString());
                if (go != null)
                {
                    go.SetActive(false);
                }

            }
        }

        /// <summary>
        /// Copies popularity from contention into the matching challengeObject entries by roleId,
        /// which changes the model's own records, and updates each row's label.
        /// </summary>
        private void UpdateChallengeList()
        {
            int i = 0;
            foreach (PRoleChallenge item in Singleton<KingWarMode>.Instance.challengeObject)
            {
                PRoleChallenge m = Singleton<KingWarMode>.Instance.contention.Find(o => o.roleId == item.roleId);
                if (m != null)
                {                    
                    item.popularity = m.popularity;
                    GameObject go = NGUITools.FindChild(war_grid, i.ToString());
                    if (go != null)
                    {
                        NGUITools.FindInChild<UILabel>(go, "lab_num").text = item.popularity.ToString();
                    }
                    
                }
                // i advances for every target, matched or not, so it stays equal to the row name
                // used in UpdateWarchallenge.
                i++;
            }
        }

        void UpdatekingLogView()
        {            
            List<PKingHeroesHistory> datalist = Singleton<KingWarMode>.Instance.history;
            // Row objects are requested for the history count, each with a formatted time and a
            // description chosen by type.
            List<GameObject> objs = VoUtils.GetGameObjList(grid, datalist.Count);
            for (int i = 0; i < objs.Count; i++)
            {
                NGUITools.FindInChild<UILabel>(objs[i], "lab").text = TimeUtil.GetTimeYyyymmddHhmmss5(datalist[i].time);

                string descString = string.Empty;
                // Type 0 is a won challenge (+popularity), type 1 a lost one and type 2 an egg hit
                // (both -popularity); any other type leaves the description empty.
                switch (datalist[i].type)
                {
                    case 0:
                        descString = string.Format("挑战{0}成功，人气值[60E263]+{1}[-]",datalist[i].name,datalist[i].popularity);
                        break;
                    case 1:
                        descString = string.Format("挑战{0}失败，人气值[fe0000]-{1}[-]", datalist[i].name, datalist[i].popularity);
                        break;
                    case 2:
                        descString = string.Format("收到臭鸡蛋攻击，人气值[fe0000]-{0}[-]", datalist[i].popularity);
                        break;
                    default:
                        break;
                }

                NGUITools.FindInChild<UILabel>(objs[i], "desc").text = descString;
            }                        
            logNone.SetActive(datalist.Count == 0);
            // The popup opens only when code 11 arrives, that is, after the history reply
            // triggered by btn_show.
            kingLogView.SetActive(true);
            grid.Reposition();
        }

        public void Update()
        {
            // The one-second gate limits the poll check and the countdown text to once per second,
            // not once per frame.
            if (Time.time - UpdateTime >= 1)
            {
                UpdateTime = Time.time;
                if (Time.time - refreshTime >= 5)
                {
                    refreshTime = Time.time;
                    // The poll is skipped while the ranking is empty, so the periodic refresh
                    // needs a non-empty ranking first.
                    if (Singleton<KingWarMode>.Instance.contention.Count > 0)
                    {
                        Singleton<KingWarControl>.Instance.Send_155_8();
                    }
                }
                // remainTime is compared with the server timestamp as an end time; for example, an
                // end time 3661 seconds ahead passes 3661 to GetTimeDdHhmmss, and once it is
                // reached the label shows the ended text.
                if (Singleton<KingWarMode>.Instance.remainTime > ServerTime.Instance.Timestamp)
                {
                    remainTime.text = TimeUtil.GetTimeDdHhmmss((int)Singleton<KingWarMode>.Instance.remainTime - ServerTime.Instance.Timestamp);    
                }
                else
                {
                    remainTime.text = "已结束";    
                }                
            }
        }

        #endregion

        #region 重写父类方法

        protected override void OnRegiest()
        {
            base.OnRegiest();
            // The same handler serves both models, and OnRemove detaches it from both, keeping the
            // subscriptions paired.
            Singleton<KingWarMode>.Instance.dataUpdated += DataUpdate;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdate;
        }

        protected override void OnRemove()
        {
            base.OnRemove();
            Singleton<KingWarMode>.Instance.dataUpdated -= DataUpdate;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdate;
        }

        private void DataUpdate(object send, int code)
        {
            // Dispatches on the sender first, because each model raises its own codes.
            if (send == Singleton<KingWarMode>.Instance)
            {
                if (code == 8)
                {
                    UpdateInfo();
                    // Runs after UpdateInfo so the target rows take the popularity values just
                    // refreshed in contention.
                    UpdateChallengeList();
                }
                else if (code == 9)
                {
                    UpdateWarchallenge();
                }
                else if (code == 11)
                {
                    UpdatekingLogView();
                }
            }
            else if (send == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                UpdateItemCost();
            }
        }

        #endregion
    }
}
