/*
 * Builds the dungeon-clear reward summary from a server reward message and sends reward-claim
 * requests back to the server. UpdateAwardData replaces the held AwardVo. It folds drop entries
 * with ids 900003 and 900000 into the gold and experience totals and adds the dungeon's configured
 * rewards. It then fills in draw counts, first-pass goods and the three-star soul reward, and
 * stops TrapSpawnMgr. getReward and GetDoubleReward send the same write_8_24 request with
 * arguments 0 and 2. clear sets the held award to null, so award returns null until the next
 * UpdateAwardData.
 */
using com.game.module.test;
using Proto;
using com.game;
using com.game.vo;
using com.game.utils;
using com.game.data;
using System.Collections.Generic;
using com.game.Public.Message;
using PCustomDataType;
using com.game.manager;
using com.game.Public.Confirm;

using com.game.module.DungeonEnter;
using System.IO;
using Assets.Scripts.com.game.module.DungeonEnter;

namespace Com.Game.Module.Copy
{
    public class AwardVo
    {
        public uint copyId;
        public byte grade = 0;
        public uint time = 0;
        public uint exp = 0;
        public int trump_exp = 0;
        public uint gold = 0;
        public int soul = 0;
        public bool canDraw = false;
        /// <summary>
        /// Set to grade plus the message's extraTimes when the dungeon config allows drawing,
        /// otherwise 0.
        /// </summary>
        public int canDrawCount = 0;
        public bool isFirstPass = false;
        public bool isFirstThreeStarPass = false;
        public List<PGoodsSimple> cardList;//普通物品
        public List<PGoodsSimple> dropList;//掉落物品
        public List<PGoodsSimple> firstRewardList = new List<PGoodsSimple>();//首次通关得奖励

        public AwardVo() {
        }
    }

    public class AwardMode : BaseMode<AwardMode>
    {
        public bool isTestMode = false;
        /// <summary>
        /// Set to false by getReward and to the DailyDungeonMode check for the current map by
        /// GetDoubleReward.
        /// </summary>
        public bool IsDailyDungeon = false; 

        public AwardMode()
        {
        }

        private AwardVo _award=new AwardVo();

        public AwardVo award
        {
            get { return _award; }
        }

        public void getReward()
        {
            IsDailyDungeon = false;             
            MemoryStream stream = Module_8.write_8_24(0);
            AppNet.gameNet.send(stream);            
        }
        
        public void GetDoubleReward()
        {
            IsDailyDungeon = Singleton<DailyDungeonMode>.Instance.IsDailyDungeon(MapParser.Instance.MapId);
            MemoryStream stream = Module_8.write_8_24(2);
            AppNet.gameNet.send(stream);               
        }
        
		
		public void UpdateAwardData(DungeonRewardMsg_8_5 recDungeonReward,bool _isTestMode = false) //名单：dungeon_reward
        {
            // A fresh AwardVo is created on each call, so firstRewardList starts empty and
            // first-pass goods from an earlier result are not carried over.
            _award = new AwardVo();
            isTestMode = _isTestMode;
            _award.grade = recDungeonReward.grade;
            _award.time = recDungeonReward.time;
            _award.cardList = recDungeonReward.drawGoods;
            _award.isFirstPass = (recDungeonReward.isFirstFinish == 1)?true:false;
            List<PGoodsSimple> goods = new List<PGoodsSimple>();
            // These two items collect the counts of matching drop entries, so those ids end up in
            // exp and gold rather than in dropList; every other drop is kept in goods in its
            // original order.
            PGoodsSimple newItem = new PGoodsSimple() { id = 900003u };
            PGoodsSimple newItem1 = new PGoodsSimple() { id = 900000u };
            foreach (var item in recDungeonReward.dropGoods)
            {
                if (item.id == newItem.id)
                {
                    newItem.count += item.count;
                }
                else if (item.id == newItem1.id)
                {
                    newItem1.count += item.count;
                }
                else
                {
                    goods.Add(item);
                }
            }
            uint id;
            // Test mode reads the reward config for fixed id 90001 instead of the player's current
            // map.
            if (_isTestMode)
            {
                id = 90001;
            }
            else
            {
                id = MeVo.instance.mapId;
            }

            _award.copyId = id; 
            // The config is used without a null check, so a reward config must exist for id.
            SysDungeonRewardVo config = BaseDataMgr.instance.GetSysDungeonReward(id);

            // Configured experience is doubled only when isDouble is 1. Example: drops holding 50
            // of id 900000, role_exp 100 and isDouble 1 give exp = 50 + 200 = 250.
            newItem1.count += (uint)(config.role_exp * ((recDungeonReward.isDouble == 1) ? 2 : 1));
            newItem.count += (uint)config.gold_reward;

             _award.exp = newItem1.count;
            _award.gold = newItem.count;
            _award.dropList = goods;
            _award.trump_exp = config.trump_exp;

            TrapSpawnMgr.instance.stop();//停掉刷陷阱功能
            _award.canDraw = (config.is_draw == 0) ? false : true;
            if (_award.canDraw)
            {
                // grade is a byte and is widened before adding. Example: grade 3 with extraTimes 1
                // gives 4 draws.
                _award.canDrawCount = _award.grade + recDungeonReward.extraTimes;
            }
            else {
                _award.canDrawCount = 0;
            }
            
            if (_award.isFirstPass)
            {
                //首次通关
                int[] dropIds = StringUtils.GetArrayStringToInt(config.first_goods);
                // first_goods is read as id,count pairs, so it needs an even number of values; the
                // count is cast to byte, so values above 255 wrap.
                for (int i = 0; i < dropIds.Length; i += 2)
                {
                    PGoodsSimple pgoods = new PGoodsSimple();
                    pgoods.id = (uint)dropIds[i];
                    pgoods.count = (byte)dropIds[i + 1];

                    _award.firstRewardList.Add(pgoods);
                }
            }
            // Soul is granted only when this result is 3 stars and CopyPointMode still holds fewer
            // than 3 stars for the dungeon id.
            if (Singleton<CopyPointMode>.Instance.GetStarNum(id) < 3 && _award.grade == 3)
            {
                _award.isFirstThreeStarPass = true; 
                _award.soul = config.first_soul;
            }
            else
            {                
                _award.isFirstThreeStarPass = false;
                _award.soul = 0;
            }

        }

        /// <summary>
        /// After this, award returns null and readers must wait for UpdateAwardData.
        /// </summary>
        public void clear()
        {
            _award = null;
        }

    }
}
