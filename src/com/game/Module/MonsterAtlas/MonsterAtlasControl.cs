/*
 * Binds network command ids to handlers and forwards monster-atlas replies into MonsterAtlasMode.
 * The Send methods serialize requests with Module_159 and push them on AppNet.gameNet. Each Fun
 * handler reads its message from the packet stream and hands it to the model. Upgrade and
 * decompose replies with a nonzero code show an error and leave the model unchanged. The goods
 * push recomputes the atlas tip only when repos is 1 and it carries a type-6 entry.
 */
using Com.Game.Module.Role;
using com.game;
using com.game.consts;
using com.game.Public.Message;
using com.game.module.test;
using com.net.interfaces;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Com.Game.Module.MonsterAtlas
{
	public class MonsterAtlasControl : BaseControl<MonsterAtlasControl>
    {
        protected override void NetListener()
        {
            // Goods pushes arrive on 0x501. Commands 0x9F01 to 0x9F04 are the four atlas replies.
            AppNet.main.addCMD(0x00000501, Fun_5_1);
            AppNet.main.addCMD(0x00009F01, Fun_159_1);
            AppNet.main.addCMD(0x00009F02, Fun_159_2);
            AppNet.main.addCMD(0x00009F03, Fun_159_3);
            AppNet.main.addCMD(0x00009F04, Fun_159_4);
        }
        private void Fun_5_1(INetData data)
        {
            GoodsInfoMsg_5_1 goodsInfoMsg_5_ = new GoodsInfoMsg_5_1();
            goodsInfoMsg_5_.read(data.GetMemoryStream());
            if (goodsInfoMsg_5_.repos == 1)
            {
                // Only goods entries of type 6 can change whether an unactivated atlas item is in
                // the bag, so other pushes are ignored here.
                if (goodsInfoMsg_5_.goodsInfo.Exists(o => o.type == 6))
                {
                    Singleton<MonsterAtlasMode>.Instance.UpdateTips();
                }
            }
        }
        public void Send_159_1()
        {
            MemoryStream loMS = Module_159.write_159_1();
            AppNet.gameNet.send(loMS);
        }
        private void Fun_159_1(INetData data)
        {
            IllustratedHandbookInfoMsg_159_1 msg = new IllustratedHandbookInfoMsg_159_1();
            msg.read(data.GetMemoryStream());
            Singleton<MonsterAtlasMode>.Instance.UpdateMonsterAtlasData(msg);
        }

        public void Send_159_2(uint id)
        {
            MemoryStream loMS = Module_159.write_159_2(id);
            AppNet.gameNet.send(loMS);
        }

        private void Fun_159_2(INetData data)
        {
            IllustratedHandbookUpgradeMsg_159_2 msg = new IllustratedHandbookUpgradeMsg_159_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<MonsterAtlasMode>.Instance.UpdateMonsterAtlas(msg);
        }

        public void Send_159_3(List<uint> id)
        {
            MemoryStream loMS = Module_159.write_159_3(id);
            AppNet.gameNet.send(loMS);
        }

        private void Fun_159_3(INetData data)
        {
            IllustratedHandbookDecomposeMsg_159_3 msg = new IllustratedHandbookDecomposeMsg_159_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<MonsterAtlasMode>.Instance.UpdateReMoveMonsterAtlas(msg);
        }

        private void Fun_159_4(INetData data)
        {
            IllustratedHandbookActivationMsg_159_4 msg = new IllustratedHandbookActivationMsg_159_4();
            msg.read(data.GetMemoryStream());
            // Unlike 159_2 and 159_3, this reply has no error-code check before it reaches the
            // model.
            Singleton<MonsterAtlasMode>.Instance.UpdateActionMonsterAtlas(msg);
        }
    }
}
