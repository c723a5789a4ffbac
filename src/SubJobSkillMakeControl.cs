/*
 * Sends the random and fixed production requests and handles their replies. Successful results go
 * to SubJobSkillMakeModel, which raises the events that SubJobMakeView listens to.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using Proto;
using com.net;
using com.net.interfaces;
using PCustomDataType;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class SubJobSkillMakeControl : BaseControl<SubJobSkillMakeControl>
{
    protected override void NetListener()
    {
        base.NetListener();
        AppNet.main.addCMD(36100u, Fun_141_4);
        AppNet.main.addCMD(36101u, Fun_141_5);
    }

    void Fun_141_5(INetData receiveData)
    {
        SubjobFixedProductMsg_141_5 msg = new SubjobFixedProductMsg_141_5();
        msg.read(receiveData.GetMemoryStream());
        if (msg.code == 0)
        {
            Singleton<SubJobSkillMakeModel>.Instance.UpdateMyFixedProduct(msg);
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }

    void Fun_141_4(INetData receiveData)
    {
        SubjobRandomProductMsg_141_4 msg = new SubjobRandomProductMsg_141_4();
        msg.read(receiveData.GetMemoryStream());
        if (msg.code == 0)
        {
            Singleton<SubJobSkillMakeModel>.Instance.UpdateMyRandomProduct(msg);
        }
        else
        {
            // A failed random production redraws SubJobMakeView's current panel before showing the
            // error, while a failed fixed production only shows the error.
            Singleton<SubJobMakeView>.Instance.OpenWitchView();
            ErrorCodeManager.ShowError(msg.code);
        }
    }

    //生活技能或采集技能
    //id  1兼职  id  2：厨师 id   3：医生
    public void RandomProduct(uint id, List<PKeyValue> goodsList)
    {
        // Serialises the job id and goods list into one message; the server's reply is handled in
        // Fun_141_4.
        MemoryStream ms = Module_141.write_141_4(id, goodsList);
        AppNet.gameNet.send(ms);
    }

    //铁匠专用 主副职id ， 配置冲的generals_id  可选制作材料列表
    public void FixedProduct(uint jobId, uint productsID, List<uint> canSelects, uint num)
    {
        // Serialises all four arguments into one message; the server's reply is handled in
        // Fun_141_5.
        MemoryStream ms = Module_141.write_141_5(jobId, productsID, canSelects, num);
        AppNet.gameNet.send(ms);
    }

}
