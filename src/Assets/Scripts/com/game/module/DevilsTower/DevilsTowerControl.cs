/*
 * Registers network command 2115, reads each such packet's payload stream into a
 * DungeonDemonTowerMsg_8_67 and hands the filled message to the DevilsTowerMode singleton.
 */
using com.game;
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
        /// The tower's info (8_67) is read by DevilsTowerMode.UpdateInfo.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(2115u, Fun_8_67);
        }
        #endregion

        #region 恶魔塔

        //返回恶魔塔信息
        private void Fun_8_67(INetData data)
        {
            DungeonDemonTowerMsg_8_67 msg = new DungeonDemonTowerMsg_8_67();
            msg.read(data.GetMemoryStream());
            Singleton<DevilsTowerMode>.Instance.UpdateInfo(msg);
        }
        #endregion
    }
}
