/*
 * Client-side state of the hook helper, built around one cached info message. The first info
 * message replaces the cache. Later open, trial, close and toggle updates patch it in place and
 * are ignored while the cache is empty. Each change raises DataUpdate with UPDATE_INFO or
 * UPDATE_OPENSTATE for listeners. Queries derive the open state and remaining time from the cached
 * expiry and server time, and per-mode toggles from the cached key/value list.
 */
using System.Collections.Generic;
using Proto;
using PCustomDataType;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;

using com.game.vo;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class HookHelperModel : BaseMode<HookHelperModel>
{
    /// <summary> 更新挂机助手信息 </summary>
    public const int UPDATE_INFO = 255;
    /// <summary> 更新开启状态 </summary>
    public const int UPDATE_OPENSTATE = 254;

    public const uint buffId = 10051;
    public const uint openPriceId = 4883;

    private HelperInfoMsg_171_1 cacheData = null;
    /// <summary>
    /// Clearing drops the cache, so IsOpen and CD report closed until a new info message arrives.
    /// </summary>
    public override void Clear()
    {
        cacheData = null;
        base.Clear();
    }
    public int CD()
    {
        if (IsOpen())
        {
            // Remaining seconds until expiry, clamped at 0: lastTime 1000 with server time 940
            // gives 60.
            int timer = (int)cacheData.lastTime - ServerTime.Instance.Timestamp;
            return timer > 0 ? timer : 0;
        }
        return 0;
    }
    public bool IsOpen()
    {
        // Open requires state 1, a non-zero expiry and an expiry not yet passed. An expiry equal
        // to the current server time still counts as open.
        return cacheData!=null && cacheData.state == 1 && cacheData.lastTime != 0 && (int)cacheData.lastTime >= ServerTime.Instance.Timestamp;
    }

    public bool IsOpen(uint type, bool isPanelId = true)
    {
        if (IsOpen())
        {
            PKeyValue item = null;
            // With a panel id, the config whose act_id matches is found and its id is used as the
            // list key; without one, type is the key itself. A missing config or key counts as
            // off, and only a value of 1 counts as on.
            if (isPanelId)
            {
                SysHelper cfg = BaseDataMgr.instance.GetItem<SysHelper>(x => x.act_id == type);
                if (cfg == null)
                    return false;
                item = cacheData.list.Find(x => x.key == cfg.id);
            }
            else
            {
                item = cacheData.list.Find(x => x.key == type);
            }

            return (item != null ? item.val == 1 : false);
        }
        return false;
    }
    public bool FuncIsOpen()
    {
        return OpenLevelLimitManager.CheckOpenState(559,false);
    }

    public int GetCurTimes(uint pId)
    {
        SysHelper cfg = BaseDataMgr.instance.GetItem<SysHelper>(x => x.act_id == pId);
        if (cfg != null)
        {
            if (cfg.type == 1)
            {
                // For type 1 configs the count steps from num1 to num2 once the server has been
                // open more than cfg.time days. With time 7, day 7 gives num1 and day 8 gives
                // num2. Other types or a missing config give 1.
                if (Singleton<com.game.module.login.LoginMode>.Instance.serverOpenedDay > cfg.time)
                    return cfg.num2;
                return cfg.num1;
            }
        }
        return 1;
    }

    public int GetMinTimes(uint pId)
    {
        SysHelper cfg = BaseDataMgr.instance.GetItem<SysHelper>(x => x.act_id == pId);
        if (cfg != null)
        {
            if (cfg.type == 1)
            {
                // The minimum is num1 for type 1 configs and 1 otherwise.
                return cfg.num1;
            }
        }
        return 1;
    }

    #region 内部逻辑处理
    internal void UpdateMsg_171_1(HelperInfoMsg_171_1 msg)
    {
        cacheData = msg;
        DataUpdate(UPDATE_INFO);
    }
    internal void UpdateMsg_171_2(HelperOpenMsg_171_2 msg)
    {
        if(cacheData!=null)
        {
            // The message is chosen before the expiry is overwritten. So it reports a renewal if
            // the helper was still running, and a first opening otherwise.
            if(IsOpen())
            {
                MessageManager.Show("续费成功", MessageManager.ShowType.NORMAL);
            }
            else
            {
                MessageManager.Show("开通成功", MessageManager.ShowType.NORMAL);
            }
            
            cacheData.lastTime = msg.lastTime;
            cacheData.state = 1;
            DataUpdate(UPDATE_OPENSTATE);
        }
        
    }
    internal void UpdateMsg_171_3(ulong lastTime)
    {
        // A trial sets the new expiry and marks the helper as on.
        if(cacheData!=null)
        {
            cacheData.lastTime = lastTime;
            cacheData.state = 1;
            DataUpdate(UPDATE_OPENSTATE);            
        }       
    }
    internal void UpdateMsg_171_6(byte state)
    {
        if(cacheData!=null)
        {
            cacheData.state = state;
            DataUpdate(UPDATE_OPENSTATE);
        }       
    }
    internal void UpdateMsg_171_8(System.Collections.Generic.List<PKeyValue> pKeyValue)
    {
        // Entries are merged by key. An existing key takes the new value and an unknown key is
        // appended. Keys absent from the reply keep their values, and the reply's own entry
        // objects are what get added.
        if(cacheData!=null && cacheData.list!=null)
        {
            foreach(PKeyValue item in pKeyValue)
            {
                PKeyValue oldItem = cacheData.list.Find(x=>x.key==item.key);
                if(oldItem!=null)
                {
                    oldItem.val = item.val;
                }
                else
                {
                    cacheData.list.Add(item);
                }
            }
            DataUpdate(UPDATE_INFO);
        }
    } 
    #endregion
}
