/*
 * Sends the wing module's requests and handles the server's replies for wing info, advancing,
 * talent, infusion, appearance changes, activation, and setting, removing and crushing wing
 * pieces. Each requestN or requsetN builds its packet through Module_51 and sends it on
 * AppNet.gameNet. The matching Fun_51_N, registered in NetListener, reads the reply, shows the
 * error code when it is nonzero, and otherwise hands the data to the WingMode singleton, which the
 * views observe. The appearance change is the only exchange that keeps state between request and
 * reply, in changeWingId.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.game.module.effect;
using com.game.utils;
using com.game.vo;
using com.net.interfaces;
using Proto;
using PCustomDataType;


namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    class WingControl : BaseControl<WingControl>
    {
        /// <summary>
        /// Pairs each reply command code with the handler that parses it; each Fun_51_N below is
        /// reachable only through its entry here.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(13057u, Fun_51_1);        //翅膀信息
            AppNet.main.addCMD(13058u, Fun_51_2);     //翅膀进阶返回
            AppNet.main.addCMD(13059u, Fun_51_3);   //翅膀天赋升级返回
            AppNet.main.addCMD(13060u, Fun_51_4);     //翅膀注灵返回
            AppNet.main.addCMD(13065u, Fun_51_9);//衣橱切换翅膀外观
            AppNet.main.addCMD(13066u, Fun_51_10);//使用碎片镶嵌
            AppNet.main.addCMD(13067u, Fun_51_11);//取下碎片
            AppNet.main.addCMD(13068u, Fun_51_12);//粉碎碎片
            AppNet.main.addCMD(13069u, Fun_51_13);//激活翅膀
            AppNet.main.addCMD(13070u, Fun_51_14);//一键进阶
        }

        #region 一键进阶

        public void requset14()
        {
            MemoryStream stream = Module_51.write_51_14();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// The one-key reply carries the same exp, grade, star and double flag as a single advance,
        /// so it is copied into a WingAdvanceMsg_51_2 below and fed through UpdateJinjieMsg,
        /// letting WingMode treat both replies alike.
        /// </summary>
        private void Fun_51_14(INetData data)
        {
            WingAdvanceOneKeyMsg_51_14 msg = new WingAdvanceOneKeyMsg_51_14();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // A double flag of 1 plays UI effect "30003"; the load callback moves the spawned
            // object to z 60 and puts it on the TopUI layer.
            if (msg.isDouble == 1)
            {
                EffectMgr.Instance.CreateUIEffect(UrlUtils.GetUIEffectUrl("30003"), UnityEngine.Vector3.zero, null, true,
                        (obj) =>
                        {
                            obj.transform.localPosition = new UnityEngine.Vector3(0, 0, 60);
                            NGUITools.SetLayer(obj, UnityEngine.LayerMask.NameToLayer("TopUI"));
                        });
            }

            WingAdvanceMsg_51_2 up = new WingAdvanceMsg_51_2();
            up.exp = msg.exp;
            up.grade = msg.grade;
            up.star = msg.star;
            up.isDouble = msg.isDouble;
            Singleton<WingMode>.Instance.UpdateJinjieMsg(up);
        }

        #endregion

        #region 激活翅膀
        public void requset13(uint wingId)
        {
            MemoryStream stream = Module_51.write_51_13(wingId);
            AppNet.gameNet.send(stream);
        }

        private void Fun_51_13(INetData data)
        {
            WingActivateMsg_51_13 msg = new WingActivateMsg_51_13();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Activation returns only the wing id, so a fresh PWingInfo with an empty piece list
            // is built for UpdateWingList; the newly active wing starts with no pieces set.
            PCustomDataType.PWingInfo info = new PCustomDataType.PWingInfo();
            info.wingId = msg.wingId;
            info.wingEquips = new List<PCustomDataType.PGoods>();
            Singleton<WingMode>.Instance.UpdateWingList(info);
        }
        #endregion

        #region 粉碎碎片
        public void request12(byte grade, byte pos, int isBestForge, byte isAutoBuy)
        {
            // isBestForge arrives as an int and is narrowed to a byte, so callers pass 0 or 1, as
            // the forge view does.
            MemoryStream stream = Module_51.write_51_12(grade, pos, (byte)isBestForge, isAutoBuy);
            AppNet.gameNet.send(stream);
        }

        private void Fun_51_12(INetData data)
        {
            WingForgeEquipMsg_51_12 msg = new WingForgeEquipMsg_51_12();
            msg.read(data.GetMemoryStream());
            // No return follows the error, so UPDATE_CODE_14 is raised after every crush reply,
            // failed or not, and the forge view refreshes its material count either way.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            Singleton<WingMode>.Instance.DataUpdate(Singleton<WingMode>.Instance.UPDATE_CODE_14);
        }
        #endregion

        #region 翅膀信息
        public void request1()
        {
            MemoryStream stream = Module_51.write_51_1();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// The info reply has no code check; the whole message is passed on as read.
        /// </summary>
        private void Fun_51_1(INetData data)
        {
            WingInfoMsg_51_1 msg = new WingInfoMsg_51_1();
            msg.read(data.GetMemoryStream());
            Singleton<WingMode>.Instance.UpdateWinginfoMsg(msg);
        }
        #endregion

        #region 翅膀进阶
        public void request2(bool auto)
        {
            MemoryStream stream = Module_51.write_51_2(auto);
            AppNet.gameNet.send(stream);
        }

        private void Fun_51_2(INetData data)
        {
            WingAdvanceMsg_51_2 msg = new WingAdvanceMsg_51_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);

                // On failure the open WingView's stop handler also runs after the error is shown,
                // so that view's stop action follows a failed advance as well.
                if (Singleton<WingView>.Instance.IsOpened)
                {
                    Singleton<WingView>.Instance.OnStopClick(null);
                }

                return;
            }

            if (msg.isDouble == 1)
            {
                EffectMgr.Instance.CreateUIEffect(UrlUtils.GetUIEffectUrl("30003"), UnityEngine.Vector3.zero, null, true,
                        (obj) =>
                        {
                            obj.transform.localPosition = new UnityEngine.Vector3(0, 0, 60);
                            NGUITools.SetLayer(obj, UnityEngine.LayerMask.NameToLayer("TopUI"));
                        });
            }

            Singleton<WingMode>.Instance.UpdateJinjieMsg(msg);
        }
        #endregion

        #region 翅膀天赋升级
        public void request3()
        {
            MemoryStream stream = Module_51.write_51_3();
            AppNet.gameNet.send(stream);
        }

        private void Fun_51_3(INetData data)
        {
            WingTalentUpMsg_51_3 msg = new WingTalentUpMsg_51_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<WingMode>.Instance.UpdateZiZhiMsg(msg);
        }
        #endregion

        #region 翅膀注灵
        public void request4()
        {
            MemoryStream stream = Module_51.write_51_4();
            AppNet.gameNet.send(stream);
        }

        private void Fun_51_4(INetData data)
        {
            WingGrowUpMsg_51_4 msg = new WingGrowUpMsg_51_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<WingMode>.Instance.UpdateGrowUpMsg(msg);
        }
        #endregion

        #region 衣橱切换翅膀外观
        private uint changeWingId;  // the wing asked by request9, worn once 51_9 answers code 0

        /// <summary>
        /// changeWingId is overwritten on every call, so with two requests outstanding, each
        /// success reply applies the id of the latest one.
        /// </summary>
        public void request9(uint wingId)
        {
            changeWingId = wingId;
            MemoryStream stream = Module_51.write_51_9(wingId);
            AppNet.gameNet.send(stream);
        }

        private void Fun_51_9(INetData data)
        {
            WingChangeFigureMsg_51_9 back = new WingChangeFigureMsg_51_9();
            back.read(data.GetMemoryStream());
            if (back.code != 0)
            {
                ErrorCodeManager.ShowError(back.code);
                return;
            }
            // The reply body is not used for the id; the wing worn is the one remembered by
            // request9, set before WingMode refreshes the displayed image.
            MeVo.instance.WingId = changeWingId;
            Singleton<WingMode>.Instance.UpdateImage();
        }
        #endregion

        #region 使用碎片镶嵌
        public void request10(uint wingId, uint equipId)
        {
            MemoryStream stream = Module_51.write_51_10(wingId, equipId);
            AppNet.gameNet.send(stream);
        }

        private void Fun_51_10(INetData data)
        {
            WingPutonEquipMsg_51_10 back = new WingPutonEquipMsg_51_10();
            back.read(data.GetMemoryStream());
            if (back.code != 0)
            {
                // Code 5133 gets a localized message through MessageManager instead of the generic
                // error text; every other nonzero code goes to ErrorCodeManager.
                if (back.code == 5133)
                {
                    MessageManager.Show(LanguageManager.GetWord("WingControl_500"), MessageManager.ShowType.NORMAL);
                }
                else
                {
                    ErrorCodeManager.ShowError(back.code);
                }

                return;
            }
            Singleton<WingMode>.Instance.UpdataWingEquip2(back);
        }
        #endregion

        #region 卸下碎片
        /// <summary>
        /// Unlike request10, the wing id here is a byte, so callers must pass an id that fits in
        /// one.
        /// </summary>
        public void request11(byte wingId, uint equipId)
        {
            MemoryStream stream = Module_51.write_51_11(wingId, equipId);
            AppNet.gameNet.send(stream);
        }

        private void Fun_51_11(INetData data)
        {
            WingPutoffEquipMsg_51_11 back = new WingPutoffEquipMsg_51_11();
            back.read(data.GetMemoryStream());
            if (back.code != 0)
            {
                ErrorCodeManager.ShowError(back.code);
                return;
            }
            // Only the removed piece's id from the reply is passed on, and WingMode drops it from
            // its data.
            Singleton<WingMode>.Instance.DelectEquip(back.id);
        }
        #endregion
    }
}
