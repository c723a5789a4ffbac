/*
 * Client network controller for the flower feature. NetListener binds each flower response command
 * to a Fun_52_n handler, and the public requestN methods serialize requests through Module_52 and
 * send them on AppNet.gameNet. Handlers parse the reply and stop on a non-success code where they
 * check one. They then push the data into the FlowerMode singleton and open or refresh views. Drop
 * effects pushed by the server are queued in FlowerMode.FlowerEffectList and shown one at a time
 * by FlowerDropView, which calls CheckPlayFlowerDrop again when it closes. The present request
 * stores its flower type in a field so the later reply can choose its success message.
 */
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Waiting;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;
using System.Collections.Generic;
using com.game.module.map;
using System.IO;
using com.game.module.effect;
using Assets.Scripts.com.u3d.bases.display.controler;
using com.game.utils;
using com.game.data;
using com.game.Public.Confirm;

namespace Assets.Scripts.com.game.module.Flower
{
    class FlowerControl : BaseControl<FlowerControl>
    {
        /// <summary>
        /// Routes each flower response command to its handler; a command without an entry here does
        /// not reach this class.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD((int)C2SCmdType.FlowerSelfInfoResponse       , Fun_52_1);
            AppNet.main.addCMD((int)C2SCmdType.FlowerSelfCharmResponse      , Fun_52_2);
            AppNet.main.addCMD((int)C2SCmdType.FlowerPresentResponse        , Fun_52_3);
            AppNet.main.addCMD((int)C2SCmdType.FlowerRoleInfoResponse       , Fun_52_4);
            AppNet.main.addCMD((int)C2SCmdType.FlowerUnReadCountResponse    , Fun_52_5);
            AppNet.main.addCMD((int)C2SCmdType.FlowerReceiveResponse        , Fun_52_6);
            AppNet.main.addCMD((int)C2SCmdType.FlowerSelfRecvHistoryResponse   , Fun_52_7);
            AppNet.main.addCMD((int)C2SCmdType.FlowerRoleRecvHistoryResponse   , Fun_52_8);
            AppNet.main.addCMD((int)C2SCmdType.FlowerEffectResponse         , Fun_52_9);
            AppNet.main.addCMD((int)C2SCmdType.FlowerCatchFlowerResponse    , Fun_52_10);
            AppNet.main.addCMD((int)C2SCmdType.FlowerFlowerLogResponse      , Fun_52_11);
            AppNet.main.addCMD((int)C2SCmdType.FlowerLogUnreadMsgResponse   , Fun_52_13);
            AppNet.main.addCMD((int)C2SCmdType.FlowerGetEggMsgResponse      , Fun_52_14);
        }

        //随机掉花
        public void CheckPlayFlowerDrop(bool checkViewOpen = true)
        {
            // Nothing plays while a scene change is in progress; the effect stays queued for a
            // later call.
            if (Singleton<FlowerMode>.Instance.FlowerEffectList != null&&Singleton<FlowerMode>.Instance.FlowerEffectList.Count>0&&!Singleton<MapMode>.Instance.IsChangingScene)
            {
                // Outside callers pass true so a drop that is already showing is not interrupted.
                // FlowerDropView.CloseView passes false because it is closing and wants the next
                // queued effect.
                if (checkViewOpen && Singleton<FlowerDropView>.Instance.IsOpened)
                    return;
                
                FlowerEffectMsg_52_9 effectMsg = Singleton<FlowerMode>.Instance.FlowerEffectList[0];
                if (effectMsg != null)
                {
                    // Dequeued before opening, so each effect is shown at most once.
                    Singleton<FlowerMode>.Instance.FlowerEffectList.Remove(effectMsg);
                    Singleton<FlowerDropView>.Instance.OpenView(effectMsg);
                }
            }
        }
        //断线重连
        public void OnReConnect()
        {
            // Closes any open drop and discards every pending drop effect.
            Singleton<FlowerDropView>.Instance.CloseView();
            Singleton<FlowerMode>.Instance.FlowerEffectList.Clear();
        }
        //玩家花朵信息
        private void Fun_52_1(INetData data)
        {
            FlowerRecvCountMsg_52_1 msg = new FlowerRecvCountMsg_52_1();
            msg.read(data.GetMemoryStream());
            Singleton<FlowerMode>.Instance.UpdateMyFlower(msg);

        }
        //玩家魅力值
        private void Fun_52_2(INetData data)
        {
            FlowerCharmMsg_52_2 msg = new FlowerCharmMsg_52_2();
            msg.read(data.GetMemoryStream());
            Singleton<FlowerMode>.Instance.UpdateMyCharm(msg);
        }
        //送花请求
        public void request3(ulong roleId, bool useGoods, byte type, uint num,string words)
        {
         
            MemoryStream stream = Module_52.write_52_3(roleId,useGoods,type,num, words);

            // Kept until the 52_3 reply arrives, where it selects which success message to show. A
            // later request3 sent before that reply overwrites it.
            this.type = type;

            AppNet.gameNet.send(stream);
        }

        private byte type;
        /// <summary>
        /// Number of egg effects to play from the last 52_14 message, capped at 25.
        /// </summary>
        private uint eggCount;
        private void Fun_52_3(INetData data)
        {
            FlowerPresentMsg_52_3 msg = new FlowerPresentMsg_52_3();
            msg.read(data.GetMemoryStream());
            // On failure only the error is shown; no model or view is updated.
            if (msg.code != (int)ErrorCode.SUCCEED)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            else
            {
                if (type == (byte)FlowerType.four)
                {
                    MessageManager.Show(LanguageManager.GetWord("FlowerControl_200"), MessageManager.ShowType.NORMAL);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("FlowerControl_100"), MessageManager.ShowType.NORMAL);
                }
               
            }
           
            Singleton<FlowerMode>.Instance.FlowerPresentSuccsed();
            // Refreshes the target's flower info only when the send view's object exists. The
            // global history is requested after every successful present.
            if (Singleton<FlowerView>.Instance.gameObject!=null)
            {
                Singleton<FlowerControl>.Instance.request4(Singleton<FlowerView>.Instance.roleId);//刷新送花界面
            }
            request8();
        }

        //其他人送花信息
        public void request4(ulong roleId)
        {
            MemoryStream stream = Module_52.write_52_4(roleId);
            AppNet.gameNet.send(stream);
        }
        
        private void Fun_52_4(INetData data)
        {
            FlowerRoleFlowerInfoMsg_52_4 msg = new FlowerRoleFlowerInfoMsg_52_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != (int)ErrorCode.SUCCEED)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<FlowerMode>.Instance.UpdateTargetFlowerInfo(msg);
            // The target info reply also opens FlowerView when it is missing or inactive, so
            // request4 serves both to open and to refresh that view.
            if (Singleton<FlowerView>.Instance.gameObject==null||!Singleton<FlowerView>.Instance.gameObject.activeSelf)
            {
                Singleton<FlowerView>.Instance.OpenView();
            }
        }

        //未读鲜花
        private void Fun_52_5(INetData data)
        {
            FlowerRecvMsgNumMsg_52_5 msg = new FlowerRecvMsgNumMsg_52_5();
            msg.read(data.GetMemoryStream());
            Singleton<FlowerMode>.Instance.UpdateUnReadFlowerMsgCount(msg);
        }

        //阅读信息
        public void request6(byte type)
        {
            MemoryStream stream = Module_52.write_52_6(type);
            AppNet.gameNet.send(stream);
        }
        
        private void Fun_52_6(INetData data)
        {
            FlowerReadMsg_52_6 msg = new FlowerReadMsg_52_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != (int)ErrorCode.SUCCEED)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            
            Singleton<FlowerMode>.Instance.UpdateReceiveFlowerInfo(msg);
            // Completes the request loop started by FlowerAlertView.OpenView. FlowerMode is
            // updated first because the view reads it when it renders.
            Singleton<FlowerAlertView>.Instance.OpenView();
        }

        //请求个人历史记录
        public void request7()
        {
            MemoryStream stream = Module_52.write_52_7();
            AppNet.gameNet.send(stream);
        }
        
        private void Fun_52_7(INetData data)
        {
            FlowerSelfHistoryMsg_52_7 msg = new FlowerSelfHistoryMsg_52_7();
            msg.read(data.GetMemoryStream());
            Singleton<FlowerMode>.Instance.UpdateSelfHistory(msg);
        }
        //请求全局历史记录
        public void request8()
        {
            MemoryStream stream = Module_52.write_52_8();
            AppNet.gameNet.send(stream);
        }
        private void Fun_52_8(INetData data)
        {
            FlowerGlobalHistoryMsg_52_8 msg = new FlowerGlobalHistoryMsg_52_8();
            msg.read(data.GetMemoryStream());
            Singleton<FlowerMode>.Instance.UpdateGlobalHistory(msg);
        }
        //掉花特效
        private void Fun_52_9(INetData data)
        {
            FlowerEffectMsg_52_9 msg = new FlowerEffectMsg_52_9();
            msg.read(data.GetMemoryStream());
            //在过渡地图 丢弃掉花特效
            SysMapVo sysMapVo = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
            // A null map config ends the handler before the effect is queued, so the effect is
            // dropped rather than delayed.
            if (sysMapVo == null)
            {
                 return;
            }
            Singleton<FlowerMode>.Instance.UpdateFlowerEffectData(msg);
            // Uses the default check, so a new effect waits in the queue if a drop view is already
            // open.
            CheckPlayFlowerDrop();
        }

        //抓取请求
        public void request10(uint effectId, uint goodsId)
        {

            MemoryStream stream = Module_52.write_52_10(effectId, goodsId);

            AppNet.gameNet.send(stream);
        }

        //花朵历史请求
        public void request11(byte type, byte page)
        {
            MemoryStream stream = Module_52.write_52_11(type, page);

            AppNet.gameNet.send(stream);
        }

        //抓取返回
        private void Fun_52_10(INetData data)
        {
            FlowerCatchFlowerMsg_52_10 msg = new FlowerCatchFlowerMsg_52_10();

            msg.read(data.GetMemoryStream());
            if (msg.code != (int)ErrorCode.SUCCEED)
            {
                // A failed catch is ignored without any message.
                return;
            }
           
            Singleton<FlowerMode>.Instance.CatchFlowerSuccsed();
        }

        //花朵历史返回
        private void Fun_52_11(INetData data)
        {
            FlowerFlowerLogMsg_52_11 msg = new FlowerFlowerLogMsg_52_11();

            msg.read(data.GetMemoryStream());

            Singleton<FlowerMode>.Instance.GetFlowerLogList(msg);
        }
        //是否有未读的花朵历史
        private void Fun_52_13(INetData data)
        {
            FlowerRecvLogUnreadMsg_52_13 msg = new FlowerRecvLogUnreadMsg_52_13();

            msg.read(data.GetMemoryStream());

            // Any nonzero state turns the red-dot flag on.
            Singleton<FlowerMode>.Instance.isShowLogRed = (msg.state == 0 ? false : true);
        }

        //领取天降鲜花
        private void Fun_52_14(INetData data)
        {
            FlowerRecvEggMsg_52_14 msg = new FlowerRecvEggMsg_52_14();
            msg.read(data.GetMemoryStream());
            eggCount = msg.num;
            if (eggCount > 25)
            {
                eggCount = 25;
            }
            float time = 0;
            for (int i = 0; i < eggCount; i++)
            {
                // time is incremented before it is read, so effects fire at 0.2 s, 0.4 s and so
                // on. With 30 eggs the count is capped at 25 and the last one fires at 5.0 s.
                vp_Timer.In(time += 0.2f, new vp_Timer.Callback(CreateEffect));
            }
        }
        public void CreateEffect()
        {
            // Integer Random.Range excludes its upper bound, so each offset is one of -1.0 to 0.9
            // in steps of 0.1, which places the effect near the origin.
            float randomNumX = UnityEngine.Random.Range(-10, 10) * 0.1f;
            float randomNumY = UnityEngine.Random.Range(-10, 10) * 0.1f;
            EffectMgr.Instance.CreateUIEffect("20079", new Vector3(randomNumX, randomNumY, 0));
        }
    }
}
