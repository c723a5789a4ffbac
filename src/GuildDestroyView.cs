/*
 * Asks the player to confirm destroying guild depot entries, and holds the confirm button back
 * behind a five-second countdown. InitOpenView stores the key/value list and arms the countdown
 * before opening the view. Update ticks the countdown down once per second of game time and
 * relabels the button. OnConfirmClick sends one delete request per entry key, but only after the
 * countdown is over. Closing the view resets the countdown.
 */
using System.Collections.Generic;
using Com.Game.Module.Guild;
using com.game.module.test;
using UnityEngine;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using com.game.sound;
using com.game.vo;
using com.game.vo;
using PCustomDataType;
using com.game.utils;
using com.game.manager;
using com.game.data;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class GuildDestroyView : BaseView<GuildDestroyView>
{
    private Button btnCancel;
    private Button btnConfirm;
    private List<PKeyValue> PkeyValue;
    /// <summary>
    /// Seconds left in the countdown. A value of -1 means idle or finished, and any positive value
    /// blocks confirmation.
    /// </summary>
    private float time = -1;
    /// <summary>
    /// Game time at which the next one-second tick is due.
    /// </summary>
    private float timer = 1f;

    public override string url
    {
        get
        {
            return "UI/Guild/GuildDestroyView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    protected override void Init()
    {
        base.Init();
        btnConfirm = FindInChild<Button>("btn_confirm");
        btnCancel = FindInChild<Button>("btn_cancel");
        btnCancel.onClick = delegate(GameObject o) {

            CloseView();
        };
        btnConfirm.onClick = OnConfirmClick;
    }

    private void OnConfirmClick(GameObject go)
    {
        // Clicks are ignored while the countdown runs. Inside a tick, a value of 0 is turned into
        // -1 at once.
        if (time > 0)
        {
            return;
        }
        for (int i = 0; i < PkeyValue.Count; i++)
        {
            // Only each entry's key is sent; the val count plays no part here.
            Singleton<GuildMode>.Instance.DelGuildDepotItem(PkeyValue[i].key);
        }
        CloseView();
    }
    public void InitOpenView(List<PKeyValue> PkeyValue)
    {
        this.PkeyValue = PkeyValue;
        // Example: opening sets 5. Successive ticks show 4S, 3S, 2S and 1S. The fifth tick reaches
        // 0, resets to -1 and restores the plain label and normal look.
        time = 5;
        OpenView();
    }

    public override void Update()
    {
        base.Update();
        if (Time.time - timer > 0)
        {
            // Schedules the next tick one second ahead, so the block below runs at most once per
            // second whatever the frame rate.
            timer = Time.time + 1f;
            if (time > 0)
            {
                time--;
            }
            // Reaching zero ends the countdown. Setting -1 stops further decrements and un-grays
            // the button.
            if (time == 0)
            {
                time = -1;
                btnConfirm.label.text = "销毁";
                btnConfirm.background.IsGray = false;
            }
            if (time >0)
            {
                btnConfirm.label.text = "销毁(" + time + "S)";
                btnConfirm.background.IsGray = true;
            }
        }
    }

    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
        // Stops a countdown that is still running when the view closes; InitOpenView arms it again
        // on the next open.
        time = -1;
    }
}
