/*
 * Keeps the last head icon list message from the server and keeps ShowTips in step with it.
 * UpdateHeadIconInfoList replaces the whole message, while UpdateFireOKHeadIcon and
 * UpdateCanFireHeadIcon change one entry's isActivation in place. Each of the three recomputes
 * ShowTips and raises UPDATE_HEADICON_INFOLIST. Until a list has arrived, the lookups return null
 * and the two single-entry updates do nothing.
 */
using Proto;
using PCustomDataType;
using System.Collections.Generic;
using com.game.module.test;
using com.game.Public.Message;

/// <summary>
/// 头像信息
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class RoleHeadIconModel : BaseMode<RoleHeadIconModel>
{
    /// <summary>
    /// 更新头像信息列表
    /// </summary>
    public const int UPDATE_HEADICON_INFOLIST = 0;
    /// <summary>
    /// 统一存储各个头像激活信息
    /// </summary>
    private SettingHeadInfoMsg_11_5 headIconInfo;

    public override void Clear()
    {
        base.Clear();
    }
    /// <summary>
    /// 获取头像列表
    /// </summary>
    /// <returns></returns>
    public List<PHeadActivation> GetHeadIconInfo()
    {
        // This returns the message's own list, so a caller that sorts it, as
        // RoleHeadSelectView.ShowList does, reorders the stored list too.
        return headIconInfo != null ? headIconInfo.activation : null;
    }
    /// <summary>
    /// 单个头像信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public PHeadActivation GetHeadIconInfo(uint id)
    {
        if (headIconInfo != null && headIconInfo.activation != null)
        {
            // Returns the first entry with this id, or null if there is none.
            return headIconInfo.activation.Find(x => x.id == id);
        }
        return null;
    }

    /// <summary>
    /// 重新计算Tips状态
    /// </summary>
    private void CalculateTipsState()
    {
        if (headIconInfo != null && headIconInfo.activation != null)
        {
            // ShowTips is true when at least one entry has isActivation 2 and isClose 0. For
            // example, entries (2, closed) and (0, open) give false, while adding (2, open) gives
            // true.
            ShowTips = headIconInfo.activation.Find(x => x.isActivation == 2 && x.isClose == 0) == null ? false : true;
        }
        else
        {
            ShowTips = false;
        }
    }

    /// <summary>
    /// 更新头像列表
    /// </summary>
    /// <param name="msg"></param>
    public void UpdateHeadIconInfoList(SettingHeadInfoMsg_11_5 msg)
    {
        // The message object is kept as is, not copied, so later in-place changes edit it.
        headIconInfo = msg;
        CalculateTipsState();
        DataUpdate(UPDATE_HEADICON_INFOLIST);
    }
    /// <summary>
    /// 激活成功 更新状态
    /// </summary>
    /// <param name="iconId"></param>
    public void UpdateFireOKHeadIcon(ushort iconId)
    {
        if (headIconInfo != null && headIconInfo.activation != null)
        {
            PHeadActivation info = headIconInfo.activation.Find(x => x.id == iconId);
            if (info != null)
            {
                // If iconId is not in the list, nothing is marked, but ShowTips is still
                // recomputed, the event raised and the success message shown.
                info.isActivation = 1;
            }
            CalculateTipsState();
            DataUpdate(UPDATE_HEADICON_INFOLIST);
            MessageManager.Show("激活成功", MessageManager.ShowType.NORMAL);
        }
    }
    /// <summary>
    /// 可激活
    /// </summary>
    /// <param name="iconId"></param>
    public void UpdateCanFireHeadIcon(ushort iconId)
    {
        if (headIconInfo != null && headIconInfo.activation != null)
        {
            PHeadActivation info = headIconInfo.activation.Find(x => x.id == iconId);
            if (info != null)
            {
                info.isActivation = 2;
            }
            CalculateTipsState();
            DataUpdate(UPDATE_HEADICON_INFOLIST);
        }
    }
}
