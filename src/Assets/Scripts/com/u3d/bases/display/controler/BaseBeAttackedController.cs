using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.fight.vo;
using com.u3d.bases.display;
using UnityEngine;

namespace Assets.Scripts.com.u3d.bases.display.controler
{
    /// <summary>
    /// Plays a display's hit reactions: the hurt action, the knock-back slide and the hit
    /// effect. A skill's stiff_pro (in ten-thousandths) is the chance that a hit makes the target
    /// stiff; a follow-up hit of the same skill keeps the stiffness of the first.
    /// </summary>
    public class BaseBeAttackedController : BaseControler
    {
        /// <summary>
        /// True while the hurt reaction holds the display.
        /// </summary>
        public bool bStiff;

        protected bool isMoving;
        protected float moveStartTime;
        protected float moveTime;
        protected Vector3 moveStart;
        protected Vector3 moveDest;

        private uint lastStiffSkill;
        private bool lastStiff;
        private readonly System.Random random = new System.Random();

        public BaseBeAttackedController(ActionDisplay display) : base(display)
        {
        }

        public virtual void BeAttacked(ActionVo actionVo)
        {
            ShowBeAttackedEffect(actionVo);
        }

        /// <summary>
        /// Shows the hit effect of the skill on the display (its tar_eff), colouring the body.
        /// </summary>
        public virtual void ShowBeAttackedEffect(ActionVo actionVo)
        {
            if (actionVo == null || display == null)
            {
                return;
            }
            display.StartShowModelBeAttackedEffect();
        }

        /// <summary>
        /// Whether the hit of skillId makes the display stiff.
        /// </summary>
        protected bool CheckHurtStiff(uint skillId, bool isFollow)
        {
            if (isFollow && skillId == lastStiffSkill)
            {
                return lastStiff;
            }
            SysSkillBaseVo vo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
            bool stiff = vo == null || vo.stiff_pro >= 10000 || (vo.stiff_pro > 0 && random.Next(10000) < vo.stiff_pro);
            lastStiffSkill = skillId;
            lastStiff = stiff;
            return stiff;
        }

        /// <summary>
        /// Slides the display to dest over time seconds.
        /// </summary>
        public virtual void MoveTo(float time, Vector3 dest)
        {
            if (transform == null)
            {
                return;
            }
            moveStart = transform.position;
            moveDest = dest;
            moveTime = time;
            moveStartTime = Time.time;
            isMoving = true;
            if (time <= 0f)
            {
                transform.position = dest;
                isMoving = false;
            }
        }

        public virtual void StopMove()
        {
            isMoving = false;
        }

        public override void Update(float deltaTime)
        {
            if (!isMoving || transform == null)
            {
                return;
            }
            float t = (Time.time - moveStartTime) / moveTime;
            if (t >= 1f)
            {
                transform.position = moveDest;
                StopMove();
            }
            else
            {
                transform.position = Vector3.Lerp(moveStart, moveDest, t);
            }
        }

        public override void Reset()
        {
            bStiff = false;
            isMoving = false;
        }
    }
}
