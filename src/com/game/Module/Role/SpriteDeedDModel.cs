using com.game.module.SystemData;
using com.game.module.test;
using Proto;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 兽牌(功勋精灵): the deed sprite the player holds (a growth card id, worn in equipment slot
    /// GoodsConst.POS_DEED_SPRITE) and its expiry, and the end of the deed activity. All times are
    /// server seconds. SpriteDeedControl fills it from 153_1 (info) and 153_2 (buy); each change
    /// is raised with DATA_UPDATE.
    /// </summary>
    public class SpriteDeedDModel : BaseMode<SpriteDeedDModel>
    {
        public const int DATA_UPDATE = 16;

        public uint activityEndTime;

        private uint deedSpriteId;
        private uint spriteOutTime;

        /// <summary>
        /// The growth card id, 0 when none is held.
        /// </summary>
        public uint DeedSpriteId
        {
            get { return deedSpriteId; }
        }

        /// <summary>
        /// The goods the equipment slot shows: the growth card's own id.
        /// </summary>
        public uint DeedSpriteGoodsId
        {
            get { return deedSpriteId; }
        }

        /// <summary>
        /// True before the activity's end (out) time: the main view lists the deed button then.
        /// </summary>
        public bool IsActivityOutTime
        {
            get { return ServerTime.Instance.Timestamp < activityEndTime; }
        }

        public uint GetSpriteOutTime()
        {
            return spriteOutTime;
        }

        /// <summary>
        /// Whole days left of the activity, 0 on its last day or after it.
        /// </summary>
        public int GetActivityRemainDay()
        {
            long remain = activityEndTime - ServerTime.Instance.Timestamp;
            return remain > 0 ? (int)(remain / (24 * 60 * 60)) : 0;
        }

        /// <summary>
        /// True while a growth card is held and has not expired.
        /// </summary>
        public bool HasDeedSprite()
        {
            return deedSpriteId != 0 && spriteOutTime > ServerTime.Instance.Timestamp;
        }

        public void UpdateInfo(DeedInfoMsg_153_1 msg)
        {
            activityEndTime = msg.actExpire;
            deedSpriteId = msg.id;
            spriteOutTime = msg.expire;
            DataUpdate(DATA_UPDATE);
        }

        public void UpdateBuy(DeedBuyMsg_153_2 msg)
        {
            deedSpriteId = msg.id;
            spriteOutTime = msg.expire;
            DataUpdate(DATA_UPDATE);
        }
    }
}
