/*
 * Caches the latest brave challenge info and battle replies and answers the stage queries the view
 * asks. The info list is kept sorted by stage. Most queries walk it by index and compare each
 * entry with its neighbours. The view treats rewardState 1 as claimable and 2 as claimed, and a
 * stage opens once the previous one has a nonzero rewardState. Each update raises DataUpdated with
 * one of the codes below, and SetBeChallengerInfo turns the first enemy of the battle reply into a
 * PlayerVo.
 */
using System;
using com.game.module.test;

/// <summary>
/// 勇者挑战数据
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class BraveChallengeModel : BaseMode<BraveChallengeModel>
{
	#region UPDATE_CODE
    public const int UPDATE_INFO_INIT = 255;

    public const int UPDATE_INFO_UPDATE = 254;

    public const int UPDATE_BATTLE_INFO = 250;

	#endregion

	#region DATA
    private Proto.BraveChallengeInfoMsg_169_1 cacheData;
    private Proto.BraveChallengeChallengeMsg_169_2 cacheBattleData;
	#endregion
	
	/// <summary>
    /// 重置
    /// </summary>
	public override void Clear()
	{
        cacheData = null;
        cacheBattleData = null;
	    base.Clear();
	}

    public void Clear169_1()
    {
        cacheData = null;
    }

    #region Proto Cache
    internal void UpdateMsg_169_1(Proto.BraveChallengeInfoMsg_169_1 msg)
    {
        // The code is INIT when nothing was cached before, which is the case after Clear or
        // Clear169_1, and UPDATE otherwise.
        var bln = cacheData == null;
        cacheData = msg;
        if (cacheData != null)
        {
            if(cacheData.list!=null)
                cacheData.list.Sort((x,y)=>
            {
                return x.stage < y.stage ? -1 : 1;
            });
        }

        DataUpdate(bln ? UPDATE_INFO_INIT : UPDATE_INFO_UPDATE);
    }

    internal void UpdateMsg_169_4(byte stage,byte state)
    {
        var info = GetChallengeInfoByStage(stage);
        if (info != null)
        {
            info.rewardState = state;
            DataUpdate(UPDATE_INFO_UPDATE);
        }
    }

    internal void UpdateMsg_169_2(Proto.BraveChallengeChallengeMsg_169_2 msg)
    {
        cacheBattleData = msg;
        DataUpdate(UPDATE_BATTLE_INFO);
    }
    #endregion
    #region Self Property

    /// <summary>
    /// Picks the stage whose card gets the highlighted background. Example with three stages,
    /// rewardState 2, 0, 0 and challengeCount 1, 1, 0: stage 2 is current, because the previous
    /// reward is nonzero, its own is 0 and the next stage has no attempts. The first stage is
    /// current when it is the only one, or while its reward is 0 and the second stage is untouched.
    /// The last stage is current once the previous reward is nonzero or its own attempts are used
    /// up.
    /// </summary>
    public bool IsCur(byte stage)
    {
        if (cacheData != null && cacheData.list != null)
        {
            for (int i = 0; i < cacheData.list.Count; i++)
            {
                if (cacheData.list[i].stage == stage)
                {
                    if (i == 0)
                    {
                        return cacheData.list.Count == 1?true:(cacheData.list[0].rewardState == 0 && cacheData.list[1].challengeCount == 0);
                    }

                    if (i == cacheData.list.Count - 1)
                    {
                        return cacheData.list[i-1].rewardState!=0 || cacheData.list[i].challengeCount >= cacheData.list[i].challengeMax;
                    }

                    return cacheData.list[i-1].rewardState != 0 && cacheData.list[i].rewardState == 0 && cacheData.list[i + 1].challengeCount == 0;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// A stage with a claimable reward (rewardState 1) takes priority over the stage IsCur picks.
    /// If there is neither, or no data, the result is index 0.
    /// </summary>
    public int GetCurIndex()
    {
        if (cacheData != null && cacheData.list != null)
        {
            for (int i = 0; i < cacheData.list.Count; i++)
            {
                if (cacheData.list[i].rewardState == 1)
                {
                    return i;
                }
            }
            for (int i = 0; i < cacheData.list.Count; i++)
            {
                if (IsCur(cacheData.list[i].stage))
                {
                    return i;
                }
            }
        }
        return 0;
    }
    public int GetMax()
    {
        return cacheData != null && cacheData.list != null ? cacheData.list.Count : 0;
    }
    /// <summary>
    /// A stage missing from the list counts as closed. With no cached list at all, every stage
    /// counts as open.
    /// </summary>
    public bool IsOpend(byte stage)
    {
        if (cacheData != null && cacheData.list != null)
        {
            for (int i = 0; i < cacheData.list.Count; i++)
            {
                if (cacheData.list[i].stage == stage)
                {
                    if (i == 0) return true;
                    return cacheData.list[i-1].rewardState != 0;
                }
            }
            return false;
        }
        return true;
    }

    public int GetMaxStageNum()
    {
        return cacheData != null && cacheData.list != null ? cacheData.list.Count : 0;
    }

    public PCustomDataType.PBraveChallenge GetChallengeInfoByIndex(int index)
    {
	    // An index at or past the end of the list gives null, and the view then hides that item.
	    return cacheData != null && cacheData.list != null && cacheData.list.Count > index ? cacheData.list[index] : null;
	}

    public PCustomDataType.PBraveChallenge GetChallengeInfoByStage(int stage)
	{
	    if (cacheData != null && cacheData.list != null)
	    {
	        return cacheData.list.Find(x => x.stage == stage);
	    }
        return null;
	}

    #endregion

    #region battle

    public com.game.vo.PlayerVo VsVo { get; set; }

    /// <summary>
    /// The previous opponent is cleared first, so a reply without enemies leaves VsVo null.
    /// </summary>
    public void SetBeChallengerInfo()
    {
        VsVo = null;
        if (cacheBattleData != null)
        {
            if (cacheBattleData.enemy != null && cacheBattleData.enemy.Count > 0)
            {
                PCustomDataType.PRobot info = cacheBattleData.enemy[0];
                com.game.vo.PlayerVo player = new com.game.vo.PlayerVo();
                player = VoUtils.ToPlayerVo(info);
                // The opponent gets uint.MaxValue as its Id and a fightCamp two above the player's
                // own, and it starts with full HP and MP.
                player.Id = uint.MaxValue;
                player.FightPoint = info.fightpoint;
                player.custom_icon = info.customIcon;
                player.job = info.job;
                player.sex = info.sex;
                player._changJobLevel = info.turnLvl;
                player.Name = info.name;
                player.fightCamp = (byte) (com.game.vo.MeVo.instance.fightCamp + 2);
                player.CurHp = player.Hp;
                player.CurMp = player.Mp;
                VsVo = player;
            }
        }
    }

    #endregion
}
