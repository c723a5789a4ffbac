/*
 * Holds one active buff, built from a server PBuff and its SysBuffVo config row, and paces its
 * periodic effect: TriggerEvent calls BuffEffect at most once per last_interval milliseconds of
 * real time.
 */
using Com.Game.Module.Arena;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;
using UnityEngine;
using com.u3d.bases.display;

namespace Com.Game.Module.Buff
{
    public class BuffData//一个Buff的具体添加
    {
        public uint id;//buff id
        public byte type;//buff类型 //buff类型 1重叠 2加时 (GAME_EFFECT_TYPE)
        public PBuff pBuff;//服务器发来的buff消息
        public float endTime;//本地计算buff最终结束
        public SysBuffVo buffVo;
        public bool isTrigger;
        public uint level;
        public int buffType;
        private float lastTriggerTime;

        /// <param name="pBuff">具体的buff定义</param>
        public BuffData(PBuff pBuff)
        {
            this.pBuff = pBuff;
            this.id = pBuff.id;
            this.type = pBuff.type;
            this.level = pBuff.lvl;
            this.isTrigger = false;
            // val is read as milliseconds: a val of 5000 puts endTime 5 seconds past the current
            // realtimeSinceStartup.
            this.endTime = Time.realtimeSinceStartup + pBuff.val / 1000f;
            this.buffVo = BaseDataMgr.instance.GetSysBuffVo(pBuff.id, pBuff.lvl);
            // Back-dates the last tick by lastEffectTime, so time already elapsed counts toward
            // the first trigger.
            this.lastTriggerTime = Time.realtimeSinceStartup - pBuff.lastEffectTime; 
            // 0 when no config row exists for this id and level.
            this.buffType = buffVo == null ? 0 : buffVo.type;
        }

        public void TriggerEvent(BaseRoleVo roleVo, ActionDisplay actionDisplay)
        {
            // Without a config row or a positive interval there is no periodic effect.
            if (buffVo == null || buffVo.last_interval <= 0)
                return;
            // With last_interval 1000 this fires once at least 1 s has passed; resetting to now
            // makes one late call fire only once.
            if (Time.realtimeSinceStartup - lastTriggerTime >= buffVo.last_interval / 1000f)
            {
                lastTriggerTime = Time.realtimeSinceStartup;
                Singleton<BuffEffect>.Instance.TriggerEvent(this, roleVo, actionDisplay);
            }
        }
    }
}
