/*
 * Offers a ten-second choice among the monster events listed in the model, with one button per
 * event id. Each button is named by its id, labelled from SysDungeonEnventVo and given a looping
 * UI effect. A click sends the chosen id through Request_154_4. Otherwise Update counts down once
 * per real second, and once the count is no longer positive it sends a random id from the list, or
 * closes the view when the list is empty. Effects are cleared from every item before the view
 * closes.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.effect;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public;
using Message = com.game.Public.Message;
using UnityEngine;
using XLua;
using Com.Game.Module.Activity;

[Hotfix(HotfixFlag.Stateless)]
public class NewYearMonsterEventView : BaseView<NewYearMonsterEventView>
{
    private UILabel lab_desc;
    private GameObject temp_event;
    private UIGrid grid_;

    private float timer;
    /// <summary>
    /// Seconds left on the countdown; set to 10 on open and decremented in Update.
    /// </summary>
    private int times;

    protected override void Init()
    {
        base.Init();
        lab_desc = FindInChild<UILabel>("lab_desc");
        temp_event = FindChild("temp_event");
        grid_ = FindInChild<UIGrid>("grid_");
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        timer = Time.realtimeSinceStartup;
        times = 10;

        ShowTimer();
        ShowEvent();
    }

    /// <summary>
    /// 处理关闭面板前的事情
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        for (int i = 0; i < grid_.transform.childCount; i++)
        {
            // Hidden items are included, since the loop walks every child.
            Transform itemEffect = grid_.transform.GetChild(i).Find("effect");
            if (itemEffect != null)
            {
                EffectMgr.Instance.ClearFoTarget(itemEffect.gameObject);
            }
        }
        base.HandleBeforeCloseView();
    }

    private void ShowTimer()
    {
        if (times > 0)
        {
            // While the count is positive, only the prompt text changes.
            lab_desc.text = string.Format("请在{0}秒内选择一项随机事件，超时自动选择", times);
        }
        else
        {
            List<ushort> ids = Singleton<NewYearActivityMode>.Instance.monsterEventList;
            if (ids != null && ids.Count > 0)
            {
                // Random.Range with int bounds excludes the maximum, so for 3 ids the index is 0,
                // 1 or 2.
                Singleton<NewYearActivityControl>.Instance.Request_154_4(ids[UnityEngine.Random.Range(0, ids.Count)]);
            }
            else
            {
                CloseView();
            }
        }
    }

    private void ShowEvent()
    {
        List<ushort> ids = Singleton<NewYearActivityMode>.Instance.monsterEventList;
        int index = 0;
        if (ids != null)
        {
            for (int i = 0; i < ids.Count; i++)
            {
                Transform tra;
                if (index < grid_.transform.childCount)
                {
                    tra = grid_.transform.GetChild(index);
                    tra.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject go = GameObject.Instantiate(temp_event);
                    tra = go.transform;
                    grid_.transform.AddChild(tra, true);
                    go.GetComponent<Button>().onClick = OnEventBtnClick;
                }
                index++;

                tra.name = ids[i].ToString();
                var cfg = BaseDataMgr.instance.GetDataById<SysDungeonEnventVo>(ids[i]);
                // A missing config row leaves the label empty instead of failing.
                tra.Find("lab_name").GetComponent<UILabel>().text = cfg != null ? cfg.name : string.Empty;

                // The effect is created once per item; the callback renames it "effect", so later
                // opens find it and skip creation.
                if (tra.Find("effect") == null)
                {
                    EffectMgr.Instance.CreateUIEffect("20080", tra.transform.position, null, false, delegate(GameObject child) {
                        // The callback may run after the item is gone, so both objects are checked
                        // before parenting.
                        if (child != null && tra != null)
                        {
                            child.FindInChild<EffectControler>().SetLoop(true);
                            child.transform.parent = tra.transform;
                            child.transform.localScale = Vector3.one;
                            child.transform.localPosition = Vector3.zero;
                            EffectDepth depth = child.AddMissingComponent<EffectDepth>();
                            depth.AddLayer(tra.GetComponent<UIWidget>());
                            child.name = "effect";
                        }
                    }, false, false, false, Priority.UIObj);
                }
            }
        }

        //激活数量内超出的部分清除
        int count = grid_.transform.childCount;
        while (index < count)
        {
            grid_.transform.GetChild(--count).gameObject.SetActive_EX(false);
        }

        grid_.Reposition();
    }

    private void OnEventBtnClick(GameObject go)
    {
        ushort id;
        // The button's name holds the event id set in ShowEvent.
        if (ushort.TryParse(go.name, out id))
        {
            Singleton<NewYearActivityControl>.Instance.Request_154_4(id);
        }
        else
        {
            Message.MessageManager.ShowError("数据异常");
        }
    }

    public override void Update()
    {
        base.Update();
        // Fires once per real second: with timer 5.0 and realtime 6.2, 5.2 is greater than 5.0, so
        // times drops by one and timer becomes 6.2.
        if (Time.realtimeSinceStartup - 1f > timer)
        {
            timer = Time.realtimeSinceStartup;
            times--;
            ShowTimer();
        }
    }
}
