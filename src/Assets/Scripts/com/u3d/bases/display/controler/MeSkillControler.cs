/*
 * Extends the role skill controller for the local player. At init it preloads skill effect assets,
 * and it reports cooldown progress per skill group. On dark boss maps it keeps only enemies
 * outside the player's group. When the player is hit, it plays the hit sound and restarts the
 * attack time, which MeAIController uses to delay HP and MP regeneration. Each Update cancels a
 * running common attack while the joystick has a direction and more than 0.3 s have passed since
 * the last common attack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.character;
using Com.Game.Module.Role;
using com.game.data;
using com.game.utils;
using com.game.manager;
using com.game.module.fight.vo;
using com.game.vo;
using com.game.module.fight;
using com.game.module.fight.arpg;
using com.game.module.test;
using com.game.Public.Message;
using com.u3d.bases.controller;
using com.game.Public.Confirm;
using com.game.module.map;
using Com.Game.Module.SystemSetting;
using com.u3d.bases.debug;
using com.game.sound;
using com.game.module.effect;


namespace Assets.Scripts.com.u3d.bases.display.controler
{
    public class MeSkillControler : RoleSkillControler
    {
        public List<ActionVo> AttackList;

        public MeSkillControler(ActionDisplay display)
            : base(display)
        {
        }

        public Dictionary<uint, SysSkillBaseVo> SkillGroupDic
        {
            get
            {
                return skillGroupDic;
            }
        }

      

        public override void InitControler()
        {
            base.InitControler();
			PreLoadSkillAssets();
        }

		private void PreLoadSkillAssets()//预加载技能ui特效，刀光
		{
			// For each mapped skill action, the first use effect and each process effect with a
			// positive id are loaded before use.
			foreach(var v in skillMapGroup.Values)
			{
				SysSkillActionVo vo = BaseDataMgr.instance.GetSysSkillActionVo(v);

				uint[] use = vo.use_eff;
				if(use.Length > 0 && use[0] > 0)
				{
					string path = UrlUtils.GetSkillEffectUrl(use[0].ToString());
					AssetManager.Instance.LoadAsset<GameObject>(path, null, null, true, true);
				}
				
				for (int iEffect = 0; iEffect < vo.process_eff.Length; iEffect++)//2014.8.29 一个动作可能伴随多个特效，特效里面可能会包含声音
				{
					int[] eff = vo.process_eff[iEffect];
					// Process effect entries with fewer than 6 values are skipped entirely.
					if (eff.Length < 6)
						continue;

					if (eff[0] > 0)
					{
						string currPath = UrlUtils.GetSkillEffectUrl(eff[0].ToString());
						AssetManager.Instance.LoadAsset<GameObject>(currPath, null, null, true, true);
					}
				}
			}
		}

        /// <summary>
        /// 由技能组ID返回CD，0则表示不再CD中
        /// 外部调用Controler包装方
        /// </summary>
        public float GetCDRateByGroup(uint grouId, ref int leftTime)
        {
			// Returns the larger remaining fraction of the group cooldown and the public cooldown,
			// 0 when both are over, and 1 when no use time is recorded. A cd of 10 s used 4 s ago
			// gives 0.6 and leftTime 6. A stored time of 0 counts as fully elapsed, and leftTime
			// is left unchanged once the group cooldown is over.
			if (useTime.ContainsKey(grouId))
            {
				float currTime = Time.realtimeSinceStartup;
                float timeSpan = useTime[grouId];
                float cd = GetCDByGroup(grouId);
                float useTimeSpan = timeSpan == 0 ? cd : currTime - timeSpan;
                float result1 = 0;
                float result2 = 0;
				if (useTimeSpan < cd)
                {
                    result1 = (cd - useTimeSpan) / cd;
					leftTime = (int)(cd - useTimeSpan);
                }

				useTimeSpan = currTime - PublicUseTime(grouId);
                float pcd = PublicCd(grouId);
                if (useTimeSpan < pcd)
                    result2 = (pcd - useTimeSpan) / pcd;

                return Math.Max(result1, result2);
            }
            return 1;
        }

		public override List<ActionDisplay> GetEnemyDisplay(SysSkillBaseVo skillBaseVo, bool excludeNMustKill = false)
        {
            var displayList = base.GetEnemyDisplay(skillBaseVo, excludeNMustKill);
            // Only displays accepted by IsNotMyGroup are kept.
            if (displayList != null && MapParser.Instance.IsDarkBoss)
            {
                displayList = displayList.FindAll(Singleton<DarkBossModel>.Instance.IsNotMyGroup);
            }

            return displayList;
        }

        protected override bool CheckDmage(Damage damage, SysSkillBaseVo skillVo, bool isBullet, int index, bool noBeAttackSound)
        {
            bool v = false;
            // NeedSyn picks the multiplayer form of the damage check.
            bool isMulti = MapParser.Instance.NeedSyn;
            IList<ActionDisplay> monsterList = GetEnemyDisplay(damage.skillVo, false);
            v = DamageCheck.Instance.CheckMeInjured2D(display, damage, monsterList, index, isMulti);
            // A hit plays the hit sound unless it is suppressed, and restarts the attack time that
            // MeAIController reads.
            if (v)
            {
                if (!noBeAttackSound)
                    PlayBeAttackedSound(skillVo.unikey);
				(display as MeDisplay).UpdateAttackTime();
            }
            // Camera shake is rolled on every check, hit or not, with roughly shake in 10000
            // chance, when CritShake is off and the player is not jumping.
            if (!Singleton<SystemSettingMode>.Instance.CritShake)
            {
                if (UnityEngine.Random.Range(1, 10000) < skillVo.shake && !display.IsJumping)
                {
                    MyCamera.Instance.Shake(0, 0.5f, 0.03f, null, 700f);
                }
            }
            return v;
        }

        //自动攻击时如果有operate 则取消
        public void CancelCommonAttack()
        {
            
            // Resets the combo counter and drops a running common attack back to idle.
            if (combAttack >= 1)
            {
                combAttack = 0;
            }
            if (ActionMgr.IsCommonAttack(AppMap.Instance.me.ActState))
            {
                AppMap.Instance.me.Idel();
            }
        }

        public override void Update(float deltaTime)
        {
            // The 0.3 s window after the last common attack stops joystick input from cancelling a
            // fresh attack.
            if (AppMap.Instance.me.GetOperateDirect() != 0 && Time.realtimeSinceStartup - lastCommonAttackTime > 0.3f)
            {
                CancelCommonAttack();
            }
            base.Update(deltaTime);
        }
    }
}
