/*
 * Maps clip names to numeric action states and back, and builds the per-asset ARole tables from a
 * binary blob. initActData first parses the bytes into Vo objects, then rebuilds the static role
 * map that GetARole and ContainARole read. The predicates group state numbers into fight, common
 * attack, fishing, hit and run.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Proto;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class ActionMgr
{
    public const int STAND = 0, WALK = 1, UPJUMP = 114;
    /// <summary>
    /// Keyed by the asset name read from the blob.
    /// </summary>
    static Dictionary<string, ARole> roleList = new Dictionary<string, ARole>();
    /// <summary>
    /// Many names share a state; idle and ride idle variants are 0, and run variants are 1. The
    /// ride jump/fall names share 114, 115 and 117 with the plain ones.
    /// </summary>
    static Dictionary<string, int> ClipState = new Dictionary<string, int>()
    {
        {"idel", 0},
        {"run", 1},
        {"idel_city", 0},
        {"run_city", 1},
        {"ride_idel", 0},
        {"ride_run", 1},
        {"ride_idel1", 0},
        {"ride_run1", 1},
        {"ride_fall1", 115},
        {"ride_falling1", 117},
        {"ride_jump1", 114},
        {"ride_idel2", 0},
        {"ride_run2", 1},
        {"ride_fall2", 115},
        {"ride_falling2", 117},
        {"ride_jump2", 114},
        {"roll", 2},
        {"attack1", 3},
        {"attack12", 2003},
        {"attack2", 4},
        {"attack3", 5},
        {"attack4", 6},
        {"skill1", 7},
        {"skill2", 8},
        {"skill22", 2008},
        {"skill3", 9},
        {"skill4", 17},
        {"die", 11},
        {"hit", 10},
        {"hitfly", 14},
        {"victory", 18},
        {"float", 19},
        {"arder1", 30},
        {"wedding", 38},
        {"rest1", 111},
        {"rest2", 112},
        {"uishow", 113},
        {"bike_run", 1},
        {"bike_idel", 0},
        {"ride_marryrun", 1},
        {"ride_marry", 0},
        {"show", 100},
        {"jump", 114},
        {"fall", 115},
        {"climb", 116},
        {"falling", 117},
        {"ride_fall", 115},
        {"ride_falling", 117},
        {"ride_jump", 114},
        {"fish_idel", 123},
        {"fish_rod", 124},
        {"fishing", 125},
        {"fish_drag", 126},
        {"power", 127},
        {"show_idel1", 128},
        {"show_idel2", 129},
        {"catch", 132}, // 宠物捕捉
        {"sprint", 133}, // 冲刺
        {"idel_city1", 134},
        {"story_jump", 135} // 剧情专用跳跃
    };

    /// <summary>
    /// Inverse table with one canonical name per state, so GetAction(GetState("ride_idel")) returns
    /// "idel".
    /// </summary>
    static Dictionary<int, string> StateClip = new Dictionary<int, string>()
    {
        {0, "idel"},
        {1, "run"},
        {2, "roll"},
        {3, "attack1"},
        {2003, "attack12"},
        {4, "attack2"},
        {5, "attack3"},
        {6, "attack4"},
        {7, "skill1"},
        {8, "skill2"},
        {2008, "skill22"},
        {9, "skill3"},
        {17, "skill4"},
        {11, "die"},
        {10, "hit"},
        {14, "hitfly"},
        {18, "victory"},
        {19, "float"},
        {30, "arder1"},
        {38, "wedding"},
        {111, "rest1"},
        {112, "rest2"},
        {113, "uishow"},
        {100, "show"},
        {114, "jump"},
        {115, "fall"},
        {116, "climb"},
        {117, "falling"},
        {123, "fish_idel"},
        {124, "fish_rod"},
        {125, "fishing"},
        {126, "fish_drag"},
        {127, "power"},
        {128, "show_idel1"},
        {129, "show_idel2"},
        {132, "catch"},
        {133, "sprint"},
        {134, "idel_city1"},
        {135, "story_jump"}
    };

    /// <summary>
    /// Returns -1 for an unknown name; ReallyPlay relies on this to keep the previous state.
    /// </summary>
    public static int GetState(string actionName)
    {
        int state;
        if (ClipState.TryGetValue(actionName, out state))
        {
            return state;
        }
        return -1;
    }

    /// <summary>
    /// Returns null for a state with no canonical clip.
    /// </summary>
    public static string GetAction(int state)
    {
        string action;
        if (StateClip.TryGetValue(state, out action))
        {
            return action;
        }
        return null;
    }

    #region public method

    /// <summary>
    /// Layout: ushort function count and names, then ushort role count. Each role has a name and
    /// ushort state count. Each state has a name, ushort event count and events, each event being
    /// int time, int function index, int int-parameter, string, and bool with an optional
    /// ubyte/int/string check. A ushort count of transition checks follows each state's events.
    /// </summary>
    public static void initActData(byte[] data)
    {
        MemoryStream sr = new MemoryStream();
        sr.Write(data, 0, data.Length);

        sr.Position = 0;

        ActionDataVo actionDataVo = new ActionDataVo();
        //vo 数据分类解析
        actionDataVo.functionList = new List<string>();
        actionDataVo.roleList = new Dictionary<string, ARoleVo>();

        //1.动作列表
        ushort functionNum = proto_util.readUShort(sr);
        for (int i = 0; i < functionNum; i++)
        {
            string funcName = proto_util.readString(sr);
            actionDataVo.functionList.Add(funcName);
        }
        //2.角色列表
        ushort roleNum = proto_util.readUShort(sr);
        for (int i = 0; i < roleNum; i++)
        {
            ARoleVo arv = new ARoleVo();
            arv.Astates = new Dictionary<string, AStateVo>();
            arv.assetName = proto_util.readString(sr);
            // Add throws on a duplicate asset or state name; roleList is only cleared after
            // parsing, so a failed parse leaves the old roles in place.
            actionDataVo.roleList.Add(arv.assetName, arv);

            ushort aStateNum = proto_util.readUShort(sr);
            for (int j = 0; j < aStateNum; j++)
            {
                AStateVo asVo = new AStateVo();
                asVo.AEvents = new List<AEventVo>();
                asVo.AEventChanges = new List<AEventStateCheckVo>();

                asVo.name = proto_util.readString(sr);
                arv.Astates.Add(asVo.name, asVo);

                ushort aEventNum = proto_util.readUShort(sr);
                for (int k = 0; k < aEventNum; k++)
                {
                    AEventVo av = new AEventVo();
                    asVo.AEvents.Add(av);

                    // Example: a stored 50000 becomes 50 here and later 0.5 after the divide by
                    // 100.
                    av.time = (byte) (proto_util.readInt(sr)*0.001f);
                    av.functionIndex = proto_util.readInt(sr);
                    av.intParameter = proto_util.readInt(sr);
                    av.stringParameter = proto_util.readString(sr);
                    // An empty parameter is stored as null.
                    if (string.IsNullOrEmpty(av.stringParameter))
                    {
                        av.stringParameter = null;
                    }

                    // An event with a check is later turned into a CheckStateString call.
                    bool hasValue = proto_util.readBool(sr);
                    if (hasValue)
                    {
                        av.aEventChange = new AEventStateCheckVo();
                        av.aEventChange.eqType = (EqualsType) proto_util.readUByte(sr);
                        av.aEventChange.value = proto_util.readInt(sr);
                        av.aEventChange.actionId = proto_util.readString(sr);
                    }
                }

                // These checks become the state's AEventChanges used by PlayAnimation and
                // SetState.
                aEventNum = proto_util.readUShort(sr);
                for (int k = 0; k < aEventNum; k++)
                {
                    AEventStateCheckVo ac = new AEventStateCheckVo();
                    asVo.AEventChanges.Add(ac);
                    ac.eqType = (EqualsType) proto_util.readUByte(sr);
                    ac.value = proto_util.readInt(sr);
                    ac.actionId = proto_util.readString(sr);
                } //状态切换
            }
        }

        //开始初始化阶段
        roleList.Clear();

        //角色列表
        Dictionary<string, ARoleVo> curRoleList = actionDataVo.roleList;
        foreach (string roleKey in curRoleList.Keys)
        {
            ARoleVo rv = curRoleList[roleKey];
            ARole r = new ARole();
            r.id = roleKey;
            //状态列表
            Dictionary<string, AStateVo> curStateList = rv.Astates;
            foreach (string stateKey in curStateList.Keys)
            {
                AState s = new AState();
                AStateVo astateVo = curStateList[stateKey];
                s.name = astateVo.name;
                //事件列表
                foreach (AEventVo eVo in astateVo.AEvents)
                {
                    AEvent e = new AEvent();
                    // Clamped to 1; for example, a byte of 150 gives 1.5 and ends as 1.
                    e.time = eVo.time/100f;
                    if (e.time > 1)
                    {
                        e.time = 1;
                    }
                    e.intParameter = eVo.intParameter;
                    e.stringParameter = eVo.stringParameter;
                    if (eVo.aEventChange != null)
                    {
                        // Builds "Greater,0,run"; CheckStateString splits on commas and parses the
                        // enum by name, so the two formats must stay in step.
                        e.stringParameter = eVo.aEventChange.eqType + "," + eVo.aEventChange.value + "," +
                                            eVo.aEventChange.actionId;
                        //统一特殊处理checkState方法
                        e.functionName = "CheckStateString";
                    }
                    else
                    {
                        // functionIndex indexes the function list read first; an out-of-range
                        // index throws.
                        e.functionName = actionDataVo.functionList[eVo.functionIndex];
                    }

                    s.AEvents.Add(e);
                }
                //状态切换列表
                foreach (AEventStateCheckVo ec in astateVo.AEventChanges)
                {
                    // The same check objects are shared, not copied.
                    s.AEventChanges.Add(ec);
                }

                //添加动作
                r.Astates.Add(stateKey, s);
            }

            //添加角色
            roleList.Add(roleKey, r);
        }
    }

    public static ARole GetARole(string key)
    {
        ARole ar;
        // Returns null when the key is missing.
        roleList.TryGetValue(key, out ar);
        return ar;
    }

    public static bool ContainARole(string key)
    {
        return roleList.ContainsKey(key);
    }

    /// <summary>
    /// Fight states are attack1–4, skill1–3 (3 to 9), skill4 (17) and attack12 (2003).
    /// </summary>
    public static bool IsFightState(int state)
    {
        return (state >= 3 && state <= 9) || state == 17 || state == 2003;
    }

    /// <summary>
    /// 判断是否是普通攻击动作
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    public static bool IsCommonAttack(int state)
    {
        // Operator precedence groups this as (3..6) or 2003.
        return state >= 3 && state <= 6 || state == 2003;
    }

    public static bool IsFishState(int state)
    {
        return state >= 123 && state <= 126;
    }

    public static bool IsBeAttackState(int state)
    {
        // hit, hitfly and float.
        return state == 10 || state == 14 || state == 19;
    }

    /// <summary>
    /// 是否正常跑动状态
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    public static bool IsRunState(int state)
    {
        // run or climb.
        return state == 1 || state == 116;
    }

    #endregion
}
