/*
 * Shows the player's own guild: a panel of guild stats, the guild notice with an edit box, the
 * guild log, and buttons for renaming, upgrading, buying fund, applying for leadership and opening
 * the apply-setting subview. Init finds every widget by its hierarchy path and wires the click
 * handlers. Show asks GuildMode to fetch the base info and the log list, and the view redraws
 * whenever GuildMode raises dataUpdated with a matching code. The four dataUpdated handlers are
 * attached in OnRegiest and detached in OnRemove, so those two lists must stay paired. All guild
 * data is read from GuildMode under the current player's guildId from MeVo; the only own state the
 * view keeps is lastNotice.
 */
using UnityEngine;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.game.data;
using com.game.manager;
using Assets.Scripts.com.game.module.Tips;
using Com.Game.Module.Tips;
using Proto;
using PCustomDataType;
using System.Collections.Generic;
using Com.Game.Module.Guild;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.SystemData;
using Com.Game.Module.Waiting;

/// <summary>
/// Marked for XLua hotfixing in stateless mode, so its methods can be replaced from Lua at runtime.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class GuildInfoView : SimpleView
{
    private UILabel labGuildName;
    private UILabel labCreator;
    private UILabel labLevel;
    private UILabel labGuildId;
    private UILabel labMemberNum;
    private UILabel labActive;
    private UILabel labVicePresident;
    private UILabel labFee;
    private UILabel labFund;
    private UILabel labElite;
    private UILabel labFight;
    private UILabel labWarLvl;

    private Button m_btnGo;
    private Button m_btnChangeName;
    private Button m_btnLevelWen;
    private Button m_btnActiveWen;
    private Button m_btnTraineeWen;
    private Button m_btnFeeWen;
    private Button m_btnUpgrade;
    private Button m_btnApplay;
    private GameObject m_changeNameObj;
    private GameObject m_logPrefab;
    private GameObject m_logGrid;
    private GameObject m_log;
    private Button m_btnCancel;
    private Button m_btnCreate;
    private Button btn_log;
    private UILabel m_newName;
    /// <summary>
    /// Holds the notice text last shown or sent. CheckNoticeChange compares the input box against
    /// it so that an unchanged notice is not sent again.
    /// </summary>
    private string lastNotice = string.Empty;
    private UILabel lab_count;
    private UILabel lab_menxun;
    private UIInput inpNotice;
    private UISprite sp_flag;
    private Button btn_setting;
    private Button btn_change;
    private Button btn_ok;
    private Button btn_quit;
    /// <summary>
    /// The "hhhd" child of the settings button, shown or hidden by SetSettingHHHD from
    /// GuildMode.ApplySettingHHHD().
    /// </summary>
    private GameObject hhhd_setting;
    private GameObject go_menxun;
    private float lastCheck;
    /// <summary>
    /// Each grid row 0 to 5 holds a left/right label pair, so any change to the prefab layout has
    /// to be mirrored in these paths.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        btn_setting = FindInChild<Button>("left/btns/btn_setting");
        btn_setting.onClick = OnApplySettingBtnClick;
        hhhd_setting = btn_setting.FindChild("hhhd");
        
        labGuildName = FindInChild<UILabel>("left/guild_info/grid/0/left/labelLeft");
        labLevel = FindInChild<UILabel>("left/guild_info/grid/0/right/labelRight");
        labCreator = FindInChild<UILabel>("left/guild_info/grid/1/left/labelLeft");
        labWarLvl = FindInChild<UILabel>("left/guild_info/grid/1/right/labelRight");
        labVicePresident = FindInChild<UILabel>("left/guild_info/grid/2/left/labelLeft");
        labElite = FindInChild<UILabel>("left/guild_info/grid/2/right/labelRight");
        labGuildId = FindInChild<UILabel>("left/guild_info/grid/3/left/labelLeft");
        labActive = FindInChild<UILabel>("left/guild_info/grid/3/right/labelRight");
        labFight = FindInChild<UILabel>("left/guild_info/grid/4/right/labelRight");
        labMemberNum = FindInChild<UILabel>("left/guild_info/grid/4/left/labelLeft");
        
        labFund = FindInChild<UILabel>("left/guild_info/grid/5/left/labelLeft");
        labFee = FindInChild<UILabel>("left/guild_info/grid/5/right/labelRight");
        

        m_btnChangeName = FindInChild<Button>("left/guild_info/grid/0/left/btnLeft");
        m_changeNameObj = FindChild("left/create");

        m_btnGo = FindInChild<Button>("left/btns/btn_go");
        m_btnGo.onClick = BackGuildOnClick;

        FindInChild<UILabel>("left/guild_info/grid/2/right/lab").text = "精英";

        m_logGrid = FindChild("log/scrollview/grid");
        lab_menxun = FindInChild<UILabel>("inp_menxun/label");
        inpNotice = FindInChild<UIInput>("menxun/inp_menxun");
        go_menxun = FindChild("menxun");
        btn_change = FindInChild<Button>("btnChange");
        // The notice editor opens only when GuildMode.CheckPermission passes; otherwise a message
        // is shown and nothing opens.
        btn_change.onClick = (o) => {
            if (!Singleton<GuildMode>.Instance.CheckPermission())
            {
                MessageManager.Show("抱歉！你没有修改公告的权限");
                return;
            }
            go_menxun.SetActive(true);
        };
        btn_ok = FindInChild<Button>("menxun/btn_ok");
        // OK commits the input through CheckNoticeChange before hiding the editor, while quit only
        // hides it and sends nothing.
        btn_ok.onClick = (o) => 
        {
            CheckNoticeChange();
            go_menxun.SetActive(false);
        };

        btn_quit = FindInChild<Button>("menxun/btn_quit");
        btn_quit.onClick = (o) => {
            go_menxun.SetActive(false);
        };
        sp_flag = FindInChild<UISprite>("flag");
        

        // The first child of the log grid is the layout template for a day group; it is hidden so
        // it appears only when the log fill activates it.
        m_logPrefab = m_logGrid.transform.GetChild(0).gameObject;
        m_logPrefab.SetActive(false);

        m_btnChangeName.onClick = (GameObject go) =>
            {
                m_changeNameObj.SetActive(true);
            };


        m_log = FindChild("log");
        btn_log = FindInChild<Button>("left/btns/btn_log");
        btn_log.onClick = (o) =>
        {
            m_log.SetActive(true);
            UpdateMyGuildLogList();
        };

        m_btnApplay = FindInChild<Button>("btn_applay");
        m_btnApplay.onClick = (GameObject o) =>
        {
            // Opening is allowed once the stored applyTime has passed, or whenever canApplay is
            // set. For example, applyTime 1000, Timestamp 940 and canApplay false shows the
            // countdown text built from GetRemainTime(60).
            if (Singleton<GuildMode>.Instance.applyTime < ServerTime.Instance.Timestamp || Singleton<GuildMode>.Instance.canApplay)
            {
                Singleton<GuildApplyOwnerView>.Instance.OpenView();
            }
            else
            {
                MessageManager.Show("申请倒计时" + TimeUtil.GetRemainTime((int)Singleton<GuildMode>.Instance.applyTime - ServerTime.Instance.Timestamp));
            }
        };

        FindInChild<UIWidgetContainer>("log/mask").onClick = (o) =>
        {
            m_log.SetActive(false);
        };

        // Despite its name, this button sits on row 5 beside the fund label and opens the fund
        // help text at the button's own world position.
        m_btnLevelWen = FindInChild<Button>("left/guild_info/grid/5/left/btnRight");
        m_btnLevelWen.onClick = (GameObject obj) =>
        {
            Singleton<TextTipsView>.Instance.openView(LanguageManager.GetWord("GuildInfoView_FundHelp"), PopupRule.RATIONAL, m_btnLevelWen.transform.position.x, m_btnLevelWen.transform.position.y);
        };

         m_btnActiveWen = FindInChild<Button>("left/guild_info/grid/3/right/btnRight");
         m_btnActiveWen.onClick = (GameObject obj) =>
         {
             Singleton<TextTipsView>.Instance.openView(LanguageManager.GetWord("GuildInfoView_ActiveHelp"), PopupRule.RATIONAL, m_btnActiveWen.transform.position.x, m_btnActiveWen.transform.position.y);
         };


        m_btnFeeWen = FindInChild<Button>("left/guild_info/grid/5/right/btnRight");
         m_btnFeeWen.onClick = (GameObject obj) =>
         {
             // Reads the diam array of price row 4740 and formats its first two entries into the
             // confirm text; confirming runs AddFeeOnClick.
             uint[] diam = BaseDataMgr.instance.GetDataById<SysPriceVo>(4740).diam;
             ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("GuildInfoView_100"), diam[0], diam[1]), "OK_CANCEL", AddFeeOnClick);
         };

        NGUITools.FindInChild<Button>(m_changeNameObj, "btn_cancel").onClick = (GameObject go) => { m_changeNameObj.SetActive(false); };
        NGUITools.FindInChild<Button>(m_changeNameObj, "btn_create").onClick = (GameObject go) =>
        {
            m_changeNameObj.SetActive(false);
            Singleton<GuildMode>.Instance.ChangeGuildName(m_newName.text);
            m_newName.text = string.Empty;
        };

        // This is assigned after the create-button handler above is wired. That works because the
        // handler reads the field only at click time.
        m_newName = NGUITools.FindInChild<UILabel>(m_changeNameObj, "inp_zongpaimingcheng/label");

        m_changeNameObj.SetActive(false);


        m_btnUpgrade = FindInChild<Button>("left/btns/btn_upgrade");
        m_btnUpgrade.onClick = UpgradeOnClick;


        // The setting subview takes this child object as its gameObject and is closed right away,
        // so it starts hidden. Hide closes it again.
        Singleton<GuildApplySettingView>.Instance.gameObject = FindChild("GuildApplySettingView");
        Singleton<GuildApplySettingView>.Instance.CloseView();

    }

    private void OnInputChange()
    { 
    }
    private void BackGuildOnClick(GameObject go)
    {
        Singleton<com.game.module.map.MapMode>.Instance.changeScene(42000u, false);
    }

    /// <summary>
    /// Records the click in GuildMode first, then refreshes the dot, then opens the setting
    /// subview.
    /// </summary>
    private void OnApplySettingBtnClick(GameObject go)
    {
        Singleton<GuildMode>.Instance.SetClickApplySettingTrue();
        SetSettingHHHD();
        Singleton<GuildApplySettingView>.Instance.OpenView();

    }

    private void AddFeeOnClick()
    {
        // Shows the waiting overlay, then sends the buy-fund request. The fund label is refreshed
        // by DataUpdated when GuildMode reports UPDATE_HIRING.
        Singleton<WaitingView>.Instance.OpenView();
        Singleton<GuildMode>.Instance.BuyFund();
    }

    /// <summary>
    /// Both requests are sent before base.Show. The stats panel fills in later, when the replies
    /// raise dataUpdated, while the notice and the dot are drawn at once from whatever GuildMode
    /// has cached.
    /// </summary>
    public override void Show()
    {
        Singleton<GuildMode>.Instance.GetGuildBaseInfo(MeVo.instance.guildId);
        Singleton<GuildMode>.Instance.GetLogList();

        base.Show();
        UpdateNotice();
        SetSettingHHHD();
    }
    
    /// <summary>
    /// Falls back to language text when there is no guild or its notice is empty:
    /// "GuildInfoView_700" for guild id 10000, "GuildInfoView_800" otherwise. lastNotice follows
    /// whatever is shown.
    /// </summary>
    private void UpdateNotice()
    {
        GuildBasicInfoMsg_31_6 guild = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);

        if (guild == null || string.IsNullOrEmpty(guild.info.notice))
        { 
            if (guild !=null && guild.info.id == 10000)
            {
            lab_menxun.text = LanguageManager.GetWord("GuildInfoView_700");
            }else
            {
                lab_menxun.text = LanguageManager.GetWord("GuildInfoView_800");
            }
            lastNotice = lab_menxun.text;
        }
        else
        { 
            lab_menxun.text = guild.info.notice;
            lastNotice = lab_menxun.text;
        }
    }

    /// <summary>
    /// Returns early when the input equals lastNotice. Otherwise it updates the cached guild notice
    /// and the label locally, sends ModifyGuildNotice, and clears the input box.
    /// </summary>
    private void CheckNoticeChange()
    {
        if (lastNotice == inpNotice.value)
        {
            return;
        }
        GuildBasicInfoMsg_31_6 guild = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);

        if (guild != null && guild.info != null)
        {
            lastNotice = inpNotice.value;
            guild.info.notice = inpNotice.value;
            lab_menxun.text = inpNotice.value;
            Singleton<GuildMode>.Instance.ModifyGuildNotice(inpNotice.value);
            inpNotice.value = string.Empty;
        }
    }

    public override void Hide()
    {
        Singleton<GuildApplySettingView>.Instance.CloseView();
        base.Hide();
    }

    /// <summary>
    /// Every handler receives every dataUpdated event, and each one filters on its own code.
    /// </summary>
    protected override void OnRegiest()
    {
        Singleton<GuildMode>.Instance.dataUpdated += UpdateMyGuildInfoHandle;
        Singleton<GuildMode>.Instance.dataUpdated += UpdateUpgradeHandle;
        Singleton<GuildMode>.Instance.dataUpdated += DataUpdated;
        Singleton<GuildMode>.Instance.dataUpdated += UpdateMyGuildLogListHandle;
        base.OnRegiest();
    }

    protected override void OnRemove()
    {
        Singleton<GuildMode>.Instance.dataUpdated -= UpdateMyGuildInfoHandle;
        Singleton<GuildMode>.Instance.dataUpdated -= UpdateUpgradeHandle;
        Singleton<GuildMode>.Instance.dataUpdated -= DataUpdated;
        Singleton<GuildMode>.Instance.dataUpdated -= UpdateMyGuildLogListHandle;
        base.OnRemove();
    }
    private void UpdateMyGuildLogListHandle(object sender, int type)
    {
        if (Singleton<GuildMode>.Instance.UPDATE_LOG_LIST == type)
        {
            UpdateMyGuildLogList();
        }
    }
    private void UpdateMyGuildInfoHandle(object sender, int type)
    {
        if (Singleton<GuildMode>.Instance.UPDATE_GUILD_INFO == type)
        {
            UpdateMyGuildInfo();
        }
    }

    private void UpdateMyGuildLogList()
    {
        Dictionary<int, List<PGuildLog>> list = Singleton<GuildMode>.Instance.GetLogsInfo();

        float m = 0;
        int k = 0;
        foreach (var item in list)
        {
            GameObject go = NGUITools.AddMissingChild(m_logGrid.gameObject, k);
            go.transform.localPosition = new Vector3(0, m);
            go.SetActive(true);
            // Every group's list must hold at least one log, because the date header is taken from
            // its first entry.
            NGUITools.FindInChild<UILabel>(go, "time").text = TimeUtil.GetTimeYyyymmdd(item.Value[0].time);
            GameObject content = NGUITools.FindChild(go, "content");
            float n = 0;
            for (int i = 0; i < item.Value.Count; i++)
            {
                GameObject logLine = NGUITools.AddMissingChild(content, i);
                logLine.transform.localPosition = new Vector3(0, n);
                logLine.SetActive(true);
                UILabel lab = NGUITools.FindInChild<UILabel>(logLine, "0");
                lab.text = Singleton<GuildMode>.Instance.GetLogContent(item.Value[i]);
                n -= 5 + lab.GetWH().y;
            }

            // Hides the surplus line objects left over from an earlier, longer fill of this group.
            if (content.transform.childCount > item.Value.Count)
            {
                for (int i = 0; i < content.transform.childCount; i++)
                {
                    content.transform.GetChild(i).gameObject.SetActive(item.Value.Count > i ? true : false);
                }
            }
            m += n - 20;
            k++;
        }
    }


    /// <summary>
    /// Reacts only to events sent by the GuildMode singleton. UPDATE_HIRING refreshes just the fund
    /// label; code 74 redraws the whole panel.
    /// </summary>
    public void DataUpdated(object sender, int code)
    {
        if (sender == Singleton<GuildMode>.Instance)
        {
            if (code == Singleton<GuildMode>.Instance.UPDATE_HIRING)
            {
                var guild = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
                if (guild != null && guild.other != null)
                {
                    labFund.text = guild.other.fund.ToString();
                }
            }
            else if (code == 74)
            {
                UpdateMyGuildInfo();
            }
        }
    }

    private void SetSettingHHHD()
    {
        hhhd_setting.gameObject.SetActive_EX(Singleton<GuildMode>.Instance.ApplySettingHHHD());
    }

    /// <summary>
    /// Returns without touching any label until the guild and its info are cached.
    /// </summary>
    private void UpdateMyGuildInfo()
    {
        GuildBasicInfoMsg_31_6 guild = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
        if (guild == null || guild.info == null)
        {
            return;
        }

        // The settings button shows only when CheckPermissionNoneElder passes.
        btn_setting.gameObject.SetActive_EX(Singleton<GuildMode>.Instance.CheckPermissionNoneElder());
        // Uses the same rule as the apply click handler: the label reads "申请中" while applyTime is
        // still in the future and canApplay is false, and "申请族长" in every other case.
        m_btnApplay.label.text = Singleton<GuildMode>.Instance.applyTime > ServerTime.Instance.Timestamp && !Singleton<GuildMode>.Instance.canApplay ? "申请中" : "申请族长";
        m_btnApplay.FindChild("hhhd").SetActive(Singleton<GuildMode>.Instance.canApplay);
        SetSettingHHHD();
        // The level table row for the guild's level supplies both the member cap and the fee shown
        // in labFee.
        SysGuildLevelVo guildLevelVo = BaseDataMgr.instance.GetDataById<SysGuildLevelVo>(guild.info.lvl);

        Singleton<GuildMode>.Instance.SetFlag(sp_flag, guild.info.icon);
        labGuildName.text = guild.info.name;
        labCreator.text = guild.info.ownerName;
          
        labWarLvl.text = Singleton<FamilyWarModel>.Instance.GetDjstr((int)guild.info.fpGrade);
        labLevel.text = guild.info.lvl.ToString();
        labGuildId.text = guild.info.id.ToString();
        // The system guild takes its cap from systemGuildMaxMember; any other guild uses
        // max_member from its level row. For example, 12 members with a cap of 30 shows "12/30".
        labMemberNum.text = string.Format("{0}/{1}", guild.info.memberNum, guild.info.id == Singleton<GuildMode>.Instance.systemGuildId ? Singleton<GuildMode>.Instance.systemGuildMaxMember : guildLevelVo.max_member);
        labActive.text = guild.other.activeValue.ToString();
        labFund.text = guild.other.fund.ToString();
        labFight.text = VoUtils.GetStringValue(guild.other.fightPoint);
        labFee.text = guildLevelVo.consume_fund.ToString();

    }


    public void Update()
    {
    }

    /// <summary>
    /// After a level-up, the base info is requested again so that the level-dependent fields are
    /// fetched afresh.
    /// </summary>
    private void UpdateUpgradeHandle(object sender, int type)
    {
        if (Singleton<GuildMode>.Instance.UPDATE_GUILD_LEVEL_UP == type)
        {
            Singleton<GuildMode>.Instance.GetGuildBaseInfo(MeVo.instance.guildId);
        }
    }

    private void UpgradeOnClick(GameObject go)
    {
        Singleton<GuildUpgradeView>.Instance.OpenView();
    }
}
