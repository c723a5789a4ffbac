/*
 * Turns a task's trace string into on-screen text and into player movement or UI actions.
 * GetTraceInfo picks a trace from the task's status and the callers split it on '.'; the first
 * token is a kind code that selects a branch in GetTaskDescribe, which builds colour-tagged text,
 * and in OnTaskClick, which chooses local pathing, a cross-map route, a scene change, a view or a
 * teleport through FlayTo or FlayTo2. Static fields carry state between calls: monsterIndex
 * written onto the task while building text is reused when moving, _items and _isChangingBody hold
 * a pending escort route, and lastSpecialTaskId limits reopening the special view. GetTaskWeight
 * supplies the ordering used by the sort comparers and also fills TaskModel.takingList as it goes.
 */
using System;
using UnityEngine;
using com.game.vo;
using com.game.consts;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.module.map;
using com.game.module.test;
using com.game.module.NpcDialog;
using com.game.module.Alchemy;
using com.game.module.Guide;
using com.game.module.Mall;
using com.game.module.Experience;
using com.game.module.effect;
using com.game.module.main;
using com.game.autoroad;
using com.game.Public.Message;

using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Role;
using Com.Game.Module.Copy;

using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.effect;
using com.u3d.bases.consts;

using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.utils.Tile;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.main;
using Assets.Scripts.com.game.module.Shop;
using Assets.Scripts.com.game.module.SilkRoad;
using Assets.Scripts.com.game.module.Role.Goods;

using System.Text.RegularExpressions;
using System.Collections.Generic;
using com.game.module.GetTrumpEffectView;

namespace com.game.module.Task
{
	public class TaskUtil
	{
        public static FlayTaskVo taskFlyVo;
        private static bool _isChangingBody = false;

        private static TaskVo _taskVo;
        public static EventDelegate.Callback changeCallback;
        private static string[] _items;
        /// <summary>
        /// Written by AutoDoMainTask, and only after every one of its gates has passed.
        /// </summary>
        private static string taskKey;

        public static bool m_IsNoAutoTask = false;

        /// <summary>
        /// Set by DoTask just before OnTaskClick runs, so it holds the last task whose click got
        /// past DoTask's gates, even if OnTaskClick then refused it.
        /// </summary>
        public static TaskVo m_CurrTask;

        /// <summary>
        /// Scratch value used only inside one GetTaskWeight call; it is shared static state, so two
        /// calls must not interleave.
        /// </summary>
        private static int taskWeight;

        /// <summary>
        /// The first matching branch wins, so order matters: several subtypes return finished text
        /// at once, and the others fill items for the switch below. pre is the status-dependent
        /// prefix from GetTracePrefix. Some branches write back into taskVo (NpcTalkNum, ItemId,
        /// monsterIndex), and OnTaskClick later relies on those values.
        /// </summary>
        public static string GetTaskDescribe(TaskVo taskVo, string Color_format_prefix = null, string Color_format_TaskDescribe = null)
        {
            string trace;
            string description = string.Empty;
            string[] items;
            string pre = GetTracePrefix(taskVo);
            //目标描述读取
            trace = TaskUtil.GetTraceInfo(taskVo);
            // Subtype 21 while accepted skips trace parsing: Week tasks show accept_text and all
            // other types show com_text. Color_format_prefix, when given, must contain {0}, which
            // receives that text.
            if (taskVo.Statu == TaskStatu.StatuAccepted && taskVo.SysTaskVo.subType == 21)
            {
                if (taskVo.type == TaskType.Week)
                {
                    if (Color_format_prefix != null)
                    {
                        return string.Format(Color_format_prefix, taskVo.SysTaskVo.accept_text);
                    }
                    return taskVo.SysTaskVo.accept_text;
                }
                else
                {
                    if (Color_format_prefix != null)
                    {
                        return string.Format(Color_format_prefix, taskVo.SysTaskVo.com_text);
                    }
                    return taskVo.SysTaskVo.com_text;
                }
            }
            else if (taskVo.Statu == TaskStatu.StatuAccepted && taskVo.type == TaskType.Guild && taskVo.SysTaskVo.subType == 3)
            {
                //帮派赏金
                int[] req = StringUtils.GetArrayStringToInt(taskVo.SysTaskVo.req);
                // req parses to an item id followed by a count, so a req of [A, 3] gives pre + the
                // name of item A + "X3".
                return pre + GoodsConst.GetItemName((uint)req[0]) + "X" + req[1];
            }
            else if (taskVo.SysTaskVo.subType == 5)
            {
                //找Npc对话
                if (taskVo.Statu == TaskStatu.StatuFinished || taskVo.CanCommit)
                {
                    // Subtype 5 traces are comma-separated segments, one per NPC talk. Once the
                    // task is finished or committable, the index is reset to 0 so the first
                    // segment is shown. This is a write to taskVo, not only a read.
                    taskVo.NpcTalkNum = 0;
                }

                // Worked example: trace "n.1.2,n.3.4" with NpcTalkNum 1 gives items ["n","3","4"].
                // NpcTalkNum must stay below the segment count or the index throws.
                items = trace.Split(',')[taskVo.NpcTalkNum].Split('.');
            }
            else if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 1)
            {
                //带物品交任务
                items = trace.Split('.');
                // In this finished-with-item trace, items[1] holds the goods id whose name is
                // shown.
                var goodsVo = BaseDataMgr.instance.getGoodsVo(uint.Parse(items[1]));
                return pre + string.Format(LanguageManager.GetWord("TaskUtil_600"), goodsVo.name);
            }
            else if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 9)
            {
                //带怪物交任务
                return LanguageManager.GetWord("TaskUtil_1500");
            }
            else if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 10)
            {
                //交物品交任务
                return pre + LanguageManager.GetWord("TaskUtil_1600");
            }
            else if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 12)
            {
                //开启活动及签到
                return LanguageManager.GetWord("TaskUtil_1700");
            }
            else if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 13)
            {
                //完成与NPC对话
                SysNpcVo npcVo = BaseDataMgr.instance.GetNpcVoById(uint.Parse(taskVo.SysTaskVo.npcMid));
                return pre + string.Format(LanguageManager.GetWord("TaskUtil_1800"), npcVo.name);
            }
            else if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 20)
            {
                // The collection row is looked up by task id, not by any trace token.
                SysKillerCollectionVo vo = BaseDataMgr.instance.GetDataById<SysKillerCollectionVo>(taskVo.TaskId);
                return pre + string.Format(LanguageManager.GetWord("TaskUtil_3700"), vo.goods_name);
            }
            else if (taskVo.IsZhiXian && taskVo.type != TaskType.ZhiXian10)
            {
                //支线
                if (taskVo.CanCommit)
                {
                    return taskVo.SysTaskVo.uncom_text + LanguageManager.GetWord("TaskUtil_3500");
                }
                else
                {
                    return taskVo.SysTaskVo.uncom_text;
                }
            }
            else
            {
                items = trace.Split('.');
            }

            // Dispatches on the kind code. Most cases put pre in front of the detail text, but
            // "fbt" and "cj" return text with no prefix.
            switch (items[0])
            {
                case "t":
                    // Side effect: a collection trace stores the trap id (items[2]) into
                    // taskVo.ItemId.
                    taskVo.ItemId = int.Parse(items[2]);
                    description = pre + GetCollectionTaskDescribe(items, taskVo);
                    break;
                case "n":
                case "fn":
                    description = pre + GetFindNpcTaskDescribe(items);
                    break;
                case "tznpc":
                    // "tznpc" takes its NPC from the task row's npcMid, not from the trace tokens.
                    SysNpcVo npcVo = BaseDataMgr.instance.GetNpcVoById(uint.Parse(taskVo.SysTaskVo.npcMid));
                    description = pre + GetTzNpcTaskDescribe(npcVo.name);
                    break;
                case "protect":
                    description = pre + GetProtectTaskDescribe(items);
                    break;
                case "fb":
                    description = pre + GetFindCopyTaskDescribe(items);
                    break;
                case "fbt":
                    description = GetFindCopyTaskDescribe2(items);
                    break;
                case "fbjq":
                case "d":
                    description = pre + GetMapEnterTaskDescribe(items);
                    break;
                case "zs":
                    description = pre + GetFindFlowerzsTaskDescribe(items);
                    break;
                case "sd":
                    description = pre + GetFindFlowersdTaskDescribe(items, taskVo);
                    break;
                case "gm":
                    description = pre + GetFindGoodsTaskDescribe(items, taskVo);
                    break;
                case "hd":
                    description = pre + GetFindActivityTaskDescribe(items, taskVo);
                    break;
                case "sh":
                    description = pre + LanguageManager.GetWord("TaskUtil_1900");
                    break;
                case "cj":
                    description = LanguageManager.GetWord("TaskUtil_2000");
                    break;
                case "sr":
                    description = pre + getSilkRoadDesc(taskVo);
                    break;
                case "pfb":
                case "jfb":
                case "kfb":
                    description = pre + GetFindFbTaskDescribe(items, taskVo);
                    break;
                case "m":
                case "fm":
                    // The monster is drawn at random once here and kept on taskVo. OnTaskClick
                    // reads the same monsterIndex, so the path leads to the monster named in the
                    // text. items is cut down to one five-token group before the description is
                    // built.
                    taskVo.monsterIndex = SelectRandomMonsterIndex(items);
                    items = CreateNewItemByMonsterIndex(items, taskVo.monsterIndex);
                    description = pre + GetKillMonstTaskDescribe(items, taskVo);
                    // This checks the character length of the req string, not a count of entries.
                    // When it passes, the first value of the first parsed pair becomes ItemId.
                    if (taskVo.SysTaskVo.req.Length > 4)
                    {//表示需要特殊物品
                        taskVo.ItemId = StringUtils.GetArrayStringToInt2(taskVo.SysTaskVo.req)[0][0];
                    }
                    break;
                case "ts":
                    description = pre;
                    break;
                case "gd":
                // "gd" and any unknown kind code show only the prefix.
                default:
                    description = pre;
                    break;
            }
            return description;
        }
        private static string getSilkRoadDesc(TaskVo taskVo, string Color_format_TaskDescribe = null)
        {
            // Progress is shown as Num out of Sum through a localized format.
            return string.Format(LanguageManager.GetWord("TaskUtil_2100"), taskVo.Num, taskVo.Sum);
        }
        private static string GetFindNpcTaskDescribe(string[] items)
        {
            // items[2] is the NPC id. An unknown NPC yields an empty detail rather than an
            // exception.
            SysNpcVo npcVo = BaseDataMgr.instance.GetNpcVoById(uint.Parse(items[2]));
            if (npcVo == null) return string.Empty;
            return string.Format(" [00ff00]{0}[-]", npcVo.name);
        }
        private static string GetTzNpcTaskDescribe(string name)
        {
            return string.Format(" [00ff00]{0}[-]", name);
        }
        private static string GetChangeTaskDescribe(string[] items)
        {
            // Unlike the find-NPC case, this shape keeps the NPC id in items[3].
            SysNpcVo npcVo = BaseDataMgr.instance.GetNpcVoById(uint.Parse(items[3]));
            if (npcVo == null) return string.Empty;
            return string.Format("{0} [00ff00]{1}[-]", LanguageManager.GetWord("TaskUtil_100"), npcVo.name);
        }
        private static string GetProtectTaskDescribe(string[] items)
        {
            // Protect traces keep the escorted NPC id in items[1]; its name is shown in red.
            SysNpcVo npcVo = BaseDataMgr.instance.GetNpcVoById(uint.Parse(items[1]));
            if (npcVo == null) return string.Empty;
            return string.Format(" [fe0000]{0}[-]", npcVo.name);
        }
        private static string GetFindCopyTaskDescribe(string[] items)
        {
            SysMapVo copyVo = BaseDataMgr.instance.GetMapVo(uint.Parse(items[1]));
            return string.Format("{0} [00ff00]{1}[-]", LanguageManager.GetWord("TaskUtil_200"), copyVo.name);
        }
        private static string GetFindCopyTaskDescribe2(string[] items)
        {
            // Produces the same string as GetFindCopyTaskDescribe. It is used for "fbt", which
            // GetTaskDescribe shows with no prefix.
            SysMapVo copyVo = BaseDataMgr.instance.GetMapVo(uint.Parse(items[1]));
            return string.Format("{0} [00ff00]{1}[-]", LanguageManager.GetWord("TaskUtil_200"), copyVo.name);
        }
        private static string GetMapEnterTaskDescribe(string[] items)
        {
            // items[1] is a map id. A missing map row is not checked, so copyVo must exist.
            SysMapVo copyVo = BaseDataMgr.instance.GetMapVo(uint.Parse(items[1]));
            return string.Format(" [00ff00]{0}[-]", copyVo.name);
        }
        private static string GetFindFlowerzsTaskDescribe(string[] items)
        {
            SysItemVo flowerVo = BaseDataMgr.instance.getGoodsVo(uint.Parse(items[1]));
            return string.Format(" [fe0000]{0}[-]", flowerVo.name);
        }
        private static string GetFindFlowersdTaskDescribe(string[] items, TaskVo vo)
        {
            // Both the "zs" and "sd" traces keep a goods id in items[1].
            SysItemVo flowerVo = BaseDataMgr.instance.getGoodsVo(uint.Parse(items[1]));
            // Once committable, the goods name goes into a localized format instead of the plain
            // red name.
            if (vo.CanCommit)
            {
                return string.Format(LanguageManager.GetWord("TaskUtil_400"), flowerVo.name);
            }
            return string.Format(" [fe0000]{0}[-]", flowerVo.name);
        }
        private static string GetFindGoodsTaskDescribe(string[] items, TaskVo vo)
        {
            // items[1] may list one id or one id per job. With more than one entry the player's
            // job picks it: three ids and job 2 select the second.
            int[] itemList = StringUtils.GetStringToInt(items[1]);
            int index = 0;
            if (itemList.Length > 1)
                index += MeVo.instance.job - 1;
            uint itemId = (uint)itemList[index];
            string count = items[2];

            string gooodsName = string.Empty;
            // Equipment ids are named from the equipment table and all other ids from the goods
            // table.
            if (GoodsConst.IsEquip(itemId))
            {
                gooodsName = BaseDataMgr.instance.getEquipVo(itemId).name;
            }
            else
            {
                gooodsName = BaseDataMgr.instance.getGoodsVo(itemId).name;
            }
            // A finished task shows count/count. Otherwise it shows the live Num against the
            // required count from items[2].
            return string.Format(LanguageManager.GetWord("TaskUtil_700"), gooodsName, (vo.Statu == TaskStatu.StatuFinished ? count.ToString() : vo.Num.ToString()), count.ToString());
        }
        private static string GetFindActivityTaskDescribe(string[] items, TaskVo vo)
        {
            // items[1] is a guide-limit id; its name is shown with Num/Sum progress.
            SysGuideLimitVo guideLimit = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(uint.Parse(items[1]));
            return string.Format(" [ff0000]{0}({1}/{2})[-]", guideLimit.name, vo.Num, vo.Sum);
        }
        private static string GetKillMonstTaskDescribe(string[] items, TaskVo vo)
        {
            // Subtypes 20 and 3 take their progress name from other tables, and only the default
            // path reads the monster id in items[2].
            if (vo.SysTaskVo.subType == 20)
            {
                SysKillerCollectionVo cvo0 = BaseDataMgr.instance.GetDataById<SysKillerCollectionVo>(vo.TaskId);

                return string.Format(" [ff0000]{0}({1}/{2})[-]", cvo0.goods_name, vo.Num, vo.Sum);
            }
            else if (vo.SysTaskVo.subType == 3)
            {
                int[][] reqs = StringUtils.GetArrayStringToInt2(vo.SysTaskVo.req);
                //帮派赏金
                SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)reqs[0][0]);
                return string.Format(" [ff0000]{0}({1}/{2})[-]", item.name, vo.Num, vo.Sum);
            }
            SysMonsterVo monsterVo = BaseDataMgr.instance.getSysMonsterVo(uint.Parse(items[2]));
            // The target count is the second value of the first kill_monster pair: a kill_monster
            // parsing to [[M, 10]] with Num 4 shows "(4/10)". This format has a space before the
            // parenthesis, unlike the two branches above.
            return string.Format(" [ff0000]{0} ({1}/{2})[-]", monsterVo.name, vo.Num.ToString(), StringUtils.GetArrayStringToInt2(vo.SysTaskVo.kill_monster)[0][1]);
        }
        private static string GetCollectionTaskDescribe(string[] items, TaskVo vo)
        {
            // items[2] is a trap id. Progress uses Num and Sum, not the trap's own data.
            SysTrapVo trapVo = BaseDataMgr.instance.GetDataById<SysTrapVo>(uint.Parse(items[2]));

            return string.Format(LanguageManager.GetWord("TaskUtil_2500"), trapVo.name, vo.Num.ToString(), vo.Sum.ToString());
        }
        private static string GetFindFbTaskDescribe(string[] items, TaskVo vo)
        {
            string str = string.Empty;
            // Only "0", "1" and "2" map to words; any other value leaves str empty.
            switch (items[1])
            {
                case "0":
                    str = LanguageManager.GetWord("TaskUtil_1000");
                    break;
                case "1":
                    str = LanguageManager.GetWord("TaskUtil_1100");
                    break;
                case "2":
                    str = LanguageManager.GetWord("TaskUtil_1200");
                    break;
            }
            // Committable non-main tasks use one localized format, and every other case uses the
            // other.
            if (vo.type != TaskType.Main && vo.CanCommit)
            {
                return string.Format(LanguageManager.GetWord("TaskUtil_1300"), str);
            }
            else
            {
                return string.Format(LanguageManager.GetWord("TaskUtil_1400"), str);
            }
        }
        public static BaseDisplay GetTaskDisplay(string[] items)
        {
            // Maps a kind code to the live scene object for it. "fb" goes through
            // GetMapPointDisplay, which returns null, and every code not listed also gives null,
            // so callers fall back to coordinates or give up.
            switch (items[0])
            {
                case "n":
                case "fn":
                    return GetNpcDisplay(items);
                case "tznpc":
                    return GetServerNpc(items);
                case "fb":
                    return GetMapPointDisplay(items);
                case "t":
                    return GetTrapDisplay(items);
                default:
                    return null;
            }
        }
        private static NpcDisplay GetNpcDisplay(string[] items)
        {
            // items[2] is the NPC id; a non-numeric token throws on parse.
            uint npcId = UInt32.Parse(items[2]);
            return AppMap.Instance.GetNpcDisplay(npcId);
        }
        public static ServerNpcDisplay GetServerNpc(string[] items)
        {
            // The id is parsed to check it is numeric, then passed on as a string because server
            // NPCs are looked up by string key.
            uint npcid = UInt32.Parse(items[2]);
            return AppMap.Instance.GetServerNpc(npcid.ToString());
        }
        private static TrapDisplay GetTrapDisplay(string[] items)
        {
            // Trap ids are parsed as 64-bit, unlike the 32-bit NPC ids.
            ulong TrapId = UInt64.Parse(items[2]);
            return AppMap.Instance.GetTrapDisplay(TrapId);
        }

        private static MapPointDisplay GetMapPointDisplay(string[] items)
        {
            return null;
        }

        //返回目标描述（用于滚动条）
        public static string GetTraceInfo(TaskVo taskVo)
        {
            // A null task or task row gives an empty trace, which callers then split into a single
            // empty token.
            if (taskVo == null || taskVo.SysTaskVo == null)
            {
                return string.Empty;
            }

            string _trace = string.Empty;

            // Unaccepted uses trace_accept and finished uses trace_com. Accepted uses trace_com
            // when committable, npcTrace for subtype 13, and trace_uncom otherwise. Any other
            // status gives an empty string.
            switch (taskVo.Statu)
            {
                case TaskStatu.StatuUnAccept:
                    _trace = taskVo.SysTaskVo.trace_accept;
                    break;
                case TaskStatu.StatuAccepted:
                    if (taskVo.CanCommit)
                    {
                        _trace = taskVo.SysTaskVo.trace_com;
                    }
                    else if (taskVo.SysTaskVo.subType == 13)
                    {//和NPC对话特殊处理
                        _trace = taskVo.npcTrace;
                    }
                    else
                    {
                        _trace = taskVo.SysTaskVo.trace_uncom;
                    }
                    break;
                case TaskStatu.StatuFinished:
                    _trace = taskVo.SysTaskVo.trace_com;
                    break;
            }
            return _trace;
        }

        //返回目标描述前缀
        public static string GetTracePrefix(TaskVo taskVo)
        {
            // Uses the same status rules as GetTraceInfo, but picks the *_text fields and has no
            // subtype 13 case.
            if (taskVo == null || taskVo.SysTaskVo == null)
            {
                return string.Empty;
            }

            string _trace = string.Empty;

            switch (taskVo.Statu)
            {
                case TaskStatu.StatuUnAccept:
                    _trace = taskVo.SysTaskVo.accept_text;
                    break;
                case TaskStatu.StatuAccepted:
                    if (taskVo.CanCommit)
                    {
                        _trace = taskVo.SysTaskVo.com_text;
                    }
                    else
                    {
                        _trace = taskVo.SysTaskVo.uncom_text;
                    }
                    break;
                case TaskStatu.StatuFinished:
                    _trace = taskVo.SysTaskVo.com_text;
                    break;
            }
            return _trace;
        }


        public static int GetTaskTriggerType(TaskVo taskVo)
        {
            // Returns 2 only for an accepted task and 0 for every other status.
            int _triggerType = 0;

            if (taskVo.Statu == TaskStatu.StatuAccepted)
            {
                _triggerType = 2;
            }

            return _triggerType;
        }

        public static string GetTaskIsGuildFirst(TaskVo taskVo)
        {
            // Only an unaccepted guild-type task gets this fixed trace of the "n" kind; everything
            // else gets null.
            if (taskVo.SysTaskVo.type == (int)TaskType.Guild && taskVo.Statu == TaskStatu.StatuUnAccept)
            {
                return "n.10001.100101";
            }
            return null;
        }

        public static bool IsTaskGuildFirst(TaskVo taskVo)
        {
            // This also requires that no guild task has been done yet. As a side effect it sets
            // the dialog model's current NPC, the same id that appears as the third token of
            // GetTaskIsGuildFirst's trace.
            if (taskVo.SysTaskVo.type == (int)TaskType.Guild && taskVo.Statu == TaskStatu.StatuUnAccept && Singleton<TaskModel>.Instance.taskGuildCount == 0)
            {
                Singleton<NpcDialogModel>.Instance.CurrentNpcId = 100101;
                return true;
            }
            return false;
        }

        public static string GetNpcTalkAccept(SysTask task)
        {
            if (task == null) return string.Empty;
            // If either the second or third variant is "0" or empty, every job gets variant 1.
            // Otherwise job 1 to 3 picks its own line and any other job gets an empty string.
            if (task.talk_accept_2 == "0" || task.talk_accept_2 == string.Empty || task.talk_accept_3 == "0" || task.talk_accept_3 == string.Empty) return task.talk_accept_1;
            byte job = MeVo.instance.job;
            if (job == 1) return task.talk_accept_1;
            if (job == 2) return task.talk_accept_2;
            if (job == 3) return task.talk_accept_3;
            return string.Empty;
        }

        public static string GetNpcTalkComplete(SysTask task)
        {
            if (task == null) return string.Empty;
            // Uses the same job rules as GetNpcTalkAccept, applied to the completion lines.
            if (task.talk_com_2 == "0" || task.talk_com_2 == string.Empty || task.talk_com_3 == "0" || task.talk_com_3 == string.Empty) return task.talk_com_1;
            byte job = MeVo.instance.job;
            if (job == 1) return task.talk_com_1;
            if (job == 2) return task.talk_com_2;
            if (job == 3) return task.talk_com_3;
            return string.Empty;
        }

        public static string GetTaskTypeDesc(TaskType type, bool AddSuffix = true, bool addDesc = false)
        {
            string desc = string.Empty;

            // addDesc chooses between two word keys for each type; Main and Practice use the same
            // key either way. In the default branch only types that CheckIsZhiXian accepts get
            // text, and the rest stay empty.
            switch (type)
            {
                case TaskType.Main:
                    desc = addDesc ? LanguageManager.GetWord("TaskUtil_2600") : LanguageManager.GetWord("TaskUtil_2600");
                    break;
                case TaskType.Week:
                    desc = addDesc ? LanguageManager.GetWord("TaskUtil_2700") : LanguageManager.GetWord("TaskUtil_4100");
                    break;
                case TaskType.Guild:
				case TaskType.Guild1:
                case TaskType.Guild2:
                case TaskType.Guild3:
                    desc = addDesc ? LanguageManager.GetWord("TaskUtil_2800") : LanguageManager.GetWord("TaskUtil_4200");
                    break;
                case TaskType.Map:
                    desc = addDesc ? LanguageManager.GetWord("TaskUtil_2900") : LanguageManager.GetWord("TaskUtil_4300");
                    break;
                case TaskType.Practice:
                    desc = addDesc ? LanguageManager.GetWord("TaskUtil_3000") : LanguageManager.GetWord("TaskUtil_3000");
                    break;
                case TaskType.Exp:
                    desc = addDesc ? LanguageManager.GetWord("TaskUtil_3100") : LanguageManager.GetWord("TaskUtil_4400");
                    break;
                case TaskType.Reward:
                    desc = addDesc ? LanguageManager.GetWord("TaskUtil_3200") : LanguageManager.GetWord("TaskUtil_4500");
                    break;
                default:
                    if (TaskVo.CheckIsZhiXian((int)type))
                    {
                        desc = addDesc ? LanguageManager.GetWord("TaskUtil_3600") : LanguageManager.GetWord("TaskUtil_4700");
                    }
                    break;
            }
            // The suffix is appended even when desc is empty.
            return AddSuffix ? desc + LanguageManager.GetWord("TaskUtil_3400") : desc;
        }

        public static string GetTaskTypeDesc(TaskVo vo, bool AddSuffix = true, bool addDesc = false)
        {
            // Main, ZhiXian and chapter tasks show their own row name, with no type text or
            // counter.
            if (vo.type == TaskType.Main || vo.IsZhiXian || Singleton<TaskModel>.Instance.IsChapterTask((uint)vo.type))
            {
                return vo.SysTaskVo.name;
            }
            if (vo.taskCountInfo == null)
            {
                return GetTaskTypeDesc(vo.type, AddSuffix, addDesc);
            }
            // When count info exists, accepted out of total is appended in red, for example
            // "(2/5)".
            return GetTaskTypeDesc(vo.type, AddSuffix, addDesc) + string.Format("[ff0000]({0}/{1})", vo.taskCountInfo.accept, vo.taskCountInfo.total);
        }

        private static void CrossMapMove(string[] items, uint taskTargetMapId, TaskVo taskVo = null)
        {
            // Both flags are captured before the route starts because the arrival callback runs
            // later.
            bool isKillMonster = items[0] == "m" || items[0] == "fm";
            bool isSpecial = items[0] == "ts";
            //判断是否是寻路到怪物，或者是令牌栏使用
            RunPathVo target = null;
            // With five or more tokens, items[3] and items[4] are the target coordinates;
            // otherwise the route gets 0,0. items[2] is passed along as the target id and items[0]
            // as the kind.
            if (items.Length >= 5)
            {
                target = new RunPathVo(taskTargetMapId, float.Parse(items[3]), float.Parse(items[4]), items[2], items[0], 1, true);
            }
            else
            {
                target = new RunPathVo(taskTargetMapId, 0, 0, items[2], items[0], 1, true);
            }
            AutoRoad.intance.moveTo(target, delegate(BaseDisplay o)
            {
                // On arrival, monster traces turn on half AI, and "ts" traces may open the special
                // view. taskVo is dereferenced only in the "ts" case.
                if (isKillMonster)
                {
                    (o as MeDisplay).SetHalfAi(true);
                }
                else if (isSpecial)
                {
                    // A main task opens its special view only the first time it reaches the spot,
                    // while non-main tasks open it on every arrival.
                    if (taskVo.TaskId != lastSpecialTaskId || taskVo.type != TaskType.Main)
                    {
                        // show special ui
                        OnSpecial(taskVo);
                    }
                }
            }, true);
            // Flagged after moveTo has been called, so the flag stays set until the auto-road code
            // clears it.
            AutoRoad.intance.isRoading = true;
        }

        /// <summary>
        /// The last task id passed to OnSpecial; compared against it so the same main task does not
        /// reopen its special view.
        /// </summary>
        public static uint lastSpecialTaskId = 0;
        private static void OnSpecial(TaskVo taskVo)
        {
            // The id is recorded before the view opens, so a repeat arrival is suppressed even if
            // opening fails.
            lastSpecialTaskId = taskVo.TaskId;
            SysSpecialTaskVo vo = BaseDataMgr.instance.GetDataById<SysSpecialTaskVo>(taskVo.TaskId);
            Singleton<TaskSpecialView>.Instance.OpenView(vo);
        }

        //同地图元素任务处理，
        private static bool LocalMapMove(string[] items, TaskVo taskVo = null)
        {
            // With coordinates the method always returns true, walking to the live display if
            // there is one and to the tile point if not. Without coordinates it needs a live
            // display and returns false when there is none.
            if (items.Length >= 5)
            {
                bool isKillMonster = items[0] == "m" || items[0] == "fm";
                bool isSpecial = items[0] == "ts";

                // GetTaskDisplay returns null for "m", "fm" and "ts", so those kinds always walk
                // to the tile point and get the arrival callback.
                BaseDisplay bs = GetTaskDisplay(items);
                if (bs == null || bs.gameObject == null)
                {
                    //寻路到指定点
                    Vector3 target = TileConstant.ToPiexls(
                                    new Vector3(
                                    float.Parse(items[3]),
                                    float.Parse(items[4]),
                                    0));
                    // Tile coordinates are converted to world pixels first. The callback does the
                    // same monster and special-view work as CrossMapMove's.
                    AutoRoad.intance.MoveDislayToTarget(AppMap.Instance.me, target, 0, delegate(BaseDisplay o)
                    {
                        if (isKillMonster)
                        {
                            (o as MeDisplay).SetHalfAi(true);
                        }
                        else if (isSpecial)
                        {
                            if (taskVo.TaskId != lastSpecialTaskId || taskVo.type != TaskType.Main)
                            {
                                OnSpecial(taskVo);
                            }
                        }
                    });
                }
                else
                {
                    // Moving to an existing display passes no callback, so neither half AI nor the
                    // special view is triggered here.
                    AutoRoad.intance.moveTo(bs);
                }
                AutoRoad.intance.isRoading = true;
                return true;
            }
            else
            {
                BaseDisplay d = GetTaskDisplay(items);
                if (d == null)
                {
                    return false;
                }

                if (d.gameObject == null)
                {
                    return false;
                }

                AutoRoad.intance.moveTo(d);
                AutoRoad.intance.isRoading = true;
                return true;
            }
        }

        public static void ResetStatus()
        {
            // Clears the pending-escort flag so DoCreateProtectNpc can spawn an escort again.
            _isChangingBody = false;
        }

        //taskVo 为null表检查任务追踪
        public static bool IsChangeTask(TaskVo taskVo = null)
        {
            // While the player has a FollowLove, no task counts as a change task.
            if (MeVo.instance.FollowLove != null)
                return false;

            if (taskVo == null)
            {
                taskVo = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            }
            if (taskVo == null || taskVo.SysTaskVo == null)
            {
                return false;
            }
            // "change_accept" must be tested before the general "change" prefix, which it also
            // matches. Such tasks count only after they have been accepted.
            if (taskVo.SysTaskVo.change.StartsWith("change_accept"))
            {
                return taskVo.Statu != TaskStatu.StatuUnAccept;
            }
            return taskVo.SysTaskVo.change.StartsWith("change");
        }

        public static bool IsProtectTask()
        {
            TaskVo vo = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            if (vo == null) return false;
            // Judged from the current main task's trace for its present status.
            string _trace = TaskUtil.GetTraceInfo(vo);
            return _trace.StartsWith("protect");
        }

        private static bool CheckNeedProtect(MeDisplay me, uint npcId)
        {
            // 999999 is the id DoCreateProtectNpc gives its escort, so an existing one means no
            // second escort is made.
            if (AppMap.Instance.GetMonster(999999.ToString()) != null) return false;
            var targetNpc = AppMap.Instance.GetNpc(npcId.ToString());
            if (targetNpc == null) return true;
            // A new escort is needed when the target NPC is not in the scene or the player stands
            // more than 1.5 units from it.
            return Vector3.Distance(me.gameObject.transform.position, targetNpc.gameObject.transform.position) > 1.5f;
        }

        /// <summary>
        /// items arrive already rewritten by OnTaskClick: "protect.7.100.200" becomes
        /// ["n","100","200"] with npcId 7. So items[2] is the destination NPC checked by
        /// CheckNeedProtect, and npcId is the NPC spawned as the escort.
        /// </summary>
        public static void DoCreateProtectNpc(string[] items, string trace, uint npcId)
        {
            MeDisplay me = AppMap.Instance.me;
            // Does nothing while an escort is still being created, which stops double spawns from
            // repeated clicks.
            if (me == null || me.gameObject == null || _isChangingBody)
                return;

            if (CheckNeedProtect(me, uint.Parse(items[2])))
            {
                MonsterVo mon = new MonsterVo();
                mon.isProtectTaskNpc = true;
                mon.job = 10;
                mon.monsterId = npcId;
                // This fixed id is what CheckNeedProtect looks for. The escort is placed half a
                // unit off the player, with world z used as the map Y.
                mon.Id = 999999;
                mon.Name = "npc_" + npcId;
                mon.X = AppMap.Instance.me.gameObject.transform.position.x - 0.5f;
                mon.Y = AppMap.Instance.me.gameObject.transform.position.z + 0.5f;
                mon.CurHp = 100000;
                // The flag and the saved route stay set until LoadProtectNpcCallback or
                // ResetStatus clears them.
                _isChangingBody = true;
                _items = items;
                DisplayCreater.CreateNpcToMonster(mon, null, false, true);
            }
            else
            {
                // When no new escort is needed, the route starts at once.
                TaskUtil.DoMapMove(items);
            }
        }

        private static void LoadProtectNpcCallback(BaseDisplay display)
        {
            // Attaches the follow effect to the escort, resumes the route saved in _items, then
            // clears the pending flag.
            EffectMgr.Instance.CreateMainFollowEffect("999", display.gameObject, Vector3.zero, true, null);
            TaskUtil.DoMapMove(_items);
            _isChangingBody = false;
        }

        public static void CreateMoveTask(string[] items)
        {
            // Routes without a task, so no task-specific arrival action is tied to it.
            DoMapMove(items);
        }

        //去任务对应的地图
        private static void DoMapMove(string[] items, TaskVo taskVo = null)
        {
            // items[1] is the target map. The current map uses LocalMapMove and clears the
            // main-task guide flag, and any other map goes through CrossMapMove.
            uint targetMapId = uint.Parse(items[1]);
            //相同地图
            if (targetMapId == MapParser.Instance.MapId)
            {
                MapMode.Instance.NeedGuideMainTask = false;
                if (!LocalMapMove(items, taskVo))
                {
                    return;
                }
            }
            else
            {
                //去跨地图查找
                CrossMapMove(items, uint.Parse(items[1]), taskVo);
            }
        }

        public static void AutoTask(uint taskId, bool checkLv = true)
        {
            // Nothing happens while a guide or the change-job view is showing, or when the id
            // matches no task.
            if (Singleton<GuideModel>.Instance.IsShowGuide || Singleton<global::ChangeJobSucceedView>.Instance.IsOpened) return;
            TaskVo vo = Singleton<TaskModel>.Instance.GetTaskVoById(taskId);
            if (vo != null)
            {
                // A committable subtype 3 task closes the shop view first. This runs before the
                // TaskDrawView check, so the shop closes even when the task does not run.
                if (vo.SysTaskVo.subType == 3 && vo.CanCommit)
                {
                    Singleton<ShopView>.Instance.CloseView();
                }
                if (Singleton<TaskDrawView>.Instance.IsOpened) return;
                DoTask(vo);
            }
        }

        public static string GetTaskKey(TaskVo vo)
        {
            // Joins id, status name and commit flag, for example "12_StatuAccepted_True".
            string key = vo.TaskId + "_" + vo.Statu + "_" + vo.CanCommit;
            return key;
        }

        /// <summary>
        /// 主线支线自动任务
        /// </summary>
        public static bool AutoDoMainTask(TaskVo vo, string key)
        {
            // Auto-running stops while the chapter view, a function-open sequence, a story or a
            // guide is active. taskKey is written only after all of these checks pass.
            if (Singleton<global::ChapterView>.Instance.IsOpened)
                return false;
            
            if (FunOpenMgr.Instance.IsRunning) return false;
            if (MapMode.InStory)
                return false;
            if (Singleton<GuideModel>.Instance.IsShowGuide)
                return false;
            taskKey = key;
            return DoTask(vo);
        }

        public static TaskVo GetRunningMainTask()
        {
            // Returns the first Main task in navigator order, or null if there is no list or no
            // main task.
            List<TaskVo> taskNavigatorList = Singleton<TaskModel>.Instance.GetTaskNavigatorList();
            if (taskNavigatorList == null)
                return null;
            foreach (var v in taskNavigatorList)
            {
                if (v.type == TaskType.Main)
                    return v;
            }
            return null;
        }

        public static bool DoTask(TaskVo vo)
        {
            // Blocked while a guide or the skill-open view is showing, and while the treasure view
            // is open so a click does not close it.
            if (Singleton<GuideModel>.Instance.IsShowGuide || Singleton<Com.Game.Module.Role.SkillOpenView>.Instance.IsOpened)
                return false;
            //如果正在获取符文， 不触发点击任务使得获得符文界面关闭
            if (CommonGetTreasureView.Instance.IsOpened) return false;
			
            m_CurrTask = vo;

            return OnTaskClick(vo);
        }

        public static bool ShowFlyShoe(TaskVo taskVo)
        {
            // Only Main and Week tasks can show the teleport option.
            if (taskVo.type != TaskType.Main && taskVo.type != TaskType.Week)
                return false;
            string _trace = TaskUtil.GetTraceInfo(taskVo);
            string[] items = _trace.Split('.');

            switch (items[0])
            {
                case "n":
                case "m":
                case "t":
                case "tznpc":
                case "ts":
                    return true;
                case "gm":
                    // A long items[1] is read as a bracketed id list and its first id decides:
                    // "[1001,1002,1003]" splits to "1001". Short values show the option only once
                    // the task is finished.
                    if (items[1].Length > 10)
                        return GoodsConst.IsEquip(uint.Parse(items[1].Split('[')[1].Split(',')[0]));
                    return taskVo.Statu == TaskStatu.StatuFinished;
                default:
                    return false;
            }
        }

        public static void OnFlyToTask(TaskVo taskVo)
        {
            // Teleporting is skipped for a null task or while a scene change is under way.
            if (taskVo == null || MapMode.Instance.IsChangingScene)
                return;

            string _trace = TaskUtil.GetTraceInfo(taskVo);
            if (taskVo.SysTaskVo.subType == 5)
            {
                // Subtype 5 uses the current talk segment, as in GetTaskDescribe.
                _trace = TaskUtil.GetTraceInfo(taskVo).Split(',')[taskVo.NpcTalkNum];
            }
            string[] items = _trace.Split('.');

            switch (items[0])
            {
                case "n":
                case "fn":
                case "fm":
                case "m":
                case "t":
                case "tznpc":
                case "ts":
                    // FlayTo2 is used for "fn", for "fm" off the current map, and for two
                    // level-bounded groups (a task id range and Exp-type tasks) when items[1] is
                    // another map. Every other case uses FlayTo.
                    if ((taskVo.TaskId >= 100035 && taskVo.TaskId <= 100074 && MeVo.instance.Level >= 26 && MeVo.instance.Level <= 60 &&
                        MeVo.instance.mapId != uint.Parse(items[1]))
                        || (taskVo.SysTaskVo.type == (int)TaskType.Exp && MeVo.instance.Level >= 40 && MeVo.instance.Level <= 60 &&
                        MeVo.instance.mapId != uint.Parse(items[1]))
                        || (items[0] == "fn" || (items[0] == "fm" && MeVo.instance.mapId != uint.Parse(items[1]))))
                    {
                        FlayTo2(items, false, taskVo);
                    }
                    else
                    {
                        FlayTo(items, false, taskVo);
                    }
                    break;
                case "gm":
                    // "gm" teleports with this fixed "n" trace instead of the task's own. Because
                    // items[0] is "gm" here, the "fn" and "fm" tests below cannot pass.
                    string[] virtualItem = new string[] { "n", "10000", "100115" };
                    if ((taskVo.TaskId >= 100035 && taskVo.TaskId <= 100074 && MeVo.instance.Level >= 26 && MeVo.instance.Level <= 60 &&
                        MeVo.instance.mapId != uint.Parse(items[1]))
                        || (taskVo.SysTaskVo.type == (int)TaskType.Exp && MeVo.instance.Level >= 40 && MeVo.instance.Level <= 60 &&
                        MeVo.instance.mapId != uint.Parse(items[1]))
                        || (items[0] == "fn" || (items[0] == "fm" && MeVo.instance.mapId != uint.Parse(items[1]))))
                    {
                        FlayTo2(virtualItem, false, taskVo);
                    }
                    else
                    {
                        FlayTo(virtualItem, false, taskVo);
                    }
                    break;
                default:
                    break;
            }
        }

        public static void FlayTo(string[] items, bool justShow, TaskVo taskVo = null)
        {
            ushort x = 0;
            ushort y = 0;
            uint mapId = uint.Parse(items[1]);

            // Without coordinates only "n" and "t" can be resolved; every other kind returns
            // without flying.
            if (items.Length < 5)
            {//表示没有坐标
                switch (items[0])
                {
                    case "n":
                    case "t":
                        break;
                    default:
                        return;
                }
                SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
                if (mapVo == null || string.IsNullOrEmpty(mapVo.resource))
                {
                    return;
                }
                // The map's resource field is parsed and its first value selects the map data
                // searched below.
                int[][] ints = StringUtils.GetArrayStringToInt2(mapVo.resource);

                if (ints == null || ints.Length == 0)
                {
                    return;
                }

                MapDataVo mapdata = BaseDataMgr.instance.GetMapDataVo((uint)ints[0][0]);

                if (mapdata == null || mapdata.elements.Length == 0)
                {
                    return;
                }

                int id = int.Parse(items[2]);
                switch (items[0])
                {
                    case "n"://检测transport
                        // For "n", the first element with itemType 4 and a matching id supplies
                        // the tile coordinates.
                        foreach (MapElementVo vo in mapdata.elements)
                        {
                            if (vo.itemType == 4 && vo.id == id)
                            {
                                x = (ushort)vo.tx;
                                y = (ushort)vo.ty;
                                break;
                            }
                        }
                        break;
                    case "t":
                        // For "t", memo is read as [id, x, y] entries with no break, so the last
                        // matching entry wins. If nothing matches, x and y stay 0.
                        int[][] array = StringUtils.GetArrayStringToInt2(mapVo.memo);
                        foreach (var v in array)
                        {
                            if (v[0] == id)
                            {
                                x = (ushort)v[1];
                                y = (ushort)v[2];
                            }
                        }
                        break;
                    default:
                        return;
                }
            }
            else
            {
                x = ushort.Parse(items[3]);
                y = ushort.Parse(items[4]);
            }

            // justShow only previews the route in the bottom view. A real teleport is skipped
            // while the player is following a team.
            if (justShow)
            {
                //显示传送轨迹
                Singleton<MainBottomView>.Instance.ShowAutoRoad(mapId, x, y, true, taskVo);
            }
            else
            {
                //组队传送检查
                if (MeVo.instance.CheckTeamFollowState())
                    return;
                MapControl.Instance.FlyToMap(mapId, x, y, true, taskVo);
            }
        }

        public static void FlayTo2(string[] items, bool Waiting, TaskVo taskVo = null)
        {
            ushort x = 0;
            ushort y = 0;
            uint mapId = uint.Parse(items[1]);

            // Follows FlayTo's lookup but also accepts "fn", has no preview mode, and passes
            // Waiting on to FlayToMap2.
            if (items.Length < 5)
            {//表示没有坐标
                switch (items[0])
                {
                    case "n":
                    case "fn":
                    case "t":
                        break;
                    default:
                        return;
                }
                SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
                if (mapVo == null || string.IsNullOrEmpty(mapVo.resource))
                {
                    return;
                }
                int[][] ints = StringUtils.GetArrayStringToInt2(mapVo.resource);

                if (ints == null || ints.Length == 0)
                {
                    return;
                }

                MapDataVo mapdata = BaseDataMgr.instance.GetMapDataVo((uint)ints[0][0]);

                if (mapdata == null || mapdata.elements.Length == 0)
                {
                    return;
                }

                int id = int.Parse(items[2]);
                switch (items[0])
                {
                    case "n":
                    case "fn":
                        foreach (MapElementVo vo in mapdata.elements)
                        {
                            if (vo.itemType == 4 && vo.id == id)
                            {
                                x = (ushort)vo.tx;
                                y = (ushort)vo.ty;
                                break;
                            }
                        }
                        break;
                    case "t":
                        // For "t", the last matching memo entry wins here too, and a missing id
                        // leaves 0,0.
                        int[][] array = StringUtils.GetArrayStringToInt2(mapVo.memo);
                        foreach (var v in array)
                        {
                            if (v[0] == id)
                            {
                                x = (ushort)v[1];
                                y = (ushort)v[2];
                            }
                        }
                        break;
                    default:
                        return;
                }
            }
            else
            {
                x = ushort.Parse(items[3]);
                y = ushort.Parse(items[4]);
            }

            //组队传送检查
            if (MeVo.instance.CheckTeamFollowState())
                return;
            MapControl.Instance.FlyToMap2(mapId, x, y, true, Waiting, taskVo);
        }

        //任务执行相关
        static bool OnTaskClick(TaskVo taskVo, bool isCanMove = true)
        {
            // Any pending click handler is removed before the checks, even if the click is then
            // refused. The return value is true when the click was handled, including redirects
            // such as team follow or the level panel, and false when it was blocked.
            ClickEventHandler.RemoveClicker();
            if (AppMap.Instance.me == null) return false;
            if (!AppMap.Instance.me.CanOperate()) return false;
            if (taskVo == null || MapMode.Instance.IsChangingScene) return false;

            //如果是组队状态，点击直接传回队长
            if (MeVo.instance.CheckTeamFollowState())
                return true;

            //新手任务
            if (taskVo.TaskId == 281)
            {
                // isCanMove false refuses every branch that would move the player or switch the
                // screen.
                if (!isCanMove) return false;
                UIGuideConst.openByUIGuideID((int)taskVo.TaskId);
                return true;
            }

            //每日任务
            if (Singleton<TaskModel>.Instance.dailyTaskIdList.Contains(taskVo.TaskId))
            {
                // Daily tasks open their experience entry instead of parsing a trace.
                if (!isCanMove) return false;
                Singleton<ExperienceMode>.Instance.OpenExperieItem((int)taskVo.TaskId);
                return true;
            }

            if (taskVo.SysTaskVo == null)
            {
                return true;
            }

            //等级太低
            int level = taskVo.SysTaskVo.level != "[]" ? StringUtils.GetStringToInt(taskVo.SysTaskVo.level)[0] : 1;
            // A level of "[]" means no requirement (treated as 1); otherwise the first listed
            // value is compared with the player's level.
            if (level > MeVo.instance.Level)
            {
                Singleton<NeedLevelUpPanel>.Instance.ShowPanel(level);
                return true;
            }

            //没有帮派，请求打开帮派窗口
            if (taskVo.type == TaskType.Guild && MeVo.instance.guildId == 0)
            {
                UIGuideConst.openByUIGuideID(7);
                return true;
            }

            // auto_com is read from a fresh row lookup. Subtypes 3, 5 and 12 are never committed
            // here; they fall through to normal routing.
            if (BaseDataMgr.instance.GetSysTaskVo(taskVo.TaskId).auto_com)
            {
                if (taskVo.CanCommit && taskVo.SysTaskVo.subType != 3 && taskVo.SysTaskVo.subType != 5 && taskVo.SysTaskVo.subType != 12)
                {//自动完成
                    Singleton<TaskModel>.Instance.CommitTask(taskVo.TaskId);
                    return true;
                }
            }

            string _trace = TaskUtil.GetTraceInfo(taskVo);
            if (taskVo.SysTaskVo.subType == 5)
            {
                // Subtype 5 routes to the current talk segment only.
                _trace = TaskUtil.GetTraceInfo(taskVo).Split(',')[taskVo.NpcTalkNum];
            }
            string[] items = _trace.Split('.');
            // Half AI is switched off before routing and switched back on only for monster kinds,
            // here or in the arrival callbacks.
            AppMap.Instance.me.SetHalfAi(false);

            switch (items[0])
            {
                case "n":
                case "fn":
                case "m":
                case "fm":
                case "t":
                case "tznpc":
                case "ts":
                    if (!isCanMove) return false;
                    // "m" needs five or more tokens, while "fm" is always cut to one group using
                    // the monsterIndex GetTaskDescribe stored. The Vector3 carries x and y from
                    // the trace and the map id in z.
                    if ((items.Length >= 5 && items[0] == "m") || (items[0] == "fm"))
                    {
                        items = TaskUtil.CreateNewItemByMonsterIndex(items, taskVo.monsterIndex);
                        AppMap.Instance.me.SetTaskMonster(new TaskMonsterVo(taskVo.TaskId, uint.Parse(items[2]), new Vector3(float.Parse(items[3]), float.Parse(items[4]), uint.Parse(items[1]))));
                        if (MeVo.instance.Level >= 8)
                        {
                            AppMap.Instance.me.SetHalfAi(true);
                        }
                    }

                    //不在同个地图
                    if (MapParser.Instance.MapId != uint.Parse(items[1]))
                    {
                        // "fn", "fm" and "t" change scene directly and walk locally once loading
                        // finishes; every other kind walks a cross-map route.
                        if (items[0] == "fn" || items[0] == "fm" || items[0] == "t")
                        {
                            MapMode.Instance.changeScene(uint.Parse(items[1]), true, 0, 0, 0, delegate()
                            {
                                MapMode.Instance.NeedGuideMainTask = false;
                                LocalMapMove(items, taskVo);
                            }, false, true, true);
                        }
                        else
                            CrossMapMove(items, uint.Parse(items[1]), taskVo);
                    }
                    else
                    {
                        MapMode.Instance.NeedGuideMainTask = false;
                        LocalMapMove(items, taskVo);
                    }
                    break;
                case "d":
                case "fbjq"://副本进去
                    {
                        if (!isCanMove) return false;
                        uint mapId = uint.Parse(items[1]);
                        if (!MapMode.Instance.IsChangingScene)
                        {
                            // No callback is passed, so the player lands in the scene without
                            // further pathing.
                            MapMode.Instance.changeScene(mapId, true, 0, 0, 0, null, false, false, true);
                        }
                        break;
                    }
				
				case "protect":
                    if (!isCanMove) return false;
                    //还原_trace之前的信息
                    uint protectedNpcId = uint.Parse(items[1]);
                    // Removes the "protect.<id>" head: "protect.7.100.200" becomes "n.100.200",
                    // while protectedNpcId keeps 7.
                    _trace = Regex.Replace(_trace, @"protect\.[0-9]+", "n");
                    items = _trace.Split('.');
                    TaskUtil.DoCreateProtectNpc(items, _trace, protectedNpcId);
                    break;
                case "fb":
                    //剧情副本
                    MapMode.Instance.NeedGuideMainTask = true;
                    uint fbId = uint.Parse(items[1]);
                    Singleton<CopyControl>.Instance.RunAndOpenCopy(fbId, false, true);
                    break;
                case "fbt"://切换场景不寻路直接过去
                    {
                        if (!isCanMove) return false;
                        // A story in progress refuses the scene switch.
                        if (MapMode.InStory)
                        {
                            return false;
                        }
                        uint scenceId = uint.Parse(items[1]);
                        MapMode.Instance.changeScene(scenceId, true, 0, 0, 0, null, false, false, true);
                    }
						break;
                case "hd"://打开活动窗口
						// items[1] is used directly as a UI guide id.
						UIGuideConst.openByUIGuideID(int.Parse(items[1]));
						break;
                case "qh"://打开强化窗口
                    Singleton<AlchemyView>.Instance.OpenStrengthenView(int.Parse(items[1]));
                    break;
                case "zs"://同屏显示送花指引
                    MessageManager.Show(global::LanguageManager.GetWord("TaskNavigator_600"));
                    break;
                case "sd"://同屏显示撒币指引
                    MessageManager.Show(global::LanguageManager.GetWord("TaskNavigator_700"));
                    break;
                case "sh":
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.HotSell, StoreShopConst.StoreType.SHOPTYPE_GERNAL);
                    break;
                case "pfb":
						Singleton<CopyControl>.Instance.RunAndOpenCopy(CopyType.Single);
						break;
                case "jfb":
						Singleton<CopyControl>.Instance.RunAndOpenCopy(CopyType.Group);
						break;
                case "kfb":
						Singleton<CopyControl>.Instance.RunAndOpenCopy(CopyType.TeamEntry);
						break;
                case "c":
						int uiId = int.Parse(items[1]);
						// This one id opens the daily-task subview with the row's dailyact_id; any
						// other id is opened as a UI guide.
						if (uiId == 431)
						{
                            Singleton<ExperienceView>.Instance.OpenSubView(ExperienceView.SubViewType.DailyTask, taskVo.SysTaskVo.dailyact_id);
						}
						else
						{
							UIGuideConst.openByUIGuideID(uiId);
						}
						break;
                case "gd"://打开指引
                    // Skipped while the new-items alert is open, but the click still returns true.
                    if (Singleton<CommonNewItemsAlertView>.Instance.IsOpened)
                    {
                        break;
                    }
                    GuideScriptManager.Instance.BeginScript(int.Parse(items[1]));
                    break;
                case "gm":
                    //获得物品
                    int[] itemList = StringUtils.GetStringToInt(items[1]);
                    // The item is picked by job the same way GetFindGoodsTaskDescribe picks it.
                    int index = 0;
                    if (itemList.Length > 1)
                        index += MeVo.instance.job - 1;
                    uint itemId = (uint)itemList[index];
                    SysGuideProduct goodsGuide = BaseDataMgr.instance.GetDataById<SysGuideProduct>(itemId);
                    if (goodsGuide != null)
                    {
                        int[] guideTo = StringUtils.GetArrayStringToInt(goodsGuide.guide_to);
                        // Only a guide_to with more than one value and 155 first sends the player
                        // to the shop NPC with the item and count preset. items[2] is parsed as a
                        // byte, so counts above 255 throw.
                        if (guideTo.Length > 1 && guideTo[0] == 155)
                        {
                            Singleton<ShopView>.Instance.BuyItem = itemId;
                            Singleton<ShopView>.Instance.BuyCount = byte.Parse(items[2]);
                            AutoRoad.intance.MoveToNpc(100115, true);
                        }
                        else
                        {
                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(itemId);
                        }
                    }
                    else
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(itemId);
                    }
                    break;
                case "sr":
                    {
                        SilkRoadControl.Instance.GetInfo(MeVo.instance.Id, 1);
                        break;
                    }
            }
            // Kinds with no case here, such as "cj", "tznpc" handled above, or unknown codes,
            // still report the click as handled.
            return true;
        }

        /// <summary>
		/// 根据传入的任务数据，随机一个怪物
		/// </summary>
		/// <param name="item"></param>
		/// <returns>怪物编号（1开始）</returns>
		private static int SelectRandomMonsterIndex(string[] item)
        {
            // Groups are three tokens after kind and map. An 8-token trace has (8-2)/3 = 2 groups,
            // and Range(1, 3) - 1 gives 0 or 1, because Unity's integer Range excludes its upper
            // bound. The returned index starts at 0, and one group or fewer always gives 0.
            int count = (item.Length - 2) / 3;
            int index = 0;
            if (count > 1)
            {
                index = UnityEngine.Random.Range(1, count + 1) - 1;
            }
            return index;
        }

        /// <summary>
		/// 根据选择的怪物编号构建新的string数组
		/// </summary>
		/// <param name="item"></param>
		/// <param name="monsterIndex">怪物编号（1开始）</param>
		/// <returns></returns>
		private static string[] CreateNewItemByMonsterIndex(string[] item, int monsterIndex)
        {
            // Group i starts at token 2 + 3i: index 1 on an 8-token trace keeps kind, map and
            // tokens 5 to 7.
            int baseIndex = monsterIndex * 3;
            return new string[] { item[0], item[1], item[2 + baseIndex], item[3 + baseIndex], item[4 + baseIndex] };
        }

        //不包括等级限制
        public static int TaskListSort__(TaskVo vo, TaskVo vo2)
        {
            // Main tasks go first, committable tasks next, and then lower GetTaskWeight comes
            // first.
            if (vo.type == TaskType.Main)
                return -1;
            if (vo2.type == TaskType.Main)
                return 1;

            if (vo.CanCommit && !vo2.CanCommit)
                return -1;
            if (!vo.CanCommit && vo2.CanCommit)
                return 1;
            return GetTaskWeight(vo) - GetTaskWeight(vo2);
        }

        public static int TaskListSort(TaskVo vo, TaskVo vo2)
        {
            // Ascending by weight, so lower weights sort first. GetTaskWeight also adds to
            // takingList, so sorting is not free of side effects.
            return GetTaskWeight(vo) - GetTaskWeight(vo2);
        }

        public static int GetTaskWeight(TaskVo vo)
        {
            // The checks run in order and the first match wins: Main, two fixed task ids, daily
            // tasks, team, change-job, type 1000 and above, other non-ZhiXian types, and finally
            // ZhiXian tasks at 101 or 102.
            if (vo.type == TaskType.Main)
                return -100;
            if (vo.TaskId == uint.MaxValue)
            {
                return 100;
            }
            if (vo.TaskId == 319)
            {
                return 101;
            }
            //体验任务
            if (Singleton<TaskModel>.Instance.dailyTaskIdList.Contains(vo.TaskId))
            {
                // Daily tasks use their configured order, lowered by 50 once the experience model
                // has info for them, and such tasks are added to takingList once.
                taskWeight = vo.sysDailyTaskVo.order;
                if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey(vo.TaskId))
                {
                    taskWeight -= 50;
                    if (!Singleton<TaskModel>.Instance.takingList.Contains(vo))
                        Singleton<TaskModel>.Instance.takingList.Add(vo);
                }
                return taskWeight;
            }
			if (vo.IsTeamTask) 
			{
				return -96;
			}

            //遮蔽转职任务
            if (vo.type == TaskType.ChangeJob)
            {
                return -97;
            }

			if ((int)vo.type >= 1000) 
			{
				return -98;
			}

            if (!vo.IsZhiXian && vo.type != TaskType.Main)
            {
                // The order comes from the daily-task row keyed by task type. Accepted or finished
                // lowers it by 50, and a guide task on the guild map by another 200: order 30,
                // accepted, guide on guild map gives -220.
                taskWeight = BaseDataMgr.instance.GetDataById<SysDailyTaskVo>((uint)vo.type).order;

                //悬赏在进行中，或者已提交
                if (vo.Statu == TaskStatu.StatuAccepted || vo.Statu == TaskStatu.StatuFinished)
                {
                    taskWeight -= 50;
                    if (!Singleton<TaskModel>.Instance.takingList.Contains(vo))
                        Singleton<TaskModel>.Instance.takingList.Add(vo);
                }
                if (vo.IsGuideTask && MapParser.Instance.IsGuildMap)
                {
                    // 避免每日任务摘要排序在引导摘要排序之前(同权重，按先接后完成排序)
                    taskWeight -= 200;
                }
                return taskWeight;
            }
            // ZhiXian tasks sort last, with committable ones just ahead of the rest.
            return vo.CanCommit ? 101 : 102;

        }
    }
}
