/*
 * Turns monument data into a displayable role. The static builder copies a server monument record
 * into a new PlayerVo: it takes the model id from the role base table and builds the cloth bundle
 * path from it. It also wraps the single title in a list. For an instance, LoadPlayerModelBack
 * creates the pivot before the HUD is set up. It then turns and doubles the model and schedules
 * the looping action through vp_Timer.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.utils;
using com.game.manager;
using com.net;
using com.game.module.login;
using com.game.module.test;
using com.game.module.map;

namespace com.u3d.bases.display.character
{
	public class MonumentDisplay : RoleDisplay {
        public uint title;

        #region 初始化相关
        public MonumentDisplay():base()
        {
        }
		#endregion
		
		#region 属性,索引器
        /// <summary>
        /// A fixed layer name; it is not an override, so it hides rather than replaces any base
        /// member of the same name.
        /// </summary>
        protected string SortingLayer
        {
            get
            {
                return "Monument";
            }
        }
		#endregion

		#region 公有,保护方法
        public static com.game.vo.PlayerVo GetPlayerVoByMonumentVO(PCustomDataType.PMonument monument, uint title)
        {
            com.game.vo.PlayerVo vo = new com.game.vo.PlayerVo();

            vo.Type = 800;
            vo.job = monument.job;
            // The base-info key packs job and sex into one number, job times ten plus sex; job 2
            // and sex 1 give key 21.
            com.game.data.SysRoleBaseInfoVo roles = BaseDataMgr.instance.GetSysRoleBaseInfo((uint)(monument.job * 10 + monument.sex));
            vo.ModelID = roles.Model;
            // With a model id of 1001 the path becomes "Model/Role/1001/Model/1001.assetbundle",
            // the same id used for both folder and file name.
            vo.ClothUrl = "Model/Role/" + roles.Model + "/Model/" + roles.Model + ".assetbundle";
            vo.WeaponId = monument.weapon;
            vo.WeaponStar = monument.weaponStar;
            
            vo.fashionId = monument.fashion;
            vo.FashionStar = monument.fashionStar;
            vo.WingId = monument.wing;
            vo.WingStar = monument.wingAwakeLevel;
            // The monument carries exactly one title, so the title list always has one entry, even
            // when that value is zero.
            vo.titleList = new List<uint>() { title };
            vo.sex = monument.sex;
            vo.Id = monument.id;
            vo.Name = monument.name;
            
            vo.Level = monument.level;
            vo.vip = monument.vip;
            vo.fightPoint = monument.fightPoint;

            // A fresh GuardVo is created with only its guard id set; its other fields keep their
            // defaults.
            vo.guardVO = new com.game.vo.GuardVo();
            vo.guardVO.guardID = monument.guard;
            vo.loveState = (com.game.vo.LoveState)monument.loveState;
            vo.loveId = monument.loveId;
            vo.loveName = monument.loveName;
            vo.guildName = monument.guildName;
            vo.guildPosition = monument.guildPosition;
            vo.stageLevel = monument.stageLevel;
            vo.medalID = monument.medal;
            vo.Refine = monument.suitRefine;

            return vo;
        }

        /// <summary>
        /// Creates the pivot only on the first call and reuses it afterwards. It sits 0.3 units
        /// above the display height, so a height of 1.8 puts it at y = 2.1.
        /// </summary>
        public override GameObject InitPivot()
        {
            if (pivot == null)
            {
                pivot = NGUITools.AddChild(gameObject);
                pivot.name = "pivot";

                float displayHeight = GetDisplayHeight();
                pivot.transform.localPosition = new Vector3(0, displayHeight + 0.3f, 0);

            }
            return pivot;
        }

        public void LoadPlayerModelBack()
        {
            InitPivot();
            PlayerMgr.InitPlayerHud(this);

            // Rotate adds to the current rotation, so each call turns the model another 90 degrees
            // about Y; the scale, in contrast, is set outright to 2.
            gameObject.transform.Rotate(new Vector3(0, 90, 0));
            gameObject.transform.localScale = new Vector3(2, 2, 2);

            // A zero-delay vp_Timer runs the action on a later timer tick rather than inside this
            // call.
            vp_Timer.In(0, () => PlayAction(ActionMgr.GetAction(134), true, true, true), null);
        }

        #endregion
	}
}
