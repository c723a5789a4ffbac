/*
 * Shows a timed notice panel for a dungeon phase whenever the robber-treasure battle mode raises a
 * forenotice update. DataUpdatedWithParam passes the message's map id and phase to OpenTheView,
 * which looks up the notice record, shows its text and picks one of two ways to hide the panel.
 * Either Update runs a per-second countdown, using the shared fields show, time and timer, or a
 * one-shot timer hides the panel after the record's duration.
 */
using UnityEngine;
using Proto;
using XLua;
using com.game.data;
using com.game.manager;
using com.game.module.test;

[Hotfix(HotfixFlag.Stateless)]
public class CopyPhaseView : BaseView<CopyPhaseView>
{
    /// <summary>
    /// Panel holding both labels; it is hidden on open and close and shown only when a notice
    /// record is found.
    /// </summary>
    private GameObject root;
    private UILabel lab_desc;
    private UILabel lab_cd;

    /// <summary>
    /// show gates the countdown in Update, time is the realtime deadline in seconds, and timer is
    /// the last tick time, advanced in whole seconds.
    /// </summary>
    private bool show = false;
    private float time = 0f;
    private float timer = 0f;

    protected override void Init()
    {
        base.Init();

        root = FindChild("root");
        lab_desc = NGUITools.FindChild(root, "lab_desc").GetComponent<UILabel>();
        lab_cd = NGUITools.FindChild(root, "lab_cd").GetComponent<UILabel>();
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();

        // Clearing the countdown state here stops a countdown left from an earlier opening from
        // running again.
        root.SetActive(false);
        show = false;
        time = 0;
        timer = 0;
    }

    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();

        root.SetActive(false);
    }

    public override void RegisterUpdateHandler()
    {
        base.HandleAfterOpenView();

        Singleton<RobberTreasureBattleMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
    }

    public override void CancelUpdateHandler()
    {
        base.HandleBeforeCloseView();

        Singleton<RobberTreasureBattleMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
    }

    private void DataUpdatedWithParam(object sender, int code, object parma)
    {
        // Events raised by any other sender are ignored.
        if (sender != Singleton<RobberTreasureBattleMode>.Instance)
            return;

        if (code == RobberTreasureBattleMode.UpdateMapDungeonForenoticeInfo)
        {
            MapDungeonForenoticeMsg_4_63 msg = parma as MapDungeonForenoticeMsg_4_63;
            OpenTheView(msg.mapId, msg.phase);
        }
    }

    public void OpenTheView(uint mapId, int phase)
    {
        // The phase is cast to uint for the lookup; a null record leaves the panel and countdown
        // state untouched.
        SysCopyNotice cn = BaseDataMgr.instance.getCopyNoticVo(mapId, (uint)phase);
        if (cn != null)
        {
            ExtendUtils.SetActive_EX(root, true);  
            lab_desc.text = cn.notice;
            // Example: cn.time 10 read at realtime 100 gives a deadline of 110 and a first tick
            // due at 101.
            if (cn.show == 1)
            {
                lab_cd.text = "djs_" + cn.time;
                ExtendUtils.SetActive_EX(lab_cd.gameObject, true);
                show = true;
                time = (Time.realtimeSinceStartup + cn.time);
                timer = Time.realtimeSinceStartup;
            }
            else
            {
                show = false;
                ExtendUtils.SetActive_EX(lab_cd.gameObject, false);
                // Without a countdown the label is hidden, and show is false so Update does
                // nothing; the callback hides root after cn.time seconds.
                vp_Timer.In(cn.time, delegate() {
                    ExtendUtils.SetActive_EX(root, false);
                });
            }
        }
    }

    public override void Update()
    {
        base.Update();

        if (show)
        {
            if (Time.realtimeSinceStartup <= time)
            {
                // Adding 1 to timer, rather than setting it to the current time, keeps ticks
                // aligned to the opening moment; at 101.02 the label shows RoundToInt(110 -
                // 101.02) = 9.
                if (Time.realtimeSinceStartup >= timer + 1.0f)
                {
                    timer += 1.0f;
                    lab_cd.text = "djs_" + Mathf.RoundToInt(time - Time.realtimeSinceStartup);
                }
            }
            else
            {
                // Once the deadline passes, the countdown stops and the panel is hidden.
                show = false;
                ExtendUtils.SetActive_EX(root, false);
            }
        }
    } 
}
