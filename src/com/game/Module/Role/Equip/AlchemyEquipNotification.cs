using PCustomDataType;

namespace Com.Game.Module.Role.Equip
{
    /// <summary>
    /// Raised by EquipList when a worn equipment is picked for alchemy; the argument is that equipment.
    /// </summary>
    public delegate void AlchemyEquipNotification(PGoods equip);
}
