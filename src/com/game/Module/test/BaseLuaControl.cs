/*
 * Routes protocol messages described for Lua. NetListener registers one handler per receive
 * description, HandleMessage decodes each incoming message into a Lua table for MyXLua, and
 * SendMessage encodes an object and sends it.
 */
using XLua;
using System.IO;
using static com.game.AppNet;
using Assets.Scripts.com.game.module.Hotfix;

namespace com.game.module.test
{
    public class BaseLuaControl : BaseControl<BaseLuaControl>
    {

        public BaseLuaControl()
        {

        }

        protected override void NetListener()
        {
            DataUtil.InitProtoDescride();
            foreach (string proto in DataUtil.receiveDesc.Keys)
            {
                string[] parts=proto.Split(DataUtil.split2, System.StringSplitOptions.RemoveEmptyEntries);
                // A key split into 10 and 3 gives cmd 10 * 256 + 3 = 2563, and HandleMessage
                // reverses this to the name 10_3.
                uint cmd = uint.Parse(parts[0]) * 256 + uint.Parse(parts[1]);
                AppNet.main.addCMD(cmd, HandleMessage);
            }
        }

        private void HandleMessage(com.net.interfaces.INetData receiveData)
        {
            uint cmd = receiveData.GetCMD();
            uint before = cmd / 256;
            uint after = cmd % 256;
            string name = before + "_" + after;
            LuaTable table = MyXLua.luaenv.NewTable();
            DataUtil.ReadReceiveMsg(name, table, receiveData.GetMemoryStream());
            MyXLua.HandleProptoMsg(name, table);
        }

        public void SendMessage(string cmd, object sendObj)
        {
            MemoryStream ms = DataUtil.WriteSendMsg(cmd, sendObj);
            gameNet.send(ms);
        }
    }
}
