/*
 * Holds the treasure-digging state: the dig positions sent by the server, the walk targets built
 * from them, the digging item in use and the reward of the last dig. The steps form a loop.
 * AutoNext uses a digging item and sets a flag, so the next position list passed to GetDiggerInfo
 * starts AutoWabao, which walks the player to the spot. The dig reply goes to GetListDiggerResult,
 * which pads and shuffles the result list for DiggerView. Claiming leads to getRewardAfter, whose
 * alert callback decides whether to use another item. The Request67_x methods send the requests,
 * and replies arrive through DiggerControl.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.net;
using System;
using System.Collections.Generic;
using System.IO;
using Proto;
using PCustomDataType;
using com.game.autoroad;
using com.game.consts;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using Com.Game.Module.Manager;
using Assets.Scripts.com.game.module.Map;

namespace Assets.Scripts.com.game.module.WaBao
{
    class DiggerModle : BaseMode<DiggerModle>
    {
        public const int UPDATE_DIGGEREWARD = 1;
        /// <summary>
        /// Backs ShowTips. It is set when the player arrives at a dig spot and cleared when that
        /// spot's dig result arrives.
        /// </summary>
        private bool _showIsWAbao = false;
        public List<PDiggerPos> listDiggerPos;
        public List<PDiggerTreasure> listDiggerResult;
        /// <summary>
        /// Walk target for goods 100021; CurRunPathVo_High is the one for 100022. Each stays null
        /// until a position list supplies it and is cleared after a dig of that goods.
        /// </summary>
        public RunPathVo CurRunPathVo_low = null;
        public RunPathVo CurRunPathVo_High = null;
        /// <summary>
        /// Index in listDiggerResult where the real reward lands after shuffling. DiggerView stops
        /// its highlight on this slot.
        /// </summary>
        public int pos;
        /// <summary>
        /// Type, id and count of entry 0 of the last dig result, kept for getRewardAfter and for
        /// choosing the follow-up step.
        /// </summary>
        private byte rewardType;
        private uint rewardGoodsId;
        private uint rewardNum;
        /// <summary>
        /// Digging item currently in use. It is set by AutoWabao and the follow-up methods, and
        /// Request67_2 sends it.
        /// </summary>
        public uint goodsId;
        /// <summary>
        /// Set by AutoNext so that the next GetDiggerInfo call starts AutoWabao for that goods; it
        /// is cleared when it fires.
        /// </summary>
        public bool isFirstRequest_low = false;
        public bool isFirstRequest_high = false;
        /// <summary>
        /// getRewardAfter uses these goods ids in place of the reward id for result types 2 to 6.
        /// </summary>
        public const uint BOSSMIN_ID = 610280;
        public const uint BOSSMAX_ID = 610281;
        public const uint GOLDTREE_ID = 900016;
        public const uint BOX_ID = 900018;
        public const uint MysticalFB_ID = 900017;
        public const uint BOX_NPC_ID = 980002;
        public const uint GOLDTREE_NPC_ID = 980001;
        public const uint FB_BIG_NPC_ID = 100136;
        public const uint FB_SMALL_NPC_ID = 100135;

        public static List<uint> list_DiggerId = new List<uint>() { 100019, 100020 };
        public static List<int> list_NpcId = new List<int>() { 100135, 100136, 100137 };

        public ulong myBoxId;
        public ulong myNpcId;
        /// <summary>
        /// Set from DiggerView's toggle. When true, a dig result is claimed at once without opening
        /// the view.
        /// </summary>
        public bool isSkip;

        public override bool ShowTips
        {
            get
            {
                return _showIsWAbao;
            }
            set
            {
                _showIsWAbao = value;
            }
        }
        /// <summary>
        /// Counts from the 67_5 reply; they are only stored here.
        /// </summary>
        public ushort boxTimes;
        public byte doubleLimitTimes;
        /// <summary>
        /// The incoming list replaces the stored one. Every entry for goods 100021 or 100022
        /// rebuilds that goods' walk target from the point adjusted by getWabaoNewPoint, so if
        /// several entries share a goods, the last one wins.
        /// </summary>
        public void GetDiggerInfo(Proto.DiggerInfoMsg_67_1 message)
        {
            listDiggerPos = message.list;
            if (listDiggerPos.Count > 0)
            {
              
                foreach (PDiggerPos pos in listDiggerPos)
                {
                    if (pos.goods == 100021)
                    {
                      UnityEngine.Vector3 vec=   Singleton<global::com.game.module.map.MapControl>.Instance.getWabaoNewPoint(pos.mapId, new UnityEngine.Vector3(pos.x, pos.y, 0));
                      CurRunPathVo_low = new RunPathVo(pos.mapId, vec.x, vec.y, string.Empty, string.Empty, 1, false);
                    }
                    else if (pos.goods == 100022)
                    {
                        UnityEngine.Vector3 vec = Singleton<global::com.game.module.map.MapControl>.Instance.getWabaoNewPoint(pos.mapId, new UnityEngine.Vector3(pos.x, pos.y, 0));
                        CurRunPathVo_High = new RunPathVo(pos.mapId, vec.x, vec.y, string.Empty, string.Empty, 1, false);
                    }
                }
            }
            // A pending flag fires only when the list is non-empty. The low flag is checked first,
            // so if both are set, the high one waits for a later list.
            if (isFirstRequest_low && listDiggerPos.Count > 0)
            {
                isFirstRequest_low = false;
                AutoWabao(100021);
            }
            else if (isFirstRequest_high && listDiggerPos.Count > 0)
            {
                isFirstRequest_high = false;
                AutoWabao(100022);
            }
        }
        /// <summary>
        /// Acts on each entry whose goods matches. If no walk target has been built yet, it
        /// requests fresh info and stops, because the reply rebuilds the targets.
        /// </summary>
        public void AutoWabao(uint goodsId)
        {
            if (listDiggerPos != null)
            {
                foreach (PDiggerPos pos in listDiggerPos)
                {
                    if (pos.goods == goodsId)
                    {
                        this.goodsId = goodsId;      
                        RunPathVo runVo = goodsId == 100021 ? CurRunPathVo_low : CurRunPathVo_High;
                        if(runVo == null)
                        {
                            Request67_1();
                            return;
                        }
                        // Closes views, announces the target map by name (wrapped in NGUI colour
                        // markup), turns off half AI, then walks. If the target is on another map,
                        // the scene change runs first and the walk starts from its callback.
                        ViewManager.CloseAllView();                
                        global::com.game.data.SysMapVo vo = BaseDataMgr.instance.GetDataById<SysMapVo>(runVo.MapId);
                        string msg = string.Format(LanguageManager.GetWord("DiggerModle_100"), "[00cc2d]" + vo.name + "[-]");
                        MessageManager.Show(msg);

                        AppMap.Instance.me.SetHalfAi(false);

                        if (MeVo.instance.mapId != runVo.MapId)
                        {
                            Singleton<global::com.game.module.map.MapMode>.Instance.changeScene(runVo.MapId, false, 0f, 0f, 0, delegate()
                            {
                                global::com.game.autoroad.AutoRoad.intance.moveTo(runVo, ShowDiggerIcon);
                            });
                        }
                        else
                        {
                            global::com.game.autoroad.AutoRoad.intance.moveTo(runVo, ShowDiggerIcon);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when the list is null as well as when no entry matches.
        /// </summary>
        public bool listDiggerPosCountsId(uint goodsId)
        {
            if(listDiggerPos == null)
            {
                return false;
            }
            foreach (PDiggerPos pos in listDiggerPos)
            {
                if (pos.goods == goodsId)
                {
                    return true;
                }
            }
            return false;
        }

        public void GetListDiggerResult(Proto.DiggerDoMsg_67_2 message)
        {

            if (Singleton<MapView>.Instance.IsOpened)
                Singleton<MapView>.Instance.CloseView();
            // With skip on, the reward is claimed immediately. Otherwise the wheel view opens and
            // claims the reward when it closes.
            if(isSkip)
            {
                Request67_4();
            }
            else
            {
                Singleton<DiggerView>.Instance.OpenView();
            }
            
            // listDiggerResult is the message's own list, so the display entries added next go
            // into it. Entry 0 is recorded first as the real reward, and indexing it throws if the
            // list is empty.
            listDiggerResult = message.list;
            rewardType = message.list[0].type;
            rewardGoodsId = message.list[0].id;
            rewardNum = message.list[0].num;
            addShowItemToList();
            // Shuffling also sets pos to the new index of entry 0.
            listDiggerResult = listSort(message.list);
            // Both branches hide the tip. Only the walk target of the dug goods is cleared, and
            // any goods other than 100021 counts as the high one.
            if (message.goods == 100021)
            {
                CurRunPathVo_low = null;
                _showIsWAbao = false;
            }
            else
            {
                CurRunPathVo_High   = null;
                _showIsWAbao = false;
            }

            // Notifies listeners such as DiggerView to redraw with the shuffled list.
            DataUpdate(UPDATE_DIGGEREWARD);
        }    

        /// <summary>
        /// Runs when the walk reaches the spot: it shows a prompt and sets the tip flag.
        /// </summary>
        public void ShowDiggerIcon(global::com.u3d.bases.display.BaseDisplay display)
        {
            MessageManager.Show(LanguageManager.GetWord("DiggerModle_200"));		
            _showIsWAbao = true;
        }
        /// <summary>
        /// Builds a new list by inserting items from last to first at random indexes in 0..Count-1
        /// (0 when the list is empty). list[0] is inserted last, so nothing moves it afterwards and
        /// its final index equals the value left in pos. For example, [A,B,C]: C goes at 0 to give
        /// [C], B at 0 gives [B,C], A at 1 gives [B,A,C], and pos is 1.
        /// </summary>
        public List<PDiggerTreasure> listSort(List<PDiggerTreasure> list)
        {
            Random rand = new Random();
            List<PDiggerTreasure> shuffled = new List<PDiggerTreasure>();
            for (int i = list.Count - 1; i >= 0; i--)
            {
                pos = rand.Next(shuffled.Count);
                shuffled.Insert(pos, list[i]);
            }
            return shuffled;
        }
        /// <summary>
        /// Pads the result with display entries from the SysDigger table. The item's other field
        /// gives the type to match. Among rows of that type whose lvl is at least the player's
        /// level, the last one in table order wins; if none match, the table's last row is used.
        /// </summary>
        private void addShowItemToList()
        {
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            uint type = uint.Parse(StringUtils.GetValueString(vo.other));
            List<SysDigger> diggerList = BaseDataMgr.instance.GetDataListByType<SysDigger>();
            SysDigger lastDigger = null;
            SysDigger mixDigger = null;
            for (int i = 0; i < diggerList.Count; i++)
            {  
                mixDigger = diggerList[i];
                if (diggerList[i].type == type && MeVo.instance.Level <= diggerList[i].lvl)
                {
                    lastDigger = diggerList[i];                 
                } 
            }
            if (lastDigger == null)
            {
                lastDigger = mixDigger;
            }
            // show holds flat triples of type, id and count; for example, {1,7,2,3,8,1} adds two
            // entries.
            for (int i = 0; i < lastDigger.show.Length; i += 3)
            {
                PCustomDataType.PDiggerTreasure data1 = new PCustomDataType.PDiggerTreasure();
                data1.type = (byte)lastDigger.show[i];
                data1.id = lastDigger.show[i+1];
                data1.num = lastDigger.show[i + 2];
                listDiggerResult.Add(data1);
            }
        }
        public void getRewardAfter()
        {
            // Result types 2 to 6 replace the shown goods id with the module's constant ids. Type
            // 1 and any other type show the id from the dig.
            switch (rewardType)
            {
                case 2:
                    rewardGoodsId = DiggerModle.BOSSMIN_ID;
                    break;
                case 3:
                    rewardGoodsId = DiggerModle.BOSSMAX_ID;
                    break;
                case 4:
                    rewardGoodsId = DiggerModle.GOLDTREE_ID;
                    break;
                case 5:
                    rewardGoodsId = DiggerModle.BOX_ID;
                    break;
                case 6:
                    rewardGoodsId = DiggerModle.MysticalFB_ID; ;
                    break;
                default:
                    break;
            }
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(rewardGoodsId, rewardNum);
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
            // After the alert is queued, its CallBack is set so that the follow-up step runs
            // through NexItemsCallBack.
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.CallBack = delegate ()
            {
                NexItemsCallBack();
            };
           
        }
        private void NexItemsCallBack()
        {
            // Type 1 continues digging right away. It uses the same goods if any remain;
            // otherwise, if the bag holds the other digging goods, it uses that goods when no
            // position is known, or walks toward the first listed position's goods. Other types
            // wait 0.5 s and go to AutoOpen.
            if(rewardType == 1)
            {
                if(Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId) > 0)
                {                 
                    AutoNext();
                }
                else if (goodsId == 100021)
                {
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100022) > 0)
                    {
                        if (listDiggerPos.Count == 0)
                        {
                            goodsId = 100022;
                            AutoNext();
                        }
                        else
                        {
                            AutoWabao(listDiggerPos[0].goods);
                        }
                    }
                }
                else if(Singleton<GoodsMode>.Instance.getGoodsCountInBag(100021) > 0)
                {
                    if (listDiggerPos.Count == 0)
                    {
                        goodsId = 100021;
                        AutoNext();
                    }
                    else
                    {
                        AutoWabao(listDiggerPos[0].goods);
                    }
                }
            }
            else
            {
                vp_Timer.In(0.5f, AutoOpen);
            }
        }
        public void AutoOpen()
        {
            // Only type 5 leads to a further step.
            if(rewardType == 4)
            {
            }
            else if(rewardType == 5)
            {
                SpecialAutoNext();
            }
            else if(rewardType == 6)
            {
            }
        }
        /// <summary>
        /// Makes the same choice as the type 1 branch of NexItemsCallBack, except that each item
        /// use is delayed by 1 second.
        /// </summary>
        private void SpecialAutoNext()
        {
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId) > 0)
            {
                vp_Timer.In(1f, AutoNext);
            }
            else if (goodsId == 100021)
            {
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100022) > 0)
                {
                    if (listDiggerPos.Count == 0)
                    {
                        goodsId = 100022;
                        vp_Timer.In(1f, AutoNext);
                    }
                    else
                    {
                        AutoWabao(listDiggerPos[0].goods);
                    }
                }
            }
            else if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100021) > 0)
            {
                if (listDiggerPos.Count == 0)
                {
                    goodsId = 100021;
                    vp_Timer.In(1f, AutoNext);
                }
                else
                {
                    AutoWabao(listDiggerPos[0].goods);
                }
            }
        }
        /// <summary>
        /// Uses one unit of goodsId from the bag and arms the matching first-request flag; any
        /// goods other than 100021 arms the high flag.
        /// </summary>
        public void AutoNext()
        {
            PCustomDataType.PGoods pgoods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(goodsId);
            Singleton<GoodsControl>.Instance.UseGoods(pgoods.id, string.Empty);
            if (goodsId == 100021)
            {
                isFirstRequest_low = true;
            }
            else
            {
                isFirstRequest_high = true;
            }
        }

        internal void UpdateBoxTimes(ushort times,byte doubleLimitTimes)
        {
            boxTimes = times;
            this.doubleLimitTimes = doubleLimitTimes;
        }

        /// <summary>
        /// Each request is serialized by Module_67 and sent on the game connection.
        /// </summary>
        public void Request67_1()
        {
            MemoryStream stream = Module_67.write_67_1();
            AppNet.gameNet.send(stream);
        }
        public void Request67_2()
        {
            // Sends the current goodsId, so that field must be set before a dig is requested.
            MemoryStream stream = Module_67.write_67_2(goodsId);
            AppNet.gameNet.send(stream);
        }
        public void Request67_3(uint tree_id)
        {
            MemoryStream stream = Module_67.write_67_3(tree_id);
            AppNet.gameNet.send(stream);
        }
        public void Request67_4()
        {
            MemoryStream stream = Module_67.write_67_4();
            AppNet.gameNet.send(stream);
        }
        public void Request67_6(uint boxId)
        {
            MemoryStream stream = Module_67.write_67_6(boxId);
            AppNet.gameNet.send(stream);
        }
    }
}
