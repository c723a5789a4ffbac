/*
 * Drives boss-respawn reminders on the client. It binds handlers for four protocol-136 commands
 * and requests focus info for each boss type at start. When the player's level or fight point
 * crosses a boss's entry threshold, it sends a refreshed focus list to the server. The 136_1 and
 * 136_6 replies are read and handed to BossRemindMode, which stores them. 136_3 notices open a
 * popup only on maps where Is4_1 or IsWildMap holds, and Show picks at most one boss from each
 * notice. The mode calls FristShow once every tracked type has reported in. Three seconds later,
 * FristShowWait picks the first focused, alive boss in a fixed type order.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.WorldLeader;
using com.game.vo;
using Com.Game.Module.BOSS;
using Com.Game.Module.Core;
using Assets.Scripts.com.game.module.Blood;
using Proto;
using System.Collections.Generic;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class BossRemindControl : BaseControl<BossRemindControl>
{

    /// <summary>
    /// Minimum role level for the level and fight-point handlers to send anything. It stays 0, so
    /// no gate, when the config row read in Init is missing.
    /// </summary>
    private int remindLvLimit = 0;

    /// <summary>
    /// Each command id is bound to its reply handler. The 136_2 reply is received but does nothing.
    /// </summary>
    protected override void NetListener()
    {
        base.NetListener();

        AppNet.main.addCMD(34817, Func_136_1);
        AppNet.main.addCMD(34818, Func_136_2);
        AppNet.main.addCMD(34819, Func_136_3);
        AppNet.main.addCMD(34822, Fun_136_6);
    }

    public void Init()
    {
        Singleton<BossRemindMode>.Instance.Boot();

        // Sends one 136_1 request per boss type. Each reply ends up in BossRemindMode.dic under
        // the type it names, and OnRoleLvChange later loops over those entries. BossHome is not
        // requested here.
        Request_136_1((byte)BossRemindMode.BossType.WorldLeader);
        Request_136_1((byte)BossRemindMode.BossType.GuildBoss);
        Request_136_1((byte)BossRemindMode.BossType.ZorkDoor);
        Request_136_1((byte)BossRemindMode.BossType.WorldBoss);
        Request_136_1((byte)BossRemindMode.BossType.DarkBoss);
        Request_136_1((byte)BossRemindMode.BossType.BloodBoss);

        var misc = BaseDataMgr.instance.GetDataById<SysMiscClient>(1037);
        if (misc != null)
        {
            // Takes the first value of the first row of the misc entry's num table as the level
            // gate.
            remindLvLimit = (int)misc.num[0][0];
        }
    }

    /// <summary>
    /// Asks for the boss drop log. Fun_136_6 handles the reply and replaces the mode's logList,
    /// which raises UPDATE_LOG.
    /// </summary>
    public void Request_136_6()
    {
        var bytes = Module_136.write_136_6();
        AppNet.gameNet.send(bytes);
    }

    private void Fun_136_6(com.net.interfaces.INetData data)
    {
        BossDropLogMsg_136_6 msg = new BossDropLogMsg_136_6();
        msg.read(data.GetMemoryStream());

        Singleton<BossRemindMode>.Instance.UpdateLog(msg.logList);
    }

    public void Request_136_1(byte type)
    {
        var bytes = Module_136.write_136_1(type);
        AppNet.gameNet.send(bytes);
    }

    private void Func_136_1(com.net.interfaces.INetData receiveData)
    {
        BossFocusInfoMsg_136_1 msg = new BossFocusInfoMsg_136_1();
        msg.read(receiveData.GetMemoryStream());

        Singleton<BossRemindMode>.Instance.UpdateMsg_136_1(msg);

    }

    /// <summary>
    /// Works only on boss types that already have a 136_1 reply in dic. For level-gated types it
    /// sends the last two enterable bosses as the new focus, but only if at least one boss became
    /// enterable in this level-up. For example, with oldLv 49, current level 50 and entry levels
    /// 30, 40, 50, 60: reminds is {30, 40, 50} and left is {50}, so {40, 50} is sent. The current
    /// level comes from MeVo, not from newLv.
    /// </summary>
    public void OnRoleLvChange(int oldLv, int newLv, bool checkGuildBoss, bool checkZorkDoor)
    {
        if (MeVo.instance.Level < remindLvLimit)
        {
            return;
        }
        // Until at least one 136_1 reply has arrived, dic is empty and nothing is sent.
        if (Singleton<BossRemindMode>.Instance.dic.Count == 0)
        {
            return;
        }

        foreach (var item in Singleton<BossRemindMode>.Instance.dic)
        {
            List<SysBossFight> reminds = null;
            bool repeat = false;

            if (item.Key == BossRemindMode.BossType.BloodBoss)
            {
                // Blood bosses also require the boss score to be no higher than the total blood
                // equipment score. The left query keeps only bosses whose entry level lies in
                // (oldLv, current level].
                reminds = BaseDataMgr.instance.GetItems<SysBossFight>(x => x.group == (byte)item.Key && x.enter <= MeVo.instance.Level && !(x.score > Singleton<BloodMode>.Instance.GetAllEquipScore()));
                List<SysBossFight> left = BaseDataMgr.instance.GetItems<SysBossFight>(x => x.group == (byte)item.Key && x.enter > oldLv && x.enter <= MeVo.instance.Level && !(x.score > Singleton<BloodMode>.Instance.GetAllEquipScore()));
                repeat = left != null && left.Count > 0;
            }
            else if (item.Key == BossRemindMode.BossType.GuildBoss || item.Key == BossRemindMode.BossType.ZorkDoor)
            {
                // Guild and ZorkDoor bosses are not level-gated here. When their flag is set,
                // every configured boss is sent as focus: guild bosses by SysFamilyBoss id,
                // ZorkDoor by monster id. reminds stays null, so the shared step below skips them.
                if (item.Key == BossRemindMode.BossType.GuildBoss)
                {
                    if (checkGuildBoss)
                    {
                        List<SysFamilyBoss> guildBosss = BaseDataMgr.instance.GetDataListByType<SysFamilyBoss>();
                        if (guildBosss != null)
                        {
                            List<uint> list = new List<uint>();
                            foreach (var boss in guildBosss)
                            {
                                list.Add(boss.id);
                            }
                            Singleton<BossRemindControl>.Instance.Request_136_2((byte)BossRemindMode.BossType.GuildBoss, 1, list);
                        }
                    }
                }
                else
                {
                    if (checkZorkDoor)
                    {
                        List<SysBossFight> zorkDoors = BaseDataMgr.instance.GetItems<SysBossFight>(x => x.group == (byte)BossRemindMode.BossType.ZorkDoor);
                        if (zorkDoors != null)
                        {
                            List<uint> list = new List<uint>();
                            foreach (var boss in zorkDoors)
                            {
                                list.Add(boss.monster);
                            }
                            Singleton<BossRemindControl>.Instance.Request_136_2((byte)BossRemindMode.BossType.ZorkDoor, 1, list);
                        }
                    }
                }
            }
            else
            {
                reminds = BaseDataMgr.instance.GetItems<SysBossFight>(x => x.group == (byte)item.Key && x.enter <= MeVo.instance.Level);
                List<SysBossFight> left = BaseDataMgr.instance.GetItems<SysBossFight>(x => x.group == (byte)item.Key && x.enter > oldLv && x.enter <= MeVo.instance.Level);
                repeat = left != null && left.Count > 0;
            }

            // Skips types where nothing newly crossed the threshold, or where no boss is enterable
            // at all.
            if (!repeat || reminds == null || reminds.Count == 0)
            {
                continue;
            }

            List<uint> bossIds = new List<uint>();
            if (bossIds == null)
            {
                bossIds = new List<uint>();
            }
            // Keeps only the last two entries in the order GetItems returns them. For example,
            // five matches drop indices 0 to 2.
            if (reminds.Count > 2)
            {
                reminds.RemoveRange(0, reminds.Count - 2);
            }
            foreach (var e in reminds)
            {
                bossIds.Add(e.monster);
            }
            Request_136_2((byte)item.Key, 1, bossIds);
        }
    }
    /// <summary>
    /// Only blood bosses react to fight point. left holds bosses that are level-enterable and whose
    /// score threshold lies in (oldF, newF]. For example, with oldF 1000, newF 1500 and scores 800,
    /// 1200, 2000: reminds is {800, 1200} and left is {1200}, so both are sent. The comparison uses
    /// newF, not the blood equipment score used in OnRoleLvChange.
    /// </summary>
    public void OnFightPointChange(ulong oldF, ulong newF)
    {
        if (MeVo.instance.Level < remindLvLimit)
        {
            return;
        }
        if (OpenLevelLimitManager.CheckOpenState((int)FUNCTION_OPEN.BLOOD_BOSS, false))
        {
            List<SysBossFight> reminds = BaseDataMgr.instance.GetItems<SysBossFight>(x => x.group == (byte)BossRemindMode.BossType.BloodBoss && x.enter <= MeVo.instance.Level && !(x.score > newF));
            List<SysBossFight> left = BaseDataMgr.instance.GetItems<SysBossFight>(x => x.group == (byte)BossRemindMode.BossType.BloodBoss && x.enter <= MeVo.instance.Level && x.score > oldF
                    && !(x.score > newF));
            bool repeat = left != null && left.Count > 0;
            if (!repeat || reminds == null || reminds.Count == 0)
            {
                return;
            }

            List<uint> bossIds = new List<uint>();
            if (bossIds == null)
            {
                bossIds = new List<uint>();
            }
            if (reminds.Count > 2)
            {
                reminds.RemoveRange(0, reminds.Count - 2);
            }
            foreach (var e in reminds)
            {
                bossIds.Add(e.monster);
            }
            Request_136_2((byte)BossRemindMode.BossType.BloodBoss, 1, bossIds);
        }
    }

    /// <summary>
    /// Serializes the type and the id list and sends them. Callers are the level and fight-point
    /// handlers and the setting view's OK button.
    /// </summary>
    public void Request_136_2(byte type, byte focus, List<uint> list)
    {
        var bytes = Module_136.write_136_2(type, list);
        AppNet.gameNet.send(bytes);
    }

    private void Func_136_2(com.net.interfaces.INetData receiveData)
    {
    }

    private void Func_136_3(com.net.interfaces.INetData receiveData)
    {
        // Notices that arrive on other maps are dropped without being parsed.
        if (MapParser.Instance.Is4_1 || MapParser.Instance.IsWildMap)
        {
            BossNoticeMsg_136_3 msg = new BossNoticeMsg_136_3();
            msg.read(receiveData.GetMemoryStream());
            if (msg.list != null && msg.list.Count > 0)
            {
                // Walks the list from its last entry and stops at the first boss that Show
                // accepts, so each notice opens at most one popup.
                for (int i = msg.list.Count - 1; i >= 0; i--)
                {
                    uint bossId = msg.list[i];
                    if (Show(msg.type, bossId))
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true and opens a popup when the type's gate passes. Types without a case (None,
    /// BossHome, WorldBoss) keep state true, so they always open BossResurgenceRemindView.
    /// </summary>
    private bool Show(byte type, uint id)
    {
        bool state = true;
        switch ((BossRemindMode.BossType)type)
        {
            case BossRemindMode.BossType.WorldLeader:
                SysBossFight worldLeader = BaseDataMgr.instance.GetDataById<SysBossFight>(id);
                // The ternary's condition is the whole && chain. It requires the function to be
                // open, remaining times above 0 and the config row to exist; only then does the
                // entry level decide.
                state = OpenLevelLimitManager.CheckOpenState((int)FUNCTION_OPEN.WORK_LEADER, false) && Singleton<WorldLeaderMode>.Instance.bossInfo.remainTimes > 0 && worldLeader != null
                    ? worldLeader.enter <= MeVo.instance.Level : false;
                break;
            case BossRemindMode.BossType.DarkBoss:
                SysBossFight darkBoss = BaseDataMgr.instance.GetDataById<SysBossFight>(id);
                // Dark bosses pass with either remaining attempts or at least one of a specific
                // bag item.
                state = OpenLevelLimitManager.CheckOpenState((int)FUNCTION_OPEN.DARK_FIGHT, false) && (Singleton<DarkBossModel>.Instance.RemanTimes > 0 || Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100056) > 0) && darkBoss != null ?
                    darkBoss.enter <= MeVo.instance.Level : false;
                break;
            case BossRemindMode.BossType.GuildBoss:
                state = OpenLevelLimitManager.CheckOpenState((int)FUNCTION_OPEN.GUILD_BOSS, false) && MeVo.instance.guildId != 0;
                break;
            case BossRemindMode.BossType.BloodBoss:
                SysBossFight blood = BaseDataMgr.instance.GetDataById<SysBossFight>(id);
                // Blood bosses need the row to exist, and BloodBossModel.IsCanEnter then gives the
                // verdict.
                state = OpenLevelLimitManager.CheckOpenState((int)FUNCTION_OPEN.BLOOD_BOSS, false) && blood != null ? Singleton<BloodBossModel>.Instance.IsCanEnter(id) : false;
                break;
            case BossRemindMode.BossType.ZorkDoor:
                state = OpenLevelLimitManager.CheckOpenState((int)FUNCTION_OPEN.ZORK_BOSS, false);
                break;
        }

        if (state)
        {
            // ZorkDoor uses its own scene popup. Every other type shares BossResurgenceRemindView.
            if (type == (byte)BossRemindMode.BossType.ZorkDoor)
            {
                Singleton<BossSceneResurgenceRemindView>.Instance.OpenView((BossRemindMode.BossType)type, id);
            }
            else
            {
                Singleton<BossResurgenceRemindView>.Instance.OpenView((BossRemindMode.BossType)type, id);
            }
            return true;
        }

        return false;
    }

    public void FristShow()
    {
        // Delays the first reminder by three seconds.
        vp_Timer.In(3f, FristShowWait);
    }

    private void FristShowWait()
    {
        if (MapParser.Instance.Is4_1 || MapParser.Instance.IsWildMap)
        {
            // Runs only while the main view is open and fristShow is still set. Clearing the flag
            // makes later calls do nothing until BossRemindMode.Clear runs. If the main view is
            // closed, the flag stays set.
            if (Singleton<com.game.module.main.MainView>.Instance.IsOpened && Singleton<BossRemindMode>.Instance.fristShow)
            {
                Singleton<BossRemindMode>.Instance.fristShow = false;

                // Checks ZorkDoor, WorldLeader, Blood, Dark, then Guild. The first type with a
                // nonzero focused, alive boss id is shown and the method returns, whatever Show
                // returns.
                uint id = 0;

                #region ZorkDoor boss
                id = 0;
                bool final = Singleton<ZorkDoorBossMode>.Instance.ShowTips;
                if (final)
                {
                    id = Singleton<ZorkDoorBossMode>.Instance.GetMyFouceAndAliveBossId();
                }
                if (id != 0)
                {
                    Show((byte)BossRemindMode.BossType.ZorkDoor, id);
                    return;
                }
                #endregion

                #region WorkLeader boss
                id = 0;
                final = OpenLevelLimitManager.CheckOpenState((int)FUNCTION_OPEN.WORK_LEADER, false) && Singleton<WorldLeaderMode>.Instance.bossInfo.remainTimes > 0;
                if (final)
                {
                    id = Singleton<WorldLeaderMode>.Instance.GetMyFouceAndAliveBossId();
                }
                if (id != 0)
                {
                    Show((byte)BossRemindMode.BossType.WorldLeader, id);
                    return;
                }
                #endregion

                #region Blood boss
                id = 0;
                final = OpenLevelLimitManager.CheckOpenState((int)FUNCTION_OPEN.BLOOD_BOSS, false) && Singleton<BloodBossModel>.Instance.GetRemainTimes() > 0;
                if (final)
                {
                    id = Singleton<BloodBossModel>.Instance.GetMyFouceAndAliveBossId();
                }
                if (id != 0)
                {
                    Show((byte)BossRemindMode.BossType.BloodBoss, id);
                    return;
                }
                #endregion

                #region Dark boss
                id = 0;
                final = OpenLevelLimitManager.CheckOpenState((int)FUNCTION_OPEN.DARK_FIGHT, false) && Singleton<DarkBossModel>.Instance.RemanTimes > 0;
                if (final)
                {
                    id = Singleton<DarkBossModel>.Instance.GetMyFouceAndAliveBossId();
                }
                if (id != 0)
                {
                    Show((byte)BossRemindMode.BossType.DarkBoss, id);
                    return;
                }
                #endregion

                #region Guild boss
                id = 0;
                final = OpenLevelLimitManager.CheckOpenState((int)FUNCTION_OPEN.GUILD_BOSS, false) && MeVo.instance.guildId != 0;
                if (final)
                {
                    id = Singleton<Com.Game.Module.Guild.GuildBoss.GuildBossMode>.Instance.GetMyFouceAndAliveBossId();
                }
                if (id != 0)
                {
                    Show((byte)BossRemindMode.BossType.GuildBoss, id);
                    return;
                }
                #endregion
            }
        }
    }
}
