/*
 * Drives the robber treasure battle HUD: the task panel, the phase label and countdown, and a
 * notice line for bubble waves and the end of the dungeon. Messages arrive as
 * RobberTreasureBattleMode dataUpdatedWithParam events, which store the phase end time, the next
 * wave time and the remaining waves. Update turns those server timestamps into text about once a
 * second. A separate CMessageModel update moves the countdown anchor between two positions.
 * TryOpen is how the battle view opens it, and only on the robber treasure map.
 */
using System.Collections.Generic;
using com.game.module.test;
using phaseMsg = Proto.MapPhaseMsg_4_58;
using bubbleDropMsg = Proto.BubbleBossBubbleMsg_139_1;
using dungeonForenoticeMsg = Proto.MapDungeonForenoticeMsg_4_63;
using com.game.module.SystemData;
using UnityEngine;
using com.game;
using com.game.module.main;
using com.game.utils;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class RobberTreasureBattleView : BaseView<RobberTreasureBattleView>, BattleViewNode, IView
{
    private UILabel m_time;
    private UILabel m_collectNum;
    private GameObject panel;
    private GameObject reward;
    private GameObject ballsParent;
    private GameObject go_desc;
    private Button btn_fold;
    private bool isFolded;
    private GameObject LeftObj;
    private GameObject m_prefab;
    private GameObject m_reviveObj;
    private UILabel m_taskContent;
    private GameObject m_completeObj;
    /// <summary>
    /// Seconds from the server time to m_endTime, recomputed each tick.
    /// </summary>
    private int timeLeft = -1;
    /// <summary>
    /// Set when the phase 2 forenotice arrives, so that the next bubble drop leaves the forenotice
    /// message on screen.
    /// </summary>
    private bool isFirstWave = false;
    private UILabel m_stageTip;
    private UILabel m_descTip;
    private UILabel lab_desc;
    private GameObject anchor;
    /// <summary>
    /// Time.time of the last tick; it starts at -1 so the first Update runs at once.
    /// </summary>
    private float time = -1;
    private int m_endTime = -1;
    private List<GameObject> m_members = new List<GameObject>();
    /// <summary>
    /// True in phase 2, when the task line shows the treasure countdown.
    /// </summary>
    private bool stage = false;
    private uint remainWave = 0;
    /// <summary>
    /// Server timestamp of the next bubble wave, or -1 when none is pending.
    /// </summary>
    private int nextTime = -1;
    private int exitTime = -1;

    public override bool IsLazyUI
    {
        get
        {
            return true;
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }

    protected override void Init()
    {
        base.Init();
        ballsParent = FindChild("dragonballs/balls");
        panel = FindChild("left/task/panel");
        m_time = FindInChild<UILabel>("center/Sprite/time");
        btn_fold = FindInChild<Button>("left/task/btnLeft");
        btn_fold.onClick = OnFoldClick;
        LeftObj = FindChild("left");
        m_taskContent = FindInChild<UILabel>("left/task/panel/task/taskContent");
        m_stageTip = FindInChild<UILabel>("left/task/panel/task/stage");
        m_descTip = FindInChild<UILabel>("left/task/panel/task/taskDesc");
        m_completeObj = FindChild("left/task/panel/task/wancheng");
        anchor = FindChild("center/Sprite");
        lab_desc = FindInChild<UILabel>("desc/desc");
        go_desc = FindChild("desc");

    }

    /// <summary>
    /// false sets the phase 1 stage, task and description texts. true sets phase 2 and leaves the
    /// task line for Update to fill with the countdown. Both hide the completed mark.
    /// </summary>
    private void SetTaskContentColor(bool state)
    {
        if (!state)
        {
            stage = false;
            m_stageTip.text = "【环节1】";
            m_taskContent.text = "击败怪盗幻影（0/1）";
            m_descTip.text = "击败怪盗幻影可开启秘密宝藏";
        }
        else
        {
            stage = true;
            m_stageTip.text = "【环节2】";
            m_descTip.text = "每10秒场景会飘落一次怪盗幻影的珍藏宝贝";
        }
        m_completeObj.gameObject.SetActive(false);
    }

    /// <summary>
    /// Off the robber treasure map it returns false and does nothing, so the caller can try another
    /// node. On that map it closes the battle's top view, shows the exit button and opens this
    /// view.
    /// </summary>
    public bool TryOpen(com.game.module.battle.BattleView battle)
    {
        if (MapParser.Instance.isRobberTreasure)
        {
            battle.CloseTopView(false);
            Singleton<com.game.module.main.MainTopRightView>.Instance.SetShowExit(true);
            this.OpenView();
            gameObject.SetActive(true);
            return true;
        }
        return false;
    }
    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        stage = false;
        NGUITools.SetActive(m_descTip, true);
        Singleton<com.game.module.main.MainBottomView>.Instance.BallonToolTip.OpenRobberTreasureBtn(false);
        go_desc.gameObject.SetActive_EX(false);
    }
    /// <summary>
    /// Puts the anchor back at the code 251 position and clears the wave and exit times, so a later
    /// opening starts with no pending notice.
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        anchor.transform.localPosition = new Vector3(-50, 282, 0) * 1.5f;
        nextTime = -1;
        exitTime = -1;
        go_desc.gameObject.SetActive_EX(false);
        base.HandleBeforeCloseView();
    }

    public override void OpenView()
    {

        base.OpenView();
    }

    /// <summary>
    /// Each click flips the fold state and rotates the arrow. Folding slides the panel 324 and the
    /// button 262.5 to the left, and unfolding slides them back right, over 0.2 seconds from their
    /// current positions.
    /// </summary>
    private void OnFoldClick(GameObject go)
    {
        isFolded = !isFolded;
        Vector3 vec = panel.transform.localPosition;
        Vector3 vec2 = btn_fold.transform.localPosition;
        btn_fold.gameObject.transform.Rotate(new Vector3(0, 0, 180));
        if (isFolded)
        {
            vec.x -= 324;
            vec2.x -= 262.5f;
        }
        else
        {
            vec.x += 324;
            vec2.x += 262.5f;
        }
        TweenPosition.Begin(panel, 0.2f, vec);
        TweenPosition.Begin(btn_fold.gameObject, 0.2f, vec2);
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<CMessageModel>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        Singleton<RobberTreasureBattleMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
    }
    public override void CancelUpdateHandler()
    {
        Singleton<CMessageModel>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        Singleton<RobberTreasureBattleMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
    }

    /// <summary>
    /// Only updates sent by CMessageModel count. Code 251 puts the anchor at (-75, 423) and code
    /// 252 at (-225, 423), since both vectors are scaled by 1.5.
    /// </summary>
    public override void DataUpdated(object sender, int code)
    {
        if (sender == Singleton<CMessageModel>.Instance)
        {
            if (code == 251)
            {
                anchor.transform.localPosition = new Vector3(-50, 282, 0) * 1.5f;
            }
            else if (code == 252)
            {
                anchor.transform.localPosition = new Vector3(-150, 282, 0) * 1.5f;
            }
        }
    }

    /// <summary>
    /// Phase messages set the end time and the phase 1 or phase 2 texts. Bubble drops record the
    /// next wave time and remaining waves and hide the notice, except right after the phase 2
    /// forenotice, whose message stays up through the first drop. The forenotice acts only for
    /// phase 2.
    /// </summary>
    private void DataUpdatedWithParam(object sender, int code, object parma)
    {
        switch (code)
        {
            case RobberTreasureBattleMode.UpdateMapPhaseInfo:
                phaseMsg msg = (phaseMsg)parma;
                m_endTime = (int)msg.endTime;
                if (msg.phase == 2)
                {
                    SetTaskContentColor(true);
                }
                else
                {
                    SetTaskContentColor(false);
                }
                FindInChild<UILabel>("center/Sprite/Label").text = msg.phase == 2 ? "奖励阶段" : "怪盗密藏";
                break;
            case RobberTreasureBattleMode.DropBubbleInfo:
                bubbleDropMsg bubble = (bubbleDropMsg)parma;
                nextTime = (int)bubble.nextTime;
                remainWave = bubble.remainWave;

                if (!isFirstWave)
                {
                    go_desc.SetActive_EX(false);
                }
                else
                {
                    isFirstWave = false;
                }
                break;
            case RobberTreasureBattleMode.UpdateMapDungeonForenoticeInfo:
                dungeonForenoticeMsg msg0 = (dungeonForenoticeMsg)parma;
                if (msg0.phase == 2)
                {
                    isFirstWave = true;
                    go_desc.SetActive(true);
                    lab_desc.text = "怪盗已死，秘密宝藏已开启！";
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Runs its body at most once per second of Time.time.
    /// </summary>
    public override void Update()
    {
        if (Time.time - time > 1)
        {
            time = Time.time;
            timeLeft = m_endTime - ServerTime.Instance.Timestamp;
            if (timeLeft >= 0)
            {
                if (stage)
                {
                    m_taskContent.text = string.Format("宝藏开放时间{0}", m_time.text);
                }
            }
            else
            {
                if (stage)
                {
                    m_taskContent.text = string.Format("宝藏开放时间{0}", "00:00");
                }
            }
            if (nextTime != -1)
            {
                // Shows the wave countdown while the next wave is 1 to 3 seconds away, so a
                // nextTime 3 seconds ahead shows 3. At the exact second it hides the notice and
                // clears nextTime.
                if (nextTime - ServerTime.Instance.Timestamp <= 3 && nextTime > ServerTime.Instance.Timestamp)
                {
                    go_desc.SetActive(true);
                    lab_desc.text = string.Format("{0}秒后，下一波宝藏来袭！(剩余{1}波)", nextTime - ServerTime.Instance.Timestamp, remainWave);
                }
                else if (nextTime == ServerTime.Instance.Timestamp)
                {
                    go_desc.SetActive(false);
                    nextTime = -1;
                }
            }
            // At 0 or below, the label keeps its last value.
            if (timeLeft > 0)
            {
                m_time.text = TimeUtil.GetTimeMmss(timeLeft);
            }
            // In the last five seconds this message is written after the wave notice, so it
            // replaces that notice.
            if (timeLeft <= 5 && timeLeft >= 1)
            {
                go_desc.SetActive(true);
                lab_desc.text = string.Format("本次怪盗密藏活动已经结束，{0}秒后离开副本", timeLeft);
            }
        }
    }
}
