/*
 * Names the four integer codes for wing send conditions: level, day, VIP level and wing level.
 */
namespace com.game.module.Role.Wing
{
    public class WingConstant
    {
        public const int SendWingCondition_LV = 1;

        public const int SendWingCondition_DAY = 2;

        public const int SendWingCondition_VipLv = 3;

        public const int SendWingCondition_WingLv = 4;
    }
}
