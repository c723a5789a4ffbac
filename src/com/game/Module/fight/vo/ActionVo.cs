using UnityEngine;

namespace com.game.module.fight.vo
{
    /// <summary>
    /// One hit as the one hit receives it: the skill, where it was used from, where the hit
    /// pushes the target, how it falls and how high it floats.
    /// </summary>
    public class ActionVo
    {
        public uint SkillId;
        /// <summary>
        /// A follow-up hit of a skill already being received.
        /// </summary>
        public bool isFollow;
        /// <summary>
        /// The hit body (set by the be-attacked controller).
        /// </summary>
        public GameObject Target;
        public Vector3 SkillUsePoint;
        /// <summary>
        /// Where the knock-back ends.
        /// </summary>
        public Vector3 HurtDestination;
        /// <summary>
        /// How the target falls (HurtType).
        /// </summary>
        public uint HurtType;
        public int FloatingValue;
        public bool isDead;
        public bool IsBullet;
    }
}
