/*
 * Keeps the latest board message for each board type and supplies the text a board list shows: two
 * column headers and two values per entry, plus place icon names and job names. UpdateRankInfo
 * stores each message and notifies listeners with its type as the code, but holds type 0 back
 * until ten types are stored. The label methods switch on the same type constants, so a type
 * missing from a switch yields an empty list.
 */
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.module.test;
using Assets.Scripts.com.game.consts;
using Proto;

[System.Obsolete("废弃,新版 RankModel")]
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class TopListModel : BaseMode<TopListModel>
{
    /// <summary>
    /// Board type codes, used as dictionary keys and as notification codes; type 0 gets special
    /// handling in UpdateRankInfo.
    /// </summary>
    public const int UPDATE_DENGJI_INFO = 30001;
    public const int UPDATE_ZONGHE_INFO = 30002;

    public const int UPDATE_ZHANSHI_ZL_INFO = 30003;
    public const int UPDATE_FASHI_ZL_INFO = 30004;
    public const int UPDATE_GONGJIAN_ZL_INFO = 30007;
    public const int UPDATE_CHENGJIU_INFO = 30005;
    public const int UPDATE_JINENG_INFO = 30006;
    public const int UPDATE_CHONGWU_INFO = 30021;
    public const int UPDATE_YUYI_INFO = 30022;
    public const int UPDATE_ZUOQI_INFO = 30023;
    public const int UPDATE_JIAZU_INFO = 30031;
    public const int UPDATE_ALL_INFO = 0;

    /// <summary>
    /// Keyed by message type; a newer message of the same type replaces the older one.
    /// </summary>
    public Dictionary<uint, RankInfoMsg_20_1> dic_rankInfo = new Dictionary<uint, RankInfoMsg_20_1>();

    public TopListModel()
    {
    }

    /// <summary>
    /// 这里处理排行榜信息 目前只判断是不是初始化包 其他的就直接赋值
    /// </summary>
    /// <param name="msg"></param>
    public void UpdateRankInfo(RankInfoMsg_20_1 msg)
    {
        dic_rankInfo[msg.type] = new RankInfoMsg_20_1();
        dic_rankInfo[msg.type] = msg;
        //如果是初始请求 得要10个协议到达才更新view
        if ((msg.type == UPDATE_ALL_INFO) && dic_rankInfo.Keys.Count < 10)
        {
            return;
        }
        // The key count includes every stored type, type 0 among them. With type 0 and eight other
        // types stored there are nine keys, so type 0 is still held back; one more type makes ten,
        // and the next type 0 message notifies. Messages of any other type always notify.
        DataUpdateWithParam(msg.type, msg);
    }

    /// <summary>
    /// The general board and the three job combat-power boards share one header pair; any code not
    /// listed returns an empty list.
    /// </summary>
    public List<string> GetLabelName(int code)
    {
        List<string> labelList = new List<string>();
        switch (code)
        { 
            case UPDATE_ZUOQI_INFO:
                labelList = new List<string> { "坐骑数量", "坐骑等级" };
                return labelList;
            case UPDATE_ZONGHE_INFO:                
                labelList = new List<string> { "职业", "战力" };
                return labelList;
            case UPDATE_FASHI_ZL_INFO:
            case UPDATE_GONGJIAN_ZL_INFO:
            case UPDATE_ZHANSHI_ZL_INFO:
                labelList = new List<string> { "职业", "战力" };                
                return labelList;
            case UPDATE_YUYI_INFO:
                labelList = new List<string> { "拥有羽翼", "羽翼等级" };
                return labelList;
            case UPDATE_JINENG_INFO:
                labelList = new List<string> { "职业", "技能点数" };
                return labelList;
            case UPDATE_JIAZU_INFO:
                labelList = new List<string> { "家族名", "家族活跃度" };
                return labelList;
            case UPDATE_DENGJI_INFO:
                labelList = new List<string> { "职业", "等级" };
                return labelList;
            case UPDATE_CHONGWU_INFO:
                labelList = new List<string> { "宠物名字", "宠物战力" };
                return labelList;
            case UPDATE_CHENGJIU_INFO:
                labelList = new List<string> { "职业", "成就点数" };
                return labelList;
                
            default:
                break;
        }
        return labelList;
    }

    /// <summary>
    /// Job-based boards name the job through PlayerConst, while the wing and mount boards show the
    /// raw job number. The wing value joins data[0] and data[1], so 4 and 2 give 4阶2星. Unknown
    /// codes return an empty list.
    /// </summary>
    public List<string> GetLabelContent(int code, PCustomDataType.PRank rankInfo)
    {
        List<string> labelList = new List<string>();
        switch (code)
        {            
            case UPDATE_JIAZU_INFO:
                labelList = new List<string> { rankInfo.classify, rankInfo.data[0].ToString() };
                return labelList;
            case UPDATE_YUYI_INFO:
                labelList = new List<string> { rankInfo.job.ToString(), string.Format("{0}阶{1}星",rankInfo.data[0].ToString(),rankInfo.data[1].ToString()) };
                return labelList;
            case UPDATE_CHONGWU_INFO:
                labelList = new List<string> { rankInfo.classify.ToString(), rankInfo.data[0].ToString() };
                return labelList;
            case UPDATE_ZUOQI_INFO:
                labelList = new List<string> { rankInfo.job.ToString(), rankInfo.data[0].ToString() };
                return labelList;
            case UPDATE_ZONGHE_INFO:
            case UPDATE_FASHI_ZL_INFO:
            case UPDATE_GONGJIAN_ZL_INFO:
            case UPDATE_ZHANSHI_ZL_INFO:
            case UPDATE_DENGJI_INFO:
            case UPDATE_JINENG_INFO:
            case UPDATE_CHENGJIU_INFO:
                labelList = new List<string> { PlayerConst.GetJobName(rankInfo.job), rankInfo.data[0].ToString() };
                return labelList;
            default:
                break;
        }
        return labelList;
    }

    /// <summary>
    /// 获得等级或积分
    /// </summary>
    /// <param name="lvl">对应code的等级或积分(可能是该等级极限的积分)</param>
    /// <param name="type">排行榜类型</param>
    /// <returns></returns>
    public string GetLvlName(uint lvl, ushort type)
    {
        // The result does not depend on type; lvl is returned as its decimal text, so 120 gives
        // "120".
        return string.Empty + lvl;
    }

    /// <summary>
    /// 名次对应的图标名
    /// </summary>
    /// <param name="rank"></param>
    /// <returns></returns>
    public string GetRankName(uint rank)
    {
        // Only places 1 to 3 have an icon name; every other value, 0 included, gives an empty
        // string.
        switch (rank)
        {
            case 1:  //第一名
                return "icon_LVone";
            case 2:  //第二名
                return "icon_LVtwo";
            case 3:   //第三名
                return "icon_LVthree";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// 职业名字
    /// </summary>
    /// <param name="job"></param>
    /// <param name="changeJob">转职代码</param>
    /// <returns></returns>
    public string GetJobName(uint job, uint changeJob = 1)
    {
        // Jobs 1 to 3 have names; any other value gives an empty string.
        if (job == 1)
        {
            return "战士";
        }
        if (job == 2)
        {
            return "法师";
        }
        if (job == 3)
        {
            return "弓箭";
        }
        return string.Empty;
    }
}
