/*
 * Holds the client-side king war state and notifies views after each change. KingWarControl feeds
 * it server replies through the Update methods, and most of them store fields from the message and
 * call DataUpdate with one of the UPDATE_ codes so listeners know which part changed;
 * UpdateVserAttr, UpdateAssault and UpdateRefreshShop raise no update. Task progress forms a 3x3
 * grid: FinishId holds the 1-based positions of finished tasks in aptitude, accomplish holds the
 * lines already claimed, and UpdateKingTaskRewardTips derives the reward red dot from both.
 * ShowTips combines that with the worship, bag and result flags.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Pet;
using Com.Game.Module.Role;
using com.game.Public.Message;
using com.game.vo;
using com.game.module.test;
using Proto;

namespace Com.Game.Module.KingWar
{
    public class KingWarMode : BaseMode<KingWarMode>
    {
        public const byte UPDATE_KINGINFO = 1;//王位信息
        public const byte UPDATE_HEGEMONYRECALL = 2;//任免
        public const byte UPDATE_WORSHIP = 3;//膜拜
        public const byte UPDATE_TASKINFO = 4;//打开活动界面
        public const byte UPDATE_INSPIRE = 6;//鼓舞
        public const byte UPDATE_CONTENTION = 8;//挑战排行榜                
        public const byte UPDATE_RENOVATEOBJECT = 9;//刷新挑战对象
        public const byte UPDATE_RESULTS = 10;//挑战结果
        public const byte UPDATE_HISTORY = 11;//历史英雄
        public const byte UPDATE_SHOPITEM = 12;//商店物品
        public const byte UPDATE_BUYITEM = 13;//购买物品
        public const byte UPDATE_GETAWARD = 14;//领取活动奖励
        public const byte UPDATE_SOMETASKINFO = 15;//活动任务进度更新

        public ulong PrincessId;//公主ID
        public ulong QueenId;//女王ID
        public bool MeIsKing;//当前玩家是否是王

        public byte isWorship;//是否膜拜
        public ushort popularity;//民心
        /// <summary>
        /// Replaced whole by UpdateKingInfo and edited in place by appointments and dismissals.
        /// </summary>
        public List<PCustomDataType.PRoleSurfaceInfo> RoleSurfaceInfoList = new List<PCustomDataType.PRoleSurfaceInfo>();//显示列表
        /// <summary>
        /// Own row of the ranking, or null when the player's roleId is not in contention.
        /// </summary>
        public PCustomDataType.PRoleChallenge MyInfo;//自身信息，战术布置内容

        public ushort inspire;//鼓舞道具数量
        public byte nobility;//爵位
        public bool isResult;//是否完成挑战
        public uint remainTime;//生命倒计时

        public uint cd;//可刷新对象时间间隔
        public bool AutoResult;//自动完成任务
        public byte result;//完成任务结果

        public List<PCustomDataType.PKeyValue> aptitude = new List<PCustomDataType.PKeyValue>();//挑战资质
        public List<PCustomDataType.PRoleChallenge> challengeObject = new List<PCustomDataType.PRoleChallenge>();//挑战对象列表
        public List<PCustomDataType.PRoleChallenge> contention = new List<PCustomDataType.PRoleChallenge>();//排行榜数据
        /// <summary>
        /// Numbers 1 to 6 of the grid lines already claimed; cleared when a claim reply with
        /// lattice 0 arrives.
        /// </summary>
        public List<byte> accomplish = new List<byte>();//完成任务列表
        public List<PCustomDataType.PKvt> taskReward = new List<PCustomDataType.PKvt>();//活动奖励
        private PlayerVo _vsPlayerAttr = new PlayerVo();//对手属性
        public List<PCustomDataType.PKingHeroesHistory> history;//历史英雄
        public List<PCustomDataType.PShopItem> items = new List<PCustomDataType.PShopItem>();//商店物品列表

        public byte RefreshShopTime;//刷新次数    
        public byte pos;//商店物品位置
        public ushort count;//商店物品购买数量
        public ushort awardPos;//领取奖励的位置
        public ushort taskId;//某一活动任务ID
        public uint taskProgress;//某一活动任务总数
        public bool KingWorshipTips;//是否膜拜tips
        public bool KingTaskRewardTips;//是否有活动奖励领取提示

        /// <summary>
        /// 1-based positions in aptitude of finished tasks, e.g. 5 is the centre of the grid;
        /// InitFinishId and UpdateSomeTaskInfo append to it.
        /// </summary>
        private List<uint> FinishId = new List<uint>();//完成的任务编号

        #region 服务器推送协议

        //更新战王信息
        public void UpdateKingInfo(KingHegemonyKingInfoMsg_155_1 msg)
        {
            popularity = msg.popularity;
            RoleSurfaceInfoList = msg.surfaceInfo;
            isWorship = msg.isWorship;
            // Each entry's other list is read at index 0 unguarded, so every entry needs at least
            // one value. The player is the king when an entry with value 1 carries their id; an
            // empty list gives false.
            MeIsKing = RoleSurfaceInfoList.Count > 0 && RoleSurfaceInfoList.Find(o => o.other[0].val == 1 && o.id == MeVo.instance.Id) != null ? true : false;
            // The worship red dot shows only when not yet worshipped, the list is not empty and
            // the player is not the king.
            KingWorshipTips = (msg.isWorship == 0 && RoleSurfaceInfoList.Count > 0 && !MeIsKing) ? true : false;

            // Value 3 gives PrincessId and value 2 gives QueenId, each 0 when no such entry
            // exists.
            PCustomDataType.PRoleSurfaceInfo prince = RoleSurfaceInfoList.Find(o => o.other[0].val == 3);
            PrincessId = prince != null ? prince.id : 0;
            PCustomDataType.PRoleSurfaceInfo queen = RoleSurfaceInfoList.Find(o => o.other[0].val == 2);
            QueenId = queen != null ? queen.id : 0;
            DataUpdate(UPDATE_KINGINFO);
        }

        //更新任免
        public void UpdateHegemonyRecall(KingHegemonyRecallMsg_155_2 msg)
        {
            // isRecall 0 is an appointment; an empty recallInfo means it was refused, so only a
            // message is shown and no update is raised.
            if (msg.isRecall == 0)
            {
                if (msg.recallInfo.Count > 0)
                {
                    PrincessId = msg.recallInfo[0].id;
                    RoleSurfaceInfoList.Add(msg.recallInfo[0]);
                    MessageManager.Show(string.Format("任免{0}为公主成功", msg.recallInfo[0].name), MessageManager.ShowType.NORMAL);
                    DataUpdate(UPDATE_HEGEMONYRECALL);
                }
                else
                    MessageManager.Show("任免期间已任免过公主，不能再任免公主", MessageManager.ShowType.NORMAL);
            }
            else
            {
                // Dismissal looks up the current princess; the id is reset and views are notified
                // even when no entry is found.
                PCustomDataType.PRoleSurfaceInfo info = RoleSurfaceInfoList.Find(po => po.id == PrincessId);
                if (info != null)
                {
                    RoleSurfaceInfoList.Remove(info);
                    MessageManager.Show(string.Format("罢免{0}公主成功", info.name), MessageManager.ShowType.NORMAL);
                }
                PrincessId = 0;
                DataUpdate(UPDATE_HEGEMONYRECALL);
            }
        }

        //更新膜拜信息
        public void UpdateWorship()
        {
            MessageManager.Show("膜拜成功", MessageManager.ShowType.NORMAL);
            isWorship = 1;
            KingWorshipTips = false;
            DataUpdate(UPDATE_WORSHIP);
        }

        //更新任务信息
        public void UpdateTaskInfo(KingHegemonyTaskBingoMsg_155_4 msg)
        {
            inspire = msg.inspire;
            nobility = msg.nobility;
            // Only 1 counts as finished; any other byte gives false.
            isResult = msg.isResult == 1 ? true : false;
            aptitude = msg.aptitude;
            challengeObject = msg.challengeObject;
            contention = msg.contention;
            // MyInfo is looked up in the new contention list by the player's own id.
            MyInfo = contention.Find(o => o.roleId == MeVo.instance.Id);
            accomplish = msg.accomplish;
            taskReward = msg.taskReward;
            remainTime = msg.remainTime;
            // Runs after aptitude and accomplish are set, since it reads both to rebuild the
            // reward tip.
            InitFinishId();
            DataUpdate(UPDATE_TASKINFO);
        }

        //对手属性
        public PlayerVo vsPlayerAttr
        {
            get { return _vsPlayerAttr; }
        }

        //更新对手属性
        public void UpdateVserAttr(PCustomDataType.PRobot robot)
        {
            PCustomDataType.PRobot pRobot = robot;
            VoUtils.SetRobotAttr(pRobot.attr);
            // No DataUpdate is raised; the opponent is read later through vsPlayerAttr.
            _vsPlayerAttr = VoUtils.ToPlayerVo(pRobot);
        }

        //开始倒计时
        public void CountdownArena()
        {
            PkStartCountdownControl.StartCountdown(3, null);
        }

        //更新鼓舞
        public void UpdateInspire(KingHegemonyInspireMsg_155_6 msg)
        {
            inspire = msg.inspire;
            DataUpdate(UPDATE_INSPIRE);
        }

        //砸蛋完成
        public void UpdateAssault()
        {
            MessageManager.Show("砸蛋成功", MessageManager.ShowType.NORMAL);
        }

        //更新排行榜
        public void UpdateContention(KingHegemonyContentionMsg_155_8 msg)
        {
            contention = msg.contention;
            DataUpdate(UPDATE_CONTENTION);
        }

        //更新可刷新对象
        public void UpdateRenovateObject(KingHegemonyRenovateObjectMsg_155_9 msg)
        {
            cd = msg.cd;
            challengeObject = msg.challengeObject;
            MessageManager.Show("刷新成功", MessageManager.ShowType.NORMAL);

            DataUpdate(UPDATE_RENOVATEOBJECT);
        }

        //更新挑战结果
        public void UpdateResults(KingHegemonyChallengeMsg_155_10 msg)
        {
            result = msg.result;
            // isResult becomes true only for result 0, e.g. result 1 leaves it false; PetMode is
            // flagged after views are notified.
            isResult = msg.result == 0;
            DataUpdate(UPDATE_RESULTS);
            Singleton<PetMode>.Instance.needGetMainInfo = true;
        }
        
        //更新历史英雄
        public void UpdateHeroesHistory(KingHegemonyHistoryPeronalMsg_155_11 msg)
        {
            history = msg.history;
            DataUpdate(UPDATE_HISTORY);
        }
        
        //更新商店物品
        public void UpdateShopItems(KingHegemonyShopInfoMsg_155_12 msg)
        {
            RefreshShopTime = msg.times;
            items = msg.items;
            DataUpdate(UPDATE_SHOPITEM);
        }
        
        //更新购买物品
        public void UpdateBuyItems(KingHegemonyBuyShopGoodsMsg_155_13 msg)
        {
            pos = msg.pos;
            count = msg.count;
            // Only the first item with the same pos is updated; if none matches, items stay as
            // they are but views are still notified.
            foreach (var item in items)
            {
                if (item.pos == pos)
                {
                    item.count = count;
                    break;
                }
            }
            DataUpdate(UPDATE_BUYITEM);
        }
       
        //领取奖励
        public void UpdateGetAward(KingHegemonyActivationAwardMsg_155_14 msg)
        {
            // Cleared first because UpdateKingTaskRewardTips stops at its first check once the
            // flag is true, so a stale true would never be recomputed.
            KingTaskRewardTips = false;
            // latticeNumber 0 resets the claims and isResult; any other value is a line number
            // added to accomplish, e.g. 4 marks the first column claimed.
            if (msg.latticeNumber == 0)
            {
                awardPos = 0;
                accomplish.Clear();
                isResult = false;
            }
            else
            {
                awardPos = msg.latticeNumber;
                accomplish.Add((byte)awardPos);
                UpdateKingTaskRewardTips();
            }
            DataUpdate(UPDATE_GETAWARD);
        }
        
        //更新某一个活动任务度
        public void UpdateSomeTaskInfo(KingHegemonyGainPropMsg_155_15 msg)
        {
            taskId = msg.id;
            taskProgress = msg.sum;
            // index follows the entry's 1-based position in aptitude, e.g. the third entry gives
            // 3, and goes into FinishId when the progress reaches the table's condition[0].
            uint index = 1;
            KingTaskRewardTips = false;
            foreach (var apt in aptitude)
            {
                if (apt.key == taskId)
                {
                    apt.val = taskProgress;
                    SysKingTask vo = BaseDataMgr.instance.GetDataById<SysKingTask>(apt.key);
                    if (apt.val >= vo.condition[0])
                    {
                        FinishId.Add(index);
                        UpdateKingTaskRewardTips();
                    }
                    break;
                }
                index += 1;
            }
            
            DataUpdate(UPDATE_SOMETASKINFO);
        }
        
        //刷新商店木有打开的时候的推送 --- 一般不会出现
        public void UpdateRefreshShop(KingHegemonyRefreshShopMsg_155_16 msg)
        {
            // Only the refresh count changes; no DataUpdate is raised, so open views are not told.
            RefreshShopTime = msg.times;
            MessageManager.Show("刷新成功", MessageManager.ShowType.NORMAL);
        }

        #endregion

        //初始化已经完成的任务编号
        private void InitFinishId()
        {
            // Same position rule as UpdateSomeTaskInfo, applied to every task in aptitude.
            uint index = 1;
            KingTaskRewardTips = false;
            foreach (var apt in aptitude)
            {
                SysKingTask vo = BaseDataMgr.instance.GetDataById<SysKingTask>(apt.key);
                if (apt.val >= vo.condition[0])
                {
                    FinishId.Add(index);
                    UpdateKingTaskRewardTips();
                }
                index += 1;
            }
        }

        //更新任务奖励是否有可以领取
        private void UpdateKingTaskRewardTips()
        {
            for (int i = 1; i <= 6; i++)
            {
                if (KingTaskRewardTips)
                    break;
                bool tisFinsh = i <= 3 ?
                     FinishId.Exists(o => o == (i-1) * 3 + 1) &&
                     FinishId.Exists(o => o == (i-1) * 3 + 2) &&
                     FinishId.Exists(o => o == (i-1) * 3 + 3) :
                     FinishId.Exists(o => o == (i-3) ) &&
                     FinishId.Exists(o => o == (i)) &&
                     FinishId.Exists(o => o == (i+3));

                KingTaskRewardTips = tisFinsh && !accomplish.Exists(o => o == i);
            }
        }
        
        //是否存在王位争夺元宝
        public bool KingWarTips
        {
            get
            {
                // True when the bag holds at least one of that item.
                return Singleton<GoodsMode>.Instance.getGoodsCountInBag(100015, -1) > 0 ? true : false;
            }
        }

        //是否有红点提示
        public bool ShowTips
        {
            // Any one flag lights the red dot, but only when the open-level check also passes.
            get { return (KingTaskRewardTips || KingWorshipTips || KingWarTips|| isResult) && OpenLevelLimitManager.CheckOpenState(480, false);}
        }
    }
}
