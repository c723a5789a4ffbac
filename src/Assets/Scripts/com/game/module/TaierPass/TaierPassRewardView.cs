/*
 * Main reward page of the pass. On open it fills a grid of TaierPassRewardItem rows from
 * TaierPassMode's level records, collects the records with show equal to 1 into SpecialItemList,
 * and shows the pass level, experience and remaining time. OnDrag and IsInit are shared with the
 * rows: each row reads them in LateUpdate and calls back into UpdateSpecialItem to change the
 * featured special reward panel. Claim replies arrive through dataUpdatedWithParam and mark single
 * rows as claimed, while dataUpdated codes trigger fuller refreshes. The experience purchase and
 * reward preview panels are built once in Init and opened by buttons.
 */
using UnityEngine;
using Assets.Scripts.com.game.module.TaierPass;
using com.game.Public.Message;
using com.game.Public.Confirm;
using System;
using System.Collections.Generic;
using com.game;
using com.game.module.Task;
using com.game.module;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.utils;
using Proto;
using com.game.data;
using com.game.manager;
namespace Assets.Scripts.com.game.module.TaierPass
{
    public class TaierPassRewardView : BaseView<TaierPassRewardView>
    {
        private UILabel lab_lvl;
        private UILabel lab_Exp;
        private UILabel lab_cost;
        private UILabel lab_time;
        private UISlider slider_Exp;
        private Button btn_GetExp;
        private Button btn_BuyExp;
        private Button btn_preview;
        private Button btn_go;
        private UIScrollView scrollview;
        private UIGrid grid;
        private GameObject itemMode;
        //特殊奖励板块
        private GameObject specialRewardSuo;
        //拖动的时候的判断
        public bool OnDrag;
        //是否赋值
        public bool IsInit;

        #region  创建方法
        private TaierPassRewardItem specialItem;
        private TaierPassBuyExpView buyExpView;
        private TaierPassShowRewardView showRewardView;

        /// <summary>
        /// Rows keyed by level. UpdataeRewardInfo fills it, and claim replies use it to find the
        /// row they name.
        /// </summary>
        private Dictionary<uint, TaierPassRewardItem> ItemDic = new Dictionary<uint, TaierPassRewardItem>();
        /// 一共有多少个特殊奖励
        private List<SysGiftPassportLevelData> SpecialItemList = new List<SysGiftPassportLevelData>();
        #endregion

        public override global::com.game.module.test.ViewLayer layerType
        {
            get { return global::com.game.module.test.ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        public override bool IsShowMoney
        {
            get { return false; }
        }

        protected override void Init()
        {
            base.Init();
            specialItem = new TaierPassRewardItem(FindChild("rewardInfo/other/right/item"));
            buyExpView = new TaierPassBuyExpView();
            buyExpView.build(FindChild("BuyExpView"));
            buyExpView.Hide();
            showRewardView = new TaierPassShowRewardView();
            showRewardView.build(FindChild("RewardView"));
            showRewardView.Hide();

            lab_lvl = FindInChild<UILabel>("lvlInfo/Lvl");
            lab_Exp = FindInChild<UILabel>("lvlInfo/slider/label");
            lab_time = FindInChild<UILabel>("lvlInfo/time");
            slider_Exp = FindInChild<UISlider>("lvlInfo/slider");
            btn_GetExp = FindInChild<Button>("lvlInfo/btn_GetExp");
            btn_BuyExp = FindInChild<Button>("lvlInfo/btn_buyLvl");
            btn_preview = FindInChild<Button>("ShowReward/btn_preview");
            btn_GetExp.onClick = OnGetExp;
            btn_BuyExp.onClick = (o) =>
            {
                buyExpView.Show();
            };
            btn_preview.onClick = (o) =>
            {
                showRewardView.Show();
            };
            // The luxury pass price comes from the SysGiftPassportOther record with id 1. It is
            // read once here, so both the confirm text and the cost label show the value from Init
            // time.
            uint cost = BaseDataMgr.instance.GetDataById<SysGiftPassportOther>(1).update;
            btn_go = FindInChild<Button>("btn_go");
            btn_go.onClick = (o) =>
            {
                if (Singleton<TaierPassMode>.Instance.isLuxuly)
                {
                    MessageManager.Show("已进阶");
                }
                else
                {
                    ConfirmMgr.Instance.ShowCommonAlert(string.Format("是否要消耗{0}彩贝开通豪华通行证？开通后可领取海量超值奖励！", cost), "OK_CANCEL", () =>
                    {
                        Singleton<TaierPassControl>.Instance.send_29_125();
                    });
                }
            };
            FindInChild<UILabel>("cost").text = cost.ToString();
            scrollview = FindInChild<UIScrollView>("rewardInfo/reward");
            // The drag callbacks only flip OnDrag. Rows poll it in LateUpdate to decide whether to
            // test their positions.
            scrollview.onDragProcess = (pos) =>
            {
                if (!OnDrag)
                {
                    OnDrag = true;
                }
            };
            scrollview.onDragFinished = () =>
            {
                if (OnDrag)
                {
                    OnDrag = false;
                }
            };
            grid = FindInChild<UIGrid>("rewardInfo/reward/grid");
            itemMode = FindChild("rewardInfo/reward/grid/0");
            specialRewardSuo = FindChild("rewardInfo/other/left/special/suo");
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            UpdataeRewardInfo();
            UpdateLvlAndExpInfo();
        }
        /// <summary>
        /// 刷新等级数值
        /// </summary>
        private void UpdateLvlAndExpInfo()
        {
            uint CurLvl = Singleton<TaierPassMode>.Instance.CurTaierPassLvl;
            // The next level's record supplies the experience target; at the top level, where
            // there is no next record, the current level's record is used instead. Example: 150
            // experience toward a next level needing 300 shows "150/300" and sets the slider to
            // 0.5.
            SysGiftPassportLevel NexSysGiftPassportLevel = BaseDataMgr.instance.GetDataById<SysGiftPassportLevel>(CurLvl + 1);
            if (NexSysGiftPassportLevel == null)
            {
                NexSysGiftPassportLevel = BaseDataMgr.instance.GetDataById<SysGiftPassportLevel>(CurLvl);
            }
            lab_lvl.text = CurLvl.ToString();
            lab_Exp.text = string.Format("经验值：{0}/{1}", Singleton<TaierPassMode>.Instance.CurTaierPassExp, NexSysGiftPassportLevel.exp);
            slider_Exp.value = Singleton<TaierPassMode>.Instance.CurTaierPassExp / (float)NexSysGiftPassportLevel.exp;
        }
        /// <summary>
        /// 刷新物品奖励信息
        /// </summary>
        private void UpdataeRewardInfo()
        {
            ItemDic.Clear();
            SpecialItemList.Clear();
            Dictionary<uint, SysGiftPassportLevelData> dict = Singleton<TaierPassMode>.Instance.SysGiftPassportLevelList;
            int i = 0;
            foreach (KeyValuePair<uint, SysGiftPassportLevelData> pair in dict)
            {
                // Grid children are named by index and reused across refreshes; a missing child is
                // cloned from the "0" template. Rows are keyed by level below, so Dictionary.Add
                // throws if two records share a level.
                GameObject item = grid.FindChild(i.ToString());
                if (item == null)
                {
                    item = NGUITools.AddChild(grid.gameObject, itemMode);
                    item.name = i.ToString();
                }

                if (pair.Value.vo.show == 1)
                {
                    SpecialItemList.Add(pair.Value);
                }
                TaierPassRewardItem newItem = item.AddMissingComponent<TaierPassRewardItem>();
                newItem.item = item;
                newItem.InitItem(pair.Value);
                ItemDic.Add(pair.Value.vo.level, newItem);
                i++;
            }
            grid.Reposition();
            // The lock over the special column stays visible until the luxury pass is bought.
            specialRewardSuo.SetActive(!Singleton<TaierPassMode>.Instance.isLuxuly);
            // IsInit lets rows test their positions without a drag, and the first row that changes
            // visibility clears it. specialRewardItem is the row last passed to GetNextSpecialVo;
            // it is null on the first fill, which features the first special record.
            IsInit = true;
            UpdateSpecialItem(specialRewardItem, true);
        }
        /// <summary>
        /// 更新下面的特殊奖励板块
        /// </summary>
        /// <param name="vo"></param>
        public void UpdateSpecialItem(TaierPassRewardItem vo, bool right)
        {
            if (right)
            {
                specialItem.InitItem(GetNextSpecialVo(vo), true);
            }
            else
            {
                specialItem.InitItem(vo.data, true);
            }
        }
        TaierPassRewardItem specialRewardItem;
        /// <summary>
        /// Also stores vo so a later refresh reopens on the same position. Example with three
        /// special records: a row holding the first returns the second, and a row holding the last
        /// returns the last again. A record not in the list gives IndexOf -1, which becomes index
        /// 0. A null vo returns the first record, so the list needs at least one entry.
        /// </summary>
        SysGiftPassportLevelData GetNextSpecialVo(TaierPassRewardItem vo)
        {
            if (vo != null)
            {
                specialRewardItem = vo;
                int index = SpecialItemList.IndexOf(vo.data) + 1;
                return SpecialItemList[index >= SpecialItemList.Count ? index - 1 : index];
            }
            return SpecialItemList[0];
        }



        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<TaierPassMode>.Instance.dataUpdatedWithParam += TaierPassModeWithParam;
            Singleton<TaierPassMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<TaierPassMode>.Instance.dataUpdatedWithParam -= TaierPassModeWithParam;
            Singleton<TaierPassMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Codes 1 and 6 refresh level, experience and rewards; code 5 refreshes rewards only;
            // other codes are ignored.
            if (code == 6 || code == 1)
            {
                UpdateLvlAndExpInfo();
                UpdataeRewardInfo();
            }
            else if (code == 5)
            {
                //只更新特殊的奖励
                UpdataeRewardInfo();
            }
        }

        private void TaierPassModeWithParam(object sender, int code, object param)
        {
            // Code 4 is a claim reply. Its type matches the 1 (common) or 2 (special) that the row
            // sent, and setting the flag only shows the claimed marker without rebuilding the
            // list.
            if (code == 4)
            {
                GiftGetPassportLvlRewardMsg_29_123 msg = (GiftGetPassportLvlRewardMsg_29_123)param;
                TaierPassRewardItem item = ItemDic[msg.lvl];
                if (item != null)
                {
                    if (msg.type == 1)
                    {
                        item.GetCommon = true;
                    }
                    else if (msg.type == 2)
                    {
                        item.GetSpecial = true;
                    }
                }
            }
        }
        /// <summary>
        /// 更新剩余时间
        /// </summary>
        float time;
        public override void Update()
        {
            // Refreshes the countdown at most once per second of game time, using the pass expiry
            // minus the server timestamp.
            if (Time.time - time > 1)
            {
                time = Time.time;
                if (Singleton<TaierPassMode>.Instance.expire > ServerTime.Instance.Timestamp)
                {
                    lab_time.text = TimeUtil.GetTimeDdHhmmss((int)Singleton<TaierPassMode>.Instance.expire - ServerTime.Instance.Timestamp);
                }
                else
                {
                    lab_time.text = "已结束";
                }
            }
            base.Update();
        }
        private void OnGetExp(GameObject go)
        {
            // Switches the parent pass view to its task tab.
            Singleton<TaierPassView>.Instance.tog_task.value = true;
        }
    }
}
