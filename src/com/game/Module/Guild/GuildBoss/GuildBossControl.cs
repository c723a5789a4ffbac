/*
 * Links the guild boss UI to the server using protocol module 161. NetListener registers one
 * handler per server command; each handler decodes the payload into its message type and passes it
 * to GuildBossMode, which stores it and notifies views. The send methods write request streams for
 * boss info and for a cheer.
 */
using System.IO;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Guild.GuildBoss
{
public class GuildBossControl : BaseControl<GuildBossControl>
{
    #region Constructs and Destroy
    public GuildBossControl()
    {
    }

    #endregion

    #region Network Listener

    protected override void NetListener()
    {
        // The handlers are bound to the server command ids for info, rank, cheer info, cheer
        // result and battle result.
        AppNet.main.addCMD((uint)ServerCMD.GUILD_BOSS_INFO_1, Fun_161_1);
        AppNet.main.addCMD((uint)ServerCMD.GUILD_BOSS_RANK_2, Fun_161_2);
        AppNet.main.addCMD((uint)ServerCMD.GUILD_BOSS_CHEER_INFO_3, Fun_161_3);
        AppNet.main.addCMD((uint)ServerCMD.GUILD_BOSS_CHEER_4, Fun_161_4);
        AppNet.main.addCMD((uint)ServerCMD.GUILD_BOSS_RESULT_5, Fun_161_5);
    }

    //161-1证请求boss信息
    public void send_161_1()
    {
        MemoryStream stream = Module_161.write_161_1();
        AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// After storing boss info, it also tells BossRemindMode that guild boss data is initialised.
    /// </summary>
    private void Fun_161_1(INetData data)
    {
        FamilyBossInfoMsg_161_1 msg = new FamilyBossInfoMsg_161_1();
        msg.read(data.GetMemoryStream());
        GuildBossMode.Instance.UpdateBossInfo(msg);
        Singleton<BossRemindMode>.Instance.OnBossInfoInit(BossRemindMode.BossType.GuildBoss);
    }

    private void Fun_161_2(INetData data)
    {
        FamilyBossSceneRankMsg_161_2 msg = new FamilyBossSceneRankMsg_161_2();
        msg.read(data.GetMemoryStream());
        GuildBossMode.Instance.UpdateBossRank(msg);
    }

    private void Fun_161_3(INetData data)
    {
        FamilyBossSceneInspireMsg_161_3 msg = new FamilyBossSceneInspireMsg_161_3();
        msg.read(data.GetMemoryStream());
        GuildBossMode.Instance.UpdateBossCheerInfo(msg);
    }

    public void send_161_4()
    {
        MemoryStream stream = Module_161.write_161_4();
        AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// Code 0 only triggers a success toast; the updated cheer counts arrive separately in a cheer
    /// info message. Any other code is shown through ErrorCodeManager.
    /// </summary>
    private void Fun_161_4(INetData data)
    {
        FamilyBossInspireMsg_161_4 msg = new FamilyBossInspireMsg_161_4();
        msg.read(data.GetMemoryStream());
        if (msg.code == 0)
            GuildBossMode.Instance.UpdateBossCheer();
        else
            ErrorCodeManager.ShowError(msg.code);
    }

    private void Fun_161_5(INetData data)
    {
        FamilyBossResultMsg_161_5 msg = new FamilyBossResultMsg_161_5();
        msg.read(data.GetMemoryStream());
        GuildBossMode.Instance.UpdateBossResult(msg);
    }
    #endregion
}
}
