/*
 * Receives the digging module's server replies, decodes each into its message type, and then
 * either passes the data to the DiggerModle singleton or shows the outcome directly. NetListener
 * binds seven command ids to the Fun_67_x handlers. Most handlers check a result code first and
 * show an error for any non-zero code. The shake-tree reply also plays a UI effect:
 * EffectCreatedCallback positions it once created, and destroyEffect removes it four seconds
 * later.
 */
using com.game.module.test;
using com.game;
using com.net.interfaces;

namespace Assets.Scripts.com.game.module.WaBao
{
    class DiggerControl : BaseControl<DiggerControl>
    {
        public DiggerControl()
        {
        }
        /// <summary>
        /// Each command id is bound to exactly one handler, and a reply reaches this class only
        /// after this registration has run.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(17153u, Fun_67_1);
            AppNet.main.addCMD(17154u, Fun_67_2);
            AppNet.main.addCMD(17155u, Fun_67_3);
            AppNet.main.addCMD(17156u, Fun_67_4);
            AppNet.main.addCMD(17157u, Fun_67_5);
            AppNet.main.addCMD(17158u, Fun_67_6);
            AppNet.main.addCMD(17159u, Fun_67_7);
        }
        private void Fun_67_7(INetData receiveData)
        {
            Proto.DiggerJoinMysteryRewardMsg_67_7 msg = new Proto.DiggerJoinMysteryRewardMsg_67_7();
            msg.read(receiveData.GetMemoryStream());
            // At or above the cap, only the cap is shown in an alert. Otherwise the rewards are
            // queued and the remaining count is reported; for example, times 3 with maxTimes 5
            // shows 2.
            if (msg.times >= msg.maxTimes)
            {
                global::com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkAlert(string.Format(LanguageManager.GetWord("DiggerControl_200"),msg.maxTimes));
            }
            else
            {
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addPGoodsList(msg.reward);
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
                global::com.game.Public.Message.MessageManager.Show(string.Format(LanguageManager.GetWord("DiggerControl_300"), msg.maxTimes - msg.times));
            }
        }

        private void Fun_67_6(INetData receiveData)
        {
            Proto.DiggerOpenBoxMsg_67_6 message = new Proto.DiggerOpenBoxMsg_67_6();
            message.read(receiveData.GetMemoryStream());
            // Code 0 means success. Each reward entry is queued one at a time, and addComplete
            // runs once after the loop so they are shown together.
            if (message.code == 0)
            {         
                for (int i = 0; i < message.reward.Count; i++)
                {
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(message.reward[i].id, message.reward[i].count,message.reward[i].bind);
                }
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete() ;
            }
            else
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(message.code);
            }
        }

        private void Fun_67_5(INetData receiveData)
        {
            Proto.DiggerOpenBoxTimesMsg_67_5 message = new Proto.DiggerOpenBoxTimesMsg_67_5();
            message.read(receiveData.GetMemoryStream());
            // Only stores the two counts in the model; nothing is displayed here.
            Singleton<DiggerModle>.Instance.UpdateBoxTimes(message.times,message.doubleLimitTimes);
        }
        public void Fun_67_1(INetData data)
        {
            Proto.DiggerInfoMsg_67_1 message = new Proto.DiggerInfoMsg_67_1();
            message.read(data.GetMemoryStream());
            // The model replaces its position list, rebuilds its walk targets and may start
            // automatic digging from here.
            Singleton<DiggerModle>.Instance.GetDiggerInfo(message);
        }

        public void Fun_67_2(INetData data)
        {
            Proto.DiggerDoMsg_67_2 message = new Proto.DiggerDoMsg_67_2();
            message.read(data.GetMemoryStream());
            if (message.code != 0)
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(message.code);
                return;
            }
            // Only a successful dig reaches the model, which then either opens the result wheel or
            // claims the reward at once.
            Singleton<DiggerModle>.Instance.GetListDiggerResult(message);
        }

        public void Fun_67_3(INetData data)
        {
            Proto.DiggerShakeTreeMsg_67_3 message = new Proto.DiggerShakeTreeMsg_67_3();
            message.read(data.GetMemoryStream());
           
            if (message.code != 0)
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(message.code);
                return;
            }
            else
            {
                // The effect is created before the rewards are queued. EffectCreatedCallback
                // adjusts it once it exists, and the timer below removes the same effect id after
                // 4 seconds.
                global::com.game.module.effect.EffectMgr.Instance.CreateUIEffect("30014", UnityEngine.Vector3.zero,null,true,new global::com.game.module.effect.Effect.EffectCreateCallback(EffectCreatedCallback) , false, false, false, Priority.UIObj);
                
                for (int i = 0; i < message.reward.Count; i++)
                {
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(message.reward[i].id, message.reward[i].count, message.reward[i].bind);
                } 
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();           
                vp_Timer.In(4, destroyEffect);
            }
        }
        public void EffectCreatedCallback(UnityEngine.GameObject effectObj)
        {
            // Vector3 is a struct, so the local position is copied, edited and written back. z is
            // zeroed and y set to 0.3, then the whole object is moved to the TopUI layer.
            UnityEngine.Vector3 localPos = effectObj.transform.localPosition;
            localPos.z = 0;
            localPos.y = 0.3f;
            effectObj.transform.localPosition = localPos;
            NGUITools.SetLayer(effectObj, UnityEngine.LayerMask.NameToLayer("TopUI"));
        }
        public void destroyEffect()
        {
            // Removes the effect by the same id that was used when it was created.
            global::com.game.module.effect.EffectMgr.Instance.RemoveEffect("30014",true);
        }
        public void Fun_67_4(INetData data)
        {
            Proto.DiggerGetRewardMsg_67_4 message = new Proto.DiggerGetRewardMsg_67_4();
            message.read(data.GetMemoryStream());
            if (message.code != 0)
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(message.code);
                return;
            }
            // On success, the model shows the reward recorded from the dig result and decides the
            // next automatic step.
            Singleton<DiggerModle>.Instance.getRewardAfter(); 
        }
    }
}
