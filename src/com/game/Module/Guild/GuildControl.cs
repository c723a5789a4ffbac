/*
 * Registers the guild reply handlers and forwards each decoded 31_x message to GuildMode, which
 * holds all guild data. A few request methods send the messages that GuildMode does not send
 * itself. Creating this Control is what initializes GuildMode. Handlers whose message carries a
 * code show the error and return on non-zero, so GuildMode sees only successful results; info
 * messages without a code pass through as received. Fun_31_1 is the one handler that also writes
 * to the player's own MeVo data.
 */
using com.game;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using com.game.vo;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using PCustomDataType;
using Proto;
using System.Collections.Generic;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// The guild replies (31_x) that GuildMode takes. GuildMode sends most guild requests itself;
    /// the Control sends the join settings (31_74), the activity, salary, leadership-claim and
    /// upgrade requests (31_78..81, 31_84) and the storage exchange (31_55).
    /// </summary>
    public class GuildControl : BaseControl<GuildControl>
    {
        /// <summary>
        /// The guild data's timers and cooldowns start with the Control, on the start path.
        /// </summary>
        public GuildControl()
        {
            Singleton<GuildMode>.Instance.Init();
        }

        protected override void NetListener()
        {
            // Command id = 31 * 256 + message.
            AppNet.main.addCMD(7937u, Fun_31_1);
            // Ids are 7936 plus the message number: 7942 is 31_6, 8014 is 31_78 and 8019 is 31_83.
            AppNet.main.addCMD(7942u, Fun_31_6);
            AppNet.main.addCMD(7943u, Fun_31_7);
            AppNet.main.addCMD(7944u, Fun_31_8);
            AppNet.main.addCMD(7947u, Fun_31_11);
            AppNet.main.addCMD(7948u, Fun_31_12);
            AppNet.main.addCMD(7951u, Fun_31_15);
            AppNet.main.addCMD(7956u, Fun_31_20);
            AppNet.main.addCMD(7957u, Fun_31_21);
            AppNet.main.addCMD(7958u, Fun_31_22);
            AppNet.main.addCMD(7972u, Fun_31_36);
            AppNet.main.addCMD(7973u, Fun_31_37);
            AppNet.main.addCMD(7974u, Fun_31_38);
            AppNet.main.addCMD(7981u, Fun_31_45);
            AppNet.main.addCMD(7982u, Fun_31_46);
            AppNet.main.addCMD(7983u, Fun_31_47);
            AppNet.main.addCMD(7984u, Fun_31_48);
            AppNet.main.addCMD(7986u, Fun_31_50);
            AppNet.main.addCMD(7987u, Fun_31_51);
            AppNet.main.addCMD(7989u, Fun_31_53);
            AppNet.main.addCMD(7991u, Fun_31_55);
            AppNet.main.addCMD(7992u, Fun_31_56);
            AppNet.main.addCMD(7999u, Fun_31_63);
            AppNet.main.addCMD(8014u, Fun_31_78);
            AppNet.main.addCMD(8017u, Fun_31_81);
            AppNet.main.addCMD(8018u, Fun_31_82);
            AppNet.main.addCMD(8019u, Fun_31_83);
        }

        /// <summary>
        /// Join settings: the fight power an applicant needs and whether applicants are accepted
        /// automatically (1) or not (0).
        /// </summary>
        public void Request_31_74(uint needFight, byte autoAccept)
        {
            AppNet.gameNet.send(Module_31.write_31_74(needFight, autoAccept));
        }

        public void Request_31_78()
        {
            AppNet.gameNet.send(Module_31.write_31_78());
        }

        public void Request_31_79()
        {
            AppNet.gameNet.send(Module_31.write_31_79());
        }

        public void Request_31_80()
        {
            AppNet.gameNet.send(Module_31.write_31_80());
        }

        public void Request_31_81()
        {
            AppNet.gameNet.send(Module_31.write_31_81());
        }

        public void Request_31_84()
        {
            AppNet.gameNet.send(Module_31.write_31_84());
        }

        /// <summary>
        /// Exchanges goods out of the guild storage: goods id and count pairs.
        /// </summary>
        public void GuildStorageExchange(List<PKeyValue> list)
        {
            // The 31_55 reply hands the storage that is left to UpdateDepotItems, and only on code
            // 0.
            AppNet.gameNet.send(Module_31.write_31_55(list));
        }

        /// <summary>
        /// The guild is made: the player leads it, and the screens that follow the player's guild
        /// (join screen, guild hall) hear of the change.
        /// </summary>
        private void Fun_31_1(INetData data)
        {
            GuildCreateMsg_31_1 msg = new GuildCreateMsg_31_1();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                // On failure the player's guild fields stay unchanged.
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Both fields are set before NotifyGuildIdChanged, so listeners read the new guild and
            // the leader rank.
            MeVo.instance.guildId = msg.guildId;
            MeVo.instance.guildPosition = (byte)GuildPosition.LEADER;
            Singleton<GuildMode>.Instance.NotifyGuildIdChanged();
        }

        private void Fun_31_11(INetData data)
        {
            GuildApplyMsg_31_11 msg = new GuildApplyMsg_31_11();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // On success GuildMode gets the id of the guild applied to.
            Singleton<GuildMode>.Instance.GuildApplySucc(msg.guildId);
        }

        /// <summary>
        /// The guild's info, which the hall's first page (GuildInfoView) shows: the waiting view
        /// the hall opens as it asks for it closes here.
        /// </summary>
        private void Fun_31_6(INetData data)
        {
            // Closed before the read, on every 31_6 that arrives, whether or not the hall opened
            // it.
            Singleton<WaitingView>.Instance.CloseView();
            GuildBasicInfoMsg_31_6 msg = new GuildBasicInfoMsg_31_6();
            msg.read(data.GetMemoryStream());
            Singleton<GuildMode>.Instance.SetGuildItem(msg);
        }

        private void Fun_31_7(INetData data)
        {
            GuildMemberListMsg_31_7 msg = new GuildMemberListMsg_31_7();
            msg.read(data.GetMemoryStream());
            // Member, other-guild and log lists are passed on whole, with no code check.
            Singleton<GuildMode>.Instance.SetGuildMembersList(msg);
        }

        private void Fun_31_8(INetData data)
        {
            GuildOtherListMsg_31_8 msg = new GuildOtherListMsg_31_8();
            msg.read(data.GetMemoryStream());
            Singleton<GuildMode>.Instance.SetOtherList(msg);
        }

        private void Fun_31_15(INetData data)
        {
            GuildLogMsg_31_15 msg = new GuildLogMsg_31_15();
            msg.read(data.GetMemoryStream());
            Singleton<GuildMode>.Instance.SetLogList(msg);
        }

        private void Fun_31_20(INetData data)
        {
            GuildFindMsg_31_20 msg = new GuildFindMsg_31_20();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only a found guild reaches GuildMode; a refusal shows the error and leaves the last
            // result in place.
            Singleton<GuildMode>.Instance.SetFindGuild(msg.guild);
        }

        private void Fun_31_36(INetData data)
        {
            GuildSkillInfoMsg_31_36 msg = new GuildSkillInfoMsg_31_36();
            msg.read(data.GetMemoryStream());
            // Skill info has no code and goes over whole. Learning (31_37) passes the learned
            // skill and its next id, and only on success.
            Singleton<GuildMode>.Instance.UpdateGuildSkill(msg.list);
        }

        private void Fun_31_37(INetData data)
        {
            GuildSkillLearnMsg_31_37 msg = new GuildSkillLearnMsg_31_37();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<GuildMode>.Instance.UpdateLearnSkill(msg.skillId, msg.nextId);
        }

        private void Fun_31_12(INetData data)
        {
            GuildVerifyListMsg_31_12 msg = new GuildVerifyListMsg_31_12();
            msg.read(data.GetMemoryStream());
            // The applicants waiting to be verified are passed on as read.
            Singleton<GuildMode>.Instance.SetVerifyList(msg.list);
        }

        private void Fun_31_21(INetData data)
        {
            GuildHiringMsg_31_21 msg = new GuildHiringMsg_31_21();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Hiring reports success with no data; the cost and times come separately in 31_22.
            Singleton<GuildMode>.Instance.UpdateHiringSuccess();
        }

        private void Fun_31_22(INetData data)
        {
            GuildHiringInfoMsg_31_22 msg = new GuildHiringInfoMsg_31_22();
            msg.read(data.GetMemoryStream());
            Singleton<GuildMode>.Instance.UpdateHiringInfo(msg.cost, msg.times);
        }

        /// <summary>
        /// Signed in: the sign-in state (id 1) closes, and the activity page's sign-in row loses its
        /// dot.
        /// </summary>
        private void Fun_31_78(INetData data)
        {
            GuildSignMsg_31_78 msg = new GuildSignMsg_31_78();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // This is the same call Fun_31_81 makes for each state, here giving id 1 the value 0.
            Singleton<GuildMode>.Instance.UpdateState(1, 0);
        }

        private void Fun_31_81(INetData data)
        {
            GuildStateMsg_31_81 msg = new GuildStateMsg_31_81();
            msg.read(data.GetMemoryStream());
            // Each PKeyValue is a state id and a value, applied in list order; an empty list
            // changes nothing.
            foreach (PKeyValue state in msg.states)
            {
                Singleton<GuildMode>.Instance.UpdateState(state.key, state.val);
            }
        }

        private void Fun_31_82(INetData data)
        {
            GuildPrayInfoMsg_31_82 msg = new GuildPrayInfoMsg_31_82();
            msg.read(data.GetMemoryStream());
            // Pray info and pos are handed over as read. The 31_83 pray result goes on as its
            // type, and only with code 0.
            Singleton<GuildMode>.Instance.UpdatePrayInfo(msg.prayInfo, msg.pos);
        }

        private void Fun_31_83(INetData data)
        {
            GuildPrayMsg_31_83 msg = new GuildPrayMsg_31_83();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<GuildMode>.Instance.UpdateQifu(msg.type);
        }

        private void Fun_31_38(INetData data)
        {
            GuildDevotionInfoMsg_31_38 msg = new GuildDevotionInfoMsg_31_38();
            msg.read(data.GetMemoryStream());
            // From here through 31_63, each reply is handed to GuildMode whole, with no code check
            // in this class.
            Singleton<GuildMode>.Instance.UpdateGuildDevotionInfo(msg);
        }

        private void Fun_31_45(INetData data)
        {
            GuildWelfareMsg_31_45 msg = new GuildWelfareMsg_31_45();
            msg.read(data.GetMemoryStream());
            Singleton<GuildMode>.Instance.UpdateGiftInfo(msg);
        }

        private void Fun_31_46(INetData data)
        {
            GuildGetGiftMsg_31_46 msg = new GuildGetGiftMsg_31_46();
            msg.read(data.GetMemoryStream());
            Singleton<GuildMode>.Instance.UpdateGetGift(msg);
        }

        private void Fun_31_47(INetData data)
        {
            GuildShakeInfoMsg_31_47 msg = new GuildShakeInfoMsg_31_47();
            msg.read(data.GetMemoryStream());
            // Dice info (31_47) and the roll result (31_48) go to two separate GuildMode updates.
            Singleton<GuildMode>.Instance.UpdateLuckDice(msg);
        }

        private void Fun_31_48(INetData data)
        {
            GuildShakeMsg_31_48 msg = new GuildShakeMsg_31_48();
            msg.read(data.GetMemoryStream());
            Singleton<GuildMode>.Instance.UpdateGetLuckDice(msg);
        }

        private void Fun_31_50(INetData data)
        {
            GuildPresentBoxMsg_31_50 msg = new GuildPresentBoxMsg_31_50();
            msg.read(data.GetMemoryStream());
            Singleton<GuildMode>.Instance.UpdatePresentBox(msg);
        }

        private void Fun_31_51(INetData data)
        {
            GuildStorageInfoMsg_31_51 msg = new GuildStorageInfoMsg_31_51();
            msg.read(data.GetMemoryStream());
            // The same UpdateDepotItems also takes msg.info from a successful 31_55 exchange, so
            // both replies feed the storage data.
            Singleton<GuildMode>.Instance.UpdateDepotItems(msg);
        }

        private void Fun_31_53(INetData data)
        {
            GuildBoxRoleMsg_31_53 msg = new GuildBoxRoleMsg_31_53();
            msg.read(data.GetMemoryStream());
            Singleton<GuildMode>.Instance.UpdateBoxRoleList(msg);
        }

        /// <summary>
        /// The storage exchange's answer: the storage left (goods, log, points), or a refusal.
        /// </summary>
        private void Fun_31_55(INetData data)
        {
            GuildStorageExchangeMsg_31_55 msg = new GuildStorageExchangeMsg_31_55();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<GuildMode>.Instance.UpdateDepotItems(msg.info);
        }

        private void Fun_31_56(INetData data)
        {
            GuildRobberMapInfoMsg_31_56 msg = new GuildRobberMapInfoMsg_31_56();
            msg.read(data.GetMemoryStream());
            // Robber map info and, below, animal info pass on whole like the rest.
            Singleton<GuildMode>.Instance.UpdateRobberInfo(msg);
        }

        private void Fun_31_63(INetData data)
        {
            GuildAnimalMsg_31_63 msg = new GuildAnimalMsg_31_63();
            msg.read(data.GetMemoryStream());
            Singleton<GuildMode>.Instance.UpdateAnimalInfo(msg);
        }
    }
}
