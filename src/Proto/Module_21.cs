/*
 * Builds module 21 messages. Every method starts a new MemoryStream, writes 21 and a command
 * number through writeUByte, then appends its arguments in declared order; most messages lead with
 * a 64-bit id written by writeULong. Lists go through writeLoopULong and text through writeString,
 * so their framing is decided in proto_util. No state is kept between calls, and the caller owns
 * the returned stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class Module_21
    {
        public static MemoryStream write_21_1()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 21);
            proto_util.writeUByte(ms, 1);

            return ms;
        }

        public static MemoryStream write_21_2(
            UInt64 id,
            Byte opType
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 21);
            proto_util.writeUByte(ms, 2);

            proto_util.writeULong(ms, id);
            // opType follows the id as a single byte. Writing it before the id would move the id
            // further into the message and change the layout.
            proto_util.writeUByte(ms, opType);
            return ms;
        }

        public static MemoryStream write_21_3(
            UInt64 id
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 21);
            proto_util.writeUByte(ms, 3);

            proto_util.writeULong(ms, id);
            return ms;
        }

        public static MemoryStream write_21_4(
            UInt64 id,
            List<UInt64> materialId
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 21);
            proto_util.writeUByte(ms, 4);

            proto_util.writeULong(ms, id);
            // materialId is written after id in one writeLoopULong call, which makes the list the
            // tail of the message.
            proto_util.writeLoopULong(ms, materialId);
            return ms;
        }

        public static MemoryStream write_21_10(
            UInt64 id
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 21);
            proto_util.writeUByte(ms, 10);

            proto_util.writeULong(ms, id);
            return ms;
        }

        public static MemoryStream write_21_11(
            UInt64 id,
            string newName
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 21);
            proto_util.writeUByte(ms, 11);

            proto_util.writeULong(ms, id);
            // newName is passed to writeString as given. Any length limit and the handling of null
            // are up to that helper.
            proto_util.writeString(ms, newName);
            return ms;
        }

        public static MemoryStream write_21_12(
            UInt64 id,
            UInt32 skillId
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 21);
            proto_util.writeUByte(ms, 12);

            proto_util.writeULong(ms, id);
            // skillId is a UInt32 written with writeUInt, unlike the 64-bit id before it.
            proto_util.writeUInt(ms, skillId);
            return ms;
        }

        public static MemoryStream write_21_13(
            UInt64 id,
            byte state
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 21);
            proto_util.writeUByte(ms, 13);

            proto_util.writeULong(ms, id);
            proto_util.writeUByte(ms, state);
            return ms;
        }

        public static MemoryStream write_21_14(
            UInt64 id,
            UInt32 skillId,
            byte lockType
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 21);
            proto_util.writeUByte(ms, 14);

            // write_21_14 repeats the id and skillId layout of write_21_12 and adds lockType as a
            // trailing byte, so the two messages share their leading fields.
            proto_util.writeULong(ms, id);
            proto_util.writeUInt(ms, skillId);
            proto_util.writeUByte(ms, lockType);
            return ms;
        }

        public static MemoryStream write_21_16(
            UInt32 id
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 21);
            proto_util.writeUByte(ms, 16);

            // Unlike most methods in this class, write_21_16 takes a 32-bit id and writes it with
            // writeUInt rather than writeULong.
            proto_util.writeUInt(ms, id);
            return ms;
        }

        public static MemoryStream write_21_17(
            byte id
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 21);
            proto_util.writeUByte(ms, 17);

            // The id here is a single byte, so only values from 0 to 255 can be sent through this
            // method.
            proto_util.writeUByte(ms, id);
            return ms;
        }

        public static MemoryStream write_21_19(
            byte pos
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 21);
            proto_util.writeUByte(ms, 19);

            proto_util.writeUByte(ms, pos);
            return ms;
        }

        public static MemoryStream write_21_21()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 21);
            // The command number equals the module number, so this header-only message is two
            // identical writeUByte calls.
            proto_util.writeUByte(ms, 21);

            return ms;
        }

        public static MemoryStream write_21_22(
            UInt64 id
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 21);
            proto_util.writeUByte(ms, 22);

            proto_util.writeULong(ms, id);
            return ms;
        }

        public static MemoryStream write_21_24()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 21);
            proto_util.writeUByte(ms, 24);

            return ms;
        }

        public static MemoryStream write_21_25(
            uint cardId,
            List<UInt64> materialList
        )
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 21);
            proto_util.writeUByte(ms, 25);

            // cardId is written first with writeUInt, then the material list with writeLoopULong.
            // Here uint and UInt32 name the same type.
            proto_util.writeUInt(ms, cardId);
            proto_util.writeLoopULong(ms, materialList);
            return ms;
        }
    }
}
