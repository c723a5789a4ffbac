/*
 * Wires the lucky roulette activity to the game server: it sends requests and handles the replies
 * for command ids 7458, 7459, 7460, 7462 and 7469. Each handler reads its message from the
 * received memory stream, writes the result into the GiftLuckyRouletteMode singleton, then calls
 * DataUpdateWithParam so views can refresh. The activity-info reply has to arrive before the
 * others matter. It fills infoList, which the count update patches in place, and it creates the
 * per-activity reward log lists that the mode looks up by the current activity id. A ten-draw
 * request opens a waiting view, and the ten-draw reply closes it.
 */
using Proto;
using System;
using System.Collections.Generic;
using System.IO;
using com.game.module.test;
using com.game.Public.Message;

namespace com.game.module.GiftLuckyRoulette {
    public class GiftLuckyRouletteControl : BaseControl<GiftLuckyRouletteControl> {

        protected override void NetListener() {
            // Command id to handler: 7458 activity list, 7459 count updates, 7460 single draw
            // result, 7462 ten-draw result, 7469 draw log.
            AppNet.main.addCMD(7458, this.Func_29_34);
            AppNet.main.addCMD(7459, this.Func_29_35);
            AppNet.main.addCMD(7460, this.Func_29_36);
            AppNet.main.addCMD(7462, this.Func_29_38);
            AppNet.main.addCMD(7469, this.Fun_29_45);
        }

        void Fun_29_45(com.net.interfaces.INetData receiveData) {
            GiftLuckyRouletteLogMsg_29_45 msg = new GiftLuckyRouletteLogMsg_29_45();
            msg.read(receiveData.GetMemoryStream());
            // The server log for one activity replaces whatever list was stored before under that
            // id.
            Singleton<GiftLuckyRouletteMode>.Instance.UpdateLog(msg.id, msg.log);
        }

        /// <summary>
        /// 发送 获取礼品抽奖活动信息
        /// </summary>
        public void SendActivityInfo() {
            MemoryStream msg = Module_29.write_29_34();
            AppNet.gameNet.send(msg);
        }

        /// <summary>
        /// 接收 获取礼品抽奖活动信息
        /// </summary>
        /// <param name="receiveData"></param>
        private void Func_29_34(com.net.interfaces.INetData receiveData) {
            GiftLuckyRouletteInfoMsg_29_34 msg = new GiftLuckyRouletteInfoMsg_29_34();
            msg.read(receiveData.GetMemoryStream());
            // The server list replaces the local list as a whole and is then sorted in place.
            // msg.info is that same list, so the event argument below arrives already sorted.
            Singleton<GiftLuckyRouletteMode>.Instance.infoList = msg.info;
            Singleton<GiftLuckyRouletteMode>.Instance.infoList.Sort(InfoListSort);
            Dictionary<uint, List<RouletteRewardLogVO>> logDic = Singleton<GiftLuckyRouletteMode>.Instance.rewardLogDic;
            // Give every activity a reward log list so that GiftLuckyRouletteMode.rewardLogList
            // can index by id. Lists that already exist are kept, so local log entries survive a
            // refresh.
            foreach (var item in msg.info) {
                if (logDic.ContainsKey(item.id) == false) {
                    logDic.Add(item.id, new List<RouletteRewardLogVO>());
                }
            }
            Singleton<GiftLuckyRouletteMode>.Instance.DataUpdateWithParam(GiftLuckyRouletteMode.INFO_LIST_UPDATE, msg.info);

        }
        private int InfoListSort(PCustomDataType.PLuckyRoulette p1, PCustomDataType.PLuckyRoulette p2) {
            // Orders by ascending id; for example, ids 3 and 5 give -2, so 3 sorts first.
            return (int)(p1.id - p2.id);
        }

        /// <summary>
        /// 接收 本轮礼品抽奖活动参与次数更新
        /// </summary>
        /// <param name="receiveData"></param>
        private void Func_29_35(com.net.interfaces.INetData receiveData) {
            GiftLuckyRouletteUpdateMsg_29_35 msg = new GiftLuckyRouletteUpdateMsg_29_35();
            msg.read(receiveData.GetMemoryStream());
            List<PCustomDataType.PLuckyRoulette> infoList = Singleton<GiftLuckyRouletteMode>.Instance.infoList;
            // Each update is matched by id and copied onto the existing activity object. Updates
            // whose id is not in infoList are ignored. Anything holding a reference to that
            // activity, such as currRouletteVO, sees the new count, sum and free values.
            foreach (PCustomDataType.PLuckyRouletteUpdate updateVO in msg.info) {
                for (int i = 0; i < infoList.Count; i++) {
                    if (updateVO.id == infoList[i].id) {
                        infoList[i].count = updateVO.count;
                        infoList[i].sum = updateVO.sum;
                        infoList[i].free = updateVO.free;
                    }
                }
            }
            Singleton<GiftLuckyRouletteMode>.Instance.DataUpdateWithParam(GiftLuckyRouletteMode.INFO_UPDATE);
        }

        /// <summary>
        /// 接收 本轮礼品抽奖结果
        /// </summary>
        /// <param name="receiveData"></param>
        private void Func_29_36(com.net.interfaces.INetData receiveData) {
            GiftLuckyRouletteOpenMsg_29_36 msg = new GiftLuckyRouletteOpenMsg_29_36();
            msg.read(receiveData.GetMemoryStream());
            // A nonzero code only shows the error; nothing is queued and no event fires.
            if (msg.code != 0) {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Results queue up in arrival order, and GetNextReward takes them out from the front.
            Singleton<GiftLuckyRouletteMode>.Instance.rewardList.Add(msg);
            Singleton<GiftLuckyRouletteMode>.Instance.DataUpdateWithParam(GiftLuckyRouletteMode.ROULETTE_OPEN, msg);
            Singleton<GiftLuckyRouletteMode>.Instance.DataUpdateWithParam(GiftLuckyRouletteMode.UPDATE_REWARD_GET);
        }
        /// <summary>
        /// 发送 参加礼品抽奖活动
        /// </summary>
        /// <param name="actID"></param>
        public void SendOpenRoulette(uint actID) {
            MemoryStream msg = Module_29.write_29_36(actID);
            AppNet.gameNet.send(msg);
        }

        /// <summary>
        /// 接收 十连抽结果
        /// </summary>
        /// <param name="receiveData"></param>
        void Func_29_38(com.net.interfaces.INetData receiveData) {
            GiftLuckyRouletteOpenTenMsg_29_38 msg = new GiftLuckyRouletteOpenTenMsg_29_38();
            msg.read(receiveData.GetMemoryStream());
            // The waiting view is closed before the code check, so it also closes when the reply
            // is an error.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            if (msg.code != 0) {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // When the roulette view's jump-animation checkbox is ticked, the goods go straight
            // into the common new-items alert. Otherwise the reward view plays its reveal
            // animation.
            if (Singleton<TurnPlate.GiftLuckyRouletteView>.Instance.Ckb_jumpanima.value) {
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addPGoodsList(msg.goodsList);
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
            } else {
                Singleton<GiftLuckyRouletteRewardView>.Instance.OpenView(msg.goodsList);
            }
            Singleton<GiftLuckyRouletteMode>.Instance.DataUpdateWithParam(GiftLuckyRouletteMode.UPDATE_REWARD_GET);
        }
        /// <summary>
        /// 发送 参加礼品抽奖活动十次
        /// </summary>
        /// <param name="actID"></param>
        public void SendOpenTenRoulette(uint actID) {
            MemoryStream msg = Module_29.write_29_38(actID);
            AppNet.gameNet.send(msg);
            // Shows a waiting view until Func_29_38 receives the reply and closes it.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true);
        }

        internal void GetLog() {
            // Asks for the log of the currently selected activity, so currRouletteVO must be set
            // first.
            MemoryStream msg = Module_29.write_29_45(Singleton<GiftLuckyRouletteMode>.Instance.currRouletteVO.id);
            AppNet.gameNet.send(msg);
        }
    }
}
