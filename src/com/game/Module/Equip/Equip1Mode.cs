using com.game.module.test;

namespace Com.Game.Module.Equip
{
    /// <summary>
    /// 装备: the replies of Equip1Control reach the views through these codes (salvage done,
    /// wear / take off answered, appraisal done) and it keeps the recycle value (14_59).
    /// </summary>
    public class Equip1Mode : BaseMode<Equip1Mode>
    {
        public readonly int UPDATE_EQUIP_DESTORY = 1;
        public readonly int UPDATE_EQUIP_SUCC = 2;
        public readonly int UPDATE_EQUIP_APPRAISE = 3;
        public readonly int UPDATE_EQUIP_COLLECT = 4;

        /// <summary>
        /// 装备回收值
        /// </summary>
        public uint equipCollectV;

        public void UpdateEquipDestroy()
        {
            DataUpdate(UPDATE_EQUIP_DESTORY);
        }

        public void UpdateEquipSucc()
        {
            DataUpdate(UPDATE_EQUIP_SUCC);
        }

        public void UpdateEquipSmeltAppraise()
        {
            DataUpdate(UPDATE_EQUIP_APPRAISE);
        }

        public void UpdateMsg_14_59(uint val)
        {
            equipCollectV = val;
            DataUpdate(UPDATE_EQUIP_COLLECT);
        }
    }
}
