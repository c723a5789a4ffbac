/*
 * Decides whether to recommend the function behind open-state id 7 to a player whose guildId is 0.
 * guildOpenState records that the function is open, and guildOpenShow records that the
 * recommendation should no longer appear. OnHeroLoginSucc seeds both at login, so a function
 * already open at login is marked as shown. UpdateHeroLv raises Update_Guild_Open once, when the
 * function opens during play. SetGuildRecommendShow suppresses the recommendation after it has
 * been displayed.
 */
using com.game.module.test;
using com.game.vo;
using com.game.data;
using com.game.utils;
using com.game.manager;
using UnityEngine;
using com.game.consts;
using com.u3d.bases.debug;
using PCustomDataType;
using XLua;

[Hotfix]
public class FuncRecommendModel : BaseMode<FuncRecommendModel> {

    public const int Update_Guild_Open = 0;

    bool guildOpenState;
    bool guildOpenShow;
    public bool GuildOpenState { get { return guildOpenState && !guildOpenShow && MeVo.instance.guildId==0; } }

    public override void Clear()
    {
        base.Clear();

        guildOpenState = false;
        guildOpenShow = false;
    }

    public void OnHeroLoginSucc()
    {
        this.guildOpenState = OpenLevelLimitManager.CheckOpenState(7, false);
        if (guildOpenState)
        {
            this.guildOpenShow = true;
        }
    }

    public void UpdateHeroLv()
    {
        bool guildOpen = OpenLevelLimitManager.CheckOpenState(7, false);
        if (guildOpen&&!guildOpenState)
        {
            guildOpenState = guildOpen;
            this.DataUpdate(Update_Guild_Open);
        }
    }

    public void SetGuildRecommendShow()
    {
        guildOpenShow = true;
    }
}
