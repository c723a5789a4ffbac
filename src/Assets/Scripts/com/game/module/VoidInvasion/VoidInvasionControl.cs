/*
 * Receives the server's void invasion messages and applies them: the NPC list, a single NPC's
 * state, an NPC's cooldown and the remaining challenge count. NetListener binds each command to
 * its handler. NPC messages go to NpcMgr, and the count goes to VoidInvasionMode, which raises the
 * update that VoidInvasionView shows. SendInitRequest asks the server for that count.
 */
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;
using UnityEngine;

namespace Assets.Scripts.com.game.module.VoidInvasion
{
    public class VoidInvasionControl : BaseControl<VoidInvasionControl>
    {
        public VoidInvasionControl()
        {

        }

        protected override void NetListener()
        {
            AppNet.main.addCMD(35841u, Fun_140_1);
            AppNet.main.addCMD(35842u, Fun_140_2);
            AppNet.main.addCMD(35843u, Fun_140_3);
            AppNet.main.addCMD(35844u, Fun_140_4);
        }

        public void SendInitRequest()
        {
            MemoryStream stream = Module_140.write_140_4();
            AppNet.gameNet.send(stream);
        }

        private void Fun_140_1(INetData receiveData)
        {
            InvasionNpcInfoMsg_140_1 msg = new InvasionNpcInfoMsg_140_1();
            msg.read(receiveData.GetMemoryStream());
            // An empty list clears every invasion NPC from the map. The index moves only past kept
            // entries, so the loop ends only if Dispose takes each disposed NPC out of
            // serverNpcList.
            if (msg.npcList.Count == 0)
            {
                int i = 0;
                while (i < AppMap.Instance.serverNpcList.Count)
                {
                    if (AppMap.Instance.serverNpcList[i].isInvasionNpc)
                    {
                        AppMap.Instance.serverNpcList[i].Dispose();
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            else
            {
                foreach (var npcInfo in msg.npcList)
                {
                    // Grid cells become positions at the cell centre: x = 10 gives (10 + 0.5) *
                    // 0.2 = 2.1.
                    var pos = new Vector3((npcInfo.x + 0.5f) * 0.2f, (npcInfo.y + 0.5f) * 0.2f);
                    // State 2 removes the NPC, here and in Fun_140_2; any other state adds it.
                    if (npcInfo.state != 2)
                    {
                        Singleton<NpcMgr>.Instance.addInvasionNpc(npcInfo.id, pos.x, pos.y, npcInfo.state, npcInfo.isBoss, npcInfo.cd);
                    }
                    else
                    {
                        Singleton<NpcMgr>.Instance.RemoveNpc(npcInfo.id.ToString());
                    }
                }
            }
        }

        private void Fun_140_2(INetData receiveData)
        {
            InvasionNpcUpdateMsg_140_2 msg = new InvasionNpcUpdateMsg_140_2();
            msg.read(receiveData.GetMemoryStream());
            if (msg.state == 2)
            {
                Singleton<NpcMgr>.Instance.RemoveNpc(msg.id.ToString());
                return;
            }
            Singleton<NpcMgr>.Instance.UpdateInvasionNpc(msg.id.ToString(), msg.state, msg.isBoss);
        }

        private void Fun_140_3(INetData receiveData)
        {
            InvasionNpcCdMsg_140_3 msg = new InvasionNpcCdMsg_140_3();
            msg.read(receiveData.GetMemoryStream());
            Singleton<NpcMgr>.Instance.UpdateInvasionNpcCD(msg.id.ToString(), msg.cd);
        }

        private void Fun_140_4(INetData data)
        {
            InvasionTimeInfoMsg_140_4 msg = new InvasionTimeInfoMsg_140_4();
            msg.read(data.GetMemoryStream());
            Singleton<VoidInvasionMode>.Instance.UpdateCount(msg);
        }
    }
}
