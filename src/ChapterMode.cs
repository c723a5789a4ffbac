using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using Proto;

/// <summary>
/// 章节(VIP)目标: the targets of the chapter being worked on (150_1). Code 1 is new target info,
/// 2 a target reward claimed (150_2), 3 a chapter activated (150_6).
/// </summary>
public class ChapterMode : BaseMode<ChapterMode>
{
    public const int UPDATE_INFO = 1;
    public const int UPDATE_GET_REWARD = 2;
    public const int UPDATE_ACTIVATE = 3;

    /// <summary>
    /// Set once the chapter view has been closed; the canBuy red dots stay off after that.
    /// </summary>
    public static bool isOpenView;

    public MainChapterInfoMsg_150_1 info = new MainChapterInfoMsg_150_1();

    /// <summary>
    /// 已领取的目标数
    /// </summary>
    public int overNum;

    /// <summary>
    /// 可领取的目标数
    /// </summary>
    public int canGetNum;

    /// <summary>
    /// Every target claimed: the chapter can be activated.
    /// </summary>
    public bool canGet;

    private List<SysChapterVo> _sysInfoList;

    public List<SysChapterVo> sysInfoList
    {
        get
        {
            if (_sysInfoList == null)
            {
                _sysInfoList = BaseDataMgr.instance.GetDataListByType<SysChapterVo>();
            }
            return _sysInfoList;
        }
    }

    public void UpdateInfo(MainChapterInfoMsg_150_1 msg)
    {
        info = msg;
        UpdateCount();
        DataUpdate(UPDATE_INFO);
    }

    /// <summary>
    /// The claimed target turns state 2.
    /// </summary>
    public void UpdateGetReward(ushort id)
    {
        PMainChapter target = info.list.Find(o => o.id == id);
        if (target != null)
        {
            target.state = 2;
        }
        UpdateCount();
        DataUpdate(UPDATE_GET_REWARD);
    }

    public void UpdateActivate()
    {
        DataUpdate(UPDATE_ACTIVATE);
    }

    private void UpdateCount()
    {
        overNum = info.list.FindAll(o => o.state == 2).Count;
        canGetNum = info.list.FindAll(o => o.state == 1).Count;
        canGet = info.list.Count > 0 && overNum == info.list.Count;
    }
}
