/*
 * Shows the guild task's required goods that the player holds and lets the player hand one in.
 * OpenView loads the guild-type task. HandleAfterOpenView matches each bag entry in GoodsMode
 * against the task's req ids and fills a grid of at least 16 slots. Clicking a slot records its
 * bag id in curId. The confirm button closes the view and commits the task with that bag id.
 */
using System;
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

[Hotfix(HotfixFlag.Stateless)]
public class GuildTaskOverView : BaseView<GuildTaskOverView>
{
    /// <summary>
    /// Guild task config, read in OpenView. Its req string lists the goods ids that can be handed
    /// in, and its taskId is sent on commit.
    /// </summary>
    private SysTask taskVO;

    private UIGrid gri_item;

    /// <summary>
    /// Bag id of the selected goods, sent as the third argument of CommitTask. It stays 0 when no
    /// held goods match the task's req.
    /// </summary>
    private uint curId;

    public override string url
    {
        get
        {
            return "UI/GuildTaskOverView/GuildTaskOverView.assetbundle";
        }
    }

    public override int panelID
    {
        get
        {
            return 445;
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
        gri_item = FindInChild<UIGrid>("scrollview/grid");

        // The view closes before the commit is sent. Only the task id and the selected bag id go
        // with it, with 0 between them.
        FindInChild<Button>("btn").onClick = (GameObject o) => { CloseView(); Singleton<TaskModel>.Instance.CommitTask((uint)taskVO.taskId, 0, curId); };
        FindInChild<Button>("btn_close").onClick = (GameObject o) =>
        {
            CloseView();
        };
    }
    public override void OpenView()
    {
        // Assigned before base.OpenView, so the open handling that reads taskVO.req sees the
        // current guild task.
        this.taskVO = Singleton<TaskModel>.Instance.GetTaskVoByType(TaskType.Guild).SysTaskVo;
        base.OpenView();
    }
    protected override void HandleAfterOpenView()
    {
        curId = 0;
        int[] reqs = StringUtils.GetArrayStringToInt(taskVO.req);

        List<PGoods> pGoodsList = new List<PGoods>();

        // Each bag entry is tested against each req id. Goods therefore appear in bag order, and
        // an id listed twice in req adds the same entry twice.
        foreach (KeyValuePair<uint, PGoods> VARIABLE in Singleton<GoodsMode>.Instance.AllDic)
        {
            for (int i = 0; i < reqs.Length; i++)
            {
                if (VARIABLE.Value.goodsId == reqs[i])
                {
                    pGoodsList.Add(VARIABLE.Value);
                }
            }
        }

        // The grid never shows fewer than 16 slots. For example, 5 matching goods give 16 slots
        // with 11 of them cleared, and 20 matching goods give 20 slots.
        List<GameObject> gameObjectList = VoUtils.GetGameObjList(this.gri_item, pGoodsList.Count < 16 ? 16 : pGoodsList.Count);
        for (int i = 0; i < gameObjectList.Count; i++)
        {
            if (i < pGoodsList.Count)
            {
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(gameObjectList[i]).initContainer();
                itemContainer.setGoods(pGoodsList[i].goodsId, 0, true);
                itemContainer.onPress = null;
                itemContainer.updateGoodsSprite();
                // Copied into locals because the click closure would otherwise capture the shared
                // loop variable i and read its final value.
                uint goodsId = pGoodsList[i].goodsId;
                uint bagId = pGoodsList[i].id;
                itemContainer.onClick = (GameObject o) =>
                {
                    curId = bagId;
                    // Equipment opens the equipment tips panel at a fixed offset. Other goods open
                    // the goods detail view for the PGoods looked up by that goods id.
                    if (GoodsConst.IsEquip(goodsId))
                        Singleton<EquiptTipsView>.Instance.OpenViewById(goodsId, EquiptTipsState.FuncBtns, PopupRule.B_ManualRule, -1.82f, 0.575f);
                    else
                        Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsDetailView>.Instance.OpenView(Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId1(goodsId));
                };
                // The first filled slot is pre-selected, and its bag id is what the commit button
                // sends until another slot is clicked.
                if (curId == 0)
                {
                    curId = pGoodsList[i].id;
                    NGUITools.FindInChild<UIToggle>(gameObjectList[i]).ForceSetValueTrue();
                }
                gameObjectList[i].GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(gameObjectList[i]).initContainer();
                itemContainer.Clear();
                // Unused slots are cleared and lose their collider, so they can't be clicked or
                // toggled.
                gameObjectList[i].GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
}
