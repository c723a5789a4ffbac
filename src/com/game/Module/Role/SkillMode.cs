using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 技能: the battle-side state the goods and skill modules share: the cooldown of eaten
    /// recovery items (a potion is not eaten again within EAT_CD seconds), eating one from the
    /// bag, the battle item selection the use-item panel saved, and the recheck raised when
    /// goods or skills change (UPDATE_CHECK_STATE, on which the battle skill bar redraws).
    /// </summary>
    public class SkillMode : BaseMode<SkillMode>
    {
        public const int UPDATE_CHECK_STATE = 3;

        /// <summary>
        /// 吃药冷却(秒)
        /// </summary>
        public const float EAT_CD = 5f;

        private Dictionary<uint, float> eatCDEnd = new Dictionary<uint, float>();

        public bool IsUseEatCDByGoodsID(uint goodsId)
        {
            float end;
            return eatCDEnd.TryGetValue(goodsId, out end) && Time.time < end;
        }

        public void SetUseEatCDByGoodsID(uint goodsId)
        {
            eatCDEnd[goodsId] = Time.time + EAT_CD;
        }

        /// <summary>
        /// Eats one of goodsId from the bag (when one is held and HP / MP is not full): the use
        /// is recorded so its reply can heal, sent, and the cooldown starts.
        /// </summary>
        public void UseRecoverItem(uint goodsId)
        {
            PGoods goods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(goodsId);
            if (goods == null || !GoodsConst.CheckUseAutoEatGoods(goodsId))
            {
                return;
            }
            Singleton<GoodsControl>.Instance.CopyUseGoods(goods.id, goodsId);
            Singleton<GoodsControl>.Instance.UseGoods(goods.id, string.Empty);
            SetUseEatCDByGoodsID(goodsId);
        }

        /// <summary>
        /// The battle items chosen in the use-item panel, "id,id" (saved per player).
        /// </summary>
        public string SelectItemList
        {
            get { return PlayerPrefs.GetString(MeVo.instance.Id + "SelectItem", string.Empty); }
        }

        /// <summary>
        /// Goods or skills changed: views that show what can be used check again.
        /// </summary>
        public void ChangeCheckState()
        {
            DataUpdate(UPDATE_CHECK_STATE);
        }

        /// <summary>
        /// Whether other counts as an enemy of me under the fight mode: anyone but me, once me may
        /// do damage (not PVE, or a map where every role fights: the same rule as
        /// PlayerConst.CheckCanDamage).
        /// </summary>
        public bool CheckEmenyByFightMode(MeVo me, PlayerVo other)
        {
            if (other == null || other == me || other.Id == me.Id)
            {
                return false;
            }
            MapParser map = MapParser.Instance;
            return me.FightMode != FightMode.PVE || map.Is3_10 || map.IsKingWarMap || map.IsSoloMap || map.isChallengeBattle;
        }

        /// <summary>
        /// The player's current kill streak, which SeqKillView shows; null while there is none.
        /// </summary>
        public SeqKillData SeqKill;

        /// <summary>
        /// Fight point of the learned skills: the sum of their extra_fight_point.
        /// </summary>
        public uint GetNomalSkillFightPoint()
        {
            return GetSkillsFightPoint(Singleton<RoleSkillModel>.Instance.MySkills);
        }

        /// <summary>
        /// Fight point of the refined skills, summed the same way.
        /// </summary>
        public uint GetRefineSkillFightPoint()
        {
            return GetSkillsFightPoint(MeVo.instance.refineSkills);
        }

        private uint GetSkillsFightPoint(List<uint> ids)
        {
            uint point = 0;
            foreach (uint id in ids)
            {
                SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(id);
                if (vo != null)
                {
                    point += vo.extra_fight_point;
                }
            }
            return point;
        }

        /// <summary>
        /// A crystal shield ran out on a synced map: the skills that can be used are checked
        /// again.
        /// </summary>
        public void RemoveCrystalShield()
        {
            ChangeCheckState();
        }

        /// <summary>
        /// Damage to monsters not yet reported to the server on a synced map.
        /// </summary>
        public List<PMonHurt> monHurtList = new List<PMonHurt>();

        /// <summary>
        /// Reports damage done by skills to the server on a synced map (13_12).
        /// </summary>
        public void SendHeroSkillDamageList(List<PHurt> damage)
        {
            AppNet.gameNet.send(Proto.Module_13.write_13_12(damage));
        }

        /// <summary>
        /// Reports hp a role or pet won back by absorbing (13_15; type is a SkillAbsorbEnum).
        /// </summary>
        public void SendAbsorbHp(int type, ulong id, ulong addHp)
        {
            AppNet.gameNet.send(Proto.Module_13.write_13_15((byte)type, id, addHp));
        }

        /// <summary>
        /// Takes mp from another role (13_19, operation 0: lower).
        /// </summary>
        public void SendChangeOtherMp(ulong roleId, ushort mp)
        {
            AppNet.gameNet.send(Proto.Module_13.write_13_19(roleId, 0, mp));
        }

        /// <summary>
        /// Reports the damage gathered since the last report (13_28), if any.
        /// </summary>
        public void SendMonHurt()
        {
            if (monHurtList.Count == 0)
            {
                return;
            }
            AppNet.gameNet.send(Proto.Module_13.write_13_28(monHurtList));
            monHurtList = new List<PMonHurt>();
        }
    }
}
