/*
 * Holds a trap's per-instance settings on top of the shared role data. It loads the trap's static
 * configuration by TrapId on first read.
 */
using com.game.data;
using com.game.manager;
namespace com.game.vo
{
    public class TrapVo : BaseRoleVo
    {
        public TrapVo()
        {
        }
        private SysTrapVo _sysTrapVo;
        public SysTrapVo SysTrapVo
        {
            get
            {
                // The lookup uses whatever TrapId holds at first read. Changing TrapId afterward
                // leaves the cached configuration unchanged.
                if (_sysTrapVo == null)
                {
                    _sysTrapVo = BaseDataMgr.instance.GetDataById<SysTrapVo>(TrapId);
                }
                return _sysTrapVo;
            }
        }
        public uint TrapId;
        public float delay = 0f;
        private bool canCollect;
        public bool CanCollect {
            get {
                return this.canCollect;
            }
            set {
                this.canCollect = value;
            }
        }
        public bool NeedControlScript = true;
        public string tag = string.Empty;
    }
}
