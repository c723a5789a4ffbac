/*
 * Popup for choosing which bosses of one type to be reminded about. OpenView(type) stores the
 * type. On open, rows are built from SysBossFight entries of that group, ticked from the mode's
 * focus state, and the list scrolls to the first ticked row. OK gathers the ticked rows, whose
 * names are boss ids, sends them with Request_136_2 and closes. Closing resets the type to None.
 */
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.sound;
using Proto;
using Com.Game.Module.BOSS;
using Assets.Scripts.com.game.module.Blood;

public class BossResurgenceRemindSettingView : BaseView<BossResurgenceRemindSettingView>
{
    private Button btn_close;
    private Button btn_ok;
    private Button btn_cancel;

    private GameObject go_root;

    private UILabel lab_title;
    private UILabel lab_bossNameKey;
    private UILabel lab_bossLvKey;
    private UILabel lab_awardKey;
    private UILabel lab_remind;

    private GameObject temp_goods;
    private GameObject temp_item;

    private UIScrollView sv_;
    private UIGrid grid_;

    public override string url
    {
        get { return "UI/Boss/BossResurgenceRemindSettingView.assetbundle"; }
    }

    public override bool isDestroy
    {
        get { return true; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopUILabyer; }
    }

    public override ShowTweenType isShowTween
    {
        get { return ShowTweenType.NORMAL; }
    }

    protected override void Init()
    {
        base.Init();

        btn_close = FindInChild<Button>("btn_close");

        btn_ok = FindInChild<Button>("btn_ok");
        btn_cancel = FindInChild<Button>("btn_cancel");

        go_root = FindChild("go_root");
        lab_title = FindInChild<UILabel>("go_root/lab_title");
        lab_bossNameKey = FindInChild<UILabel>("go_root/lab_bossNameKey");
        lab_bossLvKey = FindInChild<UILabel>("go_root/lab_bossLvKey");
        lab_awardKey = FindInChild<UILabel>("go_root/lab_awardKey");
        lab_remind = FindInChild<UILabel>("go_root/lab_remind");

        temp_goods = FindChild("go_root/temp_goods");
        temp_item = FindChild("go_root/temp_item");

        sv_ = FindInChild<UIScrollView>("go_root/list/sv_");
        grid_ = FindInChild<UIGrid>("go_root/list/sv_/grid_");
    }

    protected override void AfterInit()
    {
        base.AfterInit();

        btn_close.onClick = OnClickClose;
        btn_ok.onClick = OnOKBtnClick;
        btn_cancel.onClick = OnCancelBtnClick;
    }

    protected override void DisposeLangText()
    {
        base.DisposeLangText();

        // Fixed header texts are assigned in code.
        lab_title.text = "Boss提醒设置";
        lab_bossNameKey.text = "[73230e]Boss名字";
        lab_bossLvKey.text = "[73230e]等级";
        lab_awardKey.text = "[73230e]奖励预览";
        lab_remind.text = "[73230e]复活提醒";
    }

    private BossRemindMode.BossType subType;

    public void OpenView(BossRemindMode.BossType type)
    {
        this.subType = type;
        OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();

        // Only BloodBoss, WorldLeader and DarkBoss build rows. Any other type passes null, which
        // hides every existing row.
        switch (subType)
        {
            case BossRemindMode.BossType.BloodBoss:
                ShowList(GetBloodBossList());
                break;
            case BossRemindMode.BossType.WorldLeader:
                ShowList(GetBossList((byte)subType));
                break;
            case BossRemindMode.BossType.DarkBoss:
                ShowList(GetBossList((byte)subType));
                break;
            default:
                ShowList(null);
                break;
        }
    }

    protected override void HandleBeforeCloseView()
    {
        subType = BossRemindMode.BossType.None;

        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
    }

    /// <summary>
    /// Relies on ShowList naming each row after its boss id. Hidden rows left over from a longer
    /// earlier list are skipped. Only the flag's own activeSelf is checked, so a row whose button
    /// was hidden still counts if its flag is on.
    /// </summary>
    private void OnOKBtnClick(GameObject go)
    {
        int count = grid_.transform.childCount;
        List<uint> list = new List<uint>();
        for (int i = 0; i < count; i++)
        {
            Transform item = grid_.transform.GetChild(i);
            if (item.gameObject.activeSelf)
            {
                Transform flag = item.Find("btn_/flag");
                if (flag.gameObject.activeSelf)
                {
                    list.Add(uint.Parse(item.name));
                }
            }
        }

        Singleton<BossRemindControl>.Instance.Request_136_2((byte)subType, 1, list);
        CloseView();
    }

    private void OnCancelBtnClick(GameObject go)
    {
        CloseView();
    }

    /// <summary>
    /// Data for one row. When can is false, desc carries the requirement text and the award is not
    /// drawn.
    /// </summary>
    struct Info
    {
        public uint bossId;
        public uint[][] award;
        public uint lv;
        public bool can;
        public string desc;
    }

    /// <summary>
    /// Level-only gate. The first show_reward value is the drop id expanded by GetDropItems.
    /// Returns null when the config query does.
    /// </summary>
    private List<Info> GetBossList(byte type)
    {
        List<SysBossFight> list = BaseDataMgr.instance.GetItems<SysBossFight>(x => x.group == type);
        if (list != null)
        {
            List<Info> result = new List<Info>();
            foreach (SysBossFight item in list)
            {
                bool can = MeVo.instance.Level >= item.enter;
                result.Add(new Info()
                {
                    bossId = item.monster,
                    award = BaseDataMgr.instance.GetDropItems(item.show_reward[0], true),
                    lv = item.enter,
                    can = can,
                    desc = can ? string.Empty : string.Format("需要等级达到{0}级", item.enter),
                });
            }

            return result;
        }

        return null;
    }

    /// <summary>
    /// Same as GetBossList, but entry also needs the total blood equipment score to reach the boss
    /// score. The requirement text names both thresholds.
    /// </summary>
    private List<Info> GetBloodBossList()
    {
        List<SysBossFight> list = BaseDataMgr.instance.GetItems<SysBossFight>(x => x.group == (byte)BossRemindMode.BossType.BloodBoss);
        if (list != null)
        {
            List<Info> result = new List<Info>();
            foreach (SysBossFight item in list)
            {
                bool can = MeVo.instance.Level >= item.enter && Singleton<BloodMode>.Instance.GetAllEquipScore() >= item.score;
                result.Add(new Info()
                {
                    bossId = item.monster,
                    award = BaseDataMgr.instance.GetDropItems(item.show_reward[0], true),
                    lv = item.enter,
                    can = can,
                    desc = can ? string.Empty : string.Format("需要等级达到{0}级\n血脉装备战力达到{1}", item.enter, item.score),
                });
            }

            return result;
        }

        return null;
    }

    /// <summary>
    /// Toggles the flag under the clicked button. Nothing is sent until OK.
    /// </summary>
    private void OnTogBtnClick(GameObject go)
    {
        Transform flag = go.transform.Find("flag");
        flag.gameObject.SetActive_EX(!flag.gameObject.activeSelf);
    }

    /// <summary>
    /// Reuses existing grid children by index and instantiates temp_item only when the list is
    /// longer. The click handler is bound only on creation, so reused rows keep it.
    /// </summary>
    private void ShowList(List<Info> list, bool restSV = true)
    {
        if (restSV)
        {
            sv_._Reset_();
        }

        int index = 0;
        Transform nowIsFocus = null;

        if (list != null)
        {
            foreach (var info in list)
            {
                Transform item;

                if (index < grid_.transform.childCount)
                {
                    item = grid_.transform.GetChild(index);
                    item.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject go = GameObject.Instantiate(temp_item);
                    item = go.transform;
                    UtilsHelper.AddChild(grid_.transform, item);

                    go.FindInChild<Button>("btn_").onClick = OnTogBtnClick;
                }

                index++;

                item.name = info.bossId.ToString();
                // Looks up the monster by the row's boss id to show its name.
                SysMonsterVo monster = BaseDataMgr.instance.GetDataById<SysMonsterVo>(info.bossId);
                item.gameObject.FindInChild<UILabel>("lab_name").text = "[402d27]" + monster.name;
                item.gameObject.FindInChild<UILabel>("lab_lv").text = "[402d27]" + info.lv;
                if (info.can)
                {
                    item.gameObject.FindInChild<UILabel>("lab_desc").text = string.Empty;
                    ShowAward(item.gameObject.FindInChild<UIGrid>("grid_"), info.award);
                }
                else
                {
                    item.gameObject.FindInChild<UILabel>("lab_desc").text = "[af0000]" + info.desc;
                }

                Transform flag = item.Find("btn_/flag");
                // The tick button is hidden for bosses the player cannot enter yet. The flag still
                // mirrors the stored focus state.
                item.Find("btn_").gameObject.SetActive_EX(info.can);
                bool state = Singleton<BossRemindMode>.Instance.GetFouceState(subType, info.bossId);
                flag.gameObject.SetActive_EX(state);
                if (state && nowIsFocus == null)
                {
                    nowIsFocus = item;
                }
            }
        }

        int childCount = grid_.transform.childCount;
        // Hides surplus rows from the last child backwards. For example, with six children and
        // four infos, children 5 and 4 are hidden.
        while (index < childCount)
        {
            grid_.transform.GetChild(childCount = childCount - 1).gameObject.SetActive_EX(false);
        }

        grid_.Reposition();

        // When the first ticked row's sibling index is above 2, scrolls up by (index - 1) rows.
        // For example, index 5 with cellHeight 100 moves 400 units.
        if (nowIsFocus != null)
        {
            index = nowIsFocus.GetSiblingIndex();
            if (index > 2)
            {
                var pos = Vector3.up * ((index - 1) * grid_.cellHeight);
                sv_._MoveTo(pos);
            }
        }
    }

    /// <summary>
    /// Shows at most four rewards. Each entry is [goods id, count], and the count is shown only
    /// when above 1. Rows are reused and surplus ones hidden, as in ShowList, and scaled to 0.6.
    /// </summary>
    private void ShowAward(UIGrid grid, uint[][] list)
    {
        int index = 0;

        if (list != null)
        {
            foreach (var item in list)
            {
                if (index < 4)
                {
                    Transform node;
                    if (index < grid.transform.childCount)
                    {
                        node = grid.transform.GetChild(index);
                        node.gameObject.SetActive_EX(true);
                    }
                    else
                    {
                        GameObject go = GameObject.Instantiate(temp_goods);
                        node = go.transform;
                        UtilsHelper.AddChild(grid.transform, node);
                    }
                    index++;

                    ItemContainer goods = node.gameObject.AddMissingComponent<ItemContainer>();
                    goods.initContainer();
                    goods.setGoods(item[0], 0, true);
                    goods.SetBind(0);
                    goods.updateGoodsSprite();
                    goods.setTipsActive(true);
                    node.Find("lab_num").GetComponent<UILabel>().text = item[1] > 1 ? item[1].ToString() : string.Empty;
                    node.localScale = Vector3.one * 0.6f;
                }
            }
        }

        int childCount = grid.transform.childCount;
        while (index < childCount)
        {
            grid.transform.GetChild(childCount = childCount - 1).gameObject.SetActive_EX(false);
        }

        grid.Reposition();
    }
}
