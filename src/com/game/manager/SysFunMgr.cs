/*
 * Answers whether a system function may be used on the current map. The one-argument overload
 * looks up the current map's type and delegates to the two-argument overload, which returns true
 * for every input.
 */
using com.game.data;

namespace com.game.manager
{
    public class SysFunMgr
    {
        public static SysFunMgr instance = new SysFunMgr(); 

        public SysFunMgr()
        {
           
        }

        public bool operable(string sysFunId)
        {
            uint mapId = MapParser.Instance.MapId;
            int type = BaseDataMgr.instance.GetMapVo(mapId).type;
            return operable(type, sysFunId);
        }

        public bool operable(int mapType, string sysFunId)
        {
            return true;
        }
    }
}
