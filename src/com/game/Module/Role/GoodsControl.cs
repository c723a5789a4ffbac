/*
 * Routes the client side of the item and bag protocol. Public request methods build a message
 * through Module_5 and send it on AppNet.gameNet, and the private Fun_ handlers registered in
 * NetListener decode each server reply. They push the result into GoodsMode, the warehouse and
 * auction modules, or battle and reward views. Most handlers show a nonzero code through
 * ErrorCodeManager before doing anything else. Some requests leave state that a later reply reads:
 * UseGoods and UseGoodsMany store the use count and template id on GoodsMode, ReqSort raises
 * GetItemView.CanNotOpen until the sort reply clears it, and CopyUseGoods records uses that
 * UseEatGoods applies from the use reply. Bag capacity set by the slot-opening reply is the
 * starting point for the cost computed in ReqUnLockBag.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
using Com.Game;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Equip;
using Com.Game.Module.SelectGift;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.fight.arpg;
using com.game.data;
using com.game;
using com.game.module.test;
using com.game.module.main;
using com.game.consts;
using com.game.utils;
using com.game.manager;
using com.game.vo;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.net.interfaces;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// Reached elsewhere through Singleton&lt;GoodsControl&gt;.Instance, as Fun_5_3 itself does
    /// when it calls UseEatGoods.
    /// </summary>
    public class GoodsControl : BaseControl<GoodsControl>
    {

        /// <summary>
        /// Written in this class only by the body-bag branch of Fun_5_16, from the reply's bagCd.
        /// </summary>
        public uint bagCD;
        /// <summary>
        /// Maps an item instance id to its template goods id for uses recorded by CopyUseGoods. An
        /// entry stays until UseEatGoods removes it or a map that needs sync clears the whole map.
        /// Recording the same instance again overwrites the earlier template id.
        /// </summary>
        private Dictionary<uint, uint> m_UseGoodsList = new Dictionary<uint, uint>();

        /// <summary>
        /// Filled with instance ids from body-bag updates in Fun_5_1 only while Changenum is 1.
        /// Once it holds any id, Changenum becomes 2 and no further ids are appended.
        /// </summary>
        public List<uint> HasGoodsInfo = new List<uint>();
        /// <summary>
        /// Stays 1 until the first body-bag update that leaves HasGoodsInfo nonempty, then becomes
        /// 2. Nothing in this class sets it back.
        /// </summary>
        private int Changenum = 1;
        public bool isFirstUpdateGoodsInfo = true;
        // ---------------------------------- 网络监听 ---------------------------------- 
        protected override void NetListener()
        {
            // Each registration binds one command id to the handler that decodes that reply. The
            // handler suffix matches the message class it reads; for example, Fun_5_1 reads
            // GoodsInfoMsg_5_1.
            AppNet.main.addCMD(1281u, Fun_5_1);
            AppNet.main.addCMD(1282u, Fun_5_2);
            AppNet.main.addCMD(1283u, Fun_5_3);
            AppNet.main.addCMD(1284u, Fun_5_4);//批量使用道具
            AppNet.main.addCMD(1285u, Fun_5_5);//出售
            AppNet.main.addCMD(1288u, Fun_5_8);//合成
            AppNet.main.addCMD(1292u, Fun_5_12); //快速购买 
            AppNet.main.addCMD(1296u, Fun_5_16);//开格子
            ///////////////////////////////////////////////////////////////////////////
            AppNet.main.addCMD(1301u, Fun_5_21);
            AppNet.main.addCMD(1297u, Fun_5_17);
            AppNet.main.addCMD(1305u, Fun_5_25);
            AppNet.main.addCMD(1306u, Fun_5_26);
            AppNet.main.addCMD(1308u, Fun_5_28);
            AppNet.main.addCMD(1311u, Fun_5_31);
            AppNet.main.addCMD(1312u, Fun_5_32);
            AppNet.main.addCMD(1313u, Fun_5_33);//装备重算战力
            AppNet.main.addCMD(1315u, Fun_5_35); //过期使用道具提示
            AppNet.main.addCMD(1326u, Fun_5_46);

        }

        #region 使用道具到期提示 返回
        /// <summary>
        /// Only the first entry of goodsId is used. Its configured name is wrapped in its
        /// configured color and placed in an OK-only alert saying the expired item was used
        /// automatically. The reply's code is not checked.
        /// </summary>
        private void Fun_5_35(INetData receiveData)
        {
            GoodsExpireUseTipsMsg_5_35 msg = new GoodsExpireUseTipsMsg_5_35();
            msg.read(receiveData.GetMemoryStream());
            string _goodsname;
            string _namecolor;
            GoodsConst.GetNameColor(msg.goodsId[0], out _goodsname, out _namecolor);
            _goodsname = ColorUtils.GetColorText(_namecolor, _goodsname);
            ConfirmMgr.Instance.ShowOkAlert(string.Format("您的道具{0}已到期，系统已帮您自动使用！", _goodsname), "OK");
        }
        #endregion

        #region 整件装备换部位 发送
        /// <summary>
        /// Asks the server to move the listed equipment ids to position repos. The reply arrives on
        /// 1313u and is handled by Fun_5_33.
        /// </summary>
        public void Sen_5_33(byte repos, List<uint> ids)
        {
            var data = Module_5.write_5_33(repos, ids);
            AppNet.gameNet.send(data);
        }

        #endregion
        #region 整件装备换部位 返回
        private void Fun_5_33(INetData receiveData)
        {
            GoodsCalcFightMsg_5_33 msg = new GoodsCalcFightMsg_5_33();
            msg.read(receiveData.GetMemoryStream());
            // On success the message goes to GoodsMode to update equipment fight values. Code 500
            // is dropped without any popup, and any other nonzero code is shown.
            if (msg.code == 0)
                Singleton<GoodsMode>.Instance.UpdateEquipFight(msg);
            else if (msg.code != 500) ErrorCodeManager.ShowError(msg.code);
        }
        #endregion

        #region 移除寄售 返回
        private void Fun_5_46(INetData receiveData)
        {
            GoodsRemoveAuctionMsg_5_46 msg = new GoodsRemoveAuctionMsg_5_46();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // On success the auction module refreshes its sell list from the bag; nothing from
            // this reply besides the code is used.
            Singleton<Assets.Scripts.com.game.module.Auction.AuctionMode>.Instance.UpdateSellFromBag();
        }
        #endregion

        #region 使用点将奖励包 返回
        private void Fun_5_31(INetData receiveData)
        {
            GoodsUseDrawGiftMsg_5_31 msg = new GoodsUseDrawGiftMsg_5_31();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Success passes the whole reply to GoodsMode; this is the reply to UseDrawGift.
            Singleton<GoodsMode>.Instance.UseDrawGift(msg);
        }
        #endregion

        #region 点将奖励包
        private void Fun_5_32(INetData receiveData)
        {
            GoodsGetDrawGiftGoodsMsg_5_32 msg = new GoodsGetDrawGiftGoodsMsg_5_32();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Success shows only a localized toast; this handler does not touch bag data. It
            // answers GetDrawGift.
            MessageManager.Show(LanguageManager.GetWord("GoodsMode_700"), MessageManager.ShowType.NORMAL);
        }
        #endregion


        #region 一键修理装备
        public void FixAllEquip()
        {
            // The three arguments are fixed, so every repair request sent from here is the same
            // message.
            var data = Module_5.write_5_30(0, 2,1);
            AppNet.gameNet.send(data);
        }
        #endregion

        #region 自选礼包 返回
        private void Fun_5_25(INetData receiveData)
        {
            GoodsOpenAsOneWishGiftMsg_5_25 msg = new GoodsOpenAsOneWishGiftMsg_5_25();
            msg.read(receiveData.GetMemoryStream());
            // The waiting overlay is closed before the code is checked, so it goes away on both
            // success and failure. Only success closes the selection panel, so it stays open after
            // an error.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
                Singleton<SelectGiftView>.Instance.CloseView();
        }
        #endregion

        #region 道具获得提示 返回
        /// <summary>
        /// Dispatches a reward popup on msg.type. Types 6, 7, 8, 9, 11, 14, 17, 18 and 21 go to
        /// their own modules and views. In the final branch, types 20, 22, 23 and 24 return after
        /// their own handling. Types 2, 12, 13 and 19 do extra work and then fall through to the
        /// shared alert loop, and any other type, 16 included, uses only that loop.
        /// </summary>
        private void Fun_5_21(INetData receiveData)
        {
            GoodsRewardPopUpMsg_5_21 msg = new GoodsRewardPopUpMsg_5_21();
            msg.read(receiveData.GetMemoryStream());

            if (msg.type == 6)//宠物掉落
            {
                // Each reward becomes a PGoods queued on GetItemView, and the view is opened once
                // after all are queued. The count is cast to ushort, so larger counts keep only
                // their low 16 bits.
                foreach (var item in msg.reward)
                {
                    PCustomDataType.PGoods goods = new PCustomDataType.PGoods();
                    goods.goodsId = item.id;
                    goods.count = (ushort)item.count;
                    goods.bind = item.bind;
                    Singleton<GetItemView>.Instance.SetPGoods(goods);
                }
                Singleton<GetItemView>.Instance.OpenView();
            }
            else if (msg.type == 7)//镇妖塔
            {
                // The max level is updated from the map id current when the reply is handled,
                // after the battle result has been passed on.
                Singleton<Assets.Scripts.com.game.module.DevilsTower.DevilsTowerMode>.Instance.battleSuccess(msg);
                Singleton<Assets.Scripts.com.game.module.DevilsTower.DevilsTowerMode>.Instance.UpdateMaxLevel(MapParser.Instance.MapId);
            }
            else if (msg.type == 8)//组队副本
            {
                Singleton<Assets.Scripts.com.game.module.DungeonTeam.DungeonTeamMode>.Instance.BattleSuccess(msg);
            }
            else if (msg.type == 9)//多人炼狱
            {
                Singleton<MaterialCopyModel>.Instance.ResultReward(msg);
            }
            else if (msg.type == 11)//多人龙珠
            {
                Singleton<DragonBallBattleModel>.Instance.ResultReward(msg);
            }
            else if (msg.type == 17)//黑暗Boss
            {
                Singleton<DarkBossBattleModel>.Instance.UpdateBattleFinish(msg);
            }
            else if (msg.type == 18)//世界BOSS
            {

                // Owner details come from the world leader module's cached ownerInfo. The label is
                // chosen by comparing the dark boss model's belonger id with the local player's
                // id: equal gives the ownership-reward text, anything else the
                // participation-reward text.
                Proto.WildLeaderOwnerInfoMsg_135_10 ownerVo = Singleton<com.game.module.WorldLeader.WorldLeaderMode>.Instance.ownerInfo;
                Singleton<SuccessView>.Instance.OpenView(msg.reward, ownerVo.name, ownerVo.sex, ownerVo.roleId, ownerVo.customIcon, ownerVo.job, ownerVo.turnLvl, 0, 10, Singleton<DarkBossBattleModel>.Instance.GetBelongerID() == MeVo.instance.Id ? "获得归属奖励" : "获得参与奖励");
            }
            else if (msg.type == 14)//猎场的袭扰
            {
                // The display is deferred by two seconds through vp_Timer. The closure captures
                // msg, so the reward list is read when the timer fires.
                vp_Timer.In(2f, () =>
                {
                    for (int i = 0; i < msg.reward.Count; i++)
                    {
                        Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.reward[i].id, msg.reward[i].count, msg.reward[i].bind);
                    }
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete();
                });
            }
            else if(msg.type == 21)
            {
                for (int i = 0; i < msg.reward.Count; i++)
                {
                    Singleton<CopyWinReward>.Instance.addOneGoods(msg.reward[i].id, msg.reward[i].count, msg.reward[i].bind);
                }
                // The callback that quits the copy is assigned before addComplete is called on the
                // panel.
                Singleton<CopyWinReward>.Instance.CallBack = delegate() { Singleton<Copy.CopyMode>.Instance.ApplyQuitCopy(); };
                Singleton<CopyWinReward>.Instance.addComplete();
            }
            else
            {
                if (msg.type == 12)//虚空幻境
                {
                    Singleton<Assets.Scripts.com.game.module.VoidInvasion.VoidInvasionMode>.Instance.CopyFinished();
                }
                else if (msg.type == 13)//血之废墟
                {
                    Singleton<Assets.Scripts.com.game.module.BloodTask.BloodTaskBattleModel>.Instance.BattleSuccess(msg);
                }
                else if(msg.type == 2)//镇魔塔
                {
                    // Only installs a callback on the shared alert view; the rewards are added by
                    // the common loop below. The nextipGiftVo check runs when the callback runs,
                    // not now.
                    Singleton<CommonNewItemsAlertView>.Instance.CallBack =
                        delegate()
                        {
                            if (Singleton<com.game.module.Mall.MallMode>.Instance.nextipGiftVo != null)
                                Singleton<Assets.Scripts.com.game.module.VIP.VIPView>.Instance.OpenView();
                        };
                }
                else if(msg.type == 19)//血之废墟每日任务
                {
                    // IsBloodRuin is tested when the callback runs, so the copy is quit only if
                    // the player is still on that map at that moment.
                    Singleton<CommonNewItemsAlertView>.Instance.CallBack =
                        delegate()
                    {
                        if (MapParser.Instance.IsBloodRuin)
                        {
                            Singleton<Copy.CopyMode>.Instance.ApplyQuitCopy();
                        }
                    };
                }
                else if (msg.type == 20)//蓝色+泡点塔防副本
                {
                    // Returns so these rewards appear only in the tower copy view and never in the
                    // shared alert.
                    Singleton<TowerCopyWinRewardView>.Instance.OpenView(msg.reward);
                    return;
                }
                else if (msg.type == 22)//猎场
                {
                    // Each reward id is looked up in the pet table. Entries with type 3 or higher
                    // open the precious-item pet view one at a time, and the rest go to the shared
                    // alert with two extra flags. addComplete runs only if at least one non-pet
                    // item was added, so a reward made only of pets opens no shared alert.
                    bool isPet = false;
                    bool hasGoods = false;
                    for (int i = 0; i < msg.reward.Count; i++)
                    {
                        SysPetBase info = BaseDataMgr.instance.GetDataById<SysPetBase>(msg.reward[i].id);

                        if (info.type >= 3)
                        {
                            isPet = true;
                            Singleton<NewPreciousItemsAlertView>.Instance.OpenPetViewById(info.id, msg.reward[i].bind);
                        }
                        else
                        {
                            hasGoods = true;
                            Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.reward[i].id, msg.reward[i].count, msg.reward[i].bind, false, true);
                        }
                    }

                    if (hasGoods)
                    {
                        Singleton<CommonNewItemsAlertView>.Instance.addComplete(msg.type == 16);
                    }
                    return;
                }
                else if (msg.type == 23)//发放福利
                {
                    for (int i = 0; i < msg.reward.Count; i++)
                    {
                        // Each reward is queued on MainView.goodsQueue as a two-element array of
                        // id and count, with bind dropped; nothing is displayed here.
                        MainView.goodsQueue.Enqueue(new uint[2] { msg.reward[i].id, msg.reward[i].count });
                    }
                    return;
                }
                else if (msg.type == 24)//限购天赐礼包
                {
                    Singleton<SuccessView1>.Instance.OpenView(msg.reward);
                    return;
                }
                // Shared path for every type that did not return: each reward is added to the
                // common alert, which is then completed, with true passed only for type 16. For
                // example, type 12 first notifies VoidInvasionMode and then shows its rewards
                // here.
                for (int i = 0; i < msg.reward.Count; i++)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.reward[i].id, msg.reward[i].count, msg.reward[i].bind);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(msg.type == 16);
            }
        }
        #endregion

        #region 请求包裹物品信息
        public void RequestGoodsInfo(byte repos)
        {
            // Asks for the contents of one container. The answer comes back as 5_1 to Fun_5_1,
            // which branches on the same repos value.
            var data = Module_5.write_5_1(repos);
            AppNet.gameNet.send(data);
        }
        #endregion

        #region 合成物品
        public void combineGoods(uint goodsId, uint num, bool isBind)
        {
            // num is cast to ushort, so a value above 65535 is sent as its low 16 bits. Fun_5_8
            // handles the reply.
            MemoryStream data = Module_5.write_5_8(goodsId, (ushort)num, isBind);
            AppNet.gameNet.send(data);
        }
        #endregion

        #region 使用点将奖励包
        public void UseDrawGift(uint id)
        {
            // The reply is handled by Fun_5_31.
            var data = Module_5.write_5_31(id);
            AppNet.gameNet.send(data);
        }
        #endregion
        #region 领取奖励
        public void GetDrawGift()
        {
            // The reply is handled by Fun_5_32.
            var data = Module_5.write_5_32();
            AppNet.gameNet.send(data);
        }
        #endregion
        #region //开启自选礼包
        public void SelectGiftOpen(uint goodsId, uint id)
        {
            // The message carries id first and goodsId second, the reverse of this method's
            // parameter order. The reply is handled by Fun_5_25.
            MemoryStream data = Module_5.write_5_25(id, goodsId);
            AppNet.gameNet.send(data);
        }
        #endregion
        #region 请求吃东西
        public void UseEatGoods(uint id)
        {

            // On maps that need sync nothing is applied, and every recorded use is discarded,
            // including the one for id.
            if (MapParser.Instance.NeedSyn)
            {
                m_UseGoodsList.Clear();
                return;
            }

            if (m_UseGoodsList.ContainsKey(id))
            {
                // Only an entry whose recorded template id is 100136 changes HP locally; any other
                // entry is just removed.
                if (m_UseGoodsList[id] == 100136)//鲜血炼狱使用带加速百分比的药水
                {
                    // The item's value string is split into ints, and the third one is read as a
                    // share of max HP in units of 1/10000.
                    int[] arr = StringUtils.GetStringToInt(BaseDataMgr.instance.getGoodsVo(m_UseGoodsList[id]).value);
                    if (MeVo.instance.CurHp >= 0)
                    {
                        // Example: with Hp 10000 and arr[2] 2000, addHp is 2000. With CurHp 9000
                        // the sum 11000 exceeds Hp, so CurHp is clamped to 10000; with CurHp 5000
                        // it becomes 7000. The uint cast drops any fraction of addHp.
                        float addHp = MeVo.instance.Hp * (arr[2] / 10000f);
                        MeVo.instance.CurHp = MeVo.instance.CurHp + (uint)addHp > MeVo.instance.Hp ? MeVo.instance.Hp : MeVo.instance.CurHp + (uint)addHp;
                    }
                }
                m_UseGoodsList.Remove(id);
            }
        }
        public void CopyUseGoods(uint id, uint goodid)
        {
            // Recording is skipped on maps that need sync, the same condition under which
            // UseEatGoods discards entries.
            if (!MapParser.Instance.NeedSyn)
            {
                m_UseGoodsList[id] = goodid;
            }
        }
        public void UseGoods(uint id, string name = "")
        {
            // The request is sent first. GoodsMode is then told one unit of this instance's
            // template is in use so Fun_5_3 can format its message. GetPGoodsById must find the
            // instance, because its goodsId is read directly.
            var data = Module_5.write_5_3(id, name);
            AppNet.gameNet.send(data);
            Singleton<GoodsMode>.Instance.currentGoodsUseCount = 1;
            Singleton<GoodsMode>.Instance.currentGoodsGoodsid = Singleton<GoodsMode>.Instance.GetPGoodsById(id).goodsId;
        }
        #endregion
        #region 移除寄售
        public void RemoveAuction(uint id)
        {
            // The reply is handled by Fun_5_46.
            var data = Module_5.write_5_46(id);
            AppNet.gameNet.send(data);
        }
        #endregion
        #region 使用物品
        public void UseGoodsMany(uint id, ushort count)
        {
            // Unlike UseGoods, the count and template id are stored before sending. Fun_5_4 uses
            // both to build the 100242 message.
            Singleton<GoodsMode>.Instance.currentGoodsUseCount = count;
            Singleton<GoodsMode>.Instance.currentGoodsGoodsid = Singleton<GoodsMode>.Instance.GetPGoodsById(id).goodsId;
            var data = Module_5.write_5_4(id, count);
            AppNet.gameNet.send(data);
        }
        #endregion
        #region 请求自选礼包材料
        public void RequestGiftContent(uint goodsId)
        {
            // Asks for the choices in a selectable gift. Fun_5_26 opens SelectGiftView with the
            // returned list, and SelectGiftOpen later submits the pick.
            var data = Module_5.write_5_26(goodsId);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// 5_26
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_5_26(INetData receiveData)
        {
            // The waiting overlay is closed whatever the code is; only success opens the selection
            // view with the server's list.
            GoodsShowWishGiftGoodsMsg_5_26 msg = new GoodsShowWishGiftGoodsMsg_5_26();
            msg.read(receiveData.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                    Singleton<SelectGiftView>.Instance.OpenView(msg.list);
            }
        }
        #endregion
        #region 5_1道具信息通知
        /// <summary>
        /// Each message carries updates for one container. Some containers match more than one of
        /// the checks below, and the four refresh calls at the end run for every message.
        /// </summary>
        private void Fun_5_1(INetData data)
        {
            GoodsInfoMsg_5_1 msg = new GoodsInfoMsg_5_1();
            msg.read(data.GetMemoryStream());
            
            //背包中有物品,请求一次邮箱数量,然后不再请求了
            if (msg.repos == (byte)GoodsPackage.REPOS_BODY && Changenum == 1)
            {
                // Ids are collected only while Changenum is 1. An empty body update leaves
                // Changenum at 1, so the next body update collects again.
                for (int i = 0; i < msg.goodsInfo.Count; i++)
                {
                    HasGoodsInfo.Add(msg.goodsInfo[i].id);
                }
                if (HasGoodsInfo.Count != 0)
                {
                    Changenum = 2;
                }
            }
            if (msg.repos == 22)//同屏矿石
            {
                // Container 22 is checked on its own, so the message still reaches the shared
                // refreshes at the end.
                Singleton<YuLingModel>.Instance.UpdateBagItems(msg.goodsInfo);
            }
            
            if (msg.repos == (byte)GoodsPackage.REPOS_EQUIP || msg.repos == (byte)GoodsPackage.REPOS_WING || msg.repos == (byte)GoodsPackage.REPOS_EQUIP_ELF || msg.repos == (byte)GoodsPackage.REPOS_EQUIP_RUNE)
            {//更新性装备信息
                // Only the first goodsInfo entry is passed on for these equipment-type containers.
                Singleton<GoodsMode>.Instance.UpdataChangeElement(msg.goodsInfo[0]);
            }
            if (msg.repos == (byte)GoodsPackage.REPOS_BODY || msg.repos == (byte)GoodsPackage.REPOS_EQUIP || msg.repos == (byte)GoodsPackage.REPOS_DEL || msg.repos == (byte)GoodsPackage.REPOS_AUCTION)
            { //如果更新的是背包或身上装备
                List<PCustomDataType.PGoods> goodsList = msg.goodsInfo;
                // Body, equip, deleted and auction containers all update GoodsMode, so REPOS_EQUIP
                // runs both this and the branch above.
                Singleton<GoodsMode>.Instance.UpdateGoodsInfo(goodsList);
                //更新 如果有正在打开的changeElementData
                if (Singleton<GoodsDetailView>.Instance.IsOpened) //详细
                {
                    // When the detail view shows an item in this update, the fresh copy replaces
                    // the one it holds, and also GoodsView's if that view is open. A count of 0
                    // closes the detail view; otherwise the use count resets to 1 and the detail
                    // is redrawn.
                    for (int i = 0; i < goodsList.Count; i++)
                    {
                        if (Singleton<GoodsDetailView>.Instance.cureentGoods == null) break;
                        if (goodsList[i].id == Singleton<GoodsDetailView>.Instance.cureentGoods.id)
                        {
                            if (Singleton<GoodsView>.Instance.IsOpened)
                            {
                                Singleton<GoodsView>.Instance.currentGoods = goodsList[i];
                            }
                            Singleton<GoodsDetailView>.Instance.cureentGoods = goodsList[i];
                            if (goodsList[i].count == 0)//数量为0关闭
                            {
                                Singleton<GoodsDetailView>.Instance.CloseView();
                            }
                            else
                            {
                                Singleton<GoodsDetailView>.Instance.currentUseCount = 1;
                                Singleton<GoodsDetailView>.Instance.showGoodsDetail(Singleton<GoodsDetailView>.Instance.cureentGoods);
                            }
                        }
                    }
                }
            }
            else if (msg.repos == (byte)GoodsPackage.REPOS_WING_BODY)//翅膀
            {
                // Wing body updates are handled only here, as the alternative to the bag branch.
                Singleton<Assets.Scripts.com.game.module.Alchemy.Wing.WingMode>.Instance.UpdataWingEquip(msg.goodsInfo);
            }
            else if (msg.repos == (byte)GoodsPackage.REPOS_MOUNT_BODY)//坐骑
            {
                // Mount body updates are handled the same way, only here.
                Singleton<MountMode>.Instance.UpdataMountEquip(msg.goodsInfo);
            }
            // These four refreshes run after every 5_1 message, whatever container it carried.
            Singleton<Equip1Control>.Instance.AutoEquipDestory();
            Singleton<Assets.Scripts.com.game.module.RoleTitle.RoleTitleMode>.Instance.UpdateMedicineTips();
            Singleton<Assets.Scripts.com.game.module.Blood.BloodMode>.Instance.UpdateGoodsChanged();
            Singleton<Assets.Scripts.com.game.module.MagicCrystalExchange.MagicExchangeMode>.Instance.OnGoodsUpdate();
        }
        #endregion

        #region 5_3使用物品
        private void Fun_5_3(INetData data)
        {
            GoodsUseMsg_5_3 msg = new GoodsUseMsg_5_3();
            msg.read(data.GetMemoryStream());
            // The waiting overlay closes before the code is checked.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                //点击格子使用道具时 因为此时打开详细界面
                if (Singleton<GoodsView>.Instance.currentGoods != null && Singleton<GoodsView>.Instance.currentGoods.id == msg.id)
                {
                    // Items whose template is in DiggerModle.list_DiggerId get no feedback here,
                    // because isShow skips every branch.
                    bool isShow = Assets.Scripts.com.game.module.WaBao.DiggerModle.list_DiggerId.Contains(Singleton<GoodsView>.Instance.currentGoods.goodsId);
                    if (!isShow)
                    {
                        SysItemVo sysitemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(Singleton<GoodsView>.Instance.currentGoods.goodsId);

                        // Type 1 subtype 14 opens the selection tips view with the reply's goods
                        // id and instance id instead of a message.
                        if (sysitemVo.type == 1 && sysitemVo.subtype == 14)
                        {
                            Singleton<GoodsSelectTipsView>.Instance.OpenView(msg.goodsId, msg.id);
                        }
                        else if (sysitemVo.type == (uint)UseItemType.SYS_HANGUP_EFFICILABCY && sysitemVo.subtype == (uint)UseItemType.SYS_HANGUP_EFFICILABCY_SUBTYPE)
                        {
                            // Hang-up efficiency items set IsBuyAddeffTime and send Sen_8_80
                            // instead of showing a message or rewards.
                            Singleton<Com.Game.Module.HangUp.HangUpMode>.Instance.IsBuyAddeffTime = true;
                            Singleton<Com.Game.Module.HangUp.HangUpControl>.Instance.Sen_8_80();
                        }
                        else
                        {
                            // For template 100069 the text embeds currentGoodsUseCount, stored by
                            // UseGoods or UseGoodsMany. Every other item gets the generic success
                            // text.
                            if(Singleton<GoodsMode>.Instance.currentGoodsGoodsid == 100069)
                                MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsControl_1600"), Singleton<GoodsMode>.Instance.currentGoodsUseCount), MessageManager.ShowType.NORMAL);
                            else
                                MessageManager.Show(LanguageManager.GetWord("Goods.UseSuccess"), MessageManager.ShowType.NORMAL);
                            showNewItemGet(msg.rewardGoods);
                        }
                    }
                }
                else  //被强行设置引导的道具 没有打开详细界面
                {

                    // With no matching open GoodsView item, the template comes from msg.goodsId,
                    // and 100069 is formatted with a fixed count of 1.
                    SysItemVo sysitemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(msg.goodsId);

                    if(msg.goodsId == 100069)
                        MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsControl_1600"), 1), MessageManager.ShowType.NORMAL);
                    else if (sysitemVo.type == (uint)UseItemType.SYS_HANGUP_EFFICILABCY && sysitemVo.subtype == (uint)UseItemType.SYS_HANGUP_EFFICILABCY_SUBTYPE)
                    {
                        Singleton<Com.Game.Module.HangUp.HangUpMode>.Instance.IsBuyAddeffTime = true;
                        Singleton<Com.Game.Module.HangUp.HangUpControl>.Instance.Sen_8_80();
                    }
                    else
                        MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsControl_1300"), BaseDataMgr.instance.getGoodsVo(msg.goodsId).name), MessageManager.ShowType.NORMAL);
                    // Only this path applies a use recorded by CopyUseGoods, keyed by the instance
                    // id in the reply.
                    Singleton<GoodsControl>.Instance.UseEatGoods( msg.id);
                    showNewItemGet(msg.rewardGoods);
                }
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        #endregion
        #region 5_4批量使用物品
        private void Fun_5_4(INetData data)
        {
            GoodsBatchUseMsg_5_4 msg = new GoodsBatchUseMsg_5_4();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            // On success with an open GoodsView item, the template is taken from that item rather
            // than from the reply.
            if (msg.rewardGoods.Count >= 0 && msg.code == 0)
            {
                if (Singleton<GoodsView>.Instance.currentGoods != null)
                {
                    SysItemVo sysitemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(Singleton<GoodsView>.Instance.currentGoods.goodsId);

                    if (sysitemVo.type == 1 && sysitemVo.subtype == 14)
                    {
                        Singleton<GoodsSelectTipsView>.Instance.OpenView(msg.goodsId, msg.id);
                    }
                    else if (sysitemVo.type == (uint)UseItemType.SYS_HANGUP_EFFICILABCY && sysitemVo.subtype == (uint)UseItemType.SYS_HANGUP_EFFICILABCY_SUBTYPE)
                    {
                        Singleton<Com.Game.Module.HangUp.HangUpMode>.Instance.IsBuyAddeffTime = true;
                        Singleton<Com.Game.Module.HangUp.HangUpControl>.Instance.Sen_8_80();
                    }
                    else if (msg.id == Singleton<GoodsView>.Instance.currentGoods.id)
                    {
                        // The success text and rewards appear only when the batch is for the item
                        // GoodsView shows. For template 100242 the number shown is value / 3600
                        // times the stored use count: value "7200" used 3 times gives 2 × 3 = 6.
                        // float.Parse uses the current culture.
                        if (Singleton<GoodsMode>.Instance.currentGoodsGoodsid == 100242)
                            MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsControl_1500"), float.Parse(sysitemVo.value) / 3600 * Singleton<GoodsMode>.Instance.currentGoodsUseCount), MessageManager.ShowType.NORMAL);
                        else
                            MessageManager.Show(LanguageManager.GetWord("Goods.UseSuccess"), MessageManager.ShowType.NORMAL);
                        showNewItemGet(msg.rewardGoods);
                    }
                }
                else
                {
                    // With no open item, only the hang-up case differs. Every other template shows
                    // the named success text and any rewards.
                    SysItemVo sysitemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(msg.goodsId);


                    if (sysitemVo.type == (uint)UseItemType.SYS_HANGUP_EFFICILABCY && sysitemVo.subtype == (uint)UseItemType.SYS_HANGUP_EFFICILABCY_SUBTYPE)
                    {
                        Singleton<Com.Game.Module.HangUp.HangUpMode>.Instance.IsBuyAddeffTime = true;
                        Singleton<Com.Game.Module.HangUp.HangUpControl>.Instance.Sen_8_80();
                    }
                    else
                        MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsControl_1300"), BaseDataMgr.instance.getGoodsVo(msg.goodsId).name), MessageManager.ShowType.NORMAL);
                    showNewItemGet(msg.rewardGoods);
                }
            }
            else if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        #endregion
        #region 使用道具的奖励道具提示
        /// <summary>
        /// 使用道具的奖励道具提示
        /// </summary>
        private void showNewItemGet(List<PCustomDataType.PGoodsSimple> rewardGoods)
        {
            // An empty list returns before touching the alert view, so no empty alert is
            // completed.
            if (rewardGoods.Count <= 0)
            {
                return;
            }
            for (int i = 0; i < rewardGoods.Count; i++)
            {
                // Rewards whose id is in neither the item table nor the equipment table are
                // skipped. addComplete still runs after the loop even if every reward was skipped.
                if (BaseDataMgr.instance.GetDataById<SysItemVo>(rewardGoods[i].id) != null || BaseDataMgr.instance.GetDataById<SysEquipVo>(rewardGoods[i].id) != null)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(rewardGoods[i].id, rewardGoods[i].count, rewardGoods[i].bind);
                }
            }
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
        }
        #endregion

        #region 5_5出售
        private void Fun_5_5(INetData data)
        {
            GoodsSaleMsg_5_5 msg = new GoodsSaleMsg_5_5();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                // Success refreshes the sell view's count and then shows the toast.
                Singleton<GoodsSellView>.Instance.updateSellCount();
                MessageManager.Show(LanguageManager.GetWord("GoodsControl_200"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        #endregion
        #region 5_8合成
        private void Fun_5_8(INetData data)
        {
            GoodsCombineMsg_5_8 msg = new GoodsCombineMsg_5_8();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GoodsControl_400"), MessageManager.ShowType.NORMAL);
                // Success notifies GoodsMode with UPDATA_COMBINE. The waiting overlay is closed
                // last, on both paths.
                Singleton<GoodsMode>.Instance.DataUpdate(Singleton<GoodsMode>.Instance.UPDATA_COMBINE);
            }
            Singleton<WaitingView>.Instance.CloseView();
        }
        #endregion
        #region 5_2删除物品
        private void Fun_5_2(INetData data)
        {
            GoodsDeleteMsg_5_2 msg = new GoodsDeleteMsg_5_2();
            msg.read(data.GetMemoryStream());
            // Fight-value data is cleared and equipment refreshed before the deletion is applied,
            // for every container.
            Singleton<GoodsMode>.Instance.ClearUpdateEquipFight();
            Singleton<GoodsMode>.Instance.UpdateEquip();
            // Wing and mount removals also reach the check below, so those ids are deleted from
            // GoodsMode as well.
            if (msg.repos == (byte)GoodsPackage.REPOS_WING_BODY)
            {
                Singleton<Assets.Scripts.com.game.module.Alchemy.Wing.WingMode>.Instance.RemoveEquipInfo(msg.id);
            }
            else if (msg.repos == (byte)GoodsPackage.REPOS_MOUNT_BODY)
            {
                Singleton<MountMode>.Instance.RemoveEquipInfo(msg.id);
            }
            // Chest and repository deletions go only to the warehouse. Every other container
            // updates GoodsMode and the exchange module and may close the detail view.
            if (msg.repos == (byte)GoodsPackage.REPOS_CHEST || msg.repos == (byte)GoodsPackage.REPOS_REPOSITORY) {
                Singleton<com.game.module.Warehouse.WarehouseMode>.Instance.DeleteGoods(msg.repos, msg.id);
            }else{
                Singleton<GoodsMode>.Instance.DeleteGoods(msg.id, msg.repos);
                Singleton<Assets.Scripts.com.game.module.MagicCrystalExchange.MagicExchangeMode>.Instance.OnGoodsUpdate();
                // msg.id is a list of ids; the detail view closes when it contains the id of the
                // item shown.
                if (Singleton<GoodsDetailView>.Instance.IsOpened && msg.id.IndexOf(Singleton<GoodsDetailView>.Instance.cureentGoods.id) != -1)
                {
                    Singleton<GoodsDetailView>.Instance.CloseView();
                }
            }
        }
        #endregion
        #region 请求快速购买物品
        /// <summary>
        /// Buys one unit by default. Fun_5_12 handles the reply and passes success on to GoodsMode.
        /// </summary>
        public void RequestQuicklyBuy(uint goodsId, ushort num = 1)
        {
            MemoryStream data = Module_5.write_5_12(goodsId, num);
            AppNet.gameNet.send(data);
        }
        #endregion

        #region 请求快速购买物品返回
        private void Fun_5_12(INetData data)
        {
            GoodsBuyQuicklyMsg_5_12 msg = new GoodsBuyQuicklyMsg_5_12();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<GoodsMode>.Instance.UpdateQuickBuyInfo(msg);

        }
        #endregion

        #region 请求开启背包格子
        public void ReqUnLockBag(int pos)
        {
            // Positions 55 and below are never charged here, so asking for them does nothing.
            if (pos <= 55) return;
            // In the code below, the three diam values act as the price of slot 56, the step added
            // for each later slot, and the cap on one slot's price.
            var bagUnLockCostInfo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4770);
            uint[] cost = bagUnLockCostInfo.diam; //默认55前消耗，55后列表获取
            int totalCost = 0;
            uint expand = cost[2];
            // len is the number of slots from the current capacity up to pos. It is shown in the
            // dialog and sent as a byte, so values above 255 wrap.
            int len = pos - Singleton<GoodsMode>.Instance.capacity;
            // Example: capacity 55, pos 58, cost {10, 5, 20}. Slot 56 adds 10, slot 57 adds 10 +
            // 1×5 = 15, and slot 58 adds 10 + 2×5 = 20, which is still within the cap. That gives
            // a total of 45 for len 3; a slot whose price exceeded 20 would add 20.
            for (int i = Singleton<GoodsMode>.Instance.capacity + 1; i <= pos; i++)
            {
                if (i == 56)
                {
                    totalCost += (int)cost[0];
                }
                else
                {
                    if (cost[0] + (i - 55 - 1) * cost[1] <= expand) //基于55后列表获取进行处理
                    {
                        totalCost += (int)(cost[0] + (i - 55 - 1) * cost[1]);
                    }
                    else
                    {
                        totalCost += (int)expand; //超出时
                    }
                }
            }

            string enough = LanguageManager.GetWord("GoodsControl_500") + ColorConst.GreenText(totalCost.ToString()) + LanguageManager.GetWord("GoodsControl_600") + ColorConst.GreenText(len.ToString()) + LanguageManager.GetWord("GoodsControl_700");
            // Nothing is sent unless the player confirms. The reply updates capacity in Fun_5_16.
            ConfirmMgr.Instance.ShowOkCancelAlert(enough, "OK_CANCEL", delegate()
            {
                MemoryStream data = Module_5.write_5_16(1, (byte)len);
                AppNet.gameNet.send(data);
            });
        }
		
		/// <summary>
		/// Sends the same request as a confirmed ReqUnLockBag, with num slots, but without
		/// computing or showing a cost.
		/// </summary>
		public void OpenBagItem(byte num)
    	{
        	MemoryStream data = Module_5.write_5_16(1, num);
        	AppNet.gameNet.send(data);
    	}
        #endregion

        #region 请求开启背包格子返回
        private void Fun_5_16(INetData data)
        {
            GoodsOpenPosMsg_5_16 msg = new GoodsOpenPosMsg_5_16();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                if (msg.repos == (byte)GoodsPackage.REPOS_BODY)
                {
                    // For the body bag this stores bagCD, sets GoodsMode capacity (which
                    // ReqUnLockBag reads as its starting slot) and sends a bag-count update. Chest
                    // and repository counts go to the warehouse, and other containers are ignored.
                    bagCD = msg.bagCd;
                    Singleton<GoodsMode>.Instance.capacity = msg.count;
                    Singleton<GoodsMode>.Instance.DataUpdate(Singleton<GoodsMode>.Instance.UPDATE_BAG_COUNT);

                }
                else if(msg.repos == (byte)GoodsPackage.REPOS_CHEST || msg.repos == (byte)GoodsPackage.REPOS_REPOSITORY)
                {
                    Singleton<com.game.module.Warehouse.WarehouseMode>.Instance.UpdateWarehoseCount(msg.repos, msg.count);
                }
            }
        }
        #endregion
        #region 请求背包整理
        public void ReqSort(int repos = 0)
        {
            // CanNotOpen is raised before sending and cleared by Fun_5_17 when the sort reply
            // arrives.
            GetItemView.CanNotOpen = true;
            MemoryStream data = Module_5.write_5_17((byte)repos);
            AppNet.gameNet.send(data);
        }
        #endregion
        #region 礼盒开启返回
        /// <summary>
        /// 礼盒开启返回
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_5_28(INetData receiveData)
        {
            GoodsTreasurePopUpMsg_5_28 msg = new GoodsTreasurePopUpMsg_5_28();
            msg.read(receiveData.GetMemoryStream());
            // type selects which reveal the shared treasure view plays for msg.id; a type outside
            // 1 to 13 shows nothing.
            if (msg.type == 1)//奖励类
            {
                // The reward-type reveal is suppressed while the lucky roulette view is open.
                if (!Singleton<com.game.module.TurnPlate.GiftLuckyRouletteView>.Instance.IsOpened)
                {
                    Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.OpenGetTrump(msg.id);
                }
            }
            else if (msg.type == 2)//坐骑类
            {
                Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.ShowMount(msg.id, 0);
            }
            else if (msg.type == 3)//翅膀类
            {
                Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.ShowWing(msg.id);
            }
            else if (msg.type == 4)//守护灵类
            {
                Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.ShowGuardSprite(msg.id);
            }
            else if (msg.type == 5)//时装类
            {
                Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.ShowFashion(msg.id);
            }
            else if (msg.type == 6)//神兵类
            {
                Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.ShowShenBing(msg.id);
            }
            else if (msg.type == 7)//宝宝类
            {
                Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.ShowElfN(msg.id);
            }
            else if (msg.type == 8)//魂灵类
            {
                Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.ShowHoly(msg.id);
            }
            else if (msg.type == 9)//舞姬类
            {
                Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.ShowDancer(msg.id);
            }
            else if (msg.type == 10)//魔法书类
            {
                Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.ShowSpellbook(msg.id);
            }
            else if (msg.type == 11)//护符类
            {
                Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.ShowAmulet(msg.id);
            }
            else if (msg.type == 12)//称号类
            {
                Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.ShowTitle(msg.id);
            }
            else if (msg.type == 13)//守护类
            {
                Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.ShowGuarder(msg.id);
            }
        }
        #endregion

        #region 请求整理物品返回
        private void Fun_5_17(INetData data)
        {
            // The flag is cleared first so it resets even when GoodsView is closed and the method
            // returns without reading the message.
            GetItemView.CanNotOpen = false;
            if (!Singleton<GoodsView>.Instance.IsOpened) return;
            GoodsTidyMsg_5_17 msg = new GoodsTidyMsg_5_17();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        } 
        #endregion
    }
}
