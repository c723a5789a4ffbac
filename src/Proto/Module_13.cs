/*
 * Encodes combat and skill requests for module 13 into new memory streams, one static writer per
 * command. Every writer emits the header bytes 13 and its command number. It then appends each
 * argument through the matching proto_util writer in parameter order, or hands a list of custom
 * records to that record type's writeLoop. The bytes carry no field names, so a reader must
 * consume them in the same sequence and widths. Writers share no state and may be called in any
 * order; the caller owns the returned stream.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /**
    *
    * 模块：战斗--协议生成接口
    */
    public class Module_13 {
        /// <summary>
        /// The constructor does nothing; all writers are static and need no instance.
        /// </summary>
        public Module_13() {
        }

        #region 流协议写入

        /// <summary>
        /// 个人战力--55900
        /// return: I: 
        /// </summary>
        public static MemoryStream write_13_1() {
            // A fresh stream per call means two requests built back to back never share a buffer.
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            // Command 1 takes no arguments, so the two header bytes are the entire packet.
            proto_util.writeUByte(_write_stream, 1);

            return _write_stream;
        }
        /// <summary>
        /// 技能启用请求--55902
        /// return: I:<SkillId:技能Id：V:<C_UINT1:VUINT>|TurnLvl:还原转生等级：V:<C_BYTE1:VBYTE>>
        /// </summary>
        public static MemoryStream write_13_3(uint skillId, byte turnLvl) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            proto_util.writeUByte(_write_stream, 3);
            // The skill ID is written before turnLvl, so write_13_3(300, 2) yields header 13, 3,
            // then 300, then 2.
            proto_util.writeUInt(_write_stream, skillId);
            // turnLvl is a byte, so values above 255 cannot be passed without an explicit cast by
            // the caller.
            proto_util.writeUByte(_write_stream, turnLvl);

            return _write_stream;
        }
        /// <summary>
        /// 技能武力重新计算--55903
        /// return: I: 
        /// </summary>
        public static MemoryStream write_13_4() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            // Like command 1, this request carries only its header.
            proto_util.writeUByte(_write_stream, 4);

            return _write_stream;
        }
        /// <summary>
        /// 技能栏放入技能--55905
        /// return: I:<SkillId:技能Id：V:<C_UINT1:VUINT>|Pos:位置：V:<C_BYTE1:VBYTE>>
        /// </summary>
        public static MemoryStream write_13_6(uint skillId, byte pos) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            proto_util.writeUByte(_write_stream, 6);
            // skillId comes first and the one-byte slot position second; pos is limited to 0–255
            // by its type.
            proto_util.writeUInt(_write_stream, skillId);
            proto_util.writeUByte(_write_stream, pos);

            return _write_stream;
        }
        /// <summary>
        /// 技能释放--55911
        /// return: I:<UniqueId:技能唯一标识符：V:<C_UINT64LONG1:VUINT64LONG>|Type:技能类型：V:<C_BYTE1:VBYTE>|PetId:宠物Id：V:<C_UINT64LONG1:VUINT64LONG>|SkillId:技能Id：V:<C_UINT1:VUINT>|X:技能释放坐标X：V:<C_SHORT1:VSHORT>|Y:技能释放坐标Y：V:<C_SHORT1:VSHORT>|Angle:技能释放角度：V:<C_SHORT1:VSHORT>|TargetX:目标X：V:<C_SHORT1:VSHORT>|TargetY:目标Y：V:<C_SHORT1:VSHORT>|MilliSec:毫秒：V:<C_UINT64LONG1:VUINT64LONG>>
        /// </summary>
        public static MemoryStream write_13_11(ulong id, byte type, ulong petId, uint skillId, ushort x, ushort y, ushort angle, ushort targetX, ushort targetY, ulong milliSec) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            proto_util.writeUByte(_write_stream, 11);
            // The ten fields follow in signature order: unique ID, type, pet ID, skill ID, five
            // ushort values for position, angle and target, and the millisecond value. Reordering
            // these calls changes the layout the reader sees.
            proto_util.writeULong(_write_stream, id);
            proto_util.writeUByte(_write_stream, type);
            proto_util.writeULong(_write_stream, petId);
            proto_util.writeUInt(_write_stream, skillId);
            // Coordinates and angle are ushort, so negative values cannot be represented; callers
            // have to keep them within 0–65535 before calling.
            proto_util.writeUShort(_write_stream, x);
            proto_util.writeUShort(_write_stream, y);
            proto_util.writeUShort(_write_stream, angle);
            proto_util.writeUShort(_write_stream, targetX);
            proto_util.writeUShort(_write_stream, targetY);
            // milliSec goes last, after targetY, as a ulong.
            proto_util.writeULong(_write_stream, milliSec);

            return _write_stream;
        }
        /// <summary>
        /// 玩家范围伤害--55912
        /// return: I:<Damage:玩家伤害：L:<PHurt:PHurt>>
        /// </summary>
        public static MemoryStream write_13_12(List<PCustomDataType.PHurt> damage) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            proto_util.writeUByte(_write_stream, 12);
            // PHurt.writeLoop decides how the list and its length are laid out, so this method
            // only adds the header in front of it.
            PCustomDataType.PHurt.writeLoop(_write_stream, damage);

            return _write_stream;
        }
        /// <summary>
        /// buff添加--55914
        /// return: I:<Rid:角色ID：V:<C_UINT64LONG1:VUINT64LONG>|BuffId:BUFFID：V:<C_UINT1:VUINT>|Level:Buff等级：V:<C_SHORT1:VSHORT>|ActorType:施加者类型：V:<C_BYTE1:VBYTE>|ActorId:施加者ID：V:<C_UINT64LONG1:VUINT64LONG>|ActorPet:施加者宠物ID：V:<C_UINT64LONG1:VUINT64LONG>>
        /// </summary>
        public static MemoryStream write_13_14(ulong rid, uint buffId, ushort level, byte actorType, ulong actorId, ulong actorPet) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            proto_util.writeUByte(_write_stream, 14);
            // Role ID, buff ID, level, actor type, actor ID and actor pet ID follow in this order.
            // All six are always written, so the payload after the header has a fixed layout
            // whatever the values.
            proto_util.writeULong(_write_stream, rid);
            proto_util.writeUInt(_write_stream, buffId);
            proto_util.writeUShort(_write_stream, level);
            proto_util.writeUByte(_write_stream, actorType);
            proto_util.writeULong(_write_stream, actorId);
            proto_util.writeULong(_write_stream, actorPet);

            return _write_stream;
        }
        /// <summary>
        /// 血量更改--55915
        /// return: I:<Type:类型：V:<C_BYTE1:VBYTE>|Id:参数及玩家：V:<C_UINT64LONG1:VUINT64LONG>|AddHp:增加的血量：V:<C_UINT64LONG1:VUINT64LONG>>
        /// </summary>
        public static MemoryStream write_13_15(byte type, ulong id, ulong addHp) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            proto_util.writeUByte(_write_stream, 15);
            // The one-byte type precedes the ID and the HP amount, so write_13_15(1, 42, 500)
            // gives header 13, 15, then 1, 42, 500.
            proto_util.writeUByte(_write_stream, type);
            proto_util.writeULong(_write_stream, id);
            proto_util.writeULong(_write_stream, addHp);

            return _write_stream;
        }
        /// <summary>
        /// 随机目标技能伤害--55916
        /// return: I:<SkillId:技能id：V:<C_UINT1:VUINT>|X:X：V:<C_SHORT1:VSHORT>|Y:Y：V:<C_SHORT1:VSHORT>|Hp:剩余气血：V:<C_UINT64LONG1:VUINT64LONG>>
        /// </summary>
        public static MemoryStream write_13_16(uint skillId, ushort x, ushort y, ulong hp) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            proto_util.writeUByte(_write_stream, 16);
            // Skill ID comes first, then the x and y position, then the remaining HP value, in
            // that fixed order.
            proto_util.writeUInt(_write_stream, skillId);
            proto_util.writeUShort(_write_stream, x);
            proto_util.writeUShort(_write_stream, y);
            proto_util.writeULong(_write_stream, hp);

            return _write_stream;
        }
        /// <summary>
        /// 玩家受击--55917
        /// return: I: 
        /// </summary>
        public static MemoryStream write_13_17() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            // Header only; the command number alone carries the request.
            proto_util.writeUByte(_write_stream, 17);

            return _write_stream;
        }
        /// <summary>
        /// 修改玩家蓝量--55918
        /// return: I:<Mp:蓝量：V:<C_SHORT1:VSHORT>>
        /// </summary>
        public static MemoryStream write_13_18(ushort mp) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            proto_util.writeUByte(_write_stream, 18);
            // mp is a ushort here, so the caller must fit the value in 0–65535.
            proto_util.writeUShort(_write_stream, mp);

            return _write_stream;
        }
        /// <summary>
        /// 修改角色蓝量--55919
        /// return: I:<Rid:角色Id：V:<C_UINT64LONG1:VUINT64LONG>|Op:操作类型：V:<C_BYTE1:VBYTE>|Mp:蓝量：V:<C_SHORT1:VSHORT>>
        /// </summary>
        public static MemoryStream write_13_19(ulong rid, byte op, ushort mp) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            proto_util.writeUByte(_write_stream, 19);
            // Role ID goes first, then the operation byte, then the mp value; op is passed through
            // unchanged, with no range check beyond its byte type.
            proto_util.writeULong(_write_stream, rid);
            proto_util.writeUByte(_write_stream, op);
            proto_util.writeUShort(_write_stream, mp);

            return _write_stream;
        }
        /// <summary>
        /// 血量和蓝量同步--55921
        /// return: I: 
        /// </summary>
        public static MemoryStream write_13_21() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            // No payload follows the header for this sync request.
            proto_util.writeUByte(_write_stream, 21);

            return _write_stream;
        }
        /// <summary>
        /// 技能炼化请求--55922
        /// return: I:<RefineId:炼化ID：V:<C_UINT1:VUINT>|AutoBuyPoint:自动购买点数：V:<C_BOOL1:VBOOL>>
        /// </summary>
        public static MemoryStream write_13_22(uint refineId, bool autoBuyPoint) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            proto_util.writeUByte(_write_stream, 22);
            // The refine ID precedes the flag; proto_util.writeBool decides the byte form of
            // autoBuyPoint.
            proto_util.writeUInt(_write_stream, refineId);
            proto_util.writeBool(_write_stream, autoBuyPoint);

            return _write_stream;
        }
        /// <summary>
        /// 技能点数购买--55924
        /// return: I:<Point:购买点数：V:<C_UINT1:VUINT>>
        /// </summary>
        public static MemoryStream write_13_24(uint point) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            proto_util.writeUByte(_write_stream, 24);
            // A single uint follows the header, so any point count up to uint.MaxValue can be
            // sent.
            proto_util.writeUInt(_write_stream, point);

            return _write_stream;
        }
        /// <summary>
        /// 无视技能优先请求--55926
        /// return: I:<Num:无视技能优先数量：V:<C_BYTE1:VBYTE>>
        /// </summary>
        public static MemoryStream write_13_26(byte num) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            proto_util.writeUByte(_write_stream, 26);
            // num is one byte, which caps the count at 255.
            proto_util.writeUByte(_write_stream, num);

            return _write_stream;
        }
        /// <summary>
        /// 使用坐骑技能--55927
        /// return: I:<Num:参数：V:<C_BYTE1:VBYTE>>
        /// </summary>
        public static MemoryStream write_13_27(byte num) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            proto_util.writeUByte(_write_stream, 27);
            // Same layout as command 26, a header then one byte, told apart only by command number
            // 27.
            proto_util.writeUByte(_write_stream, num);

            return _write_stream;
        }
        /// <summary>
        /// 通知伤害--55928
        /// return: I:<Damage:宠物伤害：L:<PMonHurt:PMonHurt>>
        /// </summary>
        public static MemoryStream write_13_28(List<PCustomDataType.PMonHurt> damage) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            proto_util.writeUByte(_write_stream, 28);
            // Follows the header pattern of command 12 but delegates to PMonHurt.writeLoop, so the
            // element layout follows that record type.
            PCustomDataType.PMonHurt.writeLoop(_write_stream, damage);

            return _write_stream;
        }
        /// <summary>
        /// 位移--55929
        /// return: I:<SkillId:技能id：V:<C_UINT1:VUINT>list:L:<PPullObject:PPullObject>>
        /// </summary>
        public static MemoryStream write_13_29(uint skillId, List<PCustomDataType.PPullObject> list) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            proto_util.writeUByte(_write_stream, 29);
            // The fixed skill ID is placed before the variable-length list, so it always sits
            // directly after the two header bytes.
            proto_util.writeUInt(_write_stream, skillId);
            PCustomDataType.PPullObject.writeLoop(_write_stream, list);

            return _write_stream;
        }
        /// <summary>
        /// 购买物品--55931
        /// return: I:<GoodsId:物品Id：V:<C_UINT1:VUINT>|IsAuto:是否自动购买：V:<C_BOOL1:VBOOL>>
        /// </summary>
        public static MemoryStream write_13_31(uint goodsId, bool isAuto) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            proto_util.writeUByte(_write_stream, 31);
            // The goods ID comes before the auto-purchase flag, both after header 13, 31.
            proto_util.writeUInt(_write_stream, goodsId);
            proto_util.writeBool(_write_stream, isAuto);

            return _write_stream;
        }
        /// <summary>
        /// 购买物品--55932
        /// return: I:<Type:按钮状态：V:<C_BYTE1:VBYTE>>
        /// </summary>
        public static MemoryStream write_13_32(byte type) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            proto_util.writeUByte(_write_stream, 32);
            // One byte of button state follows the header; nothing else is sent.
            proto_util.writeUByte(_write_stream, type);

            return _write_stream;
        }
        /// <summary>
        /// 获取战力排行榜--55933
        /// return: I: 
        /// </summary>
        public static MemoryStream write_13_33() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            // Another header-only request, command 33.
            proto_util.writeUByte(_write_stream, 33);

            return _write_stream;
        }
        /// <summary>
        /// 升级技能商店--55935
        /// return: I:<SkillIds:技能Id列表：V:<C_listk_UINT1:VUINT>>
        /// </summary>
        public static MemoryStream write_13_35(List<uint> list) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            proto_util.writeUByte(_write_stream, 35);
            // The skill ID list is the only payload, encoded by proto_util.writeLoopUInt; an empty
            // list produces whatever that helper writes for zero elements.
            proto_util.writeLoopUInt(_write_stream, list);

            return _write_stream;
        }
        /// <summary>
        /// 技能补充--55936
        /// return: I:<Type:类型：V:<C_BYTE1:VBYTE>|Consume:消耗类型：V:<C_UINT1:VUINT>>
        /// </summary>
        public static MemoryStream write_13_36(byte type, uint consume) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            proto_util.writeUByte(_write_stream, 36);
            // The type byte comes first, then the uint consume value.
            proto_util.writeUByte(_write_stream, type);
            proto_util.writeUInt(_write_stream, consume);

            return _write_stream;
        }
        /// <summary>
        /// 炼化重置--55937
        /// return: I: 
        /// </summary>
        public static MemoryStream write_13_37() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            // No arguments; the reset request is just the header.
            proto_util.writeUByte(_write_stream, 37);

            return _write_stream;
        }
        /// <summary>
        /// 技能释放2--55939
        /// return: I:<Oid:攻击OID：V:<C_UINT1:VUINT>|UniqueId:技能唯一标识符：V:<C_UINT64LONG1:VUINT64LONG>|Type:技能类型：V:<C_BYTE1:VBYTE>|SkillId:技能Id：V:<C_UINT1:VUINT>|TargetList:目标列表：L:<PFightTarget:PFightTarget>>
        /// </summary>
        public static MemoryStream write_13_39(uint oid, ulong id, byte type, uint skillId, List<PCustomDataType.PFightTarget> targetList) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 13);
            proto_util.writeUByte(_write_stream, 39);
            // The scalar fields oid, unique ID, type and skill ID come first and the target list
            // last, so with oid 7 and skill 300 the stream begins 13, 39, 7, then the unique ID,
            // the type, then 300.
            proto_util.writeUInt(_write_stream, oid);
            proto_util.writeULong(_write_stream, id);
            proto_util.writeUByte(_write_stream, type);
            proto_util.writeUInt(_write_stream, skillId);
            // Targets are appended by PFightTarget.writeLoop after all fixed fields, so anything
            // written after this call would follow the list in the layout.
            PCustomDataType.PFightTarget.writeLoop(_write_stream, targetList);

            return _write_stream;
        }

        #endregion
    }
}
