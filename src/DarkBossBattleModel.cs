using com.game.module.test;
using PCustomDataType;
using Proto;
using System.Collections.Generic;

/// <summary>
/// The dark boss battle: the players on the boss map, the belonger (the player who holds the
/// boss) and the buffs the belonger carries. Codes raised: UPDATE_BELONGER, UPDATE_PLAYERS,
/// UPDATE_BELONGER_BUFF.
/// </summary>
public class DarkBossBattleModel : BaseMode<DarkBossBattleModel>
{
    public const int UPDATE_BELONGER = 4;
    public const int UPDATE_PLAYERS = 5;
    public const int UPDATE_BELONGER_BUFF = 6;

    private ulong belongerId;
    public List<ulong> battlePlayers = new List<ulong>();
    public List<PBuff> belongerBuffs = new List<PBuff>();

    public ulong GetBelongerID()
    {
        return belongerId;
    }

    public bool CheckHasBelonger()
    {
        return belongerId != 0;
    }

    /// <summary>
    /// An id of 0 clears the belonger.
    /// </summary>
    public void UpdateBelonger(ulong id)
    {
        belongerId = id;
        DataUpdate(UPDATE_BELONGER);
    }

    /// <summary>
    /// Called by the map as players enter (isRemove false) or leave (isRemove true) the boss
    /// map. A leaving belonger clears the belonger.
    /// </summary>
    public void UpdateBattlePlayers(ulong id, bool isRemove)
    {
        if (isRemove)
        {
            battlePlayers.Remove(id);
            if (id == belongerId)
            {
                UpdateBelonger(0);
            }
        }
        else if (!battlePlayers.Contains(id))
        {
            battlePlayers.Add(id);
        }
        DataUpdate(UPDATE_PLAYERS);
    }

    /// <summary>
    /// The buffs of the dark boss activity, carried back as the belonger's attributes.
    /// </summary>
    public void UpdateBelongerBuff(List<PBuff> list)
    {
        belongerBuffs = list;
        DataUpdate(UPDATE_BELONGER_BUFF);
    }

    /// <summary>
    /// The battle's reward (a 5_21 reward pop-up of type 17) ends the battle: the belonger and
    /// the player list are cleared.
    /// </summary>
    public void UpdateBattleFinish(GoodsRewardPopUpMsg_5_21 msg)
    {
        battlePlayers.Clear();
        UpdateBelonger(0);
    }
}
