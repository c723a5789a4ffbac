/*
 * Sends the equipment transfer request with two item ids and a choice byte, and handles the reply.
 * Fun_14_19 closes the waiting view first, so it closes even on an error code. A nonzero code
 * shows the error and stops; otherwise the returned equipment id goes to RebornMode.OnReborn for
 * listeners.
 */
using com.game;
using com.game.module.test;
using com.net.interfaces;
using System.IO;
using com.game.Public.Message;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.Role.Goods;
using Proto;
namespace game.module.Alchemy.Reborn
{
    class RebornControl : BaseControl<RebornControl>
    {

        protected override void NetListener()
        {
            AppNet.main.addCMD(3603, Fun_14_19);
        }

        public void Fun_14_19(INetData receiveData)
        {
            Singleton<WaitingView>.Instance.CloseView();
            SmeltTransMsg_14_19 _data = new SmeltTransMsg_14_19();
            _data.read(receiveData.GetMemoryStream());
            if (_data.code != 0)
            {
                ErrorCodeManager.ShowError(_data.code);
                return;
            }
            Singleton<RebornMode>.Instance.OnReborn(_data.equipId);
        }
        /// <param name="equipId1">主装备 要接受属性的 受体</param> 
        /// <param name="equipId2">从装备 要提供属性的 载体</param>
        /// <param name="attr_equip">1.主装备比较好 就选择主装备属性 2.从装备比较好 还是选择从装备的属性</param>
        public void Reborn(uint equipId1,uint equipId2, byte attr_equip)
        {
            // The choice byte is written as given; no range check happens here.
            MemoryStream _ms = Module_14.write_14_19(equipId1,equipId2, attr_equip);
            AppNet.gameNet.send(_ms);
        }

    }
}
