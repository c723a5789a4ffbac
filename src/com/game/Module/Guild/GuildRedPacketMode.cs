/*
 * Holds red-packet state for the UI and builds outgoing module 113 requests. Each Update method is
 * called by GuildRedPacketControl and raises a dataUpdated code from the UPDATE_ constants, most
 * with the message as parameter. Two paged lists are built up across replies. The luck list is
 * kept in EveryOneLuckyData. The send history of channels other than 1 is kept in
 * RedPacketSystemList, which is also flattened into RedPacketSystemsendlist before UPDATE_WORLD is
 * raised. Page 1 starts a list over, and a later page is merged only when it directly follows the
 * last stored page. Each Send method writes a request with Module_113 and sends it on
 * AppNet.gameNet.
 */
using Com.Game.Module.Guild;
using com.game;
using com.game.module.test;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Game.Module.Guild
{
    public class GuildRedPacketMode : BaseMode<GuildRedPacketMode>
    {
        /// <summary>
        /// Event codes passed to DataUpdate and DataUpdateWithParam; listeners compare the received
        /// code against these values.
        /// </summary>
        public static readonly byte UPDATE_GUILD_RED_PACKET_NOTICE = 1;
        public static readonly byte UPDATE_GUILD_RED_PACKET = 2;
        public static readonly byte UPDATE_GUILD_RED_PACKET_STATE = 3;
        public static readonly byte UPDATE_GUILD_NEW_RED_PACKET = 4;
        public static readonly byte UPDATE_GUILD_RED_PACKET_INFO = 5;
        public static readonly byte UPDATE_GUILD_RED_PACKET_LUCK_LIST = 6;
        public static readonly byte UPDATE_GUILD_RED_PACKET_MYSEND_INFO = 7;

        /// <summary>
        /// Raised without a parameter, after RedPacketSystemsendlist has been rebuilt.
        /// </summary>
        public static readonly byte UPDATE_WORLD = 8;
        /// <summary>
        /// Merged luck list for one packet: replaced on page 1 or on a new packetId, and extended
        /// by each next page otherwise.
        /// </summary>
        public PayRedPacketShowRoleLuckMsg_113_6 EveryOneLuckyData;
        public PayRedPacketSendInfoMsg_113_7 RedPacketSystemList = new PayRedPacketSendInfoMsg_113_7();
        public  List<PSendRedPacket> RedPacketSystemsendlist = new List<PSendRedPacket>();
        /// <summary>
        /// Cast to byte for write_113_7, so WORLD sends 0 and GUILD sends 1;
        /// UpdateGuildRedPacketMySendInfo treats channel 1 as the forwarded-only case.
        /// </summary>
        public enum RedPacketChannel
        {
            WORLD,
            GUILD
        }

        public void UpdateGuildRedPacketNotice(PayRedPacketGuildNoticeMsg_113_1 msg)
        {
            DataUpdateWithParam(UPDATE_GUILD_RED_PACKET_NOTICE, msg);
        }

        public void UpdateGuildRedPacket(PayRedPacketGuildInfoMsg_113_2 msg)
        {
            DataUpdateWithParam(UPDATE_GUILD_RED_PACKET, msg);
        }

        public void UpdateGuildRedPacketState(PayRedPacketSendMsg_113_3 msg)
        {
            DataUpdateWithParam(UPDATE_GUILD_RED_PACKET_STATE, msg);
        }

        public void UpdateGuildNewRedPacketState(PayRedPacketNewMsg_113_4 msg)
        {
            DataUpdateWithParam(UPDATE_GUILD_NEW_RED_PACKET, msg);
        }

        public void UpdateGuildRedPacketInfo(PayRedPacketPacketDetailMsg_113_5 msg)
        {
            DataUpdateWithParam(UPDATE_GUILD_RED_PACKET_INFO, msg);
        }

        public void UpdateGuildRedPacketLuckList(PayRedPacketShowRoleLuckMsg_113_6 msg)
        {
            // Sorts newest first. For a.time 100 and b.time 250, the comparer returns 150, which
            // is positive, so 250 is placed before 100.
            msg.list.Sort((PRecvPacketRole a, PRecvPacketRole b) =>
            {
                return (int)(b.time - a.time);
            });

            // Page 1 or a different packet replaces the stored data with this message. Otherwise
            // the message must be exactly the next page, for example stored page 2 with incoming
            // page 3, or it is dropped without raising an event.
            if (msg.page == 1 || msg.packetId != EveryOneLuckyData.packetId)
            {
                EveryOneLuckyData = msg;
            }else
            {
                if (EveryOneLuckyData.page + 1 != msg.page)
                {
                    return;
                }
                // Header fields take the newest page's values, and its rows are appended after
                // those already held. The event below carries only this page, while
                // EveryOneLuckyData holds all merged pages.
                EveryOneLuckyData.page = msg.page;
                EveryOneLuckyData.totalPage = msg.totalPage;
                EveryOneLuckyData.bestId = msg.bestId;
                EveryOneLuckyData.recvNum = msg.recvNum;
                EveryOneLuckyData.totalNum = msg.totalNum;
                EveryOneLuckyData.list.AddRange(msg.list);
            }
            DataUpdateWithParam(UPDATE_GUILD_RED_PACKET_LUCK_LIST, msg);
        }

        public void UpdateGuildRedPacketMySendInfo(PayRedPacketSendInfoMsg_113_7 msg)
        {
            // Channel 1 history is not stored; it is only forwarded with its event.
            if(msg.channel == 1)
            {
                DataUpdateWithParam(UPDATE_GUILD_RED_PACKET_MYSEND_INFO, msg);
            }else
            {
               if(msg.page == 1)
                {
                    RedPacketSystemList = msg;
                }else
                {
                    // Repeated or skipped pages are ignored; stored page 2 accepts only page 3.
                    if (RedPacketSystemList.page + 1 != msg.page)
                    {
                        return;
                    }
                    RedPacketSystemList.page = msg.page;
                    RedPacketSystemList.totalPage = msg.totalPage;
                    RedPacketSystemList.list.AddRange(msg.list);
                }
                // Rebuilt from scratch from every stored row after each accepted page, with each
                // entry tagged type 3, so the flat list mirrors RedPacketSystemList.
                RedPacketSystemsendlist.Clear();
                for (int i = 0; i < RedPacketSystemList.list.Count; i++)
                {
                    PSendRedPacket ret = new PSendRedPacket();
                    ret.type = 3;
                    ret.packetId = RedPacketSystemList.list[i].packetId;
                    ret.money = RedPacketSystemList.list[i].money;
                    ret.packetNum = RedPacketSystemList.list[i].packetNum;
                    ret.recvNum = RedPacketSystemList.list[i].recvNum;
                    ret.time = RedPacketSystemList.list[i].time;
                    RedPacketSystemsendlist.Add(ret);
                }
                DataUpdate(UPDATE_WORLD);
            }
        }

        public void SendGetRedPacketNotice(int page)
        {
            // page is narrowed to byte, so values above 255 wrap; 256 sends 0.
            MemoryStream msg = Module_113.write_113_1((byte)page);
            AppNet.gameNet.send(msg);
        }
        public void SendGetRedPacket(int page)
        {
            MemoryStream msg = Module_113.write_113_2((byte)page);
            AppNet.gameNet.send(msg);
        }
        public void SendRedPacketSend(uint packetId, byte packetNum, string blessWords)
        {
            // packetNum and blessWords go out as given, with no range or length check here.
            MemoryStream msg = Module_113.write_113_3(packetId, packetNum, blessWords);
            AppNet.gameNet.send(msg);
        }
        public void SendRedPacketInfo(uint packetId)
        {
            MemoryStream msg = Module_113.write_113_5(packetId);
            AppNet.gameNet.send(msg);
        }
        public void SendRedPacketLuckList(uint packetId,byte page)
        {
            MemoryStream msg = Module_113.write_113_6(packetId, page);
            AppNet.gameNet.send(msg);
        }

        /// <summary>
        /// channel is sent as its enum value: WORLD as 0, GUILD as 1.
        /// </summary>
        public void SendRedPacketMySendInfo(RedPacketChannel channel,byte page)
        {
            MemoryStream msg = Module_113.write_113_7((byte)channel, page);
            AppNet.gameNet.send(msg);
        }
        public void SendRedPacketGrab(uint packetId)
        {
            MemoryStream msg = Module_113.write_113_8(packetId);
            AppNet.gameNet.send(msg);
        }
    }
}
