/*
 * Turns production replies into update events with codes 1 to 3 for SubJobMakeView, and keeps the
 * latest fixed product list.
 */
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using System.Collections.Generic;
using Proto;
using com.game.manager;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.data;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class SubJobSkillMakeModel : BaseMode<SubJobSkillMakeModel>
{
    public List<uint> m_myProductsList = new List<uint>();
    public const int UpdateMyRandomProductRes = 1;
    public const int UpdateMyFixedProductRes = 2;
    public const int UpdateMyFixedSkillListRes = 3;

    public void UpdateMyFixedProduct(SubjobFixedProductMsg_141_5 msg)
    {
        // Passes only the experience, boxed as a uint, which SubJobMakeView.DataUpdate casts back.
        DataUpdateWithParam(UpdateMyFixedProductRes, msg.skillExp);
    }

    public void UpdateMyRandomProduct(SubjobRandomProductMsg_141_4 msg)
    {
        DataUpdateWithParam(UpdateMyRandomProductRes, msg);   
    }

    public void UpdateMyFixedSkillList(List<uint> list)
    {
        // Keeps the given list object itself rather than a copy, and the event carries no payload.
        m_myProductsList = list;
        DataUpdateWithParam(UpdateMyFixedSkillListRes, null);
    }
}
