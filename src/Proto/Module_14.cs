/*
 * Builds outgoing module 14 request messages. Each static write_14_N method creates its own
 * MemoryStream and writes the value 14 and then the command value N through proto_util. It then
 * appends its arguments in parameter order and returns the stream. The methods share no state, so
 * they can be called in any order, and no call affects another call's stream. Lists are written by
 * the writeLoop helpers on PCustomDataType types or by proto_util.writeLoopUInt. The uint
 * constants pair a numeric id with a module_command label.
 */
namespace Proto
{
    using System.Collections.Generic;
    using System.IO;

    public class Module_14
    {
        /// <summary>
        /// Each constant equals 14 × 256 plus the number after the underscore in its trailing
        /// comment. For this one, 14 × 256 + 51 = 3635. The constants below follow the same rule
        /// with 52, 3, 35 and 46, giving 3636, 3587, 3619 and 3630. So id / 256 gives back 14 and
        /// id % 256 gives back the command.
        /// </summary>
        public const uint SMELTACTIVESTAR_14_51 = 3635; // 14_51
        public const uint SMELTACTIVESTARINFO_14_52 = 3636; // 14_52
        public const uint RECEIVE_SMELT_REFINE = 3587; // 14_3
        public const uint RECEIVE_REFINE_ADD_RATE = 3619; // 14_35
        public const uint RECEIVE_SMELT_UPGRADE_REFINE = 3630; // 14_46
        /// <summary>
        /// The constructor is empty and nothing is initialised; every writer below is static, so no
        /// instance is needed.
        /// </summary>
        public Module_14()
        {
        }

        //职务培训-开始培训
        public static MemoryStream write_14_1(byte pos, List<PCustomDataType.PKeyValue> luckyGoods)
        {
            // A fresh stream per call means nothing carries over between messages. The method
            // keeps no reference to the stream, so the caller holds the only reference to it.
            MemoryStream stream = new MemoryStream();
            // The header comes first, as the module value 14 followed by the command value. In
            // every writer here, the second value matches the number in the method name.
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 1);
            // The byte-typed pos goes before the list, so the fixed part of the payload comes
            // before the part whose length depends on the list.
            proto_util.writeUByte(stream, pos);
            // The goods list is the last step and is serialised entirely by PKeyValue.writeLoop.
            // This method writes nothing after it.
            PCustomDataType.PKeyValue.writeLoop(stream, luckyGoods);
            return stream;
        }

        //职务培训-结束培训
        public static MemoryStream write_14_2(byte pos)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            // Layout is header plus pos, the same as write_14_3 except for the command value. For
            // example, write_14_2(5) writes 14, 2, 5 and write_14_3(5) writes 14, 3, 5.
            proto_util.writeUByte(stream, 2);
            proto_util.writeUByte(stream, pos);
            return stream;
        }

        //职务培训-快速培训
        public static MemoryStream write_14_3(byte pos)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 3);
            proto_util.writeUByte(stream, pos);
            return stream;
        }

        //装备熔炼-1级
        public static MemoryStream write_14_4(uint prevId, uint nextId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 4);
            // prevId is written before nextId. Nothing here tags the values, so swapping the
            // arguments at a call site silently swaps their meaning.
            proto_util.writeUInt(stream, prevId);
            proto_util.writeUInt(stream, nextId);
            return stream;
        }

        //装备熔炼-2级
        public static MemoryStream write_14_5(List<PCustomDataType.PKeyValue> list)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 5);
            // The list is the entire payload, with nothing between the header and the entries.
            PCustomDataType.PKeyValue.writeLoop(stream, list);
            return stream;
        }

        //充能
        public static MemoryStream write_14_6(byte pos, byte isAutoBuy)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 6);
            proto_util.writeUByte(stream, pos);
            // isAutoBuy is a byte, not a bool, so any value from 0 to 255 the caller passes is
            // written unchanged after pos.
            proto_util.writeUByte(stream, isAutoBuy);
            return stream;
        }

        //镶嵌宝石
        public static MemoryStream write_14_7(uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 7);
            proto_util.writeUInt(stream, id);
            return stream;
        }

        //重新选择属性
        public static MemoryStream write_14_8(uint id, byte repos)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 8);
            // The uint id leads and the byte repos follows. write_14_20 uses the opposite order
            // for its byte and uint, so keep each method's own sequence.
            proto_util.writeUInt(stream, id);
            proto_util.writeUByte(stream, repos);
            return stream;
        }

        //随身商店
        public static MemoryStream write_14_9(uint goodsId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 9);
            proto_util.writeUInt(stream, goodsId);
            return stream;
        }

        //锁定属性
        public static MemoryStream write_14_11(uint id, List<uint> locks)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 11);
            proto_util.writeUInt(stream, id);
            // The locks list is written after the id through proto_util.writeLoopUInt, and this
            // method applies no check to an empty list.
            proto_util.writeLoopUInt(stream, locks);
            return stream;
        }

        //获取宝石洗炼随机属性
        public static MemoryStream write_14_12(uint id)
        {
            MemoryStream stream = new MemoryStream();
            // write_14_12, write_14_13 and write_14_14 share the layout of header plus id and
            // differ only in the command value.
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 12);
            proto_util.writeUInt(stream, id);
            return stream;
        }

        //宝石洗练-保留新属性
        public static MemoryStream write_14_13(uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 13);
            proto_util.writeUInt(stream, id);
            return stream;
        }

        //宝石洗练-保留原属性
        public static MemoryStream write_14_14(uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            // The module and the command are both 14 here, so the stream reads 14, 14 and then the
            // id.
            proto_util.writeUByte(stream, 14);
            proto_util.writeUInt(stream, id);
            return stream;
        }

        //宝石能量满
        public static MemoryStream write_14_15(uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 15);
            proto_util.writeUInt(stream, id);
            return stream;
        }

        //随机重新洗练
        public static MemoryStream write_14_16(uint id, byte pos)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 16);
            // write_14_16 and write_14_17 share the layout of id then pos, differing only in the
            // command value (16 or 17).
            proto_util.writeUInt(stream, id);
            proto_util.writeUByte(stream, pos);
            return stream;
        }

        //确定洗练
        public static MemoryStream write_14_17(uint id, byte pos)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 17);
            proto_util.writeUInt(stream, id);
            proto_util.writeUByte(stream, pos);
            return stream;
        }

        //获取淘汰赛冠军奖励
        public static MemoryStream write_14_18()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            // This is a header-only message with no payload after the command value.
            proto_util.writeUByte(stream, 18);
            return stream;
        }

        //战场重炮
        public static MemoryStream write_14_19(uint equipId1, uint equipId2, byte attrEquip)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 19);
            // The two uint equipment ids go first, in argument order, followed by the byte
            // attrEquip.
            proto_util.writeUInt(stream, equipId1);
            proto_util.writeUInt(stream, equipId2);
            proto_util.writeUByte(stream, attrEquip);
            return stream;
        }

        //装备洗练-1级
        public static MemoryStream write_14_20(byte repos, uint equipId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 20);
            // Here the byte repos comes before the uint equipId, unlike write_14_8, where the uint
            // leads.
            proto_util.writeUByte(stream, repos);
            proto_util.writeUInt(stream, equipId);
            return stream;
        }

        //装备洗练-2级
        public static MemoryStream write_14_21(uint id, uint stoneid)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 21);
            // write_14_21 and write_14_22 are identical apart from the command value: id, then
            // stoneid.
            proto_util.writeUInt(stream, id);
            proto_util.writeUInt(stream, stoneid);
            return stream;
        }

        //装备洗练-3级
        public static MemoryStream write_14_22(uint id, uint stoneid)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 22);
            proto_util.writeUInt(stream, id);
            proto_util.writeUInt(stream, stoneid);
            return stream;
        }

        //装备洗练
        public static MemoryStream write_14_23(uint id, uint stoneid, uint upgradeid)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 23);
            // The payload is three consecutive uints, in the order id, stoneid, upgradeid.
            proto_util.writeUInt(stream, id);
            proto_util.writeUInt(stream, stoneid);
            proto_util.writeUInt(stream, upgradeid);
            return stream;
        }

        //一键充能
        public static MemoryStream write_14_24(uint id, byte opt, List<PCustomDataType.POneKeyGemUpgrade> gemList)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 24);
            // id and opt precede the POneKeyGemUpgrade list, which is written last by that type's
            // writeLoop. write_14_31 uses the same list writer with no leading fields.
            proto_util.writeUInt(stream, id);
            proto_util.writeUByte(stream, opt);
            PCustomDataType.POneKeyGemUpgrade.writeLoop(stream, gemList);
            return stream;
        }

        //装备提升
        public static MemoryStream write_14_30(uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 30);
            proto_util.writeUInt(stream, id);
            return stream;
        }

        //命运抽奖选装备
        public static MemoryStream write_14_31(List<PCustomDataType.POneKeyGemUpgrade> list)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 31);
            PCustomDataType.POneKeyGemUpgrade.writeLoop(stream, list);
            return stream;
        }

        //装备解封
        public static MemoryStream write_14_32(byte repos, uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 32);
            // The layout is repos (byte) then id (uint), the same as write_14_36 under a different
            // command value.
            proto_util.writeUByte(stream, repos);
            proto_util.writeUInt(stream, id);
            return stream;
        }

        //装备解锁
        public static MemoryStream write_14_33()
        {
            MemoryStream stream = new MemoryStream();
            // This is header only, as are write_14_35, write_14_44, write_14_45 and write_14_59.
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 33);
            return stream;
        }

        //装备祝福
        public static MemoryStream write_14_34(byte repos, uint id, byte index)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 34);
            // It starts like write_14_32 with repos and id, then adds the byte index at the end.
            proto_util.writeUByte(stream, repos);
            proto_util.writeUInt(stream, id);
            proto_util.writeUByte(stream, index);
            return stream;
        }

        //一键换装
        public static MemoryStream write_14_35()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 35);
            return stream;
        }

        /// <summary>
        /// The payload matches write_14_32, repos followed by id, under command value 36.
        /// </summary>
        public static MemoryStream write_14_36(byte repos, uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 36);
            proto_util.writeUByte(stream, repos);
            proto_util.writeUInt(stream, id);
            return stream;
        }

        //装备升级-获取副材料法宝
        public static MemoryStream write_14_40(uint id, uint stoneid, byte isAutoBuy)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 40);
            // The two uints id and stoneid are followed by the byte isAutoBuy, which is passed
            // through with whatever value it holds.
            proto_util.writeUInt(stream, id);
            proto_util.writeUInt(stream, stoneid);
            proto_util.writeUByte(stream, isAutoBuy);
            return stream;
        }

        //装备升级
        public static MemoryStream write_14_43(byte repos, uint id, byte isAutoBuy)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 43);
            // write_14_43 and write_14_48 have an identical layout: repos, id, isAutoBuy.
            proto_util.writeUByte(stream, repos);
            proto_util.writeUInt(stream, id);
            proto_util.writeUByte(stream, isAutoBuy);
            return stream;
        }

        //显示一键换装
        public static MemoryStream write_14_44()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 44);
            return stream;
        }

        //一键换装
        public static MemoryStream write_14_45()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 45);
            return stream;
        }

        //背饰升级
        public static MemoryStream write_14_46(byte pos)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 46);
            // The single payload field is the byte pos.
            proto_util.writeUByte(stream, pos);
            return stream;
        }

        //真诀突破
        public static MemoryStream write_14_47(uint targetId, List<uint> equipList)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 47);
            // targetId goes first and the equipList entries follow through writeLoopUInt.
            proto_util.writeUInt(stream, targetId);
            proto_util.writeLoopUInt(stream, equipList);
            return stream;
        }

        /// <summary>
        /// The payload is the same as write_14_43 (repos, id, isAutoBuy) under command value 48.
        /// </summary>
        public static MemoryStream write_14_48(byte repos, uint id, byte isAutoBuy)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 48);
            proto_util.writeUByte(stream, repos);
            proto_util.writeUInt(stream, id);
            proto_util.writeUByte(stream, isAutoBuy);
            return stream;
        }

        //一键换套
        public static MemoryStream write_14_49(byte pos, byte suitId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 49);
            // Both pos and suitId are single bytes, written in that order.
            proto_util.writeUByte(stream, pos);
            proto_util.writeUByte(stream, suitId);
            return stream;
        }

        //保护材料祝福
        public static MemoryStream write_14_50(uint id, byte index, uint materialId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 50);
            // The mixed widths uint, byte, uint are written in the order id, index, materialId.
            proto_util.writeUInt(stream, id);
            proto_util.writeUByte(stream, index);
            proto_util.writeUInt(stream, materialId);
            return stream;
        }

        //切换选定的护符id
        public static MemoryStream write_14_51(ushort id, byte selectId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 51);
            // id is a ushort written through writeUShort, the only ushort field among this
            // module's writers.
            proto_util.writeUShort(stream, id);
            proto_util.writeUByte(stream, selectId);
            return stream;
        }

        //快速洗练护符
        public static MemoryStream write_14_53(byte pos)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            // write_14_53, write_14_54, write_14_55 and write_14_58 all send header plus pos and
            // differ only in the command value.
            proto_util.writeUByte(stream, 53);
            proto_util.writeUByte(stream, pos);
            return stream;
        }

        //重新洗练护符
        public static MemoryStream write_14_54(byte pos)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 54);
            proto_util.writeUByte(stream, pos);
            return stream;
        }

        //保存替换护符
        public static MemoryStream write_14_55(byte pos)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 55);
            proto_util.writeUByte(stream, pos);
            return stream;
        }

        //护符商店
        public static MemoryStream write_14_56(uint goodsId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 56);
            // This has the same layout as write_14_9, a single uint goodsId after the header.
            proto_util.writeUInt(stream, goodsId);
            return stream;
        }

        //护符转换-选择护符
        public static MemoryStream write_14_57(List<PCustomDataType.PKeyValue> list)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 57);
            // Like write_14_5, the PKeyValue list is the whole payload.
            PCustomDataType.PKeyValue.writeLoop(stream, list);
            return stream;
        }

        //护符转换
        public static MemoryStream write_14_58(byte pos)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 58);
            proto_util.writeUByte(stream, pos);
            return stream;
        }

        //快速洗练护符属性
        public static MemoryStream write_14_59()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, 59);
            return stream;
        }
    }
}
