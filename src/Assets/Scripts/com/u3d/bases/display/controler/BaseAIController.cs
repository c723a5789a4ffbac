using com.game;
using com.game.module.fight.vo;
using com.game.module.Task;
using com.game.Public.Hud;
using com.game.vo;
using com.u3d.bases.display;
using UnityEngine;

namespace Assets.Scripts.com.u3d.bases.display.controler
{
    /// <summary>
    /// What a display decides by itself: whether it fights on its own (AI), or only attacks what
    /// comes near while the player moves it (half AI), the monster a task sends it after, and
    /// the numbers shown over its head when it is hit.
    /// </summary>
    public class BaseAIController : BaseControler
    {
        /// <summary>
        /// The display fights on its own.
        /// </summary>
        protected bool IsAi;
        protected bool isHalfAi;
        /// <summary>
        /// The monster a task wants killed (limits the enemy search), or null.
        /// </summary>
        protected TaskMonsterVo taskMonster;
        /// <summary>
        /// A skill was used this round, and when.
        /// </summary>
        protected bool HasUseSkill;
        protected float HasUseSkillTime;
        protected BaseRoleVo BaseRoleVo;

        public BaseAIController(ActionDisplay display) : base(display)
        {
        }

        public bool IsHalfAI
        {
            get { return isHalfAi; }
        }

        public bool IsAI
        {
            get { return IsAi; }
        }

        public override void InitControler()
        {
            BaseRoleVo = display != null ? display.BaseRoleVo : null;
        }

        public virtual void SetAi(bool value)
        {
            IsAi = value;
        }

        public virtual void SetHalfAi(bool value)
        {
            isHalfAi = value;
        }

        public void SetTaskMonster(TaskMonsterVo vo)
        {
            taskMonster = vo;
        }

        /// <summary>
        /// Whether the AI may act this frame: it must be on, and the display alive.
        /// </summary>
        protected virtual bool CanUseAi()
        {
            return (IsAi || isHalfAi) && display != null && !display.IsDie;
        }

        protected virtual bool CheckCanHalfAi()
        {
            return isHalfAi;
        }

        /// <summary>
        /// The display that charmed this one (its CharmTargetID), which it now attacks.
        /// </summary>
        protected ActionDisplay GetCharmTarget()
        {
            BaseRoleVo vo = display != null ? display.BaseRoleVo : null;
            if (vo == null || vo.CharmTargetID == 0)
            {
                return null;
            }
            string id = vo.CharmTargetID.ToString();
            ActionDisplay target = AppMap.Instance.GetMonster(id);
            if (target == null)
            {
                target = AppMap.Instance.GetPlayer(id);
            }
            return target;
        }

        /// <summary>
        /// Being hit makes a fighter angry (monsters speed up); nothing by default.
        /// </summary>
        public virtual void GeneralAngryParam(ActionVo action)
        {
        }

        /// <summary>
        /// Shows a hit over the display's head: miss, a critical hit or the HP lost.
        /// </summary>
        public virtual void AddHudView(bool isDodge, bool isCrit, bool isParry, long cutHp, long curHp,
            Color color, HeadInfoItemType type = HeadInfoItemType.HP, bool isMe = false, bool split = false)
        {
            if (display == null)
            {
                return;
            }
            if (isDodge)
            {
                HeadInfoItemManager.Instance.ShowHeadInfoByTarget(display, HeadInfoItemType.Miss, "", 1, 4, 1f, 1f, 32, isMe, split);
                return;
            }
            HeadInfoItemType showType = isCrit ? HeadInfoItemType.Crit : type;
            HeadInfoItemManager.Instance.ShowHeadInfoByTarget(display, showType, cutHp.ToString(), -1, 4, 1f, 1f, 32, isMe, split, cutHp, isCrit);
            display.OnHpChange();
        }

        public override void Reset()
        {
            HasUseSkill = false;
            HasUseSkillTime = 0;
            taskMonster = null;
        }
    }
}
