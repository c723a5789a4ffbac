/*
 * Runs the client side of the goddess light activity. It registers handlers for four server
 * messages and passes state and info to GoddessLightMode. It draws a blessing area of scene
 * effects whenever that mode says the area should be shown. The area is rebuilt when the state
 * message arrives or when MapMode raises code 40010, but only while no earlier build is still
 * waiting on effect callbacks; isCreateEffect and effectNum track those callbacks. BeginPray and
 * EndPray each send a request guarded by its own flag, and either the matching reply or a timed
 * reset clears that flag.
 */
using com.game;
using com.game.manager;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.net;
using com.net.interfaces;
using Proto;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using AppNet = com.game.AppNet;

namespace Assets.Scripts.com.game.module.GodnessLight
{
    class GoddessLightControl : BaseControl<GoddessLightControl>
    {
        /// <summary>
        /// True from the start of createBlessArea until every border effect's creation callback has
        /// arrived; while it is true, DataUpdate and Fun_75_1 skip rebuilding.
        /// </summary>
        bool isCreateEffect = false;
        /// <summary>
        /// Number of border effects still waiting for effectCreateCallBack; each build adds 20.
        /// </summary>
        int effectNum = 0;
        /// <summary>
        /// Instance of the central effect 20059, parented to the map's FarLayer1; clearEffect
        /// destroys it.
        /// </summary>
        GameObject effectGoddess;
        /// <summary>
        /// Guard for BeginPray: false while a start request is outstanding, so repeated calls send
        /// only one request.
        /// </summary>
        bool isBeginMsgReceived = true;
        bool isEndMsgReceived = true;
        /// <summary>
        /// Names of the created border effects, which clearEffect passes back to
        /// EffectMgr.RemoveEffect.
        /// </summary>
        List<string> listEffectUrls = new List<string>();
        /// <summary>
        /// Ties each of the four message ids to its handler and subscribes to MapMode updates, so
        /// the effects can be rebuilt after map data changes.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(19201, Fun_75_1);
            AppNet.main.addCMD(19202, Fun_75_2);
            AppNet.main.addCMD(19203, Fun_75_3);
            AppNet.main.addCMD(19204, Fun_75_4);

            Singleton<MapMode>.Instance.dataUpdated += DataUpdate;
        }

        private void DataUpdate(object sender, int code)
        {
            // Only code 40010 raised by MapMode itself triggers a rebuild; other codes and senders
            // are ignored.
            if (sender == Singleton<MapMode>.Instance && code == 40010)
            {
                if (!isCreateEffect)
                {
                    clearEffect();
                    createBlessArea();
                }
            }
        }

        /// <summary>
        /// When the mode wants the effect shown, this loads the central effect and places 20 copies
        /// of effect 20060, spaced 3 apart, around the rectangle x 20–35, z 25–40. That is five on
        /// each x edge (z 25, 28, 31, 34, 37), four on the z 25 edge (x 23, 26, 29, 32), five on
        /// the z 40 edge (x 20 to 32) and the corner (35, 40). Otherwise it removes any existing
        /// effects.
        /// </summary>
        private void createBlessArea()
        {
            int gap = 3;

            if (Singleton<GoddessLightMode>.Instance.NeedShowEffectId() == true)
            {
                // Set before any effect is requested, so a message arriving during the build does
                // not start a second one.
                isCreateEffect = true;
                AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl("20059"), effectLoadComplete, null, true, true, Priority.defalt);

                for (int i = 25; i < 40; i += gap)
                {
                    effectNum ++;
                    EffectMgr.Instance.CreateMainEffect("20060", new Vector3(20, 0, i),  false, null, true, 0f,0f, effectCreateCallBack, false, true, Priority.sceneEff);
                }

                for (int i = 25; i < 40; i += gap)
                {
                    effectNum ++;
                    EffectMgr.Instance.CreateMainEffect("20060", new Vector3(35, 0, i), false, null, true, 0f, 0f, effectCreateCallBack, false, true, Priority.sceneEff);
                }

                // Starts one gap in because the corner (20, 25) was already placed by the first
                // loop; it stops below 35 because the second loop placed (35, 25).
                for (int i = 20 + gap; i < 35; i += gap)
                {
                    effectNum ++;
                    EffectMgr.Instance.CreateMainEffect("20060", new Vector3(i, 0, 25),  false, null, true, 0f, 0f, effectCreateCallBack, false, true, Priority.sceneEff);
                }

                for (int i = 20; i < 35; i += gap)
                {
                    effectNum ++;
                    
                    EffectMgr.Instance.CreateMainEffect("20060", new Vector3(i, 0, 40),  false, null, true, 0f, 0f, effectCreateCallBack, false, true, Priority.sceneEff);
                }

                // The fourth loop stops at x 32, so the (35, 40) corner is added here.
                EffectMgr.Instance.CreateMainEffect("20060", new Vector3(35, 0, 40), false, null, true, 0f, 0f, effectCreateCallBack, false, true, Priority.sceneEff);
                effectNum ++;
            }
            else
            {
                clearEffect();
            }
        }

        private void effectLoadComplete(GameObject go)
        {
            if (go != null)
            {
                // The activity state may have changed while the asset loaded; if the effect is no
                // longer wanted, the loaded object is destroyed instead of instantiated.
                if (Singleton<GoddessLightMode>.Instance.NeedShowEffectId() == false)
                {
                    GameObject.Destroy(go);
                }
                else
                {
                    effectGoddess = GameObject.Instantiate(go);
                    CommonEffectControler.DoGameObject(effectGoddess, UrlUtils.GetMainEffectUrl("20059"));
                    effectGoddess.transform.parent = MapParser.Instance.FarLayer1.transform;
                    effectGoddess.transform.localPosition = Vector3.zero;
                    effectGoddess.transform.localEulerAngles = Vector3.zero;
                }
            }
        }

        /// <summary>
        /// Removes every tracked border effect and the central effect; when nothing was created the
        /// list is empty and the central object is null, so nothing happens.
        /// </summary>
        private void clearEffect()
        {
            foreach (var url in listEffectUrls)
            {
                EffectMgr.Instance.RemoveEffect(url, true);
            }
            if (effectGoddess != null)
            {
                GameObject.Destroy(effectGoddess);
            }
            listEffectUrls.Clear();
        }

        /// <summary>
        /// Counts down outstanding creations, and when the last one arrives rebuilds are allowed
        /// again. A null effectObj still counts but adds no name. If the activity stopped in the
        /// meantime, everything created so far is cleared.
        /// </summary>
        private void effectCreateCallBack(GameObject effectObj)
        {
            effectNum--;
            if (effectNum <= 0)
            {
                isCreateEffect = false;
            }
            if (effectObj != null)
            {
                listEffectUrls.Add(effectObj.name);
            }
            
            if (Singleton<GoddessLightMode>.Instance.NeedShowEffectId() == false)
            {
                clearEffect();
            }
        }

        /// <summary>
        /// State message: updates the mode, then rebuilds the blessing area to match the new state,
        /// unless a build is still in progress.
        /// </summary>
        private void Fun_75_1(INetData receiveData)
        {
            GoddnessLightActivityStateMsg_75_1 msg = new GoddnessLightActivityStateMsg_75_1();
            msg.read(receiveData.GetMemoryStream());

            Singleton<GoddessLightMode>.Instance.UpdateState(msg.type, msg.restTime);
            if (!isCreateEffect)
            {
                clearEffect();
                createBlessArea();
            }
        }

        /// <summary>
        /// Info message only refreshes mode data and does not touch the effects.
        /// </summary>
        private void Fun_75_2(INetData receiveData)
        {
            GoddnessLightInfoMsg_75_2 msg = new GoddnessLightInfoMsg_75_2();
            msg.read(receiveData.GetMemoryStream());

            Singleton<GoddessLightMode>.Instance.UpdateInfo(msg.type, msg.restTime, msg.awardExp, msg.blessState, msg.coupleAddition);
        }

        /// <summary>
        /// Reply to the start request. On code 0 the guard is released and the pending reset timer
        /// is cancelled; any other code is shown as an error, and the guard stays closed until the
        /// timer fires.
        /// </summary>
        private void Fun_75_3(INetData receiveData)
        {
            GoddnessLightStartBlessMsg_75_3 msg = new GoddnessLightStartBlessMsg_75_3();
            msg.read(receiveData.GetMemoryStream());

            if (msg.code == 0)
            {
                isBeginMsgReceived = true;
                // The name passed here matches the resetGodnessBeginTag callback that BeginPray
                // scheduled.
                vp_Timer.CancelAll("resetGodnessBeginTag");
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_75_4(INetData receiveData)
        {
            GoddnessLightStopBlessMsg_75_4 msg = new GoddnessLightStopBlessMsg_75_4();
            msg.read(receiveData.GetMemoryStream());

            if (msg.code == 0)
            {
                isEndMsgReceived = true;
                vp_Timer.CancelAll("resetGodnessEndTag");
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Sends the start request unless one is already pending. The timer reopens the guard after
        /// a delay of 2 if no successful reply arrives, so a lost reply cannot keep the guard
        /// closed.
        /// </summary>
        public void BeginPray()
        {
            if (isBeginMsgReceived == false)
                return;

            isBeginMsgReceived = false;

            MemoryStream stream = Proto.Module_75.write_75_3();
            AppNet.gameNet.send(stream);

            vp_Timer.In(2, resetGodnessBeginTag);
        }

        private void resetGodnessBeginTag()
        {
            isBeginMsgReceived = true;
        }

        /// <summary>
        /// Follows the same guard-and-timer pattern as BeginPray with its own flag and reset, so
        /// start and stop requests do not block each other.
        /// </summary>
        public void EndPray()
        {
            if (isEndMsgReceived == false)
                return;

            isEndMsgReceived = false;

            MemoryStream stream = Proto.Module_75.write_75_4();
            AppNet.gameNet.send(stream);

            vp_Timer.In(2, resetGodnessEndTag);
        }

        private void resetGodnessEndTag()
        {
            isEndMsgReceived = true;
        }
    }
}
