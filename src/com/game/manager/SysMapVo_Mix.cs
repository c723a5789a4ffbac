/*
 * Holds a map id together with its fight_capacity value.
 */
using com.game.data;
namespace com.game.manager
{
    public class SysMapVo_Mix
    {
        public int id;
        public int fight_capacity;
    }
}
