/*
 * Lists three guild material hand-in tasks, each with its required item, progress, refresh
 * countdown and rewards, and lets the player submit one. UpdateInfo reads the type 30 task for the
 * daily remaining count, then builds a fresh Item for each of three grid rows. Each Item works out
 * its own task type from its row name and keeps that TaskVo for both its countdown and its submit
 * button. Update ticks every row's countdown about once a second, and TaskModel data codes 10 and
 * 11 rebuild everything.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.module.Task;
using com.game.data;
using com.game.Public.Message;
using com.game.consts;
using Com.Game.Module.Role;
using com.game.utils;
using com.game.manager;
using PCustomDataType;
using Com.Game.Module.Tips;
using XLua;

public class GuildTaskSubmitView : BaseView<GuildTaskSubmitView>
{
    private UIGrid grid;

    private UILabel lab_times;

    private float downTime = Time.time;

    /// <summary>
    /// Rebuilt on each UpdateInfo. Update only ticks the items held here, so an empty list means no
    /// countdown runs.
    /// </summary>
    private List<Item> itemList = new List<Item>();

    /// <summary>
    /// One grid row. Init caches the child widgets, and UpdateInfo binds the row to its task.
    /// UpdateInfo must run before UpdateTime, which does nothing while taskVo is null.
    /// </summary>
    public class Item
    {
        private GameObject icon;
        private UILabel name;
        private UILabel time;
        private Button btn;
        private UIGrid grid;
        private GameObject go;
        private GameObject hhhd;
        private TaskVo taskVo;
        public void Init(GameObject go)
        {
            this.go = go;
            icon = NGUITools.FindChild(go, "icon");
            name = NGUITools.FindInChild<UILabel>(go, "name");
            grid = NGUITools.FindInChild<UIGrid>(go, "grid");
            time = NGUITools.FindInChild<UILabel>(go, "time");
            btn = NGUITools.FindInChild<Button>(go, "btn");
            hhhd = NGUITools.FindChild(go, "btn/hhhd");
        }
        public void UpdateInfo()
        {

            // The row object's name is parsed as an offset from task type 30, so a row named "2"
            // shows task type 32. A non-numeric name makes int.Parse throw.
            this.taskVo = Singleton<TaskModel>.Instance.GetTaskVoByType(30 + int.Parse(go.name));
            if (taskVo == null)
                return;
            // The first pair in req gives the required item id; only that item's icon and name are
            // shown.
            int[][] items = StringUtils.GetArrayStringToInt2(taskVo.SysTaskVo.req);
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)items[0][0]);
            ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(this.icon).initContainer();
            itemContainer.setGoods((uint)itemVo.id, 0, true);
            itemContainer.updateGoodsSprite();

            // Progress shows collected over required, such as 3/5. The hhhd marker below turns on
            // once Num reaches Sum.
            itemContainer.labelNumber.text = taskVo.Num + "/" + taskVo.Sum;

            
            hhhd.SetActive(taskVo.Num >= taskVo.Sum);

            // Item colour values start at 1, so colour 1 takes ColorStrings[0] as its prefix.
            name.text = ColorUtils.ColorStrings[itemVo.color - 1] + itemVo.name;

            // Looks up this row's trackId in guildTrapsTime. The value there is a refresh
            // timestamp, and the seconds left are that value minus server time: 1000 minus 880
            // leaves 120. A missing entry blanks the label.
            PKeyValue pkeyValue = Singleton<TaskModel>.Instance.guildTrapsTime.Find(o => { return o.key == taskVo.trackId; });
            if (pkeyValue != null)
            {
                time.text = TimeUtil.GetTimeMmss((int)pkeyValue.val - com.game.module.SystemData.ServerTime.Instance.Timestamp) + "s后刷新";
            }
            else
            {
                time.text = string.Empty;
            }
           
            // Submit is refused until Num reaches Sum. A Guild3 task commits at once; any other
            // type asks for confirmation first.
            btn.onClick = (o) =>
            {
                if (taskVo.Num < taskVo.Sum)
                {
                    MessageManager.Show("材料不足，请在家族领地采集获取");
                    return;
                }

                if (taskVo.type != TaskType.Guild3)
                {
                    ConfirmMgr.Instance.ShowSelectOneAlert("提交此材料只能获得一般奖励，次数有限，确认提交吗？", null, delegate()
                    {
                        Singleton<TaskModel>.Instance.CommitTask(taskVo.TaskId, 0, 0);

                    }, "确定", null, "取消");
                }
                else
                {
                    Singleton<TaskModel>.Instance.CommitTask(taskVo.TaskId, 0, 0);
                }
            };
            // item_reward is read as pairs of item id and count, and one reward icon is laid out
            // per pair.
            int[][] reward = StringUtils.GetArrayStringToInt2(taskVo.SysTaskVo.item_reward);
            List<GameObject> gameObjects = VoUtils.GetGameObjList(grid, reward.Length);
            for (int i = 0; i < gameObjects.Count; i++)
            {
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)reward[i][0]);
                NGUITools.FindInChild<UISprite>(gameObjects[i]).SetItemIcon(vo.icon);
                ulong addNum = 0;
                // For reward item 900000, the count gains the task type's extra value: 500
                // configured plus 120 extra shows as 620.
                if (vo.id == 900000)
                {
                    addNum = TaskModel.GetTaskExtraExp(taskVo.type);
                }
                NGUITools.FindInChild<UILabel>(gameObjects[i], "num").text = VoUtils.GetStringValue((ulong)reward[i][1] + addNum);
            }
            grid.Reposition();
        }
        public void UpdateTime()
        {
            if (taskVo == null)
                return;
            PKeyValue pkeyValue = Singleton<TaskModel>.Instance.guildTrapsTime.Find(o => { return o.key == taskVo.trackId; });
            if (pkeyValue != null)
            {
                time.text = TimeUtil.GetTimeMmss((int)pkeyValue.val - com.game.module.SystemData.ServerTime.Instance.Timestamp) + "s后刷新";
            }
            else
            {
                time.text = string.Empty;
            }
        }
    }

    #region 重载函数

    public override string url
    {
        get { return "UI/GuildTaskSubmitView/GuildTaskSubmitView.assetbundle"; }
    }

    public override int panelID
    {
        get
        {
            return 515;
        }
    }

    public override bool IsShowMoney
    {
        get
        {
            return false;
        }
    }
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
        }
    }


    protected override void Init()
    {
        this.grid = this.FindInChild<UIGrid>("grid");
        lab_times = this.FindInChild<UILabel>("times");
    }
    public override void OpenView()
    {
        base.OpenView();
    }
    protected override void HandleAfterOpenView()
    {
        UpdateInfo();
    }
   


    private void UpdateInfo()
    {
        TaskVo taskVo = Singleton<TaskModel>.Instance.GetTaskVoByType(30);
        if (taskVo == null)
            return;

        // The remaining count is total minus accept plus one, so total 5 with accept 2 shows 4.
        lab_times.text = string.Format( "[96612d]任务次数有限，每次只可获得一种奖励，请谨慎选择([E1513B]今日剩余{0}次[96612d])", taskVo.taskCountInfo.total - taskVo.taskCountInfo.accept + 1);
        itemList.Clear();
        List<GameObject> gameObjects = VoUtils.GetGameObjList(grid, 3);
        for (int i = 0; i < gameObjects.Count; i++)
        {
            Item item = new Item();
            item.Init(gameObjects[i]);
            item.UpdateInfo();
            itemList.Add(item);
        }     
        grid.Reposition();
    }

    public override void Update()
    {
        // Compares Time.time with the last tick, so the countdown labels refresh about once a
        // second rather than every frame.
        if (Time.time - downTime >= 1 && itemList.Count > 0)
        {
            downTime = Time.time;
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].UpdateTime();
            }
        }
    }

    public override void CancelUpdateHandler()
    {
        Singleton<TaskModel>.Instance.dataUpdated -= UpdateDataHandler;
    }
    public override void RegisterUpdateHandler()
    {
        Singleton<TaskModel>.Instance.dataUpdated += UpdateDataHandler;
    }
    private void UpdateDataHandler(object sender, int code)
    {
        // Only data codes 10 and 11 from TaskModel rebuild the rows.
        if (code == 11 || code == 10)
        {
            UpdateInfo();
        }
    }
    #endregion
}
