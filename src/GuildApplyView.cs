/*
 * Lists pending guild applicants from GuildMode.VerifyList and offers accept-all and reject-all
 * buttons. Opening the view asks GuildMode for the list through VerifyGuildList. The rows are
 * built later, when GuildMode raises dataUpdated with UPDATE_VERIFY_LIST. The hidden first grid
 * child is the row template, and it is passed to VoUtils.GetGameObjList along with the applicant
 * count.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using com.game.module.test;
using Com.Game.Module.Guild;
using PCustomDataType;
using Proto;
using XLua;

[Hotfix]
public class GuildApplyView : BaseView<GuildApplyView>
{
    UIGrid m_grid;
    GameObject m_prefab;
    Button m_acceptAll;
    Button m_confuseAll;

    public override string url
    {
        get
        {
            return "UI/Guild/GuildApplyView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }
    public override bool IsShowMoney
    {
        get
        {
            return true;
        }
    }

    protected override void Init()
    {
        base.Init();
        m_grid = FindInChild<UIGrid>("ScrolView/grid");
        // The grid's first child is the row template; it is hidden here and reused on every
        // rebuild.
        m_prefab = m_grid.transform.GetChild(0).gameObject;
        m_prefab.SetActive(false);
        m_acceptAll = FindInChild<Button>("btn_accept");
        m_confuseAll = FindInChild<Button>("btn_confuse");
        m_acceptAll.onClick = OnAcceptAllClick;
        m_confuseAll.onClick = OnConfuseAllClick;
    }

    void OnConfuseAllClick(GameObject go)
    {
        // Sends one Verify call with false per applicant. This method does not change the list
        // itself; the rows refresh only when GuildMode reports UPDATE_VERIFY_LIST.
        List<PGuildApplyMember> list = Singleton<GuildMode>.Instance.VerifyList;
        if (list == null)
            return;
        for (int i = 0; i < list.Count; i++)
        {
            Singleton<GuildMode>.Instance.Verify(list[i].id, false);
        }
    }

    void OnAcceptAllClick(GameObject go)
    {
        List<PGuildApplyMember> list = Singleton<GuildMode>.Instance.VerifyList;
        if (list == null)
            return;
        for (int i = 0; i < list.Count; i++)
        {
            // Same loop as reject-all, with true for each applicant id.
            Singleton<GuildMode>.Instance.Verify(list[i].id, true);
        }
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        // Must stay paired with the removal in CancelUpdateHandler, or a closed view would keep
        // rebuilding its rows on updates.
        Singleton<GuildMode>.Instance.dataUpdated += UpdateMyGuildVerifyListHandle;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<GuildMode>.Instance.dataUpdated -= UpdateMyGuildVerifyListHandle;
    }

    void UpdateMyGuildVerifyListHandle(object sender, int type)
    {
        if (Singleton<GuildMode>.Instance.UPDATE_VERIFY_LIST == type)
        {
            UpdateMyGuildVerifyList();
        }
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // Only requests the list; rows appear when the matching update event arrives.
        Singleton<GuildMode>.Instance.VerifyGuildList();
    }

    void UpdateMyGuildVerifyList()
    {
        List<PGuildApplyMember> list = Singleton<GuildMode>.Instance.VerifyList;
        if (list == null)
            return;
        // Each returned object is paired with list[i] by index. A new GuildApplyItem wrapper is
        // created for every row on each refresh.
        List<GameObject> objList = VoUtils.GetGameObjList(m_grid, m_prefab.gameObject, list.Count, true);
        for (int i = 0; i < objList.Count; i++)
        {
            GuildApplyItem guildApplyItem = new GuildApplyItem();
            guildApplyItem.Init(objList[i]);
            guildApplyItem.SetMemberInfo(list[i], i);
        }
    }
}
