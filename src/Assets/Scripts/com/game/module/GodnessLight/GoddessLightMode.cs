/*
 * Keeps the client-side state of a timed blessing event and tells listeners through DataUpdate
 * codes when it changes. That state is the event type, its end time, the remaining bless seconds,
 * accumulated exp and the couple and bless flags. Server handlers feed it through UpdateState and
 * UpdateInfo. UpdateInfo starts or stops two vp_Timer loops: one counts blessLeftTime down each
 * second, the other adds the summed bonuses to exp every half second. GetAdd picks a price table
 * from the last non-Over type and passes the raw bonus through RoleMode.GetWorldExpAdd. GoArea and
 * IsInArea tie the event to map 40003.
 */
using System;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Assets.Scripts.com.game.module.GodnessLight
{
    class GoddessLightMode : BaseMode<GoddessLightMode>
    {
        public const int UPDATE_INFO = 0;

        public const int UPDATE_EXP = 1;

        public const int UPDATE_BLESS_STATE = 2;

        public const int UPDATE_STATE = 3;

        /// <summary>
        /// A value of 1 turns on the couple bonus; see HasCoupleAdd.
        /// </summary>
        private byte couple;

        /// <summary>
        /// Holds the last type other than Over, so GetAdd can still choose a price table after the
        /// event ends. It starts as Over, so GetAdd returns 0 until a Normal or Special type
        /// arrives.
        /// </summary>
        private Type godnessType;

        private Type _type;

        /// <summary>
        /// Each value's byte doubles as an index into SysPriceVo.diam in GetAdd, except Lv, which
        /// is computed from the player's level.
        /// </summary>
        public enum AddType : byte
        {
            Godness = 0,
            Mount,
            LegendPet,
            Couple,
            Lv,
        }

        public enum Type : byte
        {
            Over = 0,
            Normal,
            Special,
        }

        public Type type
        {
            get
            {
                return _type;
            }

            // Setting Over changes only _type and leaves godnessType unchanged.
            private set
            {
                _type = value;

                if (_type != Type.Over)
                {
                    godnessType = _type;
                }
            }
        }

        public uint exp
        {
            get;
            private set;
        }

        public uint endTime
        {
            get;
            private set;
        }

        public uint blessLeftTime
        {
            get;
            private set;
        }

        private byte blessState;

        private SysPriceVo priceVo;

        private SysPriceVo priceVoSpecial;

        internal void UpdateState(byte type, uint leftTime)
        {
            this.type = (Type)type;
            // The server sends a relative remaining time, which is stored as an absolute
            // timestamp: leftTime 600 at timestamp 1000 gives endTime 1600.
            this.endTime = leftTime + (uint)ServerTime.Instance.Timestamp;
            this.DataUpdate(UPDATE_STATE);
        }
        internal void UpdateInfo(byte type, uint leftTime, uint exp, byte blessState, byte couple)
        {
            this.type = (Type)type;
            this.blessLeftTime = leftTime;
            this.exp = exp;
            this.blessState = blessState;
            this.couple = couple;
            // Both codes are raised, so views listening for either one refresh.
            this.DataUpdate(UPDATE_INFO);
            this.DataUpdate(UPDATE_BLESS_STATE);
            // The countdown runs only while blessing is active and the type is Normal; in every
            // other case it is stopped.
            if (IsBlessBegin() && this.type == Type.Normal)
            {
                beginTimeR();
            }
            else
            {
                endTimeR();
            }
            // Exp ticking depends only on the bless state, not on the type.
            updateExpAdd(IsBlessBegin());
        }

        private void updateExpAdd(bool isBlessBegin)
        {
            if (isBlessBegin)
            {
                vp_Timer.CancelAll("godessExpAdd");
                vp_Timer.In(0.5f, godessExpAdd, 999999999);
            }
            else
            {
                vp_Timer.CancelAll("godessExpAdd");
            }
        }

        private void godessExpAdd()
        {
            // Each source adds its GetAdd value only when its Has check passes; the sum is added
            // to exp on every half-second tick.
            var add = (HasGodnessAdd() ? GetAdd(AddType.Godness) : 0) + (HasMountAdd() ? GetAdd(AddType.Mount) : 0) + (HasLegendPetAdd() ? GetAdd(AddType.LegendPet) : 0) + (HasCoupleAdd() ? GetAdd(AddType.Couple) : 0) + (HasLvAdd() ? GetAdd(AddType.Lv) : 0);
            updateExp(add);
        }

        private void beginTimeR()
        {
            // Cancels first so that repeated UpdateInfo calls do not stack several countdowns.
            endTimeR();
            vp_Timer.In(1, godnessLightTimeReduce, 100000000);
        }

        private void endTimeR()
        {
            vp_Timer.CancelAll("godnessLightTimeReduce");
        }

        private void godnessLightTimeReduce()
        {
            // Stops at zero so the uint never wraps below zero.
            if (this.blessLeftTime == 0)
            {
                endTimeR();
                return;
            }
            // No DataUpdate is raised here, so readers see the new value only when they read
            // blessLeftTime.
            this.blessLeftTime--;
        }

        private void updateExp(uint addValue)
        {
            this.exp += addValue;
            this.DataUpdate(UPDATE_EXP);
        }

        public bool HasCoupleAdd()
        {
            return this.couple == 1;
        }

        public bool HasLvAdd()
        {
            return true;
        }

        public bool HasGodnessAdd()
        {
            return true;
        }

        public bool HasMountAdd()
        {
            return MeVo.instance.MountId != 0;
        }

        public bool HasLegendPetAdd()
        {
            return MeVo.instance.HasLegendPet();
        }

        public bool IsBlessBegin()
        {
            return this.blessState == 1;
        }

        public bool IsEnoughLv()
        {
            // The required level comes from guide-limit record 161.
            var needLevel = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(161).lvl;
            return MeVo.instance.Level >= needLevel;
        }

        public bool NeedShowEffectId()
        {
            return false;
        }

        public bool HasLeftBlessTime()
        {
            return this.blessLeftTime != 0;
        }

        public uint GetAdd(AddType at)
        {
            SysPriceVo spv = null;
            if (this.godnessType == Type.Normal)
            {
                // The table is loaded once and then reused from the field.
                priceVo = priceVo ?? (priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4705u));
                spv = priceVo;
            }
            else if (this.godnessType == Type.Special)
            {
                priceVoSpecial = priceVoSpecial ?? (priceVoSpecial = BaseDataMgr.instance.GetDataById<SysPriceVo>(4708u));
                spv = priceVoSpecial;
            }
            if (spv == null)
            {
                return 0;
            }
            uint add = 0;
            if (at == AddType.Lv)
            {
                // Level bonus is level × 0.1 rounded up; for example, level 43 gives 4.3, which
                // becomes 5.
                var lvValue = MeVo.instance.Level * 0.1f;
                add = (uint)Math.Ceiling(lvValue);
            }
            else
            {
                // The enum's byte value indexes the table's diam array: Godness 0, Mount 1,
                // LegendPet 2, Couple 3.
                add = spv.diam[(byte)at];
            }
            // Both the level bonus and the table bonus go through GetWorldExpAdd before being
            // returned.
            return Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetWorldExpAdd(add);
        }

        internal bool IsBegin()
        {
            return !(this.type == Type.Over);
        }

        public bool IsShowMainViewIcon()
        {
            return false;
        }
        public const int AREA_X_1 = 20;
        public const int AREA_X_2 = 35;
        public const int AREA_Z_1 = 25;
        public const int AREA_Z_2 = 40;
        public const uint MAP_ID_AREA = 40003;
        public const string EFFECT_ID = "20060";
        public const string GODDESS_EFFECT_ID = "20059";

        internal void GoArea()
        {
            // The integer Random.Range excludes its maximum, so X is 20–34 and Z is 25–39; times
            // 5, the target is 100–170 by 125–195.
            int goldX = UnityEngine.Random.Range(AREA_X_1, AREA_X_2);
            int goldZ = UnityEngine.Random.Range(AREA_Z_1, AREA_Z_2);
            global::com.game.autoroad.AutoRoad.intance.moveTo(new global::com.game.autoroad.RunPathVo(MAP_ID_AREA, goldX * 5, goldZ * 5, string.Empty, string.Empty, 1, false), null);
        }

        public bool IsInArea(Vector3 v)
        {
            // The position argument is ignored; only the current map id is compared.
            return MapParser.Instance.MapId == MAP_ID_AREA;
        }

        public bool IsInArea()
        {
            return false;
        }
    }
}
