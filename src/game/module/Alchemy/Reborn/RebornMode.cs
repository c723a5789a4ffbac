/*
 * Transfer data helpers. OnReborn forwards a finished transfer's equipment id to listeners as
 * UPDATE_REBORN, TryReborn builds a preview item, and getRebornAllLIst collects transfer levels
 * for red-point checks.
 */
using System.Collections.Generic;
using System;
using com.game.module.test;
using Proto;
using PCustomDataType;
using Com.Game.Module.Role;

using com.game.manager;
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.consts;

namespace game.module.Alchemy.Reborn
{
    class RebornMode : BaseMode<RebornMode>
    {
        public const byte UPDATE_REBORN = 111;
        public RebornMode()
        {

        }


        /// <summary>
        /// 尝试洗练看能不能变好点
        /// </summary>
        public PGoods TryReborn(PGoods g1, PGoods g2)
        {
            // Works on deep copies, so g1 and g2 stay unchanged. If g2 is in RoleMode.equipList
            // and g1 is not, the result is a copy of g2 carrying g1's appraiseAttr; otherwise it
            // is a copy of g1.
            PGoods bestGoods = g1.DeepCopy();
            if (Singleton<RoleMode>.Instance.equipList.Contains(g2) && !Singleton<RoleMode>.Instance.equipList.Contains(g1) )
            {
                PGoods goods= g2.DeepCopy();
                goods.equip[0].appraiseAttr = bestGoods.equip[0].appraiseAttr;
                bestGoods = goods;
            }
            PEquip pe = bestGoods.equip[0];
            return bestGoods;
        }

        public void OnReborn( uint equipId)
        {
            this.DataUpdateWithParam(UPDATE_REBORN, equipId);
        }

        /// <summary>
        /// 获取所有有洗练装备的 等级 (用于红点)
        /// </summary>
        /// <returns></returns>
        public List<uint> getRebornAllLIst(List<PGoods> equipList = null)
        {
            // With no list passed, the role's equipList is used. Only levels above 0 are kept, so
            // an empty result means no item has a transfer level.
            if (equipList == null)
            {
                equipList = Singleton<RoleMode>.Instance.equipList;
            }
            List<uint> rebornList = new List<uint>();
            uint Lv = 0;
            foreach (var goods in equipList)
            {
                Lv = goods.equip[0].transLvl;
                if (Lv > 0)
                {
                    rebornList.Add(Lv);
                }
            }
            return rebornList;
        }
        public string  GetShowLv(int lv)
        {
            return  lv.ToString();
        }
    }
}
