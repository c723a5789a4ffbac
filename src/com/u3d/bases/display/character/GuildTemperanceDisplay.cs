/*
 * A role display whose static GetPlayerVo builds a PlayerVo from the local player's job and sex.
 * It adds the model from the job's base info, the given level, a fixed id, a localized name, vip 0
 * and an empty GuardVo. AddScript attaches the player HUD.
 */
namespace com.u3d.bases.display.character
{
    using com.game;
    using com.game.data;
    using com.game.manager;
    using com.game.module.map;
    using com.game.vo;
    using System;
    using UnityEngine;

    public class GuildTemperanceDisplay : RoleDisplay
    {
        protected string SortingLayer
        {
            get
            {
                return "GuildTemperance";
            }
        }

        public static PlayerVo GetPlayerVo(uint level)
        {
            PlayerVo vo = new PlayerVo();
            vo.Type = 900;
            vo.job = MeVo.instance.job;
            SysRoleBaseInfoVo sysRoleBaseInfo = BaseDataMgr.instance.GetSysRoleBaseInfo(vo.job);
            vo.ModelID = sysRoleBaseInfo.Model;
            // For a model value of 1001 the path is Model/Role/1001/Model/1001.assetbundle.
            vo.ClothUrl = "Model/Role/" + sysRoleBaseInfo.Model + "/Model/" + sysRoleBaseInfo.Model + ".assetbundle";
            vo.sex = MeVo.instance.sex;
            vo.Id = 0x5f5e0ffUL;
            vo.Name = LanguageManager.GetWord("GuildTemperanceDisplay_100");
            vo.Level = (int) level;
            vo.vip = 0;
            vo.guardVO = new GuardVo();
            return vo;
        }

        protected void AddScript(GameObject go)
        {
            PlayerMgr.InitPlayerHud(this);
        }
    }
}
