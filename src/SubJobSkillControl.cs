/*
 * Sends and receives the Module_141 messages for choosing a sub-job, requesting sub-job info and
 * upgrading a skill, with one handler registered per command in NetListener. Replies are written
 * into SubJobSkillModel or SubJobSkillMakeModel and shown through a message, an error, or a result
 * view. Info replies are routed by m_type, which GetSubJobInfo sets just before sending, so the
 * mode of the latest request decides how a reply is handled.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Proto;
using com.net;
using com.net.interfaces;
using PCustomDataType;
using System.IO;


[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class SubJobSkillControl : BaseControl<SubJobSkillControl>
{
    /// <summary>
    /// Mode of the last GetSubJobInfo call: 1 refreshes the player's sub-job info, 2 loads the
    /// fixed product list, and 3 only stores the raw reply.
    /// </summary>
    public uint m_type;

    protected override void NetListener()
    {
        base.NetListener();
        AppNet.main.addCMD(36097u, Fun_141_1);
        AppNet.main.addCMD(36098u, Fun_141_2);
        AppNet.main.addCMD(36099u, Fun_141_3);
    }

    void Fun_141_2(INetData receiveData)
    {
        SubjobSelectMsg_141_2 msg = new SubjobSelectMsg_141_2();
        msg.read(receiveData.GetMemoryStream());
        if (msg.code == 0)
        {
            // On success the new id becomes SubJobId and a confirmation text ending in its job
            // name is shown; any non-zero code goes to the error display.
            string str = "成功转职" + Singleton<SubJobSkillModel>.Instance.GetJobName(msg.id);
            Singleton<SubJobSkillModel>.Instance.SubJobId = msg.id;
            MessageManager.Show(str);
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }

    //玩家选择转职业
    public void LearnSkill(uint id)
    {
        // Chooses the first-change or later-change prompt from ChangeSubJobView.isFirstChange, and
        // sends the choice request only when the player confirms; StudySkill sends the same
        // request without asking.
        string word = string.Empty;
        if (Singleton<ChangeSubJobView>.Instance.isFirstChange)
        {
            word = string.Format(LanguageManager.GetWord("ChangeJobTip_01"), GetJobName(id));
        }
        else
        {
            word = string.Format(LanguageManager.GetWord("ChangeJobTip_02"), GetJobName(id));
        }
        ConfirmMgr.Instance.ShowOkCancelAlert2(word, "OK_CANCEL", () =>
        {
            MemoryStream ms = Module_141.write_141_2(id);
            AppNet.gameNet.send(ms);
        });
    }

    //显示职位名
    public string GetJobName(uint type)
    {
        // Ids 1 to 3 map to language entries; any other id yields an empty string.
        switch (type)
        {
            case 1:
                return LanguageManager.GetWord("SubJobName_01");
            case 2:
                return LanguageManager.GetWord("SubJobName_02");
            case 3:
                return LanguageManager.GetWord("SubJobName_03");
            default:
                return string.Empty;
        }
    }

    void Fun_141_3(INetData receiveData)
    {
        SubjobUpSkillMsg_141_3 msg = new SubjobUpSkillMsg_141_3();
        msg.read(receiveData.GetMemoryStream());
        if (msg.code == 0)
        {
            Singleton<SubJobSkillModel>.Instance.AfterUpgradeSkill(msg);
            // Runs after the model has applied the new level: if that level unlocks something, the
            // unlock view opens, otherwise the upgrade view.
            if (Singleton<SubJobSkillModel>.Instance.CheckIsUnlock(msg.skillId, msg.jobId, msg.skillLevel))
            {
                Singleton<SubSkillUnLockView>.Instance.InitOpenView(msg);
            }
            else
            {
                Singleton<SubSkillUpgradeView>.Instance.InitOpenView(msg);
            }
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }

    void Fun_141_1(INetData receiveData)
    {
        SubjobInfoMsg_141_1 msg = new SubjobInfoMsg_141_1();
        msg.read(receiveData.GetMemoryStream());
        // Stored before the mode check, so the SkillInfo setter runs for every mode, including 3.
        Singleton<SubJobSkillModel>.Instance.SkillInfo = msg;

        //保存自己主副职业数据
        if (m_type == 3) return;

        // An empty list shows an error for modes 1 and 2; if the role skill learning view is open,
        // SkillMainView is also opened on its sub-job tab.
        if (msg.list.Count > 0)
        {
            if (m_type == 1)
            {
                Singleton<SubJobSkillModel>.Instance.UpdateMySubInfo(msg.list);
            }
            else if (m_type == 2)
            {
                // Only the first sub-job entry's product list is used.
                Singleton<SubJobSkillMakeModel>.Instance.UpdateMyFixedSkillList(msg.list[0].productList);
            }
        }
        else
        {
            ErrorCodeManager.ShowError("没有副职技能");
            if (Singleton<RoleSkillLearnView>.Instance.IsOpened)
            {
                Singleton<SkillMainView>.Instance.OpenView((int)SubViewType.SUB);
            }
        }
    }

    public void GetSubJobInfo(uint type)
    {
        // Set before sending so Fun_141_1 knows how to handle the reply.
        m_type = type;
        MemoryStream ms = Module_141.write_141_1();
        AppNet.gameNet.send(ms);
    }

    //请求副职升级
    public void UpgradeSkill(uint jobID, ushort skillID)
    {
        MemoryStream ms = Module_141.write_141_3(jobID, skillID);
        AppNet.gameNet.send(ms);
    }

    public void StudySkill(uint id)
    {
        MemoryStream ms = Module_141.write_141_2(id);
        AppNet.gameNet.send(ms);
    }

}
