/*
 * Sends warehouse put-in and take-out requests and handles the server replies. NetListener binds
 * command 1281 to slot info, 1302 to put-in replies and 1303 to take-out replies. Each request
 * sets WarehouseMode.canMove to false before sending, and the matching reply sets it back to true
 * whether or not it failed. A nonzero reply code is shown through ErrorCodeManager.
 */
using UnityEngine;
using Proto;
using com.net;
using System.IO;
using com.game.module.test;
using com.game.Public.Message;
using com.game.module.Bag;
using com.game.manager;
using com.game.data;
using com.net.interfaces;
    
namespace com.game.module.Warehouse
{
    internal class WarehouseControl : BaseControl<WarehouseControl>
    {
        public WarehouseControl()
        {

        }

        protected override void NetListener()
        {
           
            AppNet.main.addCMD(1281u, Fun_5_1);

            AppNet.main.addCMD(1302u, Fun_5_22);
            AppNet.main.addCMD(1303u, Fun_5_23);

        }
        private void Fun_5_23(INetData data)
        {
            GoodsTakeoutStoreMsg_5_23 msg = new GoodsTakeoutStoreMsg_5_23();
            msg.read(data.GetMemoryStream());
            // A failed reply still reaches the line below, so a failure never leaves moves
            // blocked.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            Singleton<WarehouseMode>.Instance.canMove = true;
        }

        private void Fun_5_22(INetData data)
        {
            GoodsPutinStoreMsg_5_22 msg = new GoodsPutinStoreMsg_5_22();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            Singleton<WarehouseMode>.Instance.canMove = true;
        }

        /// <summary>
        /// 仓库内 物品格子信息
        /// </summary>
        /// <param name="data"></param>
        private void Fun_5_1(INetData data)
        {
            GoodsInfoMsg_5_1 rev = new GoodsInfoMsg_5_1();
            rev.read(data.GetMemoryStream());
            // Slot info for any other repos value is ignored here; only BagType.RESPOSITORY and
            // BagType.MOVEHOUSE go to WarehouseMode.
            if (rev.repos == (int)BagType.RESPOSITORY || rev.repos == (int)BagType.MOVEHOUSE)
            {
                Singleton<WarehouseMode>.Instance.UpdateGoodsInfo(rev);
            }
        }
        /// <summary>
        /// 存入仓库 //5-22
        /// </summary>
        public void PutInWarehouse(byte repos, uint id)
        {
            // canMove stays false until the 1302 reply is handled in Fun_5_22.
            Singleton<WarehouseMode>.Instance.canMove = false;
            MemoryStream mStream = Module_5.write_5_22(repos, id);
            AppNet.gameNet.send(mStream);
        }
        /// <summary>
        /// 取出仓库 //5-23  
        /// </summary>
        public void GetFromWarehouse(byte repos, uint id)
        {
            // canMove stays false until the 1303 reply is handled in Fun_5_23.
            Singleton<WarehouseMode>.Instance.canMove = false;
            MemoryStream mStream = Module_5.write_5_23(repos, id);
            AppNet.gameNet.send(mStream);
        }

    }
}
