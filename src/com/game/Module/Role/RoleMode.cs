using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Manager;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 角色数据: worn equipment of both sets, slot records (strengthen, refine...), another
    /// player's data for the inspect view, titles and world level. RoleControl fills it from the
    /// server's messages; every change is raised with DataUpdate so open views refresh.
    /// </summary>
    public class RoleMode : BaseMode<RoleMode>
    {
        /// <summary>
        /// 购买体力的入口
        /// </summary>
        public enum BuyVigourFrom
        {
            DEFAULT = 0,
        }

        #region 数据更新码

        /// <summary>
        /// 角色属性(体力也在其中). Views that show vigour test the literal 1.
        /// </summary>
        public readonly int UPDATE_ROLE_ATTR = 1;
        public readonly int UPDATE_FORTUNE = 2; //财富
        public readonly int PLAYER_UPGRADE_INFO = 3; //升级
        public readonly int UPDATE_EQUIP = 4; //身上装备或装备位
        public readonly int UPDATE_TITLE_LIST = 5; //称号列表
        public readonly int UPDATE_TITLE = 6; //穿戴/卸下称号
        public readonly int UPDATE_WORLD_LV = 7; //世界等级
        public readonly int UPDATE_BREAK_INFO = 8; //等级突破
        public readonly int UPDATE_DIMA_ADD = 9; //获得钻石
        public readonly int Update_AVATAR_UPLOAD = 10; //自定义头像上传
        public readonly int UPDATE_AVATAR_IMAGE = 11; //头像图片已下载, param 为角色id
        public readonly int UPDATE_AVATAR_DELETE = 12; //删除自定义头像

        #endregion

        /// <summary>
        /// 装备套 = the equipment store it is kept in (GoodsConst.REPOS_EQUIP / REPOS_EQUIP2).
        /// </summary>
        public const byte EQUIP_SET1 = 2;
        public const byte EQUIP_SET2 = 24;

        /// <summary>
        /// false while a cut-scene or a server move holds the player (BattleSkillsView stops auto
        /// attack on code 9999).
        /// </summary>
        public static bool AllowControlSelf = true;

        /// <summary>
        /// 第一套装备(仓库2)
        /// </summary>
        public List<PGoods> equipList = new List<PGoods>();

        /// <summary>
        /// 第二套装备(仓库24)
        /// </summary>
        public List<PGoods> equipList2 = new List<PGoods>();

        /// <summary>
        /// 装备位信息(强化、精炼、宝石...), one record a slot
        /// </summary>
        public List<PEquipPos> equipPos = new List<PEquipPos>();

        /// <summary>
        /// 当前显示/穿戴的装备套 (2 or 24)
        /// </summary>
        public byte curSet = EQUIP_SET1;

        /// <summary>
        /// 查看的其他玩家: attributes (one entry), both equipment sets, slots and blood equipment
        /// </summary>
        public List<PRoleAttr> otherAttr;
        public List<PGoods> otherList = new List<PGoods>();
        public List<PGoods> otherList2 = new List<PGoods>();
        public List<PEquipPos> otherEquipPos = new List<PEquipPos>();
        public List<PGoods> otherBloodList = new List<PGoods>();

        /// <summary>
        /// 拥有的称号 and the seconds left of each timed one (key title id, val seconds)
        /// </summary>
        public List<uint> titleList = new List<uint>();
        public List<PKeyValue> titleTimeInfo = new List<PKeyValue>();
        public int titleListTime;

        /// <summary>
        /// Level before and after the last level-up (PLAYER_UPGRADE_INFO).
        /// </summary>
        public int oldLevel;
        public int newLevel;

        /// <summary>
        /// 全身强化等级之和
        /// </summary>
        public int allLvl;

        /// <summary>
        /// 世界等级 and its exp bonus in hundredths of a percent (1500 = 15%).
        /// </summary>
        public int WorldLv;
        public int WorldLvExpAddPercent;

        /// <summary>
        /// 当前世界等级突破信息; null until the server sends it.
        /// </summary>
        public RoleWorldLevelInfo roleWorldLevelInfo;

        /// <summary>
        /// 战力提升值; the main view shows the power-up button while it is above PowerUpValue.
        /// </summary>
        public long powerUpValue;
        public bool clickedPowerUp;

        /// <summary>
        /// true: the own weapon is shown even when none is worn (fashion preview).
        /// </summary>
        public bool m_isWeapon;

        /// <summary>
        /// 创建角色时输入的名字
        /// </summary>
        public string roleName;

        public class RoleWorldLevelInfo
        {
            public int nowadaysGrade; //当前可突破的等级
            public int nextGrade; //下一阶段等级
            public uint startTime; //本阶段开始时间(秒)
        }

        /// <summary>
        /// 最小战力提升值 for the power-up button
        /// </summary>
        public long PowerUpValue
        {
            get { return 0; }
        }

        /// <summary>
        /// 等级礼包 (gift 1000003 of the config, type = level)
        /// </summary>
        public List<SysGiftVo> giftList
        {
            get { return BaseDataMgr.instance.GetGiftListByID(1000003); }
        }

        #region 装备

        /// <summary>
        /// Worn equipment of set 2 or 24; set 0 means the current set. onlyCommon keeps the common
        /// slots 1-10 only.
        /// </summary>
        public List<PGoods> GetCurEquipSetList(byte set = 0, bool onlyCommon = false)
        {
            if (set == 0)
            {
                set = curSet;
            }
            List<PGoods> list = set == EQUIP_SET2 ? equipList2 : equipList;
            if (!onlyCommon)
            {
                return list;
            }
            return list.FindAll(g => g.pos > 0 && g.pos <= 10); //普通装备位 1-10
        }

        public PGoods getEquipByPos(uint pos, byte set = 0)
        {
            return GetCurEquipSetList(set).Find(g => g.pos == pos);
        }

        /// <summary>
        /// A worn item of either set by its instance id, null when it isn't worn.
        /// </summary>
        public PGoods getEquipById(uint id)
        {
            PGoods goods = equipList.Find(g => g.id == id);
            if (goods == null)
            {
                goods = equipList2.Find(g => g.id == id);
            }
            return goods;
        }

        /// <summary>
        /// The slot record; an empty one for a slot the server hasn't sent.
        /// </summary>
        public PEquipPos GetEquipPos(byte pos)
        {
            PEquipPos equip = equipPos.Find(p => p.pos == pos);
            if (equip == null)
            {
                equip = new PEquipPos();
                equip.pos = pos;
            }
            return equip;
        }

        /// <summary>
        /// 第二套装备开启等级 (function 530); the same for every slot.
        /// </summary>
        public int Equip2PosOpenLv(int pos)
        {
            return OpenLevelLimitManager.GetOpenLevel(530);
        }

        /// <summary>
        /// Slots of the first set are always open.
        /// </summary>
        public bool IsEquip2PosOpened(int pos)
        {
            return curSet != EQUIP_SET2 || Equip2PosOpenLv(pos) <= MeVo.instance.Level;
        }

        /// <summary>
        /// 第二套装备是否开启
        /// </summary>
        public bool Equip2OpenState(bool showTips)
        {
            return OpenLevelLimitManager.CheckOpenState(530, showTips);
        }

        /// <summary>
        /// goodsId of the weapon worn in the current set, 0 when none.
        /// </summary>
        public uint GetWeaponId()
        {
            PGoods weapon = getEquipByPos(1); //武器位
            return weapon != null ? weapon.goodsId : 0;
        }

        public bool IsWeapon()
        {
            return GetWeaponId() != 0;
        }

        /// <summary>
        /// Takes the changed items of an equipment store (2 or 24): count 0 removes the item.
        /// </summary>
        public void UpdateEquip(byte repos, List<PGoods> goodsList)
        {
            List<PGoods> list = repos == EQUIP_SET2 ? equipList2 : equipList;
            foreach (PGoods goods in goodsList)
            {
                list.RemoveAll(g => g.id == goods.id);
                if (goods.count != 0)
                {
                    list.Add(goods);
                }
            }
            DataUpdate(UPDATE_EQUIP);
        }

        public void DeleteEquip(byte repos, List<uint> ids)
        {
            List<PGoods> list = repos == EQUIP_SET2 ? equipList2 : equipList;
            list.RemoveAll(g => ids.Contains(g.id));
            DataUpdate(UPDATE_EQUIP);
        }

        /// <summary>
        /// Replaces the records of the slots sent in their places (the views take them by index)
        /// and recounts allLvl.
        /// </summary>
        public void UpdateEquipPos(List<PEquipPos> list)
        {
            foreach (PEquipPos pos in list)
            {
                int at = equipPos.FindIndex(p => p.pos == pos.pos);
                if (at < 0) equipPos.Add(pos); else equipPos[at] = pos;
            }
            allLvl = 0;
            foreach (PEquipPos pos in equipPos)
            {
                allLvl += pos.stren;
            }
            DataUpdate(UPDATE_EQUIP);
        }

        /// <summary>
        /// 请求装备位信息
        /// </summary>
        public void SGetEquipPosList()
        {
            // Slot 0 asks for every slot; the reply (14_2) reaches UpdateEquipPos through RoleControl.
            MemoryStream stream = Module_14.write_14_2(0);
            AppNet.gameNet.send(stream);
        }

        #endregion

        #region 战斗

        /// <summary>
        /// 更改pk模式
        /// </summary>
        public void SetPKMode(byte pkMode)
        {
            MemoryStream stream = Module_3.write_3_53(pkMode);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 同步自己的血量和法力
        /// </summary>
        public void SyncMpChange()
        {
            MemoryStream stream = Module_3.write_3_6(MeVo.instance.CurHp, MeVo.instance.CurMp);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 复活: 1 in place, 2 paying the revive item, 3/4 at the safe point; a robot passes its
        /// id * 10. RoleControl takes the answer (3_11).
        /// </summary>
        public void ReLife(uint type = 1)
        {
            AppNet.gameNet.send(Module_3.write_3_11(type));
        }

        #endregion

        #region 等级/世界等级

        public int GetRoleLv()
        {
            return MeVo.instance.Level;
        }

        /// <summary>
        /// exp with the world-level bonus: 1000 at 1500 (15%) gives 1150.
        /// </summary>
        public uint GetWorldExpAdd(uint exp)
        {
            return (uint)(exp * (ulong)(10000 + WorldLvExpAddPercent) / 10000);
        }

        public int GetWorldExpAdd(int exp)
        {
            return (int)((long)exp * (10000 + WorldLvExpAddPercent) / 10000);
        }

        public ulong GetWorldExpAdd(ulong exp)
        {
            return exp * (ulong)(10000 + WorldLvExpAddPercent) / 10000;
        }

        #endregion

        #region 称号

        public bool HaveTitle(uint id)
        {
            return titleList.Contains(id);
        }

        /// <summary>
        /// Worn titles are the player's own titleList.
        /// </summary>
        public bool IsCurTitle(uint id)
        {
            return MeVo.instance.titleList.Contains(id);
        }

        /// <summary>
        /// Server time at which a timed title ends (its seconds left from the time the list
        /// arrived, titleListTime), 0 for a lasting one.
        /// </summary>
        public uint GetExpireTime(uint id)
        {
            PKeyValue time = titleTimeInfo.Find(p => p.key == id);
            return time != null ? (uint)(titleListTime + time.val) : 0;
        }

        /// <summary>
        /// 称号请求 (list, wear, remove): the replies (73_1-73_3) reach RoleControl, which raises
        /// UPDATE_TITLE_LIST for each, after UPDATE_TITLE for a wear or take-off.
        /// </summary>
        public void RequestTitleList()
        {
            AppNet.gameNet.send(Module_73.write_73_1());
        }

        public void PutOnTitle(uint id)
        {
            AppNet.gameNet.send(Module_73.write_73_2(id));
        }

        public void PutOffTitle(uint id)
        {
            AppNet.gameNet.send(Module_73.write_73_3(id));
        }

        /// <summary>
        /// Shows a title under the widget title: res_type 1 the name as text ("lab"), 2 a sprite
        /// ("sp"). bg is shown for a text title only. false when there is no title row.
        /// </summary>
        public static bool SetTitleTools(GameObject title, SysTitleVo vo, UISprite bg)
        {
            if (vo == null || title == null)
            {
                return false;
            }
            UILabel lab = title.FindInChild<UILabel>("lab");
            UISprite sp = title.FindInChild<UISprite>("sp");
            if (vo.res_type == 2)
            {
                lab.text = string.Empty;
                sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
                sp.spriteName = vo.res_id.ToString();
                sp.MakePixelPerfect();
            }
            else
            {
                lab.text = vo.name;
                sp.spriteName = string.Empty;
            }
            if (bg != null)
            {
                bg.enabled = vo.res_type != 2;
            }
            return true;
        }

        #endregion

        #region 头像

        /// <summary>
        /// A custom icon is its print id; the circle variant ends in "_c".
        /// </summary>
        public string GetPlayerHeadSpriteName(string customIcon, bool isCircle)
        {
            return isCircle ? customIcon + "_c" : customIcon;
        }

        /// <summary>
        /// The default portrait of a job and sex: print job * 1000 + sex (turnLv adds 100 a turn).
        /// </summary>
        public string GetPlayerHeadSpriteName(byte job, byte sex, byte trunLv, bool isCircle)
        {
            return GetPlayerHeadSpriteName((job * 1000 + trunLv * 100 + sex).ToString(), isCircle);
        }

        /// <summary>
        /// The tag when it names a portrait, string.Empty when it doesn't.
        /// </summary>
        public string HeadIconCheck(string etag)
        {
            return string.IsNullOrEmpty(etag) ? string.Empty : etag;
        }

        /// <summary>
        /// Where a downloaded avatar picture of fileName is kept.
        /// </summary>
        public string GetAvatarImageFilePath(string fileName)
        {
            return Path.Combine(AssetManager.persistentDataPath, "avatar", fileName + ".jpg");
        }

        /// <summary>
        /// Removes the own custom avatar picture and tells the views.
        /// </summary>
        public void DeleteMyAvatar()
        {
            string path = GetAvatarImageFilePath(MeVo.instance.Id.ToString());
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            DataUpdateWithParam(UPDATE_AVATAR_DELETE, MeVo.instance.Id.ToString());
        }

        /// <summary>
        /// Whether a chat sender carries the "zdy" mark; no message in src names such roles.
        /// </summary>
        public bool isZdy(ulong roleId)
        {
            return false;
        }

        #endregion

        #region 账号绑定

        /// <summary>
        /// The account binding of the publisher SDK; there is no SDK here, so no binding is needed.
        /// </summary>
        public bool TwCheckNeedBind()
        {
            return false;
        }

        public void TwBindUser(string tips)
        {
            MessageManager.Show(tips, MessageManager.ShowType.NORMAL);
        }

        #endregion
    }
}
