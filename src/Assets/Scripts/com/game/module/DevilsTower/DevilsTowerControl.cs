using Assets.Scripts.com.game.vo;
using com.game.module.test;
using com.net.interfaces;
using Proto;
using com.game.utils;
namespace Assets.Scripts.com.game.module.DevilsTower
{
    public class DevilsTowerControl : BaseControl<DevilsTowerControl>
    {
        #region Listerner
        /// <summary>
        /// No protocol handlers are registered here.
        /// </summary>
        protected override void NetListener()
        {
     
        }
        #endregion

        #region 恶魔塔

        //返回恶魔塔信息
        private void Fun_8_67(INetData data)
        {

        }
        #endregion
    }
}
