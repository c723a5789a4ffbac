/*
 * Represents one crystal shield cast by a player at a fixed position. SetData reads the shield's
 * HP, lifetime in milliseconds, radius and effect id from the skill's spcArg values and spawns the
 * scene effect. CrystalShieldMgr polls CheckCanRemove to expire the shield and calls CheckAbsorb
 * to let it absorb hits on its owner while the owner is inside the radius.
 */
using UnityEngine;
using com.game.module.effect;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.module.test;
using Com.Game.Module.Role;

namespace com.game.module.map
{
    public class CrystalShieldItem
    {
        public ulong PlayerId;
        public long CurHp;
        public ulong MaxHp;
        public float _delay = 0.0f;
        private float _startTime = 0.0f;
        public uint skillId;
        private float _range;
        public Vector3 pos;

        private EffectControler effectController = null;

        public CrystalShieldItem()
        {
        }

        public void SetData(uint skillId, Vector3 pos, ulong roleId)
        {
            this.pos = pos;
            PlayerId = roleId;
            this.skillId = skillId;
            SysSkillBaseVo ed = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillId);
            int[] spcArg = ed.spcArg;
            // With fewer than 4 values only the owner, skill and position are set; HP, delay and
            // start time stay 0 and no effect is spawned.
            if (spcArg.Length < 4)
            {
                return;
            }


            // Example: spcArg {5000, 8000, 3000, ...} gives 5000 HP, an 8-second lifetime and a
            // 3-unit radius, since CheckAbsorb compares distance * 1000 against the range.
            MaxHp = (ulong)spcArg[0];
            CurHp = spcArg[0];
            _delay = (float)spcArg[1] / 1000;
            _startTime = Time.time;
            _range = spcArg[2];
            EffectMgr.Instance.CreateMainEffect(spcArg[3].ToString(), pos, true, null, true, 0, 0, delegate(GameObject obj)
            {
                effectController = obj.GetComponent<EffectControler>();
                // If Clear ran before the effect finished loading, PlayerId is already 0, so the
                // late effect is removed at once.
                if (PlayerId == 0)
                {
                    effectController.Clear(true);
                }
            }, false, true, Priority.sceneEff);
        }

        public bool CheckCanRemove()
        {
            // The shield of a remote player who is no longer known to PlayerMgr is dropped
            // immediately.
            if (PlayerId != MeVo.instance.Id && PlayerMgr.instance.getPlayer(PlayerId) == null)
            {
                return true;
            }

            if (Time.time - _startTime > _delay)
            {
                // When the map needs sync, expiry is also reported to SkillMode.
                if (MapParser.Instance.NeedSyn)
                {
                    Singleton<SkillMode>.Instance.RemoveCrystalShield();
                }
                return true;
            }
            return false;
        }

        public void Clear()
        {
            // Zeroing PlayerId marks the item as cleared, which the effect-load callback checks.
            PlayerId = 0;
            if (effectController != null)
            {
                effectController.Clear(true);
                effectController = null;
            }
        }

        public bool CheckAbsorb(Vector3 playerPos, ulong hurt)
        {
            float distance = Vector3.Distance(playerPos, pos);
            // An out-of-range hit is not absorbed, and an in-range hit is absorbed in full. HP is
            // deducted locally only when the map is not synced, e.g. 5000 HP minus a 6000 hit
            // leaves -1000 and the shield is removed.
            if (distance * 1000 > _range)
            {
                return false;
            }
            if (!MapParser.Instance.NeedSyn)
            {
                CurHp -= (long)hurt;
                if (CurHp <= 0)
                {
                    CrystalShieldMgr.instance.removeShield(PlayerId);
                }
            }
            return true;
        }

    }
}
