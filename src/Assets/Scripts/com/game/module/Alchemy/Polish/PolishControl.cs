/*
 * Sends equipment polish requests to the game server and passes the replies to PolishMode.
 * NetListener binds two server command ids to the private handlers. Request_14_11 sends the item
 * id with the locked slot ids; a reply with code zero updates PolishMode and then AttachMagicMode.
 * Request_14_12 sends only the item id, and its reply goes to PolishMode.UpdateSave without any
 * code check.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.net.interfaces;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.data;
using com.game.module.effect;
using com.game.utils;
using com.game.manager;
using com.game.consts;
using Com.Game;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using Com.Game.Module.Tips;
using Com.Game.Module.Waiting;
using Com.Game.Module.Lottery;
using Proto;


namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    public class PolishControl : BaseControl<PolishControl>
    {
        public object Fun_3_1{ get; private set;}

		public PolishControl(){
		}

		protected override void NetListener ()
		{
			AppNet.main.addCMD (3595, Fun_14_11);
			AppNet.main.addCMD (3596, Fun_14_12);
		}

        public void Request_14_11( uint id, List<uint> locks)
		{
			MemoryStream _ms = Module_14.write_14_11(id, locks);
			AppNet.gameNet.send( _ms );
		}
		
		/** 洗炼提升   */
		private void Fun_14_11( INetData receiveData )
		{
            SmeltPolishMsg_14_11 _data = new SmeltPolishMsg_14_11();
			_data.read( receiveData.GetMemoryStream() );
            // A nonzero code shows the error and leaves both modes untouched.
            if (_data.code != 0)
            {
                ErrorCodeManager.ShowError(_data.code);
                return;
            }
            Singleton<PolishMode>.Instance.UpdateInfo(_data);
            Singleton<AttachMagicMode>.Instance.UpdateInfo();
		}

        public void Request_14_12(uint id)
        {
            MemoryStream _ms = Module_14.write_14_12(id);
            AppNet.gameNet.send(_ms);
        }

        /** 洗炼保存   */
        private void Fun_14_12(INetData receiveData)
        {
            SmeltPolishSaveMsg_14_12 _data = new SmeltPolishSaveMsg_14_12();
            _data.read(receiveData.GetMemoryStream());
            Singleton<PolishMode>.Instance.UpdateSave(_data);
        }
	}
}
