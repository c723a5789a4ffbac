/*
 * Drives a role's skill use. Normal-attack presses are queued as a combo counter, and each Update
 * turns that counter, or a cached skill group, into a real attack based on the current action
 * state. The AI entry points scan learned skills after the normal attacks and fire the first one
 * whose range covers the enemy. A coroutine also runs the blood-catching sequence: walk to a
 * monster, play a catch action, fly an effect from the hand to the monster, then hand control
 * back. bloodTask and catchBloodEffect are shared by CatchBlood, StopCatchBlood and that
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using com.game.data;
using com.game.consts;
using com.u3d.bases.consts;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.vo;
using com.game.module.test;
using com.game.module.fight.arpg;
using com.game.module.effect;
using com.game.module.main;
using com.game.vo;
using com.game.module.map;
using com.game;
using com.game.module.copy;
using Com.Game.Module.Pet;
using Com.Game.Module.SystemSetting;
using Assets.Scripts.com.game.utils;
using Assets.Scripts.com.game.module.BloodTask;
using UnityEngine;

namespace Assets.Scripts.com.u3d.bases.display.controler
{
	public class RoleSkillControler : BaseSkillControler
	{
		/// <summary>
		/// Pending normal-attack presses. Update spends them one combo step per successful
		/// CommonAttack.
		/// </summary>
		public int combAttack;

		/// <summary>
		/// Real time of the latest press, stamped even when the press itself is ignored.
		/// </summary>
		protected float lastCommonAttackTime;

		private CoroutineTask bloodTask;

		private GameObject catchBloodEffect;

		public RoleSkillControler(ActionDisplay display) : base(display)
		{
		}

		/// <summary>
		/// The pet skill is appended after the normal skills only when PetMode holds a nonzero id,
		/// and the whole list is handed to InitCd.
		/// </summary>
		public override void InitControler()
		{
			var vo = display.GetVo() as BaseRoleVo;
			List<uint> list = SkillConst.AddNomalSkillList(vo);
			
			if (PetMode.Instance.skillId != 0)
			{
				list.Add(PetMode.Instance.skillId);
			}

			InitCd(list);
		}

		/// <summary>
		/// Ignores the press while one is already pending (combAttack &gt;= 1). In the air the jump
		/// attack runs at once and may change the counter through the ref.
		/// </summary>
		public void AddCommonAttack()
		{
			lastCommonAttackTime = Time.realtimeSinceStartup;
			if (combAttack < 1)
			{
				if (display.IsJumping)
				{
					if (display.CanJumpNormalAttack())
					{
						display.DoJumpNormalAttack(ref combAttack);
					}
				}
				else
				{
					// On the ground the press is queued only in standing, walking, normal attack
					// or the three combo skill actions; in any other state it is dropped.
					int state = display.ActState;
					if (state == Action.standAct || state == Action.walkAct || 
						state == Action.commonAck || state == Action.skillAct1 ||
						state == Action.skillAct2 || state == Action.skillAct3)
					{
						combAttack++;
					}
				}
			}
		}

		/// <summary>
		/// A cached skill group takes priority over queued presses. It is retried every frame until
		/// UseSkill returns 0 or 6, and any pending press is discarded while a group is cached.
		/// </summary>
		public override void Update(float deltaTime)
		{
			base.Update(deltaTime);

			if (CacheSkillGroup != 0)
			{
				int code = UseSkill(CacheSkillGroup);
				if (code == 0 || code == 6)
				{
					CacheSkillGroup = 0;
				}
				combAttack = 0;
			}
			else if (combAttack > 0)
			{
				// maybe can execute the combo
				int state = display.ActState;
				bool success = false;
				// The combo step follows the current action: idle, walk or jump use step 0;
				// commonAck goes to 1; skillAct1 to 2; skillAct2 to 3 and ends the chain;
				// skillAct3 ends it without attacking. Example: combAttack 1 in commonAck,
				// CommonAttack(1) succeeds, and the counter drops to 0.
				if (state == Action.standAct || state == Action.walkAct || display.IsJumping)
				{
					success = CommonAttack(0);
				}
				else if (state == Action.commonAck)
				{
					success = CommonAttack(1);
				}
				else if (state == Action.skillAct1)
				{
					success = CommonAttack(2);
				}
				else if (state == Action.skillAct2)
				{
					success = CommonAttack(3);
					// The last step clears the counter whether or not the attack succeeded, so the
					// decrement below is skipped.
					combAttack = 0;
				}
				else if (state == Action.skillAct3)
				{
					combAttack = 0;
				}
				else
				{
					// Any other action state falls back to the first combo step.
					success = CommonAttack(0);
				}
				// The counter drops only on success, so a failed step is tried again next frame.
				if (combAttack > 0 && success)
				{
					combAttack--;
				}
			}
		}

		/// <summary>
		/// Returns false during bullet time, and turns to face the enemy only when standing. It
		/// then scans learnedSkills from index normalAttack.Count onward and returns true at the
		/// first skill that is in range and for which UseSkillById returns 0.
		/// </summary>
		public bool TryToUseSkill(ActionDisplay enemy)
		{
			if (display.ActState == Action.bulletTime)
			{
				// 慢镜头
				return false;
			}

			if (display.ActState == Action.standAct)
			{
				display.LookAt(enemy.Position);
			}
			for (int i = normalAttack.Count; i < learnedSkills.Count; i++)
			{
				uint skillId = learnedSkills[i];
				// For the local player in half-AI mode, skills switched off in system settings are
				// skipped. Normal attacks are never in this loop, so they cannot be switched off.
				if (display.ID == MeVo.instance.Id && display.IsHalfAI)
				{
					// 半AI只用设置的技能,但注意普通攻击不能关闭
					if (!SystemSettingMode.Instance.GetSkillSettingById(skillId))
					{
						continue;
					}
				}

				if (skillId > 0 && DamageCheck.Instance.IsSkillCovered(skillId, display, enemy))
				{
					// A nonzero result moves on to the next skill instead of ending the scan.
					if (UseSkillById(skillId) == 0)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Same scan as TryToUseSkill, but returns a code: 2 in bullet time, 1 when a skill fires,
		/// 3 for an out-of-range skill, 4 when nothing fires. Ids matched by CheckIsChapterSkill
		/// are skipped.
		/// </summary>
		public int TryToUseSkill1(ActionDisplay enemy)
		{
			if (display.ActState == Action.bulletTime)
			{
				// 慢镜头
				return 2;
			}

			if (display.ActState == Action.standAct)
			{
				display.LookAt(enemy.Position);
			}
			for (int i = normalAttack.Count; i < learnedSkills.Count; i++)
			{
				uint skillId = learnedSkills[i];
				if (CheckIsChapterSkill((int)skillId)) continue;
				if (display.ID == MeVo.instance.Id && display.IsHalfAI)
				{
					// 半AI只用设置的技能,但注意普通攻击不能关闭
					if (!SystemSettingMode.Instance.GetSkillSettingById(skillId))
					{
						continue;
					}
				}

				if (skillId > 0)
				{
					if (DamageCheck.Instance.IsSkillCovered(skillId, display, enemy))
					{
						if (UseSkillById(skillId) == 0)
						{
							return 1;
						}
					}
					else
					{
						// Unlike TryToUseSkill, one nonzero skill out of range ends the scan, so
						// skills later in the list are never tried.
						return 3;  // SKILL ND
					}
				}
			}

			return 4;
		}

		/// <summary>
		/// True only for the five ids 52001 through 52005.
		/// </summary>
		private bool CheckIsChapterSkill(int skill)
		{
			return skill == 52001 || skill == 52002 || skill == 52003 || skill == 52004 || skill == 52005;
		}

		/// <summary>
		/// Checks only the range of the first normal attack. When it is in range, it queues a press
		/// and returns true even if AddCommonAttack drops it; Update performs the actual attack.
		/// </summary>
		public bool TryCommonAttack(ActionDisplay enemy)
		{
			if (display.ActState == Action.bulletTime)
			{
				// 慢镜头
				return false;
			}

			if (display.ActState == Action.standAct)
			{
				display.LookAt(enemy.Position);
			}
			if (normalAttack.Count > 0)
			{
				uint skillId = (uint)normalAttack[0].id;
				if (skillId > 0 && DamageCheck.Instance.IsSkillCovered(skillId, display, enemy))
				{
					AddCommonAttack();
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Hit resolution goes through DamageCheck against the enemy display for the skill, passing
		/// whether the map needs sync.
		/// </summary>
		protected override bool CheckDmage(Damage damage, SysSkillBaseVo skillVo, bool isBullet,
			int index, bool noBeAttackSound)
		{
			bool beAttack = false;
			bool needSync = MapParser.Instance.NeedSyn;
			PlayerVo playerVo = display.PlayerVo;
			beAttack = DamageCheck.Instance.CheckPlayerInjured2D(
				display,
				damage,
				playerVo,
				GetEnemyDisplay(damage.skillVo, false),
				index,
				needSync);
			
			// Each landed check restores 1 MP, but only on maps without sync, only below max MP,
			// and only when isNouseMp is false. Example: Mp 100 and CurMp 99 becomes 100, then
			// stops.
			if (!needSync && beAttack && playerVo.CurMp < playerVo.Mp && !playerVo.isNouseMp())
			{
				// 攻击会补充mp
				playerVo.CurMp++;
			}

			return beAttack;
		}

		/// <summary>
		/// Does nothing while a catch is running. Otherwise it stops any earlier approach first, so
		/// only one task exists.
		/// </summary>
		public void CatchBlood(MonsterDisplay mon)
		{
			if ((display as RoleDisplay).IsCatchingBlood)
			{
				return;
			}
			StopCatchBlood();
			catchBloodEffect = null;
			bloodTask = CoroutineManager.StartCoroutine(StartCatchBlood(mon));
		}

		/// <summary>
		/// Stops a task that is still approaching, but leaves a running catch alone so its effects
		/// and cleanup finish.
		/// </summary>
		public void StopCatchBlood()
		{
			// 正在吸血过程中不能停止
			if ((display as RoleDisplay).IsCatchingBlood)
			{
				return;
			}
			if (bloodTask != null)
			{
				CoroutineManager.StopCoroutine(bloodTask);
				bloodTask = null;
			}
			catchBloodEffect = null;
		}

		/// <summary>
		/// Hides the main view and walks to the monster. Within 5 units it stops, faces the monster
		/// and plays "catch". After 0.3 s it spawns effects and flies a ball toward a point 4 units
		/// above the monster. Finally it restores the UI, removes the monster and returns control.
		/// </summary>
		IEnumerator StartCatchBlood(MonsterDisplay mon)
		{
			bool isFirst = true;
			// The position is captured once, so the role walks to where the monster stood when the
			// catch began.
			Vector3 pos = mon.Position;
			// Passed to every effect created below.
			float time = 4.6f;
			bool notMove = true;
			RoleDisplay me = display as MeDisplay;
			if (me == null)
			{
				me = display as RoleDisplay;
			}
			Vector3 start = Vector3.zero;
			Vector3 end = Vector3.zero;
			Vector3 dir = Vector3.zero;
			me.IsCatchingBlood = false;
			float timeOut = 0;
			// 关闭主界面
			MainView.Instance.HideView();
			while (true)
			{
				// Unity's bool conversion is false for destroyed objects, so the loop ends if
				// either the role or the monster is gone.
				if (!(display.transform && mon.transform))
				{
					break;
				}
				if (display.IsCanMove && !display.IsJumping)
				{
					if (VectorUtils.Distance(display.transform, pos.x, pos.y) < 5f && !me.IsCatchingBlood)
					{
						// 已经追上怪物
						display.StopMove();
						me.SetHalfAi(false);
						// Direction 4 when the monster is to the left, otherwise 2.
						display.ChangeDirect(pos.x < display.Position.x ? 4 : 2);
						me.IsCatchingBlood = true;
						display.PlayAction("catch", true, true, true);
						// 找眼睛up的位置
						end = VectorUtils.TranslatePos(mon.Position + new Vector3(0, 4, 0), display.Layer);
					}
					else if (notMove && !me.IsCatchingBlood)
					{
						// 继续移动
						display.MoveTo(pos.x, pos.y);
						// MoveTo is issued once; later frames wait for the walk to bring the role
						// within 5 units.
						notMove = false;
					}
				}
				// 吸血中
				if (me.IsCatchingBlood && isFirst)
				{
					// Limits the effect setup to a single run.
					isFirst = false;
					yield return new WaitForSeconds(0.3f);
					// 取血球起始位置
					start = (display as RoleDisplay).GetLeftHandPos();
					// 取不到起始位置，取身体位置
					if (start == Vector3.zero)
					{
						// Vector3.zero from GetLeftHandPos is taken to mean no hand position, so a
						// point one unit above the body is used instead.
						start = VectorUtils.TranslatePos(display.Position + new Vector3(0, 1, 0), display.Layer);
					}
					Vector3 footPos = VectorUtils.TranslatePos(display.Position, display.Layer);
					// 施法线
					EffectMgr.Instance.CreateMainEffect("10031", footPos, true, null, true, time, 0f, null, false, true, Priority.sceneEff);
					EffectMgr.Instance.CreateMainEffect("10037", start, true, null, true, time, 0f, delegate(GameObject go) {
						// The ball effect arrives through this callback, so later frames check it
						// before moving it. Its trail renderers are cleared when it arrives.
						catchBloodEffect = go;
						// 清除拖尾
						if (catchBloodEffect)
						{
							TrailRenderer[] trails = catchBloodEffect.GetComponentsInChildren<TrailRenderer>(true);
							foreach (TrailRenderer r in trails)
							{
								r.Clear();
							}
						}
					}, false, true, Priority.sceneEff);
				}
				// Fixed on the first loop pass, 5 s after the coroutine starts. It is checked only
				// after catching begins while the ball effect is still missing.
				if (timeOut == 0)
				{
					timeOut = Time.realtimeSinceStartup + 5;
				}
				if (me.IsCatchingBlood)
				{
					if (catchBloodEffect)
					{
						dir = end - start;
						// LookRotation aims the local forward axis at the target, which is why
						// Translate in Space.Self moves along dir.
						catchBloodEffect.transform.rotation = Quaternion.LookRotation(dir);
						catchBloodEffect.transform.position = start;
						// 移动血球
						float dis = Vector3.Distance(start, end);
						// The ball moves 1 unit per frame. Example: distance 3.4 gives three full
						// steps, then dis is -0.6 and the last move is 0.4, followed by the hit
						// effect.
						float moveInterval = 1f;
						Vector3 move = new Vector3(0, 0, moveInterval);
						catchBloodEffect.SetActive(true);
						catchBloodEffect.transform.position = start;
						while (true)
						{
							yield return null;
							dis = dis - moveInterval;
							if (dis <= 0)
							{
								// 最后一次移动剩余的距离
								move.z = dis + moveInterval;
								catchBloodEffect.transform.Translate(move, Space.Self);
								// 命中特效
								EffectMgr.Instance.CreateMainEffect("10036", end, true, null, true, time, 0f, null, false, true, Priority.sceneEff);
								break;
							}
							catchBloodEffect.transform.Translate(move, Space.Self);
						}
						// Waits 5 s after the hit before cleanup.
						yield return new WaitForSeconds(5);
						break;
					}
					else 
					{
						if (Time.realtimeSinceStartup >= timeOut)
						{
							break;
						}
					}
				}
				yield return null;
			}
			// Cleanup runs however the loop ended. Clearing the shared fields lets CatchBlood
			// start again.
			catchBloodEffect = null;
			bloodTask = null;
			MainView.Instance.ShowView();

			// 飘取血量
			yield return null;
			MonsterMgr.Instance.RemoveBloodMonster(mon);
			// Cleared only after the monster is removed; until then StopCatchBlood refuses to stop
			// the task.
			me.IsCatchingBlood = false;
			// 打开自动战斗
			if (MapParser.Instance.IsBloonTask)
			{
				// In the blood task, a robot role gets half-AI back and Send_8_68 is called.
				if (me.IsRobot)
				{
					me.SetHalfAi(true);
				}
				BloodTaskBattleControl.Instance.Send_8_68();
			}
			else
			{
				// Outside the blood task, the chapter view opens. After 2.1 s a story guide may
				// trigger and the delayed copy clear runs.
				ChapterOpenView.Instance.OpenView();
				yield return new WaitForSeconds(2.1f);
				// Only monster 100501 triggers guide 1005.
				if (mon.MonsterVo.monsterId == 100501)
				{
					global::com.game.module.Guide.GuideScriptManager.StoryTriggerGuide(1005);
				}
				// 检测清理副本
				CopyClearManager.Instance.ExecuteDelayClearCopy();
			}

			// Reset last, after the 2.1 s wait in the chapter branch.
			me.isReadyCatchBlood = false;
		}
	}
}
