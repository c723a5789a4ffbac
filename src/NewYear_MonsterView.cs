/*
 * Shows the New Year monster page from the NewYearActivityMode singleton: a countdown, the tries
 * left, the damage total and a row of reward items. Opening the view fills everything once. While
 * the view is registered, the mode's dataUpdated event refreshes it, and Update re-reads only the
 * countdown about once a second. The challenge button closes the activity hub and moves the player
 * to the scene the mode names.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.module.map;
using com.game.utils;
using Com.Game.Module.Activity;
using UnityEngine;

/// <summary>
/// New Year monster page (hub entry 471): the time left, the challenges left, the damage done so
/// far and the damage rewards. The challenge button takes the player to the monster's map.
/// </summary>
public class NewYear_MonsterView : BaseView<NewYear_MonsterView>
{
    private UILabel lab_endTime;
    private UILabel lab_remainTimes;
    private UILabel lab_hurt;
    private UIGrid grid_award;
    private GameObject temp_goodsItem;
    private Button btn_challenge;

    /// <summary>
    /// Real-time stamp of the last countdown refresh; Update compares it with
    /// Time.realtimeSinceStartup, which ignores time scale, so the countdown keeps pace even if the
    /// game is paused.
    /// </summary>
    private float timer;

    public override bool IsLazyUI { get { return true; } }

    public override int panelID { get { return (int)NewYearActivityMode.HHHD_List.GIFT_MONSTER; } }

    protected override void Init()
    {
        base.Init();
        lab_endTime = FindInChild<UILabel>("time/lab_endTime");
        lab_remainTimes = FindInChild<UILabel>("lab_remainTimes");
        lab_hurt = FindInChild<UILabel>("lab_hurt");
        grid_award = FindInChild<UIGrid>("award/grid_award");
        temp_goodsItem = FindChild("award/temp_goodsItem");
        btn_challenge = FindInChild<Button>("btn_challenge");
        btn_challenge.onClick = OnChallengeBtnClick;
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // Starts the one-second throttle from now. ShowInfo already writes the countdown, so
        // Update has nothing to add until a second has passed.
        timer = Time.realtimeSinceStartup;
        ShowInfo();
        ShowAward();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        // The singleton holds this handler until CancelUpdateHandler removes it, so the two calls
        // must stay paired or a closed view would still be redrawn.
        Singleton<NewYearActivityMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<NewYearActivityMode>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        // Monster info can change both the tries and the rewards, so both parts redraw; a damage
        // update only touches the labels, so the reward grid is left alone.
        if (code == NewYearActivityMode.UPDATE_Monster_Info)
        {
            ShowInfo();
            ShowAward();
        }
        else if (code == NewYearActivityMode.UPDATE_Monster_Hurt)
        {
            ShowInfo();
        }
    }

    public override void Update()
    {
        base.Update();
        // Example: with timer at 10.0 the next refresh happens on the first frame past 11.0, and
        // the frames in between skip the work.
        if (Time.realtimeSinceStartup - 1f > timer)
        {
            timer = Time.realtimeSinceStartup;
            lab_endTime.text = TimeUtil.GetTimeDdHhmmss(Singleton<NewYearActivityMode>.Instance.GetNewYearMonsterRemainTime());
        }
    }

    private void ShowInfo()
    {
        NewYearActivityMode mode = Singleton<NewYearActivityMode>.Instance;
        // With no cached monster message the tries count reads 0, which also keeps the challenge
        // button disabled.
        uint remain = mode.cacheMsg_monster != null ? mode.cacheMsg_monster.remainTimes : 0;
        lab_endTime.text = TimeUtil.GetTimeDdHhmmss(mode.GetNewYearMonsterRemainTime());
        lab_remainTimes.text = remain.ToString();
        lab_hurt.text = mode.MonsterHurt.ToString();
        // A challenge needs the activity running and a try left.
        btn_challenge.isEnabled = remain > 0 && !mode.IsOutTime((uint)NewYearActivityMode.HHHD_List.GIFT_MONSTER);
    }

    private void ShowAward()
    {
        List<uint> awards = Singleton<NewYearActivityMode>.Instance.GetNewYearMonsterAward();
        int count = awards != null ? awards.Count : 0;
        // Asks the grid for count copies of temp_goodsItem, then fills each one with the award id
        // at the same index; a null award list asks for none.
        List<GameObject> list = grid_award.GetGameObjList(temp_goodsItem, count, true);
        for (int i = 0; i < list.Count; i++)
        {
            // AddMissingComponent reuses the container an item already has, so repeated refreshes
            // don't stack components.
            ItemContainer c = list[i].AddMissingComponent<ItemContainer>();
            c.initContainer();
            c.setGoods(awards[i], 0, true);
            c.updateGoodsSprite();
            c.setTipsActive(true);
        }
    }

    private void OnChallengeBtnClick(GameObject go)
    {
        uint sceneId = Singleton<NewYearActivityMode>.Instance.GetMonsterActSceneId();
        // A scene id of 0 makes the click do nothing, and the view stays open.
        if (sceneId != 0)
        {
            Singleton<NewYearActivityView>.Instance.CloseView();
            Singleton<MapMode>.Instance.changeScene(sceneId);
        }
    }
}
