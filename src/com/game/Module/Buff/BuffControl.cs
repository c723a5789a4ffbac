/*
 * Links buffs to the game server. NetListener registers handlers for three incoming command ids
 * and loads BuffMode's config; each handler decodes its message and passes it to BuffMode, or also
 * to DarkBossBattleModel. The public methods work the other way: they encode requests with the
 * Module_35, Module_13 and Module_3 writers and send them on gameNet. BuffEffect reports HP
 * changes caused by buffs through BuffUpdateHpMp.
 */
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Hud;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;
using PCustomDataType;

using System;
using System.IO;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;
using com.game.manager;
using com.game.data;

namespace Com.Game.Module.Buff
{
    public class BuffControl : BaseControl<BuffControl>
    {
        //Buff的修改值的时候，因为可能会导致宠物或者自己死亡，所以特别标识出来（这样客户端才知道消失盒的原因）
        public const byte UPDATE_ADD_HP = 1;
        /// <summary>
        /// Opt codes for BuffUpdateHpMp; BuffEffect sends 1 when a buff heals and 2 when it deals
        /// damage.
        /// </summary>
        public const byte UPDATE_REDUCE_HP = 2;

        public BuffControl()
            : base()
        {
        }

        protected override void NetListener()
        {
            // Each command id equals module * 256 + sub id: 3*256+2 = 770, 35*256+5 = 8965,
            // 13*256+14 = 3342.
            AppNet.main.addCMD(770, this.ReceiveMeBuffInfo);//3-2
            AppNet.main.addCMD(8965, this.BuffUpdateState);//35-5

            AppNet.main.addCMD(3342, AddBuffForPet);//13-14

            // BuffMode config is loaded as part of handler registration.
            Singleton<BuffMode>.Instance.InitConfig();
        }

        //自己角色的Buff信息
        private void ReceiveMeBuffInfo(INetData data)
        {
            RoleListMsg_3_2 msg = new RoleListMsg_3_2();
            msg.read(data.GetMemoryStream());
            Singleton<BuffMode>.Instance.SetMeBuff(msg.list);

            // On dark-boss maps the same list is also handed to DarkBossBattleModel.
            if (MapParser.Instance.IsDarkBoss)//黑暗boss活动的buff作为带回去的属性
            {
                Singleton<DarkBossBattleModel>.Instance.UpdateBelongerBuff(msg.list);
            }
        }

        private void BuffUpdateState(INetData data)
        {
            BuffUpdateStateMsg_35_5 msg = new BuffUpdateStateMsg_35_5();
            msg.read(data.GetMemoryStream());
            Singleton<BuffMode>.Instance.UpdateStateFlag(msg.type, msg.objectId, msg.state);
        }

        //buff 并且 发送飞向目标的机关枪效果
        public void AddBuffForPet(INetData data)
        {
            SkillPetBuffMsg_13_14 msg = new SkillPetBuffMsg_13_14();
            msg.read(data.GetMemoryStream());

            // The message is dropped when no pet belongs to actorId.
            PetDisplay targetPet = AppMap.Instance.GetPetByPlayID(msg.actorId);
            if (targetPet != null)
            {
                BaseDisplay myDisplay = null;
                // The source display is looked up by the same actorId according to actorType: 3
                // pet, 2 player, 1 monster; any other value leaves it null.
                switch (msg.actorType)
                {
                    case 3:
                        myDisplay = AppMap.Instance.GetPet(msg.actorId.ToString());
                        break;
                    case 2:
                        myDisplay = AppMap.Instance.GetPlayer(msg.actorId.ToString());
                        break;
                    case 1:
                        myDisplay = AppMap.Instance.GetMonster(msg.actorId.ToString());
                        break;
                }

                BuffParm parms = new BuffParm();//宠物的进阶次数
                parms.petEvolution = msg.petStar;
                Singleton<BuffMode>.Instance.AddBuff(msg.buffId, msg.level, targetPet, false, myDisplay, 0u, parms);
            }
        }

        //施放Buff给目标(obj_type:1：玩家 2：地图物品  objThere:如果buff需要横跨，那么希望记录是否buff作用目标还在，如果目标不在了，buff消失)
        //actorType:玩家还是机关枪 actorId ： 机关枪的instance id
        public void AddBuff(byte obj_type, ulong objId, uint buffid, int lvl, uint skillId, byte actorType, ulong actorId, ulong args = 0L)
        {
            MemoryStream stream = Module_35.write_35_2(obj_type, objId, buffid, (ushort)lvl, skillId, actorType, actorId, args);
            AppNet.gameNet.send(stream);
        }

        //移除某一个buff
        public void RemoveBuff(byte obj_type, ulong objId, uint buffid)
        {
            MemoryStream stream = Module_35.write_35_4(obj_type, objId, buffid);
            AppNet.gameNet.send(stream);
        }

        //buff导致的血变化
        public void BuffUpdateHpMp(byte type, ulong petId, byte opt, ulong diff)
        {
            MemoryStream stream = Module_35.write_35_7(type, petId, opt, diff);
            AppNet.gameNet.send(stream);
        }

        //施法宠物的Buff(peitId:12505位龙族,rid: 12505的实例id,buffid: 12601 , buffLevel:1级 ,targetType：类型,targetId：ID )
        public void SendPetBuff(uint petId, ulong rid, uint buffId, int buffLevel, BaseDisplay attDisplay)
        {
            // Uses the same codes that AddBuffForPet reads; a role type not listed is sent as 2.
            byte actorType = 2;
            switch (attDisplay.Type)
            {
                case RoleType.ROLE_TYPE_PET:
                    actorType = 3;
                    break;
                case RoleType.ROLE_TYPE_PLAYER:
                    actorType = 2;
                    break;
                case RoleType.ROLE_TYPE_MONSTER:
                    actorType = 1;
                    break;
            }
            MemoryStream stream = null;
            // Only a pet source puts its Id, narrowed to uint, in the last field; other sources
            // send 0.
            if (actorType == 3)
            {
                stream = Module_13.write_13_14(rid, buffId, (ushort)buffLevel, actorType, attDisplay.GetVo().Id, (uint)attDisplay.GetVo().Id);
            }
            else
            {
                stream = Module_13.write_13_14(rid, buffId, (ushort)buffLevel, actorType, attDisplay.GetVo().Id, 0);
            }
            AppNet.gameNet.send(stream);
        }

        public void RequestBuffList()
        {
            MemoryStream stream = Module_3.write_3_2();
            AppNet.gameNet.send(stream);
        }
    }
}
