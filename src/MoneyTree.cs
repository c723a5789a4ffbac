/*
 * Drives a money-tree shaking screen: the control sends shake or query requests and receives the
 * reply, the mode stores the latest reply, and the view redraws from it. An open view first sends
 * a query (op 0), and the server reply goes through Fun_158_1 into MoneyTreeMode.UpdateBuyInfo.
 * That raises DataUpdate(UPDATE_BUY), which the view handles by refreshing its labels and buttons
 * and queuing one reward object per result entry. Update then releases the queued rewards one at a
 * time and refreshes the free-shake countdown every second. All three classes share the single
 * MoneyTreeMode.info as their state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.com.game.module.effect;
using com.game;
using com.game.module;
using com.game.manager;
using Proto;
using com.net;
using com.net.interfaces;
using com.game.module.test;
using com.game.data;
using com.game.utils;
using com.u3d.bases.display.vo;
using com.game.module.effect;
using com.u3d.bases.display.character;
using com.u3d.bases.consts;
using com.game.sound;
using com.game.Public.Message;
using com.game.module.fight.arpg;
using com.game.module.SystemData;
/// <summary>
/// Network side of the feature: one handler for incoming replies and one sender for requests.
/// </summary>
public class MoneyTreeControl : BaseControl<MoneyTreeControl>
{
    protected override void NetListener()
    {
        // Query and shake requests both get their reply through this one handler.
        AppNet.main.addCMD(40449u, Fun_158_1);
    }

    private void Fun_158_1(INetData receiveData)
    {
        CoinTreeInfoMsg_158_1 msg = new CoinTreeInfoMsg_158_1();
        msg.read(receiveData.GetMemoryStream());
        // A nonzero code only shows the error, so the stored info and the screen keep their
        // previous state.
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        // Every successful reply, whether for a query or a shake, replaces the stored info.
        Singleton<MoneyTreeMode>.Instance.UpdateBuyInfo(msg);
    }

    /// <summary>
    /// 摇摇钱0查询，1摇一次，10摇10次
    /// </summary>
    public void Sen_158_1(byte opType)
    {
        System.IO.MemoryStream msg = Module_158.write_158_1(opType);
        AppNet.gameNet.send(msg);
    }
}

/// <summary>
/// Holds the last successful server reply and notifies subscribers when it changes.
/// </summary>
public class MoneyTreeMode : BaseMode<MoneyTreeMode>
   {

    public const int UPDATE_BUY = 1;
    /// <summary>
    /// Starts as an empty message, so ShowTips and the view can read its fields before the first
    /// reply arrives.
    /// </summary>
    public CoinTreeInfoMsg_158_1 info = new CoinTreeInfoMsg_158_1();

    public void UpdateBuyInfo(CoinTreeInfoMsg_158_1 msg)
    {
        // The reference is replaced rather than merged, so fields missing from a reply are not
        // carried over from the previous one.
        info = msg;     
        // Subscribers such as MoneyTreeView.UpdateData receive UPDATE_BUY through this call.
        DataUpdate(UPDATE_BUY);
    }

    public override bool ShowTips
    {
        get
        {
            // The tip shows once the server clock has reached freeTime.
            return ServerTime.Instance.Timestamp >= info.freeTime;
        }
    }
}


public class MoneyTreeView : BaseView<MoneyTreeView>
    {
    private Button btn_one;
    private Button btn_more;
    private UILabel lab_time;
    private UILabel lab_times;
    private UILabel lab_oneCost;
    private UILabel lab_moreCost;
    private UILabel lab_get;
    private UILabel lab_moreCost_1;
    private UISprite sp_one;
    private UISprite sp_more;
    private UISprite sp_get;
    private UISprite sp_more_1;
    private SysMoneyTree curVo;

    private GameObject go_costMore;
    private GameObject go_effect;
    private GameObject go_model;
    private GameObject go_costOne;
    private GameObject go_reward;
    private GameObject go_rewardParend;
    private GameObject go_canGet;
    private GameObject go_hhhd;

    private UnitDisplay m_Model;
    private GameObject effect;
    private List<GameObject> effectList = new List<GameObject>();
    /// <summary>
    /// Separate timestamps throttle the two jobs in Update: the 1-second countdown and the
    /// 0.3-second reward release.
    /// </summary>
    private float time = Time.time;
    private float time1 = Time.time;
    /// <summary>
    /// Reward objects whose tween is still running, kept so that closing the view can destroy them.
    /// </summary>
    private List<GameObject> playingGo = new List<GameObject>();

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override int panelID
        {
            get
            {
                return 509;
            }
        }

        public override bool IsLazyUI
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
        btn_more = FindInChild<Button>("viewport/btn_more");
        btn_one = FindInChild<Button>("viewport/btn_one");
        btn_more.onClick = MoreOnClick;
        btn_one.onClick = OneOnClick;

        lab_time = FindInChild<UILabel>("downTime/downTime");
        lab_times = FindInChild<UILabel>("times/times");
        lab_times.color = Color.white;
        lab_get = FindInChild<UILabel>("viewport/canGet/label");

        lab_oneCost = FindInChild<UILabel>("viewport/oneCost/label");

        lab_moreCost = FindInChild<UILabel>("viewport/moreCost/label");
        lab_moreCost_1 = FindInChild<UILabel>("viewport/moreCost/label_1");
        sp_more = FindInChild<UISprite>("viewport/moreCost/icon");
        sp_more_1 = FindInChild<UISprite>("viewport/moreCost/icon_1");
        sp_get = FindInChild<UISprite>("viewport/canGet/icon");
        sp_one = FindInChild<UISprite>("viewport/oneCost/icon");

        go_costMore = FindChild("viewport/moreCost");
        go_costOne = FindChild("viewport/oneCost");
        go_canGet = FindChild("viewport/canGet");

        go_model = FindChild("model");
        go_effect = FindChild("effect");
        go_hhhd = FindChild("viewport/btn_one/hhhd");
        go_reward = FindChild("viewport/reward");
        go_rewardParend = FindChild("viewport");

        // The help button opens the rules window keyed by this panel's id.
        FindInChild<Button>("viewport/btn_wen").onClick = delegate
        {
            com.game.Public.Rules.RulesView.instance.ShowWindow(panelID);
        };
        
    }
    private void OneOnClick(GameObject go)
    {
        // The argument is the op type from Sen_158_1's comment, here one shake.
        Singleton<MoneyTreeControl>.Instance.Sen_158_1(1);
    }
    private void MoreOnClick(GameObject go)
    {
        Singleton<MoneyTreeControl>.Instance.Sen_158_1(10);
    }
    
    /// <summary>
    /// Redraws buttons, costs and counts from the stored info. It reads curVo, which later feeds
    /// SetMoreCost and UpdateTime.
    /// </summary>
    private void UpdateInfo()
    {
        // All shakes used: cost and reward are hidden, and the single button comes back only when
        // the free time has passed or freeTime is 0.
        if (Singleton<MoneyTreeMode>.Instance.info.shookTimes == Singleton<MoneyTreeMode>.Instance.info.maxTimes)
        {
            go_costOne.SetActive(false);
            btn_one.isEnabled = false;
            go_canGet.SetActive(false);
            if(ServerTime.Instance.Timestamp > Singleton<MoneyTreeMode>.Instance.info.freeTime|| Singleton<MoneyTreeMode>.Instance.info.freeTime == 0)
            {
                btn_one.isEnabled = true;
            }

        }
        else
        {
            go_canGet.SetActive(true);
            go_costOne.SetActive(true);
            btn_one.isEnabled = true;
            // The config row is the next shake's number, e.g. shookTimes 3 reads row 4.
            curVo = BaseDataMgr.instance.GetDataById<SysMoneyTree>(Singleton<MoneyTreeMode>.Instance.info.shookTimes + 1);//当前的摇
            
            // cost1[0] is used as the currency for the icons, and cost1[1] is the amount that
            // SetMoreCost and UpdateTime read.
            ItemSpriteExt.SetItemIcon(sp_more, VoUtils.GetMoneyIcon(curVo.cost1[0]));       //货币
            ItemSpriteExt.SetItemIcon(sp_more_1, VoUtils.GetMoneyIcon(curVo.cost1[0]));       //货币
            ItemSpriteExt.SetItemIcon(sp_one, VoUtils.GetMoneyIcon(curVo.cost1[0]));       //货币
            // award[0] is used as the item icon and award[1] as the count shown beside it.
            ItemSpriteExt.SetItemIcon(sp_get, curVo.award[0]);  //奖品

            lab_get.text = curVo.award[1].ToString();
        }

        //摇的次数
        uint intCost = Singleton<MoneyTreeMode>.Instance.info.maxTimes - Singleton<MoneyTreeMode>.Instance.info.shookTimes;
        lab_times.text = (intCost > 0 ? "[25a750]" : "[ff0000]") + intCost + "/" + Singleton<MoneyTreeMode>.Instance.info.maxTimes;

        // Ten shakes are offered only when at least ten remain, e.g. 7 left disables the button
        // and hides its cost.
        if (Singleton<MoneyTreeMode>.Instance.info.maxTimes - Singleton<MoneyTreeMode>.Instance.info.shookTimes >= 10)
        {
            btn_more.isEnabled = true;
            go_costMore.SetActive(true);
            SetMoreCost();
        }
        else
        {
            btn_more.isEnabled = false;
            go_costMore.SetActive(false);
        }
        
    }
    /// <summary>
    /// 摇10次的钱数
    /// </summary>
    private void SetMoreCost()
    {
        // curVo is null until a reply arrives that has shakes remaining.
        if(curVo != null)
        {
            // The current row costs nothing while a free shake is available. The nine following
            // rows are added to it.
            uint tikCost = (ServerTime.Instance.Timestamp > Singleton<MoneyTreeMode>.Instance.info.freeTime || 
                Singleton<MoneyTreeMode>.Instance.info.freeTime == 0) ? 0 : curVo.cost1[1];
            for (int i = 1; i < 10; i++)
            {
                // Rows are looked up by consecutive ids after curVo.unikey, so rows up to unikey+9
                // have to exist in the config.
                tikCost += BaseDataMgr.instance.GetDataById<SysMoneyTree>((uint)(curVo.unikey + i)).cost1[1];
            }            
            // Discounted price rounded up, e.g. a total of 100 with discount 80 gives
            // Ceiling(100*80/100f) = 80. The second label keeps the undiscounted total.
            lab_moreCost.text = Math.Ceiling(tikCost * curVo.discount / 100f).ToString();
            lab_moreCost_1.text = tikCost.ToString();
        }
    }

    private void LoadMode()
    {
        // The old display is disposed first, so reopening the view never leaves two models under
        // go_model.
        DisposeMode();
        int mountId = 980001;
        string resMount = "Model/Monster/" + mountId + "/Model/" + mountId + ".assetbundle";
        m_Model = DisplayCreater.CreatMount(resMount);
        m_Model.AddToUINode(go_model.transform, Vector3.zero, 80, 180, -1, null, 345);

    }

    private void LoadEffect()
    {
        DisposeEffect();
        // Loading is asynchronous: effect is set only in the callback, and only when the load
        // returned an object.
        EffectMgr.Instance.CreateUIEffect("90001", Vector3.zero,null, false, delegate(GameObject obj)
        {
            if (obj != null)
            {
                effect = obj;
                // Clearing the trails stops a streak from being drawn from the object's previous
                // position when it is reused.
                TrailRenderer[] test = obj.GetComponentsInChildren<TrailRenderer>(true);
                foreach (TrailRenderer renderer in test)
                {
                    renderer.Clear();
                }
                var controler = NGUITools.FindInChild<EffectControler>(obj);
                controler.SetLoop(true);

                obj.transform.parent = go_effect.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                EffectDepth effectDepth = obj.AddMissingComponent<EffectDepth>();
                // Sets the effect's render layering relative to the ten-shake button's label.
                effectDepth.AddLayer(btn_more.label,"TopUI",true);
            }
        }, false, false, false, global::Priority.UIObj);
    }

    private void DisposeMode()
    {
        if (m_Model != null)
        {
            m_Model.Dispose();
        }
        m_Model = null;
    }
    private void DisposeEffect()
    {
        if(effect != null)
        {
            GameObject.Destroy(effect);
            effect = null;
        }
    }
    /// <summary>
    /// Runs every frame, but both jobs are throttled by elapsed Time.time.
    /// </summary>
    public override void Update()
    {
        if (Time.time - time >= 1)
        {
            time = Time.time;
            UpdateTime();
        }

        if(Time.time - time1 >= 0.3f)
        {
            time1 = Time.time;

            // One queued reward is released per 0.3 s, so ten results finish starting after about
            // three seconds.
            if(effectList.Count > 0)
            {
                // Each release restarts the effect and plays "die" on the model, which
                // HandleAfterOpenView has loaded.
                LoadEffect();
                m_Model.body.GetComponent<Animation>().Play("die");
                GameObject go = effectList[0];
                    go.transform.localPosition = new Vector3(0, 0, 0);
                // The reward rises 140 units over 2 seconds. When the tween ends, its object is
                // destroyed and dropped from playingGo.
                TweenPosition tween = TweenPosition.Begin(go,2,Vector3.up * 140f);
                playingGo.Add(go);
                EventDelegate.Add(tween.OnEnd,delegate() {
                    GameObject.Destroy(go);
                    playingGo.Remove(go);
                });
                effectList.Remove(go);
                go.SetActive(true);
            }
        }
    
    }

    private void UpdateTime()
    {
        // Same free condition as in UpdateInfo and SetMoreCost: server time past freeTime, or
        // freeTime 0.
        if (ServerTime.Instance.Timestamp > Singleton<MoneyTreeMode>.Instance.info.freeTime || Singleton<MoneyTreeMode>.Instance.info.freeTime == 0)
        {
            lab_oneCost.text = "免费";
            lab_time.text = "免费";
            go_hhhd.SetActive(true);
        }
        else
        {
        	
            if (Singleton<MoneyTreeMode>.Instance.info.shookTimes != Singleton<MoneyTreeMode>.Instance.info.maxTimes)
            {
                // Shows the current row's price only while shakes remain, because curVo is
                // refreshed only in that case.
                lab_oneCost.text = curVo.cost1[1].ToString();
            }
            // Countdown built from freeTime minus the current server timestamp.
            lab_time.text = TimeUtil.GetTimeHhmmss(Singleton<MoneyTreeMode>.Instance.info.freeTime - ServerTime.Instance.Timestamp);
            go_hhhd.SetActive(false);
        }   
    }

    public override void OpenView()
    {
        // The query (op 0) goes out before the base open, so its reply refreshes the view once it
        // is showing.
        Singleton<MoneyTreeControl>.Instance.Sen_158_1(0);        
     
        base.OpenView();
    }

    public override void RegisterUpdateHandler()
    {
        // Pairs with CancelUpdateHandler so that a closed view stops receiving mode updates.
        Singleton<MoneyTreeMode>.Instance.dataUpdated += UpdateData;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<MoneyTreeMode>.Instance.dataUpdated -= UpdateData;
    }

    /// <summary>
    /// Only UPDATE_BUY is handled. The screen refreshes first, and then each entry in result
    /// becomes a queued reward.
    /// </summary>
    private void UpdateData(object sender, int code)
    {
        if (code == MoneyTreeMode.UPDATE_BUY)
        {
            UpdateInfo();
            if(Singleton<MoneyTreeMode>.Instance.info.result.Count > 0)
            {
                for (int i = 0; i < Singleton<MoneyTreeMode>.Instance.info.result.Count; i++)
                {
                    // Clones the reward template under the viewport. Update later positions,
                    // activates and animates the clone.
                    GameObject reward = NGUITools.AddChild(go_rewardParend, go_reward);

                    //显示奖励
                    if (Singleton<MoneyTreeMode>.Instance.info.result[i].val == 1)
                    {
                        NGUITools.FindInChild<UILabel>(reward, "label").text = VoUtils.ConvertToColorStr(Singleton<MoneyTreeMode>.Instance.info.result[i].key.ToString(), "yqs_");
                    }
                    else
                    {
                        NGUITools.FindInChild<UILabel>(reward, "label").text = VoUtils.ConvertToColorStr(Singleton<MoneyTreeMode>.Instance.info.result[i].key.ToString(), "yqs_") + "   -bj_bjbj_x" + VoUtils.ConvertToColorStr(Singleton<MoneyTreeMode>.Instance.info.result[i].val.ToString(), "bj_");
                    }
                    ItemSpriteExt.SetItemIcon(NGUITools.FindInChild<UISprite>(reward, "icon"), 900003); //900003为金币
                    // Queued rather than shown at once, so Update can release the rewards in
                    // sequence.
                    effectList.Add(reward);
                }
            }
            
        }
    }

    protected override void HandleAfterOpenView()
    {
        // The model is loaded before the first redraw, because Update's reward release plays an
        // animation on it.
        LoadMode();

        UpdateInfo();
        UpdateTime();
    }
    /// <summary>
    /// Disposes the model and effect, drops rewards not yet released from the queue, and destroys
    /// rewards that are still animating.
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        DisposeMode();
        DisposeEffect();
        effectList.Clear();
        for (int i = 0; i < playingGo.Count; i++)
        {
            GameObject.Destroy(playingGo[i]);
        }
    }
    
}
