/*
 * Holds the strengthen module's shared state and calculations. Results from StrengthenControl are
 * broadcast through DataUpdateWithParam with the UPDATE_ codes, and the auto-buy flag and lucky
 * goods list are kept as public fields. The preview methods run an equipment base value through
 * the strengthening formula at the current and next level. GetZhanLi merges per-slot enhance
 * attributes with the reached suit tier's attributes and scores them as fight points.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.vo;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.module.Alchemy.Strengthen
{
    class StrengthenMode:BaseMode<StrengthenMode>
    {
        /// <summary>
        /// Event codes sent with DataUpdateWithParam. UPDATE_STREN_INFO carries the 14_1 reply and
        /// UPDATE_STREN carries a bool result.
        /// </summary>
        public const int UPDATE_SHOW_TIPS = 10000;
        public const int UPDATE_STREN = 10001;
        public const int UPDATE_STREN_INFO = 10002;

        /**
         * 是否选择自动使用材料
         */
        public bool AutoBuyItem = false;

        public List<PKeyValue> luckyGoodsList = new List<PKeyValue>();

        public void UpdateStrengthenInfo(SmeltStrenMsg_14_1 msg)
        {
            DataUpdateWithParam(UPDATE_STREN_INFO, msg);
        }

        /**
       * 计算预览时候强化属性值
       */
        public int GetStrenProperty(PGoods pGoods, PEquipPos equipPos)
        {
            SysEquipVo SysEquipVo = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);
            // A missing equipPos counts as level 0, and level 0 returns 0 before the formula runs.
            uint strenLevel = (uint)(equipPos == null ? 0 : equipPos.stren);

            if (strenLevel == 0)
            {
                return 0;
            }
            int baseAttr = getStrenValue(SysEquipVo);
            int strenAttr = ComputeByStrengthFormular(baseAttr, strenLevel, equipPos.pos);

            int increment = strenAttr - baseAttr;
            return increment;
        }

        //强化装备属性统计
        public int GetEquipStrenAdd(PGoods pGoods, PEquipPos equipPos)
        {
            SysEquipVo sysEquipVo = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);
            int increment = 0;
            increment = getStrenValue(sysEquipVo);
            return increment;
        }

        private int getStrenValue(SysEquipVo vo)
        {
            uint value = 0;
            return (int)value;
        }

        private int getStrenIncrement(uint strenLvl, byte pos)
        {
            int increment = 0;
            SysStrenthVo vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(strenLvl);
            if (vo != null)
            {
                // pos is 1-based, so slot 1 reads increment[0]. A level with no table row adds
                // nothing.
                return vo.increment[pos - 1];
            }
            return increment;
        }

        /**
         * 计算预览时候强化属性增量值
         */
        public int getNextStrenAdd(PGoods pGoods, PEquipPos equipPos)
        {
            SysEquipVo SysEquipVo = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);

            int baseAttr = getStrenValue(SysEquipVo);

            uint strenLevel = (uint)(equipPos == null ? 0 : equipPos.stren);
            int attr1 = 0;
            // At level 0 the current value is the plain base. The next level is at least 1 after
            // the increment, and without equipPos its slot comes from the equipment table.
            if (strenLevel == 0)
            {
                attr1 = baseAttr;
            }
            else
            {
                attr1 = ComputeByStrengthFormular(baseAttr, strenLevel, equipPos.pos);
            }

            strenLevel++;
            int attr2 = ComputeByStrengthFormular(baseAttr, strenLevel, equipPos == null ? (byte)SysEquipVo.pos : equipPos.pos);
            return attr2 - attr1;
        }

        /// <summary>
        /// Needs strenLvl of at least 1, because strenLvl - 1 is unsigned. Within each block of 150
        /// levels the value grows by a factor of 1.001 per level, and each completed block adds
        /// base * (1.001^150 - 1). The table increment is then added. For base 1000 at level 1 this
        /// gives floor(1000 * 1.001) = 1001 plus the increment.
        /// </summary>
        private int ComputeByStrengthFormular(int baseAttr, uint strenLvl, byte pos)
        {

            int pivot = 150;

            int increment = getStrenIncrement(strenLvl, pos);

            int value = (int)(Math.Floor(baseAttr * (System.Math.Pow(1.001, pivot) * Math.Floor((strenLvl - 1) / (float)pivot) + Math.Pow(1.001, (strenLvl - 1) % pivot + 1)) - baseAttr * Math.Floor((strenLvl - 1) / (float)pivot)) + increment);

            return value;
        }

        /**
        *根据目前下一等级的强化等级来计算增量属性
        */
        public Dictionary<PropertyConst, int> GetTargetProperty()
        {
            int strenTotal = GetStrengthLvTotal();

            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();

            return dic;
        }


        /**
 * 获取装备总强化等级
 */
        internal int GetStrengthLvTotal()
        {
            // Sums grade, not stren, over the slots that GoodsConst.IsCommonEquip accepts.
            List<PEquipPos> arr = Singleton<RoleMode>.Instance.equipPos;
            int total = 0;
            foreach (var item in arr)
            {
                if (!GoodsConst.IsCommonEquip(item.pos)) continue;
                total += item.grade;
            }
            return total;
        }

        public void OnStren(bool isOk)
        {
            DataUpdateWithParam(UPDATE_STREN, isOk);
        }

        public List<SysEnhanceSuit> EnhanceSuitList
        {
            get
            {
                // Loaded from the data table on first access and cached afterwards.
                if (enhanceSuitList == null)
                {
                    enhanceSuitList = BaseDataMgr.instance.GetDataListByType<SysEnhanceSuit>();
                }
                return enhanceSuitList;
            }
        }
        private List<SysEnhanceSuit> enhanceSuitList;



        public uint GetZhanLi()
        {
            uint count = 0;
            Dictionary<uint, uint> temp = new Dictionary<uint, uint>();
            List<PEquipPos> equipPosList = Singleton<RoleMode>.Instance.equipPos;
            List<PGoods> sameList = Singleton<RoleMode>.Instance.GetCurEquipSetList(2, false);
            int strenSum = 0;
            // A slot's stren counts toward the suit total only when an equipped item sits at
            // position i + 1 and matches that slot.
            for (int i = 0; i < equipPosList.Count; ++i)
            {

                PGoods item = null;

                for (int k = 0; k < sameList.Count; ++k)
                {
                    if(sameList[k].pos == i + 1 && sameList[k].pos ==  equipPosList[i].pos)
                    {
                        item = sameList[k];
                        strenSum += equipPosList[i].stren;
                        break;
                    }
                }

                List<SysEnhance> equipList = BaseDataMgr.instance.GetDataListByType<SysEnhance>();
                // The enhance row's star is the slot's stren, or stren - 1 when stren exceeds the
                // number of rows for that slot. For example, with 10 rows, stren 11 uses star 10.
                // This runs for every slot, whether or not an item was found.
                int star = equipPosList[i].stren > equipList.FindAll(g => g.pos == equipPosList[i].pos).Count ? equipPosList[i].stren - 1 : equipPosList[i].stren;
                SysEnhance equip = new SysEnhance();
                equip = equipList.Find(g => g.star == star && g.pos == equipPosList[i].pos);
                if (equip != null)
                {
                    for (int j = 0; j < equip.attribute.Length; j++)
                    {
                        VoUtils.MergeAttrByKeyVal(equip.attribute[j][0], equip.attribute[j][1], temp);
                    }
                }
                
                
            }

            // Uses the same tier choice as JinJieView.Show, and adds no suit bonus when strenSum
            // is below the first tier.
            int newIndex = EnhanceSuitList.FindIndex(o => o.lvl > strenSum);
            SysEnhanceSuit newEnhanceSuit;
            if (newIndex == -1)
            {
                newEnhanceSuit = EnhanceSuitList[EnhanceSuitList.Count - 1];
            }
            else if (newIndex == 0)
            {
                newEnhanceSuit = null;
            }
            else
            {
                newEnhanceSuit = EnhanceSuitList[newIndex- 1];
            }

            if (newEnhanceSuit != null)
            {



                for (int j = 0; j < newEnhanceSuit.attribute.Length; ++j)
                {
                    VoUtils.MergeAttrByKeyVal(newEnhanceSuit.attribute[j][0],newEnhanceSuit.attribute[j][1], temp);
                }
            }


            // The merged attributes are converted back to a list and scored by
            // GoodsConst.CalcFightPoint.
            count = GoodsConst.CalcFightPoint(VoUtils.RevertFormatAttr(temp), true);
            return count;
        }


    }
}
