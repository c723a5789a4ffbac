/*
 * Wraps one pre-built UI entry that shows the rewards for a mining quality level and a selection
 * marker. The constructor binds the child widgets once. InitData then records the position and
 * quality, reads that quality's config row and fills one reward cell per award entry.
 * ChangeSelectState only toggles the marker.
 */
using Com.Game.Module;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using Proto;
using System.Collections.Generic;
using Com.Game;
using com.game.sound;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class EmployItem
{
    private UILabel m_name;
    public uint Pos{get;set;}
    public uint Quality{get;set;}
    private GameObject m_select;
    private UISprite m_background;
    UIGrid gri_reward;

    public EmployItem(GameObject  obj)
    {
        m_name = NGUITools.FindInChild<UILabel>(obj,"name/name");
        m_background = NGUITools.FindInChild<UISprite>(obj,"bg");
        m_select = NGUITools.FindChild(obj,"select");
        // The marker starts hidden, so an entry looks unselected until ChangeSelectState(true) is
        // called.
        m_select.SetActive(false);
        gri_reward = NGUITools.FindInChild<UIGrid>(obj,"exchange_need");
    }

    public void InitData(uint pos, uint quanlity)
    {
        this.Pos = pos;
        this.Quality = quanlity;
        SysMiningGold vo = BaseDataMgr.instance.GetDataById<SysMiningGold>(quanlity);
        // GetGameObjList yields one cell per award entry. Each entry is read as a pair: index 0
        // goes to setGoods and index 1 to setItemCount.
        List<GameObject> ListGObj = VoUtils.GetGameObjList(gri_reward, vo.award.Length);
        for(int i=0; i<ListGObj.Count; i++)
        {
            ItemContainer con = NGUITools.AddMissingComponent<ItemContainer>(ListGObj[i]).initContainer();
            con.setGoods(vo.award[i][0],0,true);
            con.setItemCount(vo.award[i][1]);
            con.updateGoodsSprite();
        }
    }

    public void ChangeSelectState(bool state)
    {
        m_select.SetActive(state);
    }
}
