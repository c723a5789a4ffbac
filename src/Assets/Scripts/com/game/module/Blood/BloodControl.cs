/*
 * Registers a reply handler for each blood command with AppNet.main and offers one send method per
 * request. Each request is built by a Module_137, Module_5 or Module_14 writer and sent through
 * AppNet.gameNet. Each handler reads its message from the reply's memory stream and hands the
 * parsed fields to the BloodMode singleton, so views learn of changes only through BloodMode. The
 * 137_15 handler and the 14_x handlers other than 14_55 check the reply's code first: a nonzero
 * code is shown through ErrorCodeManager and BloodMode is not updated. A handler runs only once
 * NetListener has bound it.
 */
using com.game;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using PCustomDataType;
using Proto;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.module.Blood
{
    /// <summary>
    /// Sends the bloodline, blood soul, talent and blood equipment requests and passes each
    /// 137_x reply and the blood equipment's 14_x replies to BloodMode.
    /// </summary>
    public class BloodControl : BaseControl<BloodControl>
    {
        /// <summary>
        /// Binds each command id to its handler; a reply whose id is not listed here reaches none
        /// of the handlers in this class.
        /// </summary>
        protected override void NetListener()
        {
            // Command id = 137 * 256 + message.
            AppNet.main.addCMD(35073u, Fun_137_1);
            // Example: 137 * 256 = 35072, so message 2 of module 137 is 35074 and message 15 is
            // 35087.
            AppNet.main.addCMD(35074u, Fun_137_2);
            AppNet.main.addCMD(35075u, Fun_137_3);
            AppNet.main.addCMD(35076u, Fun_137_4);
            AppNet.main.addCMD(35077u, Fun_137_5);
            AppNet.main.addCMD(35078u, Fun_137_6);
            AppNet.main.addCMD(35079u, Fun_137_7);
            AppNet.main.addCMD(35080u, Fun_137_8);
            AppNet.main.addCMD(35082u, Fun_137_10);
            AppNet.main.addCMD(35086u, Fun_137_14);
            AppNet.main.addCMD(35087u, Fun_137_15);
            // Blood equipment: command id = 14 * 256 + message.
            AppNet.main.addCMD(3637u, Fun_14_53);
            // Example: 14 * 256 = 3584, so 3637 is 14_53 and 3642 is 14_58.
            AppNet.main.addCMD(3638u, Fun_14_54);
            AppNet.main.addCMD(3639u, Fun_14_55);
            AppNet.main.addCMD(3641u, Fun_14_57);
            AppNet.main.addCMD(3642u, Fun_14_58);
        }

        /// <summary>
        /// Header-only request; Fun_137_1 handles the 137_1 reply.
        /// </summary>
        public void SendInfo()
        {
            AppNet.gameNet.send(Module_137.write_137_1());
        }

        public void SendUpLevel()
        {
            AppNet.gameNet.send(Module_137.write_137_2());
        }

        public void SendSoulInfo()
        {
            AppNet.gameNet.send(Module_137.write_137_4());
        }

        /// <summary>
        /// id is a SysBloodSoul id, as BloodSoulView passes it from its row.
        /// </summary>
        public void SendSoulUse(uint id)
        {
            AppNet.gameNet.send(Module_137.write_137_5(id));
        }

        public void SendTalentInfo()
        {
            AppNet.gameNet.send(Module_137.write_137_6());
        }

        public void SendTalentUpLevel(uint type, uint goodsId)
        {
            AppNet.gameNet.send(Module_137.write_137_7(type, goodsId));
        }

        // The remaining header-only and typed 137 requests: blood skill, exp exchange info and
        // the unsealing of a talent whose exp already meets its threshold.
        public void RequestBloodSkill()
        {
            AppNet.gameNet.send(Module_137.write_137_9());
        }

        public void RequestForBloodExpInfo()
        {
            AppNet.gameNet.send(Module_137.write_137_10());
        }

        public void RequestBloodTalentUnblock(uint type)
        {
            AppNet.gameNet.send(Module_137.write_137_15(type));
        }

        // Blood equipment lives in its own repository (GoodsConst.REPOS_BLOOD) and is worn and
        // taken off through the goods module, as other equipment is.
        public void BloodEquipPuton(uint id)
        {
            AppNet.gameNet.send(Module_5.write_5_6(id, GoodsConst.REPOS_BLOOD, 1));
        }

        public void BloodEquipTakeoff(uint id)
        {
            AppNet.gameNet.send(Module_5.write_5_7(id, 1));
        }

        /// <summary>
        /// pos is the blood equipment slot, sent as one byte; the 14_53 reply carries a pos and lv
        /// back to BloodMode.
        /// </summary>
        public void Request_14_53(byte pos)
        {
            AppNet.gameNet.send(Module_14.write_14_53(pos));
        }

        public void Request_14_54(byte pos)
        {
            AppNet.gameNet.send(Module_14.write_14_54(pos));
        }

        public void Request_14_56(uint goodsId)
        {
            AppNet.gameNet.send(Module_14.write_14_56(goodsId));
        }

        /// <summary>
        /// The whole list of PKeyValue pairs goes to write_14_57 in one request.
        /// </summary>
        public void Request_14_57(List<PKeyValue> list)
        {
            AppNet.gameNet.send(Module_14.write_14_57(list));
        }

        public void Request_14_58(byte pos)
        {
            AppNet.gameNet.send(Module_14.write_14_58(pos));
        }

        private void Fun_137_1(INetData data)
        {
            // Each handler follows the same three steps: create an empty message, fill it from the
            // reply stream, then pass it on. The read must come first, or BloodMode would receive
            // empty fields.
            BloodInfoMsg_137_1 msg = new BloodInfoMsg_137_1();
            msg.read(data.GetMemoryStream());
            Singleton<BloodMode>.Instance.UpdateInfo(msg);
        }

        private void Fun_137_2(INetData data)
        {
            BloodUpLevelMsg_137_2 msg = new BloodUpLevelMsg_137_2();
            msg.read(data.GetMemoryStream());
            Singleton<BloodMode>.Instance.UpdateUpLevel(msg);
        }

        private void Fun_137_3(INetData data)
        {
            BloodExpMsg_137_3 msg = new BloodExpMsg_137_3();
            msg.read(data.GetMemoryStream());
            Singleton<BloodMode>.Instance.UpdateExp(msg);
        }

        private void Fun_137_4(INetData data)
        {
            BloodSoulInfoMsg_137_4 msg = new BloodSoulInfoMsg_137_4();
            msg.read(data.GetMemoryStream());
            Singleton<BloodMode>.Instance.UpdateSoulInfo(msg);
        }

        private void Fun_137_5(INetData data)
        {
            BloodSoulUseMsg_137_5 msg = new BloodSoulUseMsg_137_5();
            msg.read(data.GetMemoryStream());
            Singleton<BloodMode>.Instance.UpdateSoulUse(msg);
        }

        private void Fun_137_6(INetData data)
        {
            BloodTalentInfoMsg_137_6 msg = new BloodTalentInfoMsg_137_6();
            msg.read(data.GetMemoryStream());
            Singleton<BloodMode>.Instance.UpdateTalentInfo(msg);
        }

        private void Fun_137_7(INetData data)
        {
            BloodTalentUpLevelMsg_137_7 msg = new BloodTalentUpLevelMsg_137_7();
            msg.read(data.GetMemoryStream());
            Singleton<BloodMode>.Instance.UpdateTalentUpLevel(msg);
        }

        private void Fun_137_8(INetData data)
        {
            BloodTalentExpMsg_137_8 msg = new BloodTalentExpMsg_137_8();
            msg.read(data.GetMemoryStream());
            Singleton<BloodMode>.Instance.UpdateTalentExp(msg);
        }

        private void Fun_137_10(INetData data)
        {
            BloodExpInfoMsg_137_10 msg = new BloodExpInfoMsg_137_10();
            msg.read(data.GetMemoryStream());
            // Only the message's list is passed on, not the message itself.
            Singleton<BloodMode>.Instance.UpdateExpExchangeInfo(msg.list);
        }

        /// <summary>
        /// A talent unsealed stands at level 1.
        /// </summary>
        private void Fun_137_15(INetData data)
        {
            BloodTalentUnblockMsg_137_15 msg = new BloodTalentUnblockMsg_137_15();
            msg.read(data.GetMemoryStream());
            // A nonzero code means the unseal failed: the error is shown and BloodMode is not
            // told, so the talent's stored level stays as it was.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Calls the three-argument UpdateTalentUpLevel overload with 1 as the level, 0 as the
            // second value and the talent type taken from the reply.
            Singleton<BloodMode>.Instance.UpdateTalentUpLevel(1, 0, msg.type);
        }

        private void Fun_137_14(INetData data)
        {
            BloodClipMsg_137_14 msg = new BloodClipMsg_137_14();
            msg.read(data.GetMemoryStream());
            // Only the clip field reaches BloodMode.
            Singleton<BloodMode>.Instance.UpdateMsg_137_14(msg.clip);
        }

        private void Fun_14_53(INetData data)
        {
            SmeltBloodEquipStrenMsg_14_53 msg = new SmeltBloodEquipStrenMsg_14_53();
            msg.read(data.GetMemoryStream());
            // Same guard as the other coded 14_x replies: a nonzero code shows the error and skips
            // the update, so the slot's level in BloodMode is unchanged.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<BloodMode>.Instance.UpdateMsg_14_53(msg.pos, msg.lv);
        }

        private void Fun_14_54(INetData data)
        {
            SmeltBloodEquipEvolveMsg_14_54 msg = new SmeltBloodEquipEvolveMsg_14_54();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<BloodMode>.Instance.UpdateMsg_14_54(msg.pos, msg.lv);
        }

        private void Fun_14_55(INetData data)
        {
            SmeltBloodEquipPosMsg_14_55 msg = new SmeltBloodEquipPosMsg_14_55();
            msg.read(data.GetMemoryStream());
            // The 14_55 reply has no code check, so its list always reaches BloodMode.
            Singleton<BloodMode>.Instance.UpdateMsg_14_55(msg.list);
        }

        private void Fun_14_57(INetData data)
        {
            SmeltBloodEquipResolveMsg_14_57 msg = new SmeltBloodEquipResolveMsg_14_57();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<BloodMode>.Instance.UpdateMsg_14_57();
        }

        private void Fun_14_58(INetData data)
        {
            SmeltBloodEquipCompoundMsg_14_58 msg = new SmeltBloodEquipCompoundMsg_14_58();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<BloodMode>.Instance.UpdateMsg_14_58();
        }
    }
}
