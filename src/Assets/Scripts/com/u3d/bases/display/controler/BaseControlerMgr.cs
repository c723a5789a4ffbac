/*
 * Holds up to five controllers for one ActionDisplay and routes its fight calls. Skill calls go to
 * skillControler, AI and head info to aiController, hit reaction and stiffness to
 * beAttackController, floating and moves to moveController, and skill-over events to
 * passiveController. AddContorlers must run before Update: each controller's InitControler is
 * called once, on the first Update that finds display set. Reset clears the controllers and marks
 * them for setup again on the next Update. A one-shot skill move target links SetSkillMoveTarget
 * and StartSkillMove.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.fight.vo;
using com.game.Public.Hud;
using com.game.vo;
using com.u3d.bases.consts;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using UnityEngine;

namespace Assets.Scripts.com.u3d.bases.display.controler
{
    /// <summary>
    /// Keeps a display's controllers (skill, AI, movement, hit reaction, passive skills) and
    /// passes the display's fight calls to the one that handles them. Subclasses make the
    /// controllers in AddContorlers and tick them in Update; the first Update sets them up.
    /// A call for a controller the display does not have does nothing (or answers "no").
    /// </summary>
    public class BaseControlerMgr
    {
        /// <summary>
        /// Set by AddContorlers; several methods below read it without a null check, so they need
        /// AddContorlers to have run.
        /// </summary>
        protected ActionDisplay display;
        protected BaseSkillControler skillControler;
        protected BaseAIController aiController;
        protected BaseMoveController moveController;
        protected BaseBeAttackedController beAttackController;
        protected PassiveSkillController passiveController;

        /// <summary>
        /// False until the first Update after AddContorlers or Reset; it keeps InitControler from
        /// running more than once per setup.
        /// </summary>
        private bool inited;
        /// <summary>
        /// hasSkillMoveTarget, not the vector's value, tells whether a target is pending, since any
        /// point, the origin included, may be a real target.
        /// </summary>
        private Vector3 skillMoveTarget;
        private bool hasSkillMoveTarget;

        public BaseControlerMgr()
        {
        }

        /// <summary>
        /// An override that builds controllers should keep this call, so that display is stored and
        /// inited is cleared; InitControler is not called here but on the next Update.
        /// </summary>
        public virtual void AddContorlers(ActionDisplay display)
        {
            this.display = display;
            inited = false;
        }

        /// <summary>
        /// Yields only the controllers that exist, always in the order skill, AI, move, hit
        /// reaction, passive, so setup, enabling and reset run in that order.
        /// </summary>
        private IEnumerable<BaseControler> Controlers
        {
            get
            {
                if (skillControler != null) yield return skillControler;
                if (aiController != null) yield return aiController;
                if (moveController != null) yield return moveController;
                if (beAttackController != null) yield return beAttackController;
                if (passiveController != null) yield return passiveController;
            }
        }

        public virtual void Update(float deltaTime)
        {
            // With display still null, setup waits, so an Update before AddContorlers does
            // nothing.
            if (!inited && display != null)
            {
                inited = true;
                foreach (BaseControler c in Controlers)
                {
                    c.InitControler();
                }
            }
        }

        /// <summary>
        /// Sets the same IsEnabled value on every existing controller at once.
        /// </summary>
        public virtual void CtrIsEnable(bool enabled)
        {
            foreach (BaseControler c in Controlers)
            {
                c.IsEnabled = enabled;
            }
        }

        public virtual void Reset()
        {
            foreach (BaseControler c in Controlers)
            {
                c.Reset();
            }
            // A pending skill move target is dropped as well, so a reused display does not move to
            // an old point.
            hasSkillMoveTarget = false;
            // A reused display may carry new data: the controllers set up again on the next Update.
            inited = false;
        }

        #region 技能

        public bool IsHalfAI
        {
            get { return aiController != null && aiController.IsHalfAI; }
        }

        public List<uint> LearnedSkills
        {
            // Without a skill controller, a new empty list is returned each time, so adding to it
            // changes nothing.
            get { return skillControler != null ? skillControler.learnedSkills : new List<uint>(); }
        }

        public int RequsetUseSkill(uint group, int id = 0)
        {
            return skillControler != null ? skillControler.UseSkill(group, id) : BaseSkillControler.USE_NO_SKILL;
        }

        public int RequsetUseSkillById(uint skillId, bool unconventSkill = false)
        {
            return skillControler != null ? skillControler.UseSkillById(skillId, unconventSkill) : BaseSkillControler.USE_NO_SKILL;
        }

        public int RequsetUseSkillByIndex(int index)
        {
            return skillControler != null ? skillControler.UseSkillByIndex(index) : BaseSkillControler.USE_NO_SKILL;
        }

        public int UseSkillForce(uint skillId, bool playAction = true)
        {
            return skillControler != null ? skillControler.UseSkillForce(skillId, playAction) : BaseSkillControler.USE_NO_SKILL;
        }

        public void UseSkillNoneAction(uint skillId)
        {
            if (skillControler != null)
            {
                skillControler.UseSkillNoneAction(skillId);
            }
        }

        /// <summary>
        /// A skill the server says this display used, aimed at target.
        /// </summary>
        public void SynUseSkill(uint skillId, Vector3 target)
        {
            if (skillControler != null)
            {
                // The target point is stored before UseSkillForce so that the forced skill can
                // read it.
                skillControler.syncTargetPoint = target;
                skillControler.UseSkillForce(skillId);
            }
        }

        public bool IsSkillCDReady(uint skillId)
        {
            return skillControler != null && skillControler.IsSkillCDReady(skillId);
        }

        public uint GetMinCDSkillID()
        {
            // 0 for the id and -1 for the index mean there is no skill.
            return skillControler != null ? skillControler.GetMinCDSkillID() : 0;
        }

        public int GetMinCDSkillIndex()
        {
            return skillControler != null ? skillControler.GetMinCDSkillIndex() : -1;
        }

        public void ClearSkillCD()
        {
            if (skillControler != null)
            {
                skillControler.ClearSkillCD();
            }
        }

        public void ResetSkill(List<uint> list)
        {
            if (skillControler != null)
            {
                skillControler.ResetSkill(list);
            }
        }

        public void CheckDamage(int num)
        {
            if (skillControler != null)
            {
                skillControler.CheckDamage(num);
            }
        }

        public void ClearSkillEffect()
        {
            if (skillControler != null)
            {
                skillControler.ClearSkillEffect();
            }
        }

        /// <summary>
        /// Shows the effect of the skill in use.
        /// </summary>
        public void ShowActionEffect()
        {
            // Needs a current damage record; its action and skill data choose the effect that is
            // shown.
            if (skillControler != null && skillControler.CurrentDamage != null)
            {
                Damage d = skillControler.CurrentDamage;
                skillControler.ShowSkillEffect(d.actionVo, d.skillVo);
            }
        }

        /// <summary>
        /// The display started action: an action that is not the skill's own ends the skill.
        /// </summary>
        public void OnPlayAction(string action)
        {
            if (skillControler == null || skillControler.CurrentDamage == null)
            {
                return;
            }
            SysSkillActionVo actionVo = skillControler.CurrentDamage.actionVo;
            // Example: if the current action_id maps to "attack1" and action is "run", the skill
            // effect is cleared; a missing actionVo clears it as well.
            if (actionVo == null || ActionMgr.GetAction(actionVo.action_id) != action)
            {
                skillControler.ClearSkillEffect();
            }
        }

        public bool SkillCanMove
        {
            get { return skillControler != null && skillControler.SkillCanMove; }
        }

        public List<ActionDisplay> GetEnemyDisplay(SysSkillBaseVo skillBaseVo, bool excludeNMustKill = false)
        {
            return skillControler != null ? skillControler.GetEnemyDisplay(skillBaseVo, excludeNMustKill) : new List<ActionDisplay>();
        }

        /// <summary>
        /// The nearest living enemy within range (map units) of the display, or null.
        /// </summary>
        public ActionDisplay FindNearestEnemy(float range, SysSkillBaseVo vo)
        {
            ActionDisplay best = null;
            // Comparing squared distances avoids a square root. Range 3 gives 9, so an enemy 2
            // away (4) qualifies and one 3.5 away (12.25) does not. Because the test is <=, a
            // later enemy at an equal distance replaces the earlier one.
            float bestDis = range * range;
            foreach (ActionDisplay enemy in GetEnemyDisplay(vo))
            {
                float dis = (enemy.Position - display.Position).sqrMagnitude;
                if (dis <= bestDis)
                {
                    bestDis = dis;
                    best = enemy;
                }
            }
            return best;
        }

        /// <summary>
        /// The nearest enemy (of displayType, 0 for any) ahead of the display, or on either
        /// side with dontCheckDir.
        /// </summary>
        public ActionDisplay FindNearestCoverEnemy(int displayType = 0, bool dontCheckDir = true)
        {
            ActionDisplay best = null;
            float bestDis = float.MaxValue;
            // Only the x axis counts here. With dontCheckDir false, an enemy behind is skipped:
            // when facing left, an enemy at dx 2 (to the right) is passed over.
            bool faceLeft = display.GetDirect() == Directions.LEFT;
            foreach (ActionDisplay enemy in GetEnemyDisplay(null))
            {
                // displayType 0 matches every type.
                if (displayType != 0 && enemy.Type != displayType) continue;
                float dx = enemy.Position.x - display.Position.x;
                if (!dontCheckDir && (faceLeft ? dx > 0 : dx < 0)) continue;
                float dis = Mathf.Abs(dx);
                // The test is strict <, so on a tie the first enemy found is kept.
                if (dis < bestDis)
                {
                    bestDis = dis;
                    best = enemy;
                }
            }
            return best;
        }

        /// <summary>
        /// Where the nearest enemy stands on the display's line, within tile map units; the
        /// display's own position when there is none.
        /// </summary>
        public virtual Vector3 FindNearestEnemyPosInLine(int tile)
        {
            Vector3 pos = display.Position;
            // bestDis starts at tile, so only an enemy within tile on x can replace the display's
            // own position.
            float bestDis = tile;
            foreach (ActionDisplay enemy in GetEnemyDisplay(null))
            {
                // Same line means y within 0.5. With tile 2, an enemy at dy 0.3 and dx 1.5 is
                // taken, while one at dy 0.6 is not.
                if (Mathf.Abs(enemy.Position.y - display.Position.y) > 0.5f) continue;
                float dis = Mathf.Abs(enemy.Position.x - display.Position.x);
                if (dis <= bestDis)
                {
                    bestDis = dis;
                    pos = enemy.Position;
                }
            }
            return pos;
        }

        /// <summary>
        /// The reach of the shortest normal attack (map units), 0 without one.
        /// </summary>
        public float GetMinAttackSpace()
        {
            if (skillControler == null || skillControler.normalAttack.Count == 0)
            {
                return 0f;
            }
            // cover_width is in thousandths of a map unit: widths 1500 and 800 give 0.8.
            int min = int.MaxValue;
            foreach (SysSkillBaseVo vo in skillControler.normalAttack)
            {
                if (vo.cover_width < min) min = vo.cover_width;
            }
            return min / 1000f;
        }

        #endregion

        #region AI

        public void UseAi()
        {
            if (aiController != null)
            {
                aiController.SetAi(true);
            }
        }

        public virtual void AddHudView(bool isDodge, bool isCrit, bool isParry, long cutHp, long curHp, Color color,
            HeadInfoItemType type = HeadInfoItemType.HP, bool isMe = false, bool split = false)
        {
            if (aiController != null)
            {
                aiController.AddHudView(isDodge, isCrit, isParry, cutHp, curHp, color, type, isMe, split);
            }
        }

        public void GeneralAngryParam(ActionVo vo)
        {
            if (aiController != null)
            {
                aiController.GeneralAngryParam(vo);
            }
        }

        #endregion

        #region 受击

        public bool bStiff
        {
            get { return beAttackController != null && beAttackController.bStiff; }
        }

        public void ShowBeAttackedEffect(ActionVo vo)
        {
            if (beAttackController != null)
            {
                beAttackController.ShowBeAttackedEffect(vo);
            }
        }

        public void BeAttacked(ActionVo vo)
        {
            if (beAttackController != null)
            {
                beAttackController.BeAttacked(vo);
            }
        }

        public bool CanBeBreak()
        {
            // With no skill controller, the display can always be broken.
            return skillControler == null || skillControler.CanBeBreak();
        }

        /// <summary>
        /// The display interrupts itself when what it does may be interrupted.
        /// </summary>
        public void CheckBreak()
        {
            if (CanBeBreak())
            {
                BreakAction();
            }
        }

        /// <summary>
        /// Ends the skill in use and any move it made.
        /// </summary>
        public void BreakAction()
        {
            if (skillControler != null)
            {
                // The skill effect is cleared before the move stops; each step is skipped when its
                // controller is missing.
                skillControler.ClearSkillEffect();
            }
            StopMoveMent();
        }

        /// <summary>
        /// The damage reflected back to enemy when this display loses cutHp: the display's
        /// reflect buff, a percentage (of cutHp) or a fixed amount.
        /// </summary>
        public ulong CheckReflect(ulong cutHp, ActionDisplay enemy)
        {
            BaseRoleVo vo = display.BaseRoleVo;
            // Missing role data, no positive reflect value, or no enemy gives 0.
            if (vo == null || vo.BuffReflectHurtValue <= 0 || enemy == null)
            {
                return 0;
            }
            if (vo.BuffReflectHurtPercent)
            {
                // Multiplies before dividing: cutHp 2000 at 15 gives 30000 / 100 = 300. The
                // integer division truncates, so cutHp 5 at 15 gives 0.
                return cutHp * (ulong)vo.BuffReflectHurtValue / 100;
            }
            // Otherwise the value is a flat amount, whatever cutHp is.
            return (ulong)vo.BuffReflectHurtValue;
        }

        public void SynBeAttack(int dir, int action)
        {
            // Only turns the display and plays the action; neither position nor the hit reaction
            // controller is touched.
            display.ChangeDirect(dir);
            display.PlayAction(ActionMgr.GetAction(action), true);
        }

        public void SynHitBack(int dir, int action, float time, Vector3 startPos, Vector3 endPos)
        {
            // Turns and plays the hit action first, then snaps to startPos (x and y only) so that
            // the knockback starts from the given point. beAttackController then moves the display
            // to endPos over time; without that controller the display stays at startPos.
            SynBeAttack(dir, action);
            display.SetPos(startPos.x, startPos.y);
            if (beAttackController != null)
            {
                beAttackController.MoveTo(time, endPos);
            }
        }

        public void SynHitFloating(int dir, int action, Vector3 pos, float speedX, float speedY, float bodyY)
        {
            if (moveController != null)
            {
                moveController.SynFloat(pos, bodyY, speedX, speedY, action, dir);
            }
        }

        public void SynBreak(int dir, Vector3 pos)
        {
            // StopMoveMent runs inside BreakAction before SetPos, so the position set last is the
            // given one.
            BreakAction();
            display.ChangeDirect(dir);
            display.SetPos(pos.x, pos.y);
        }

        #endregion

        #region 移动

        public bool IsFloating
        {
            get { return moveController != null && moveController.IsFloating; }
            // With no move controller, the set value is dropped and the getter keeps answering
            // false.
            set
            {
                if (moveController != null)
                {
                    moveController.IsFloating = value;
                }
            }
        }

        public bool IsSmoothAngle
        {
            get { return moveController != null && moveController.IsSmoothAngle; }
        }

        public void HitFly(int floatTime)
        {
            if (moveController != null)
            {
                moveController.HitFly(floatTime);
            }
        }

        /// <summary>
        /// A display left in the floating action starts to float.
        /// </summary>
        public void CheckHitFly()
        {
            // Acts only when the display's state is FLOATING while the controller's flag is still
            // off; with no move controller nothing happens.
            if (moveController != null && !moveController.IsFloating && display.ActState == ActionState.FLOATING)
            {
                moveController.IsFloating = true;
            }
        }

        public void SmoothAngleChange(Vector3 pos)
        {
            if (moveController != null)
            {
                moveController.SmoothAngleChange(pos);
            }
        }

        public void SmoothAngleChangeByAngle(int angle)
        {
            if (moveController != null)
            {
                moveController.SmoothAngleChangeByAngle(angle);
            }
        }

        public void StopMoveMent()
        {
            if (moveController != null)
            {
                moveController.StopMoveMent();
            }
        }

        public void Movement(float delay, float time, float movement, int moveType)
        {
            if (moveController != null)
            {
                moveController.Movement(delay, time, movement, moveType);
            }
        }

        /// <summary>
        /// The point the next skill move goes to (a skill aimed by hand).
        /// </summary>
        public void SetSkillMoveTarget(Vector3 point)
        {
            // The point is kept until StartSkillMove uses it or Reset drops it; a second call
            // before then replaces the first point.
            skillMoveTarget = point;
            hasSkillMoveTarget = true;
        }

        /// <summary>
        /// Starts the move of the skill in use for action: to the point set by
        /// SetSkillMoveTarget, else ahead of the display by the skill's reach.
        /// </summary>
        public void StartSkillMove(string action)
        {
            if (moveController == null || skillControler == null || skillControler.CurrentDamage == null)
            {
                // This early return leaves a pending target set, so it carries over to the next
                // skill move that does run.
                return;
            }
            SysSkillBaseVo vo = skillControler.CurrentDamage.skillVo;
            Vector3 point;
            if (hasSkillMoveTarget)
            {
                point = skillMoveTarget;
                // The target is consumed here, so each one serves a single move.
                hasSkillMoveTarget = false;
            }
            else
            {
                float dir = display.GetDirect() == Directions.LEFT ? -1f : 1f;
                // Example: facing left with cover_width 2500, the point is 2.5 units left of the
                // display on x, with y and z unchanged.
                point = display.Position + new Vector3(dir * vo.cover_width / 1000f, 0f, 0f);
            }
            moveController.StartSkillMove(point, vo, action);
        }

        #endregion

        #region 被动

        public void OnSkillOver(BaseDisplay attacker)
        {
            if (passiveController != null)
            {
                passiveController.OnSkillOver(attacker);
            }
        }

        #endregion

        /// <summary>
        /// The skill effect is cleared and AI is switched off before the death itself runs.
        /// </summary>
        public virtual void DoDeath()
        {
            if (skillControler != null)
            {
                skillControler.ClearSkillEffect();
            }
            if (aiController != null)
            {
                aiController.SetAi(false);
            }
            // When a move controller exists, its DoDeath takes the place of display.Death;
            // display.Death is called directly only when there is none.
            if (moveController != null)
            {
                moveController.DoDeath();
            }
            else if (display != null)
            {
                display.Death();
            }
        }
    }
}
