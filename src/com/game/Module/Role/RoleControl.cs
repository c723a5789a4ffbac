using System;
using Assets.Scripts.com.game.module.Blood;
using com.game;
using com.game.consts;
using com.game.module.Task;
using com.game.Public.Message;
using com.game.Public.Revive;
using com.game.module.test;
using com.game.vo;
using com.net.interfaces;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 角色模块: keeps the hero's attributes, money and level and RoleMode's worn equipment and
    /// slot records up to date from the server's messages, and sends the role requests.
    /// </summary>
    public class RoleControl : BaseControl<RoleControl>
    {
        public RoleControl()
            : base()
        {
        }

        protected override void NetListener()
        {
            AppNet.main.addCMD(769u, Fun_3_1);//3-1 角色信息
            AppNet.main.addCMD(772u, Fun_3_4);//3-4 财富
            AppNet.main.addCMD(778u, Fun_3_10);//3-10 升级
            AppNet.main.addCMD(779u, Fun_3_11);//3-11 复活
            AppNet.main.addCMD(836u, Fun_3_68);//3-68 等级突破
            AppNet.main.addCMD(1281u, Fun_5_1);//5-1 道具信息(身上装备)
            AppNet.main.addCMD(1282u, Fun_5_2);//5-2 删除道具(身上装备)
            AppNet.main.addCMD(3586u, Fun_14_2);//14-2 装备位信息
            AppNet.main.addCMD(18689u, Fun_73_1);//73-1 称号列表
            AppNet.main.addCMD(18690u, Fun_73_2);//73-2 穿戴称号
            AppNet.main.addCMD(18691u, Fun_73_3);//73-3 卸下称号
        }

        /// <summary>
        /// The role's own attributes (HP and MP with their maxima, fight point, defences) and its
        /// partner, pushed by the server.
        /// </summary>
        private void Fun_3_1(INetData data)
        {
            RoleInfoMsg_3_1 msg = new RoleInfoMsg_3_1();
            msg.read(data.GetMemoryStream());
            MeVo.instance.setAttrByPOtherDefAttr(msg.role.attr);
            MeVo.instance.loveId = msg.role.loveId;
            MeVo.instance.loveName = msg.role.loveName;
            Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.UPDATE_ROLE_ATTR);
        }

        /// <summary>
        /// The hero's money, pushed on entering the world and after each change: the views showing
        /// it refresh on UPDATE_FORTUNE.
        /// </summary>
        private void Fun_3_4(INetData data)
        {
            RoleFortuneMsg_3_4 msg = new RoleFortuneMsg_3_4();
            msg.read(data.GetMemoryStream());
            MeVo.instance.gold = msg.gold;
            MeVo.instance.diamond = msg.diamond;
            MeVo.instance.bindingDiamond = msg.bindingDiamond;
            MeVo.instance.valuableGold = msg.valuableGold;
            MeVo.instance.magicCrystal = msg.magicCrystal;
            MeVo.instance.arenaCoin = msg.arenaCoin;
            MeVo.instance.justice = msg.justice;
            MeVo.instance.medal = msg.medal;
            MeVo.instance.expedition = msg.expedition;
            Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.UPDATE_FORTUNE);
        }

        /// <summary>
        /// A level-up: RoleMode keeps the level before and after it. The features closed below the
        /// new level are checked again (TaskModel's NotifyTaskChanged clears the closed ids and
        /// has the main view re-check its buttons; FuncRecommendModel recommends the guild once it
        /// opens) before PLAYER_UPGRADE_INFO is raised.
        /// </summary>
        private void Fun_3_10(INetData data)
        {
            RoleUpgradeMsg_3_10 msg = new RoleUpgradeMsg_3_10();
            msg.read(data.GetMemoryStream());
            RoleMode mode = Singleton<RoleMode>.Instance;
            mode.oldLevel = MeVo.instance.Level;
            mode.newLevel = msg.level;
            MeVo.instance.Level = msg.level;
            MeVo.instance.exp = msg.exp;
            MeVo.instance.expFull = msg.expFull;
            Singleton<TaskModel>.Instance.NotifyTaskChanged();
            Singleton<FuncRecommendModel>.Instance.UpdateHeroLv();
            mode.DataUpdate(mode.PLAYER_UPGRADE_INFO);
        }

        /// <summary>
        /// The revive's answer (RoleMode.ReLife): a refusal shows its code's message; otherwise the
        /// hero has his HP back and stands again (where the answer puts him, unless it gives 0, 0)
        /// and the revive view closes.
        /// </summary>
        private void Fun_3_11(INetData data)
        {
            RoleReliveMsg_3_11 msg = new RoleReliveMsg_3_11();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MeVo.instance.CurHp = msg.hp;
            AppMap.Instance.me.Relive();
            if (msg.x != 0 || msg.y != 0)
            {
                AppMap.Instance.me.SetTilePos(msg.x, msg.y);
            }
            Singleton<ReviveView>.Instance.CloseView();
        }

        /// <summary>
        /// The level break's answer: the world level's break stages it gives (when it gives them)
        /// become RoleMode's roleWorldLevelInfo, and the panels showing them refresh on
        /// UPDATE_BREAK_INFO.
        /// </summary>
        private void Fun_3_68(INetData data)
        {
            RoleWorldLevelMsg_3_68 msg = new RoleWorldLevelMsg_3_68();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            RoleMode mode = Singleton<RoleMode>.Instance;
            if (msg.hasStages)
            {
                mode.roleWorldLevelInfo = new RoleMode.RoleWorldLevelInfo { nowadaysGrade = msg.nowadaysGrade, nextGrade = msg.nextGrade, startTime = msg.startTime };
            }
            mode.DataUpdate(mode.UPDATE_BREAK_INFO);
        }

        /// <summary>
        /// Only the two equipment sets (stores 2 and 24) and the worn blood equipment (store 23)
        /// concern the role; GoodsControl takes the same message for the bag.
        /// </summary>
        private void Fun_5_1(INetData data)
        {
            GoodsInfoMsg_5_1 msg = new GoodsInfoMsg_5_1();
            msg.read(data.GetMemoryStream());
            if (msg.repos == RoleMode.EQUIP_SET1 || msg.repos == RoleMode.EQUIP_SET2)
            {
                Singleton<RoleMode>.Instance.UpdateEquip(msg.repos, msg.goodsInfo);
            }
            else if (msg.repos == GoodsConst.REPOS_BLOOD)
            {
                Singleton<BloodMode>.Instance.UpdateEquipsInfo(msg.goodsInfo, msg.repos);
            }
        }

        private void Fun_5_2(INetData data)
        {
            GoodsDeleteMsg_5_2 msg = new GoodsDeleteMsg_5_2();
            msg.read(data.GetMemoryStream());
            if (msg.repos == RoleMode.EQUIP_SET1 || msg.repos == RoleMode.EQUIP_SET2)
            {
                Singleton<RoleMode>.Instance.DeleteEquip(msg.repos, msg.id);
            }
            else if (msg.repos == GoodsConst.REPOS_BLOOD)
            {
                Singleton<BloodMode>.Instance.DelectEquip(msg.repos, msg.id);
            }
        }

        private void Fun_14_2(INetData data)
        {
            SmeltGetEquipInfoMsg_14_2 msg = new SmeltGetEquipInfoMsg_14_2();
            msg.read(data.GetMemoryStream());
            Singleton<RoleMode>.Instance.UpdateEquipPos(msg.info);
        }

        /// <summary>
        /// The held titles and the seconds left of the timed ones: the title views rebuild their
        /// lists on UPDATE_TITLE_LIST (raised again after a wear or take-off).
        /// </summary>
        private void Fun_73_1(INetData data)
        {
            TitleListMsg_73_1 msg = new TitleListMsg_73_1();
            msg.read(data.GetMemoryStream());
            RoleMode mode = Singleton<RoleMode>.Instance;
            mode.titleList = msg.titleList;
            mode.titleTimeInfo = msg.timeInfo;
            mode.titleListTime = com.game.module.SystemData.ServerTime.Instance.Timestamp;
            mode.DataUpdate(mode.UPDATE_TITLE_LIST);
        }

        /// <summary>
        /// A title worn (73_2) or taken off (73_3): the hero's worn titles change, its displays are
        /// told (UpdateTitleInfo), the title window redraws its panel on UPDATE_TITLE, and then
        /// both title views redraw their lists and wear buttons on UPDATE_TITLE_LIST.
        /// </summary>
        private void Fun_73_2(INetData data)
        {
            TitlePutOnMsg_73_2 msg = new TitlePutOnMsg_73_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MeVo.instance.titleList.Add(msg.titleId);
            MeVo.instance.UpdateTitleInfo();
            Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.UPDATE_TITLE);
            Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.UPDATE_TITLE_LIST);
        }

        private void Fun_73_3(INetData data)
        {
            TitlePutOffMsg_73_3 msg = new TitlePutOffMsg_73_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MeVo.instance.titleList.Remove(msg.titleId);
            MeVo.instance.UpdateTitleInfo();
            Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.UPDATE_TITLE);
            Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.UPDATE_TITLE_LIST);
        }

        /// <summary>
        /// 购买体力: opens the vigour panel (use a vigour item or go and get one).
        /// </summary>
        public void OpenBuyVigourTips(RoleMode.BuyVigourFrom from)
        {
            Singleton<GetVigorView>.Instance.OpenView();
        }

        /// <summary>
        /// 每日首次达到等级上限: on the first check of the day that finds the player at the world
        /// level cap, the level-break panel opens.
        /// </summary>
        public void CheckDayFristMaxLv()
        {
            RoleMode.RoleWorldLevelInfo info = Singleton<RoleMode>.Instance.roleWorldLevelInfo;
            if (info == null || MeVo.instance.Level < info.nowadaysGrade)
            {
                return;
            }
            string key = "DayFristMaxLv_" + MeVo.instance.Id;
            string today = DateTime.Now.ToString("yyyyMMdd");
            if (PlayerPrefs.GetString(key) == today)
            {
                return;
            }
            PlayerPrefs.SetString(key, today);
            Singleton<RoleLevelBreakView>.Instance.OpenView();
        }
    }
}
