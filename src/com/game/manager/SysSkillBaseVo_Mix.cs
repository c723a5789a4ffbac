/*
 * Holds a skill id together with its data_per and data_fixed values.
 */
using com.game.data;
namespace com.game.manager
{
    public class SysSkillBaseVo_Mix
    {
        public int id;
        public int data_per;
        public int data_fixed;
    }
}
