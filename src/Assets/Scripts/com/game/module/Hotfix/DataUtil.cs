using System;
using System.Collections.Generic;
using System.IO;
using Proto;
using UnityEngine;
using XLua;

namespace Assets.Scripts.com.game.module.Hotfix
{
    /// <summary>
    /// The protocol messages handled in Lua (BaseLuaControl): for each message "m_n", the types
    /// of its fields in wire order. They are read from the text resource Lua/ProtoDescride, one
    /// message a line: "recv 3_5 u32 str" (a message the server sends) or "send 3_6 u8" (one the
    /// client sends); "#" starts a comment line. Types: u8 bool i16 u16 i32 u32 u64 str. A
    /// message's fields sit in its Lua table under 1, 2, 3, ... in that order.
    /// </summary>
    public class DataUtil
    {
        public static char[] split2 = new char[] { '_' };

        public static Dictionary<string, string[]> receiveDesc = new Dictionary<string, string[]>();
        public static Dictionary<string, string[]> sendDesc = new Dictionary<string, string[]>();

        public static void InitProtoDescride()
        {
            receiveDesc.Clear();
            sendDesc.Clear();
            TextAsset text = Resources.Load<TextAsset>("Lua/ProtoDescride");
            foreach (string line in text.text.Split('\n'))
            {
                string[] parts = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2 || parts[0].StartsWith("#"))
                {
                    continue;
                }
                string[] types = new string[parts.Length - 2];
                Array.Copy(parts, 2, types, 0, types.Length);
                if (parts[0] == "recv")
                {
                    receiveDesc[parts[1]] = types;
                }
                else if (parts[0] == "send")
                {
                    sendDesc[parts[1]] = types;
                }
            }
        }

        public static void ReadReceiveMsg(string name, LuaTable table, MemoryStream msdata)
        {
            string[] types = receiveDesc[name];
            for (int i = 0; i < types.Length; i++)
            {
                table.Set(i + 1, ReadField(types[i], msdata));
            }
        }

        /// <summary>
        /// cmd is the message name "m_n"; sendObj is its Lua table of field values.
        /// </summary>
        public static MemoryStream WriteSendMsg(string cmd, object sendObj)
        {
            string[] parts = cmd.Split(split2, StringSplitOptions.RemoveEmptyEntries);
            string[] types = sendDesc[cmd];
            LuaTable table = (LuaTable)sendObj;
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, byte.Parse(parts[0]));
            proto_util.writeUByte(stream, byte.Parse(parts[1]));
            for (int i = 0; i < types.Length; i++)
            {
                WriteField(types[i], stream, table.Get<object>(i + 1));
            }
            return stream;
        }

        private static object ReadField(string type, MemoryStream msdata)
        {
            switch (type)
            {
                case "u8": return proto_util.readUByte(msdata);
                case "bool": return proto_util.readBool(msdata);
                case "i16": return proto_util.readShort(msdata);
                case "u16": return proto_util.readUShort(msdata);
                case "i32": return proto_util.readInt(msdata);
                case "u32": return proto_util.readUInt(msdata);
                case "u64": return proto_util.readULong(msdata);
                case "str": return proto_util.readString(msdata);
            }
            throw new InvalidDataException("unknown field type " + type);
        }

        private static void WriteField(string type, MemoryStream stream, object value)
        {
            switch (type)
            {
                case "u8": proto_util.writeUByte(stream, Convert.ToByte(value)); return;
                case "bool": proto_util.writeBool(stream, Convert.ToBoolean(value)); return;
                case "i16": proto_util.writeShort(stream, Convert.ToInt16(value)); return;
                case "u16": proto_util.writeUShort(stream, Convert.ToUInt16(value)); return;
                case "i32": proto_util.writeUInt(stream, unchecked((uint)Convert.ToInt32(value))); return;
                case "u32": proto_util.writeUInt(stream, Convert.ToUInt32(value)); return;
                case "u64": proto_util.writeULong(stream, Convert.ToUInt64(value)); return;
                case "str": proto_util.writeString(stream, Convert.ToString(value)); return;
            }
            throw new InvalidDataException("unknown field type " + type);
        }
    }
}
