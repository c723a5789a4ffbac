/*
 * Builds the display objects that put characters, companions, NPCs, monsters, traps, drops and
 * balloons into the scene or onto UI nodes. Most factories follow the same steps. They stamp a
 * type code on the value object, fill its model id and its asset bundle paths (ClothUrl for the
 * model, Mapping for the material) from static tables read through BaseDataMgr, construct the
 * display and call Create with a load callback. When the object belongs in the scene, they then
 * register it with AppMap.Instance.AddDisplay. Vo fields are always set before Create, because
 * Create receives the vo and loads from those paths. The drop and balloon callbacks run after
 * loading: they skin child meshes with atlas sprites and then start the item's flight.
 */
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display.effect;
using com.u3d.bases.display.vo;
using Com.Game.Module.Manager;
using PCustomDataType;
using UnityEngine;
using com.u3d.bases.consts;
using com.game;
using Assets.Scripts.com.game.vo;
using Assets.Scripts.com.u3d.bases.display.vo;
using Assets.Scripts.com.u3d.bases.display.character;
using Assets.Scripts.com.game.utils.Tile;
using com.game.consts;
namespace com.u3d.bases.display.character
{
    /// <summary>
    /// Holds only static members. Every factory is independent, and the caller owns the returned
    /// display.
    /// </summary>
    class DisplayCreater
    {

        private static OnFinish creatNpcCallBack;
        private static OnFinish netMonsterCallBack;

        /// <summary>
        /// Returns an empty string, not null, when the wing row is missing. Both the folder and the
        /// file name use wing.model, so model 3001 gives "Model/wing/3001/Model/3001.assetbundle".
        /// </summary>
        public static string getWingModelUrl(uint wingId)
        {
            SysWingVo wing = BaseDataMgr.instance.GetDataById<SysWingVo>(wingId);
            if (wing != null)
            {
                return string.Format("Model/wing/{0}/Model/{1}.assetbundle", wing.model, wing.model);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns null both when the wing row is missing and when print is 0, so callers such as
        /// CreatWing get no material bundle in either case. Otherwise the folder comes from model
        /// and the file from print.
        /// </summary>
        public static string getWingMappingUrl(uint wingId)
        {
            SysWingVo wing = BaseDataMgr.instance.GetDataById<SysWingVo>(wingId);
            if (wing != null)
            {
                return wing.print == 0 ? null : string.Format("Model/wing/{0}/FBX/Materials/{1}.assetbundle", wing.model, wing.print);
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Picks the weapon bundle in three cases: an equip id is resolved through the equip table,
        /// any other non-zero id through the wardrobe table, and id 0 through the role base table.
        /// In the first two cases a missing row falls back to using the raw id as the file name.
        /// </summary>
        public static string getWeaponUrl(uint weaponId, byte job, byte sex)
        {
            string result = null;
            if (weaponId != 0 && GoodsConst.IsEquip(weaponId))//normal
            {
                SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(weaponId);
                if (equip == null)
                {
                    result = string.Format("Model/Weapon/{0}.assetbundle", weaponId);
                }
                else
                {
                    result = string.Format("Model/Weapon/{0}.assetbundle", equip.resource_id);
                }
            }
            else if (weaponId != 0 && !GoodsConst.IsEquip(weaponId))//fahion id
            {
                SysWardrobe wardrobe = BaseDataMgr.instance.GetDataById<SysWardrobe>(weaponId);
                if (wardrobe == null)
                {
                    result = string.Format("Model/Weapon/{0}.assetbundle", weaponId);
                }
                else
                {
                    result = string.Format("Model/Weapon/{0}.assetbundle", wardrobe.model);
                }
            }
            else//default weapon
            {
                // The role base key packs job and sex as job*10+sex. The byte operands widen to
                // uint through the 10u literal, so job 2 and sex 1 read row 21.
                SysRoleBaseInfoVo info = BaseDataMgr.instance.GetDataById<SysRoleBaseInfoVo>(job * 10u + sex);
                result = string.Format("Model/Weapon/{0}.assetbundle", info.weapon);
            }

            return result;
        }

        /// <summary>
        /// Only equip ids can have a weapon effect. A skin_effect of length 0 or 1 is treated as
        /// none, and the method returns null for it just as for fashion ids or missing rows.
        /// </summary>
        public static string getWeaponEffectUrl(uint weaponId)
        {
            if (GoodsConst.IsEquip(weaponId))//normal
            {
                SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(weaponId);
                if (equip != null)
                {
                    if (equip.skin_effect.Length > 1)
                    {
                        return string.Format("Effect/Weapon/{0}.assetbundle", equip.skin_effect);
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// A null vo returns without creating anything. Otherwise the local player's display
        /// becomes AppMap.Instance.me before loading starts, so the global reference exists even
        /// while the model is still loading.
        /// </summary>
        public static void CreateMe(MeVo vo, OnFinish callBack, bool isScene = true)
        {
            if (vo == null)
            {
                return;
            }
            vo.Type = 100;
            MeDisplay display = new MeDisplay();
            AppMap.Instance.me = display;
            vo.ModelID = vo.SysRoleBaseInfo.Model;

            // The role model folder and file name both come from the role base row, so the class
            // model is always loaded, and fashion parts are applied through fashionId.
            vo.ClothUrl = string.Format("Model/Role/{0}/Model/{1}.assetbundle", vo.SysRoleBaseInfo.Model, vo.SysRoleBaseInfo.Model);
            vo.fashionId = vo.fashionId;
            display.Create(vo, callBack, false, true);
            display.IsShowFootTrace = true;
            if (isScene)
            {
                AppMap.Instance.AddDisplay(display);
            }
            // Marks the display's GameObject with Unity's DontDestroyOnLoad, so the local player
            // survives scene loads even when isScene is false and it was never added to the map.
            Object.DontDestroyOnLoad(display.gameObject);
        }

        /// <summary>
        /// Turns a player into the form described by an NPC row. ChangeId and ChangeAttackRadio are
        /// written before the lookup, so they stay changed even when the NPC row is missing and the
        /// method returns early.
        /// </summary>
        public static void SetMeVoChange(PlayerVo vo, uint changeId, System.Action<BaseDisplay> callback = null)
        {
            vo.ChangeId = changeId;
            vo.ChangeAttackRadio = 1;
            SysNpcVo sysNpc = BaseDataMgr.instance.GetNpcVoById(vo.ChangeId);
            if (sysNpc == null)
            {
                return;
            }
            
            if (sysNpc != null && sysNpc.is_job == true)//职业变身 ，购买npc变身,在前期版本，死亡不能换身体
            {
                // For job forms, change slots 0 to 3 hold cloth, wing, weapon and mount. Cloth and
                // wing are offset by the local player's job minus one, so change[0]=5000 with job
                // 3 gives fashion 5002. A result of 0 restores the original fashion or wing
                // instead of clearing it.
                uint fashionId = sysNpc.change[0] > 0 ? (uint)sysNpc.change[0] + MeVo.instance.job - 1 : (uint)sysNpc.change[0];//衣服
                vo.fashionId = fashionId > 0 ? fashionId : vo.OrgFashionId;
                uint wingId = sysNpc.change[1] > 0 ? (uint)sysNpc.change[1] + MeVo.instance.job - 1 : (uint)sysNpc.change[1];     //翅膀
                vo.WingId = wingId > 0 ? wingId : vo.OrgWingId;
                uint weapon = sysNpc.change[2] > 0 ? (uint)sysNpc.change[2] : (uint)sysNpc.change[2];                  //武器
                // A zero weapon slot keeps the player's current weapon rather than clearing it.
                if (weapon != 0)
                {
                    vo.WeaponId = weapon;
                }
                vo.MountId = (uint)sysNpc.change[3];
            }
            else
            {
                // Non-job forms use the NPC's own model and material paths, built from vo.ModelID.
                // Mount and wing are cleared so that no attachment hangs off the NPC body.
                vo.ClothUrl = UrlUtils.npcModeUrl(vo.ModelID, sysNpc.model_url);
                vo.Mapping = UrlUtils.npcMappingUrl(vo.ModelID, sysNpc.print, sysNpc.model_url);
                vo.MountId = 0;
                vo.WingId = 0;
            }

            // ChangedTargetType becomes 0 for NPC rows whose model_url is 2 and 2 for all others.
            // SetPetChangeVo uses 1 for pet forms.
            if (sysNpc.model_url == 2)
            {
                vo.ChangedTargetType = 0;
            }
            else
            {
                vo.ChangedTargetType = 2;
            }
        }

        /// <summary>
        /// Switches the player into a pet form. Paths use the Monster folder with the pet's model
        /// for both folder and file, and its print for the material. The pet row is not
        /// null-checked.
        /// </summary>
        public static void SetPetChangeVo(PlayerVo vo, uint trumpId)
        {
            SysPetBase pet = BaseDataMgr.instance.GetSysPet(trumpId);
            vo.ChangedTargetType = 1;
            vo.ChangeId = trumpId;
            vo.ClothUrl = string.Format("Model/Monster/{0}/Model/{1}.assetbundle", pet.model, pet.model);
            vo.Mapping = string.Format("Model/Monster/{0}/FBX/Materials/{1}.assetbundle", pet.model, pet.print);
        }

        private static ulong DropID = 1000;
        /// <summary>
        /// 新手引导、时装保存用 克隆自己，只有唯一的
        /// </summary>
        public static RoleDisplay CloneMe(Transform parent, Vector3 pos, SpinWithMouse spin = null, int scale = 200, int angle = 125, int layer = -1, int XRotation = 345, OnFinish callBack = null, UIWidget widget = null)
        {
            // Clones the local player's vo (passing false to Clone) and creates it with isScene
            // false, so the copy is never added to the map and leaves no foot trace.
            PlayerVo player = MeVo.instance.Clone(false);
            // The parent is tilted about X before the model is attached, so the model inherits the
            // camera-facing tilt.
            parent.localEulerAngles = new Vector3(XRotation, 0, 0);
            RoleDisplay playerObject = CreatePlayer(player, false, callBack);
            playerObject.AddToUINode(parent, pos, scale, angle, layer, spin, 345, 0, widget);
            return playerObject;
        }

        /// <summary>
        /// Previews one wardrobe item on a clone of the local player. Wardrobe type 1 replaces the
        /// head, 2 the body fashion and 3 the weapon. A missing row or any other type shows the
        /// clone unchanged.
        /// </summary>
        public static RoleDisplay CloneMe(uint fashionId, Transform parent, Vector3 pos, bool clearOldFash = false, SpinWithMouse spin = null, int scale = 200, int angle = 90, int layer = -1, int XRotation = 345, int ZRotation = 0, UIWidget widget = null)
        {
            PlayerVo player = MeVo.instance.Clone(clearOldFash);
            SysWardrobe data = BaseDataMgr.instance.GetDataById<SysWardrobe>(fashionId);
            if (data != null)
            {
                switch (data.type)
                {
                    case 1://head
                        player.HeadId = fashionId;
                        break;
                    case 2://bord
                        player.fashionId = fashionId;
                        break;
                    case 3://weapon
                        player.WeaponId = fashionId;
                        break;
                }
            }
            // Unlike the other overload, this one also applies a Z rotation to the parent and
            // passes no load callback.
            parent.localEulerAngles = new Vector3(XRotation, 0, ZRotation);
            RoleDisplay playerObject = CreatePlayer(player, false, null);
            playerObject.AddToUINode(parent, pos, scale, angle, layer, spin, 345, 0, widget);
            return playerObject;
        }



        /// <summary>
        /// Guarder models live under the maid folder, with the model id used as both folder and
        /// file name. The scale depends on the target: SceneRadio in the scene, UIRadio otherwise.
        /// </summary>
        public static GuarderDisplay CreateGuarder(GuarderVo vo, bool isScene = true, OnFinish callBack = null)
        {
            GuarderDisplay guarder = new GuarderDisplay();
            vo.ClothUrl = string.Format("Model/maid/{0}/Model/{1}.assetbundle", vo.ModelID, vo.ModelID);
            guarder.Create(vo, callBack, true, isScene);
            if (isScene)
            {
                guarder.ScaleN = vo.SceneRadio;
                // Only scene guarders get the 10 degree X tilt and map registration. UI guarders
                // keep the rotation given by whatever node they are attached to.
                guarder.transform.localRotation = Quaternion.Euler(10, 0, 0);
                AppMap.Instance.AddDisplay(guarder);
            }
            else
            {
                guarder.ScaleN = vo.UIRadio;
            }
            return guarder;
        }

        /// <summary>
        /// Builds a fresh GuarderVo from a guarder id, marking whether it belongs to the local
        /// player, then defers to the vo overload.
        /// </summary>
        public static GuarderDisplay CreateGuarder(uint id, bool isScene = true, OnFinish callBack = null,bool isMe = false)
        {
            GuarderVo vo = new GuarderVo();
            vo.IsMeGuarder = isMe;
            vo.SetGuarderId(id);
            return CreateGuarder(vo, isScene,callBack);
        }

        /// <summary>
        /// 创建玩家
        /// </summary>
        public static RoleDisplay CreatePlayer(PlayerVo vo, bool isScene = true, OnFinish callBack = null)
        {
            if (vo == null)
            {
                return null;
            }
            if (vo.isMachine)
            {
                vo.Type = 403;
            }
            else
            {
                vo.Type = 100;
            }
            RoleDisplay display = new RoleDisplay();
            display.IsShowFootTrace = isScene;
            vo.ModelID = vo.SysRoleBaseInfo.Model;

            vo.ClothUrl = string.Format("Model/Role/{0}/Model/{1}.assetbundle", vo.SysRoleBaseInfo.Model, vo.SysRoleBaseInfo.Model);
            vo.fashionId = vo.fashionId;
            // Machine players that arrive at (0,0) are moved onto the local player's position,
            // except on the listed maps. Three map checks read MeVo.instance.mapId and the last
            // reads MapParser.Instance.MapId.
            if (vo.isMachine
                && MeVo.instance.mapId != 25001
                && MeVo.instance.mapId != 12012
                && MeVo.instance.mapId != 97201
                && MapParser.Instance.MapId != 37102
                && vo.X == 0 && vo.Y == 0)//屏蔽决赛，排位图副本，相扑，问答玩家初始位置重合）
            {
                vo.X = MeVo.instance.X;
                vo.Y = MeVo.instance.Y;
            }
            display.Create(vo, callBack, true, isScene);
            if (isScene)
            {
                AppMap.Instance.AddDisplay(display);
            }

            return display;
        }
        /// <summary>
        /// 用于新手引导改变人物穿着裸装
        /// </summary>
        public static RoleDisplay CreatePlayer(PlayerVo vo, uint fashionId, bool isScene = true)
        {
            if (vo == null)
            {
                return null;
            }
            if (vo.isMachine)
            {
                vo.Type = 403;
            }
            else
            {
                vo.Type = 100;
            }
            RoleDisplay display = new RoleDisplay();
            vo.ModelID = vo.SysRoleBaseInfo.Model;

            vo.ClothUrl = string.Format("Model/Role/{0}/Model/{1}.assetbundle", vo.SysRoleBaseInfo.Model, vo.SysRoleBaseInfo.Model);
            vo.fashionId = fashionId;
            // Here machine players are always moved, whatever their map or position. The int cast
            // truncates, so a local X of 12.7 becomes 12.
            if (vo.isMachine)
            {
                vo.X = (int)MeVo.instance.X;
                vo.Y = (int)MeVo.instance.Y;
            }
            display.Create(vo, null, true, isScene);
            if (isScene)
            {
                AppMap.Instance.AddDisplay(display);
            }

            return display;
        }

        /// <summary>
        /// 用于新手引导转场动画角色
        /// </summary>
        public static RoleDisplay CreatePlayer(PlayerVo vo, uint fashionId, uint modelId, bool isScene = true)
        {
            if (vo == null)
            {
                return null;
            }
            if (vo.isMachine)
            {
                vo.Type = 403;
            }
            else
            {
                vo.Type = 100;
            }
            RoleDisplay display = new RoleDisplay();
            vo.ModelID = modelId.ToString();
            vo.ClothUrl = string.Format("Model/Role/{0}/Model/{1}.assetbundle", modelId, modelId);
            vo.fashionId = fashionId;
            if (vo.isMachine)
            {
                vo.X = (int)MeVo.instance.X;
                vo.Y = (int)MeVo.instance.Y;
            }
            display.Create(vo, null, true, isScene);
            if (isScene)
            {
                AppMap.Instance.AddDisplay(display);
            }

            return display;
        }

        /// <summary>
        /// Finds the first monument with this title, disposes it and removes it from the list.
        /// CreateMonumentDisplay calls this first, so it keeps at most one monument per title.
        /// </summary>
        private static void MonumentDisplayDispose(uint title)
        {
            MonumentDisplay old = AppMap.Instance._MonumentDisplay.Find(o => o.title == title);
            if (old != null)
            {
                old.Dispose();
                AppMap.Instance._MonumentDisplay.Remove(old);
            }
        }

        /// <summary>
        /// Monuments always go into the scene at the given coordinates with a fixed 100 HP and type
        /// code 800. LoadPlayerModelBack runs after Create on the same display.
        /// </summary>
        public static MonumentDisplay CreateMonumentDisplay(PMonument monument, float x, float y, uint title)
        {
            MonumentDisplayDispose(title);
            PlayerVo vo = MonumentDisplay.GetPlayerVoByMonumentVO(monument, title);
            vo.X = x;
            vo.Y = y;
            vo.CurHp = vo.Hp = 100;
            vo.Type = 800;

            MonumentDisplay display = new MonumentDisplay();
            display.title = title;
            display.IsShowFootTrace = true;
            vo.ModelID = vo.SysRoleBaseInfo.Model;
            vo.ClothUrl = string.Format("Model/Role/{0}/Model/{1}.assetbundle", vo.SysRoleBaseInfo.Model, vo.SysRoleBaseInfo.Model);
            vo.fashionId = vo.fashionId;
            display.Create(vo, null, true, true);
            display.LoadPlayerModelBack();
            AppMap.Instance.AddDisplay(display);

            return display;
        }
        /// <summary>
        /// Returns null when a display with the same level already exists, so a null result means
        /// nothing changed. A display with another level is disposed and cleared before the new one
        /// is built.
        /// </summary>
        public static GuildTemperanceDisplay CreateGuildTemperanceDisplay(uint level)
        {
            if (AppMap.Instance.GuildTemperance != null)
            {
                if (AppMap.Instance.GuildTemperance.GetVo().Level == level)
                {
                    return null;
                }
                else
                {
                    AppMap.Instance.GuildTemperance.Dispose();
                    AppMap.Instance.GuildTemperance = null;
                }
            }

            // The position is fixed at (6.7, 5.9). SetVo is used instead of Create, so no load
            // callback is involved.
            PlayerVo vo = GuildTemperanceDisplay.GetPlayerVo(level);
            vo.X = 6.7f;
            vo.Y = 5.9f;
            vo.CurHp = vo.Hp = 100;
            vo.Type = 900;
            GuildTemperanceDisplay display = new GuildTemperanceDisplay();
            display.SetVo(vo);
            AppMap.Instance.AddDisplay(display);
            return display;
        }

        /// <summary>
        /// 摆摊的NPC
        /// </summary>
        public static FollowDisplay CreateFollow(PlayerVo vo)
        {
            if (vo == null)
            {
                return null;
            }
            vo.Type = 405;
            FollowDisplay display = new FollowDisplay();
            vo.ModelID = vo.SysRoleBaseInfo.Model;
            vo.ClothUrl = string.Format("Model/Role/{0}/Model/{1}.assetbundle", vo.SysRoleBaseInfo.Model, vo.SysRoleBaseInfo.Model);
            // A material already on the vo is kept. Otherwise the default is the model name with
            // "01" appended, for example model 1002 gives Materials/100201.assetbundle.
            if (vo.Mapping == null)
            {
                vo.Mapping = string.Format("Model/Role/{0}/FBX/Materials/{1}01.assetbundle", vo.SysRoleBaseInfo.Model, vo.SysRoleBaseInfo.Model);
            }
            display.SetVo(vo);
            AppMap.Instance.AddDisplay(display);
            return display;
        }

        /// <summary>
        /// The vo is cast to PetVo, so any other DisplayVo type throws InvalidCastException.
        /// Passing an existing PetDisplay reuses it instead of allocating a new one.
        /// </summary>
        public static PetDisplay CreatePet(DisplayVo vo, bool addScene = true, PetDisplay petDisplay = null, OnFinish callback = null)
        {
            PetVo petVo = (PetVo)vo;
            PetDisplay display;
            if (petDisplay == null)
            {
                 display = new PetDisplay();
            }
            else
            {
                display = petDisplay;
            }
            vo.Type = 402;
            vo.ModelID = petVo.SysPet.model.ToString();
            vo.ClothUrl = string.Format("Model/Monster/{0}/Model/{1}.assetbundle", vo.ModelID, vo.ModelID);
            vo.Mapping = string.Format("Model/Monster/{0}/FBX/Materials/{1}.assetbundle", vo.ModelID, petVo.SysPet.print);
            display.Create(vo, callback, true, addScene);
            if (addScene)
            {
                AppMap.Instance.AddDisplay(display);
            }
            // job is set to 20 only after Create and AddDisplay have run.
            vo.job = 20;
            return display;
        }

        /// <summary>
        /// Builds a bare pet from a model number alone. No material path is set and no pet table
        /// row is read, so only the model bundle loads.
        /// </summary>
        public static PetDisplay CreatePet(uint petModel, bool addScene = true, PetDisplay petDisplay = null, OnFinish callback = null)
        {
            PetVo petVo = new PetVo();
            PetDisplay display = new PetDisplay();
            petVo.Type = 402;
            petVo.ModelID = petModel.ToString();
            petVo.ClothUrl = string.Format("Model/Monster/{0}/Model/{1}.assetbundle", petVo.ModelID, petVo.ModelID);
            display.Create(petVo, callback, true, addScene);
            if (addScene)
            {
                AppMap.Instance.AddDisplay(display);
            }
            petVo.job = 20;
            return display;
        }

        /// <summary>
        /// A zero soul id returns null before any vo or display is created. Otherwise SetSoulId
        /// fills the vo before Create.
        /// </summary>
        public static SoulDisplay CreateSoul(uint soulId, bool addScene = true, OnFinish callback = null)
        {
            if (soulId == 0)
            {
                return null;
            }
            SoulVo vo = new SoulVo();
            vo.SetSoulId(soulId);
            SoulDisplay display = new SoulDisplay();
            display.Create(vo, callback, false, addScene);
            if (addScene)
            {
                AppMap.Instance.AddDisplay(display);
            }
            return display;
        }

        /// <summary>
        /// 创建誓约精灵
        /// </summary>
        public static DeedSpriteDisplay CreateDeedSpriteDisplay(ulong deedId, bool addScene = true, OnFinish callback = null)
        {
            if (deedId == 0)
            {
                return null;
            }
            DeedSpriteVo vo = new DeedSpriteVo();
            vo.SetSoulId(deedId);
            DeedSpriteDisplay display = new DeedSpriteDisplay();
            display.Create(vo, callback, false, addScene);
            if (addScene)
            {
                AppMap.Instance.AddDisplay(display);
            }
            return display;
        }

        /// <summary>
        /// The wing unit is loaded standalone and never added to the map, so the caller must attach
        /// it. With no wing row, the model path is empty and the material path is null.
        /// </summary>
        public static UnitDisplay CreatWing(uint id, OnFinish callback = null)
        {
            UnitDisplay unit = new UnitDisplay();
            unit.Create(getWingModelUrl(id), getWingMappingUrl(id), callback, false);

            return unit;
        }

        /// <summary>
        /// Mounts load from the Monster folder, with the mount row's model as folder and file and
        /// its print as material. The row is not null-checked.
        /// </summary>
        public static UnitDisplay CreatMount(uint id, OnFinish callback = null)
        {
            UnitDisplay unit = new UnitDisplay();
            SysMount mountVo = BaseDataMgr.instance.GetDataById<SysMount>(id);
            string url = string.Format("Model/Monster/{0}/Model/{1}.assetbundle", mountVo.model, mountVo.model);
            string texUrl = string.Format("Model/Monster/{0}/FBX/Materials/{1}.assetbundle", mountVo.model, mountVo.print);
            unit.Create(url, texUrl, callback, false);

            return unit;
        }
        /// <summary>
        /// Treats the id directly as a Monster model number and loads it without a material bundle.
        /// </summary>
        public static UnitDisplay CreatMountByModelId(uint id, OnFinish callback = null)
        {
            string url = string.Format("Model/Monster/{0}/Model/{1}.assetbundle", id, id);
            UnitDisplay unit = new UnitDisplay();
            unit.Create(url, null, callback, false);

            return unit;
        }

        /// <summary>
        /// 坐骑
        /// </summary>
        public static UnitDisplay CreatMount(string ClothUrl, OnFinish callback = null)
        {
            UnitDisplay unit = new UnitDisplay();
            unit.Create(ClothUrl, null, callback, false);
            return unit;
        }

        /// <summary>
        /// 誓约精灵
        /// </summary>
        public static UnitDisplay CreatDeedSprite(uint id, OnFinish callback = null)
        {
            SysWardrobe data = BaseDataMgr.instance.GetDataById<SysWardrobe>(id);
            string url = string.Format("Model/Monster/{0}/Model/{1}.assetbundle", data.model, data.model);
            string texUrl = string.Format("Model/Monster/{0}/FBX/Materials/{1}.assetbundle", data.model, data.print);
            UnitDisplay unit = new UnitDisplay();
            unit.Create(url, texUrl, callback, false);
            return unit;
        }

        /// <summary>
        /// 创建NPC
        /// </summary>
        public static NpcDisplay CreateNpc(DisplayVo vo, OnFinish callback = null)
        {
            if (vo == null)
            {
                return null;
            }
            vo.Type = 200;
            NpcDisplay display = new NpcDisplay();
            SysNpcVo data = BaseDataMgr.instance.GetNpcVoById(vo.Id);
            if (data == null)
            {
                return null;
            }
            vo.ModelID = data.model.ToString();
            if (data.is_job)
            {
                // Job NPCs dress with the same slot rules as SetMeVoChange. Here, though, a zero
                // slot is written as-is instead of falling back to an original id, and the weapon
                // is always overwritten.
                uint fashionId = data.change[0] > 0 ? (uint)data.change[0] + MeVo.instance.job - 1 : (uint)data.change[0];//衣服
                vo.fashionId = fashionId;
                uint wingId = data.change[1] > 0 ? (uint)data.change[1] + MeVo.instance.job - 1 : (uint)data.change[1];     //翅膀
                vo.WingId = wingId;
                uint weapon = data.change[2] > 0 ? (uint)data.change[2] : (uint)data.change[2];                  //武器
                vo.WeaponId = weapon;
                vo.MountId = (uint)data.change[3];
            }
            else
            {
                vo.ClothUrl = UrlUtils.npcModeUrl(vo.ModelID, data.model_url);
                vo.Mapping = UrlUtils.npcMappingUrl(vo.ModelID, data.print, data.model_url);
            }
            // NpcUseRoleMode is true only when model_url is 2, the same value SetMeVoChange treats
            // as a role-model form.
            vo.NpcUseRoleMode = data.model_url == 2;
            vo.Name = data.name;
            // model_ratio is a percentage: 150 gives a scale of 1.5. It is applied after Create.
            float scale = data.model_ratio * 0.01f;
            display.Create(vo, callback, false, true);
            display.ScaleN = scale;
            AppMap.Instance.AddDisplay(display);
            return display;
        }

        /// <summary>
        /// Type code 201 is set. The load callback refreshes the invasion state once the model
        /// exists. isBoss, isInvasionNpc and cdEndTime are assigned after Create and AddDisplay
        /// have returned.
        /// </summary>
        public static ServerNpcDisplay CreateInvasionNpc(NpcVo vo)
        {
            if (vo == null)
            {
                return null;
            }

            vo.Type = 201;            

            ServerNpcDisplay display = new ServerNpcDisplay();
            display.Create(vo, (o) =>
            {
                UpdateInvasionNpc(vo);
            }, false, true);
            AppMap.Instance.AddDisplay(display);
            display.isBoss = vo.isBoss;
            display.isInvasionNpc = true;
            display.cdEndTime = vo.endTime;
            
            return display;
        }

        /// <summary>
        /// State 2 skips all updates. State 0 hides the challenge effect. Any other value shows it
        /// and is stored as 1. The display is found in the map by the vo's Id as a string, and
        /// nothing happens if it is absent.
        /// </summary>
        public static void UpdateInvasionNpc(NpcVo vo)
        {
            if (vo.Invasionstate == 2)
                return;
            ServerNpcDisplay serverNpc  = AppMap.Instance.GetServerNpc(vo.Id.ToString());
            if (serverNpc == null)
                return;

            serverNpc.UpdateInvasionNpc();
            if (vo.Invasionstate == 0)
            {
                serverNpc.SetChallengeEffectVisible(false);
                serverNpc.Invasionstate = 0;
            }
            else
            {
                serverNpc.SetChallengeEffectVisible(true);
                serverNpc.Invasionstate = 1;
            }
        }

        /// <summary>
        /// Unlike CreateNpc, the NPC row is found through vo.NpcId. No type code or scale is set
        /// here, and the same job slot rules apply.
        /// </summary>
        public static ServerNpcDisplay CreateServerNpc(NpcVo vo, OnFinish callback = null)
        {
            if (vo == null)
            {
                return null;
            }
            ServerNpcDisplay display = new ServerNpcDisplay();
            SysNpcVo data = BaseDataMgr.instance.GetNpcVoById(vo.NpcId);
            if (data == null)
            {
                return null;
            }
            vo.ModelID = data.model.ToString();
            if (data.is_job)
            {
                uint fashionId = data.change[0] > 0 ? (uint)data.change[0] + MeVo.instance.job - 1 : (uint)data.change[0];//衣
                vo.fashionId = fashionId;
                uint wingId = data.change[1] > 0 ? (uint)data.change[1] + MeVo.instance.job - 1 : (uint)data.change[1];     //翅膀
                vo.WingId = wingId;
                uint weapon = data.change[2] > 0 ? (uint)data.change[2] : (uint)data.change[2];                  //武器
                vo.WeaponId = weapon;
                vo.MountId = (uint)data.change[3];
            }
            else
            {
                vo.ClothUrl = UrlUtils.npcModeUrl(vo.ModelID, data.model_url);
                vo.Mapping = UrlUtils.npcMappingUrl(vo.ModelID, data.print, data.model_url);
            }
            vo.NpcUseRoleMode = data.model_url == 2;
            vo.Name = data.name;
            display.Create(vo, callback, false, true);           
            AppMap.Instance.AddDisplay(display);
            return display;
        }
        /// <summary>
        /// 创建死亡道具
        /// </summary>
        public static TrapDisplay CreateTrap(TrapVo vo, bool isScene = true, OnFinish call = null,bool fast = false)
        {
            if (vo == null)
            {
                return null;
            }
            TrapDisplay display = new TrapDisplay();
            display.Create(vo, call,fast,isScene);
            if (isScene)
            {
                AppMap.Instance.AddDisplay(display);
            }
            return display;
        }
        /// <summary>
        /// 创建地图传送点
        /// </summary>
        public static MapPointDisplay CreateMapPoint(DisplayVo vo, MapTransferVo transferVo, OnFinish callBack = null)
        {
            if (vo == null)
            {
                return null;
            }
            vo.Type = 500;
            MapPointDisplay display = new MapPointDisplay(transferVo);
            display.Create(vo, callBack, false, true);
            AppMap.Instance.AddDisplay(display);
            return display;
        }

        /// <summary>
        /// 创建怪物
        /// </summary>
        public static MonsterDisplay CreateMonster(DisplayVo vo, bool isScene = true, OnFinish call = null)
        {
            if (vo == null)
            {
                return null;
            }
            vo.Type = 400;
            MonsterVo mo = vo as MonsterVo;
            if (mo != null)
            {
                MonsterDisplay display = MonsterMgr.Instance.TryGetMonCache(mo.SysMonsterVO);
                if (display == null)
                {
                    display = new MonsterDisplay();
                    // On a cache miss, non-robot monsters get model, material and weapon from
                    // their static row. Robot monsters keep whatever paths the vo already carries.
                    // A weapon value of 0 leaves WeaponId untouched.
                    if (mo.isRobot == false)
                    {
                        mo.ModelID = mo.SysMonsterVO.res.ToString();
                        mo.ClothUrl = UrlUtils.monsterModeUrl(mo.ModelID, mo.SysMonsterVO.model_url);
                        mo.Mapping = UrlUtils.monsterMappingUrl(mo.ModelID, mo.SysMonsterVO.print, mo.SysMonsterVO.model_url); ;
                        if (mo.SysMonsterVO.weapon != 0)
                        {
                            mo.WeaponId = (uint)mo.SysMonsterVO.weapon;
                        }
                    }

                    display.Create(mo, call, false, isScene);

                }
                else
                {
                    // On a cache hit, no loading happens. isSence is updated before Reset so the
                    // reset sees the new target, and the callback is invoked right away with the
                    // reused display.
                    display.isSence = isScene;
                    display.Reset(mo);
                    if (call != null)
                    {
                        call(display);
                    }
                }
                if (isScene)
                {
                    AppMap.Instance.AddDisplay(display);
                }
                return display;
            }
            return null;
        }

        /// <summary>
        /// Same cache-or-create logic as CreateMonster, but the monster is always placed in the
        /// scene.
        /// </summary>
        public static MonsterDisplay CreateMiningMonster(DisplayVo vo, OnFinish call = null)
        {
            if (vo == null)
            {
                return null;
            }
            vo.Type = 400;
            MonsterVo mo = vo as MonsterVo;
            if (mo != null)
            {
                MonsterDisplay display = MonsterMgr.Instance.TryGetMonCache(mo.SysMonsterVO);
                if (display == null)
                {
                    display = new MonsterDisplay();
                    if (mo.isRobot == false)
                    {
                        mo.ModelID = mo.SysMonsterVO.res.ToString();
                        mo.ClothUrl = UrlUtils.monsterModeUrl(mo.ModelID, mo.SysMonsterVO.model_url);
                        mo.Mapping = UrlUtils.monsterMappingUrl(mo.ModelID, mo.SysMonsterVO.print, mo.SysMonsterVO.model_url); ;
                        if (mo.SysMonsterVO.weapon != 0)
                        {
                            mo.WeaponId = (uint)mo.SysMonsterVO.weapon;
                        }
                    }

                    display.Create(mo, call, false, true);

                }
                else
                {
                    display.isSence = true;
                    display.Reset(mo);
                    if (call != null)
                    {
                        call(display);
                    }
                }

                AppMap.Instance.AddDisplay(display);
                return display;
            }
            return null;
        }

        /// <summary>
        /// Bypasses the cache and does not fill any model paths, so the MonsterVo must already
        /// carry them. The display is added to the map even when isSence is false.
        /// </summary>
        public static MonsterDisplay CreateNpcToMonster(DisplayVo vo, OnFinish callback = null, bool fast = false, bool isSence = true)
        {
            if (vo == null)
            {
                return null;
            }
            vo.Type = 400;
            MonsterVo mo = vo as MonsterVo;
            if (mo != null)
            {
                MonsterDisplay display = new MonsterDisplay();
                display.Create(mo, callback, fast, isSence);
                AppMap.Instance.AddDisplay(display);

                return display;
            }
            return null;
        }

        /// <summary>
        /// 创建掉落物品
        /// </summary>
        public static BaseDisplay CreateDrop(DropVo vo, Vector3 pos, bool autoPick = true)
        {
            if (vo == null)
            {
                return null;
            }
            BaseDisplay display = new DropDisplay();
            (display as DropDisplay).to = pos;
            vo.ClothUrl = "Model/Goods/DropGoods.assetbundle";
            display.Create(vo, CreateDropCallBack, false, true);
            display.SetVo(vo);
            AppMap.Instance.AddDisplay(display);
            return display;
        }

        /// <summary>
        /// 创建气球
        /// </summary>
        public static BaseDisplay CreateBalloon(DisplayVo vo, Vector3 pos,uint color,ushort id,uint goodsid,uint time,uint speed, uint tod,bool autoPick = true)
        {
            if (vo == null)
            {
                return null;
            }
            BalloonDisplay display = new BalloonDisplay();
            
            display.to = pos;
            display.balloonID = id;
            display.speed = speed;
            display.color = color;
            display.goodsId = goodsid;
            display.startTime = time;
            display.timeOfDuration = tod;
            vo.ClothUrl = "Model/Goods/DropGoods.assetbundle";
            display.Create(vo, CreateBalloonCallBack, false, true);
            display.SetVo(vo);
            AppMap.Instance.AddDisplay(display);
            return display;
        }

        /// <summary>
        /// 飞气球
        /// </summary>
        public static void CreateBalloonCallBack(BaseDisplay display)
        {
            BalloonDisplay dropDisplay = display as BalloonDisplay;
            DisplayVo vo = display.GetVo();
            GameObject body = display.gameObject;
            body.name = vo.Name;
            UnityEngine.MeshRenderer meshR = NGUITools.FindInChild<UnityEngine.MeshRenderer>(display.body, "goods");
            UIAtlas atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            UIAtlas qipaoAtlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            NGUITools.FindChild(display.body, "goods").transform.localScale = new UnityEngine.Vector3(2, 2, 2);
            NGUITools.FindChild(display.body, "goods1").gameObject.SetActive(true);
            UnityEngine.MeshRenderer meshR2 = NGUITools.FindInChild<UnityEngine.MeshRenderer>(display.body, "goods1");

            if (qipaoAtlas != null)
            {
                UISpriteData sprite = qipaoAtlas.GetSprite(GetSpriteName(dropDisplay.color));

                meshR.material = qipaoAtlas.spriteMaterial;
                meshR.materials[0].mainTexture = qipaoAtlas.spriteMaterial.mainTexture;
                Texture mainTexture = qipaoAtlas.spriteMaterial.mainTexture;

                // Atlas sprite y is measured from the top, and texture offsets are measured from
                // the bottom. For a 64x32 sprite at (128, 0) in a 512x512 texture, the scale is
                // (0.125, 0.0625) and the offset is (0.25, 0.9375).
                meshR.materials[0].SetTextureScale("_MainTex", new Vector2(sprite.width * 1.0f / mainTexture.width, sprite.height * 1.0f / mainTexture.height));
                meshR.materials[0].SetTextureOffset("_MainTex", new Vector2(sprite.x * 1.0f / mainTexture.width, 1.0f - (sprite.y + sprite.height) * 1.0f / mainTexture.height));
                ModelEffectManager.ReloadShader(meshR.gameObject);
            }

            if (atlas != null)
            {
                uint icongoodsid = 0;

                // A goods id of 0 shows the fixed icon id 100001. Any other id uses the item row's
                // icon, and a missing row logs and returns before StartFly, so that balloon never
                // flies.
                if (dropDisplay.goodsId == 0)
                {
                    icongoodsid = 100001;
                }
                else
                {
                    SysItemVo goodsitem = BaseDataMgr.instance.GetDataById<SysItemVo>(dropDisplay.goodsId);
                    if (goodsitem == null)
                    {
                        Debug.LogErrorFormat("丢失ID{0}", dropDisplay.goodsId);
                        return;
                    }

                    icongoodsid = (uint)goodsitem.icon;
                }
                // Icons missing from the first atlas are looked up in "CommonIcon1", and the atlas
                // variable is switched too so that the material matches the sprite. A sprite
                // missing from both atlases logs and returns without flying.
                UISpriteData sprite = atlas.GetSprite(icongoodsid.ToString());
                if (sprite == null)
                {
                    sprite = AtlasManager.Instance.GetAtlas("CommonIcon1").GetSprite(icongoodsid.ToString());
                    atlas = AtlasManager.Instance.GetAtlas("CommonIcon1");
                }

                if (sprite == null)
                {
                    Debug.LogError("找不到的图片" + icongoodsid);
                    return;
                }

                Texture mainTexture = atlas.spriteMaterial.mainTexture;
                meshR2.material = atlas.spriteMaterial;
                meshR2.materials[0].mainTexture = atlas.spriteMaterial.mainTexture;
                ModelEffectManager.ReloadShader(meshR2.gameObject);
                meshR2.materials[0].SetTextureScale("_MainTex", new Vector2(sprite.width * 1.0f / mainTexture.width, sprite.height * 1.0f / mainTexture.height));
                meshR2.materials[0].SetTextureOffset("_MainTex", new Vector2(sprite.x * 1.0f / mainTexture.width, 1.0f - (sprite.y + sprite.height) * 1.0f / mainTexture.height));

                // Keeps the icon's aspect ratio by shrinking the shorter axis: a 64x32 sprite
                // gives a localScale of (1, 0.5, 1). Square sprites keep the prefab's scale.
                if (sprite.height > sprite.width)
                {
                    meshR2.transform.localScale = new Vector3((float)sprite.width / sprite.height, 1, 1);
                }
                else if (sprite.width > sprite.height)
                {
                    meshR2.transform.localScale = new Vector3(1, (float)sprite.height / sprite.width, 1);
                }
            }
            else
            {
                Debug.LogError("找不到的图片" + vo.goodsId);
            }
            // Flight runs from the vo's map position to the stored target, and only after both
            // meshes are skinned.
            dropDisplay.StartFly(new Vector3(vo.X, vo.Y), dropDisplay.to);
        }

        /// <summary>
        /// Colours 1 to 4 select four balloon sprites. Any other colour, including 0, falls back to
        /// the sprite used for colour 1.
        /// </summary>
        private static string GetSpriteName(uint color)
        {
            switch (color)
            {
                case 1:
                    return "qipao_b";
                   
                case 2:
                    return "qipao_g";
                    
                case 3:
                    return "qipao_p";
                   
                case 4:
                    return "qipao_o";
                   
                default:
                    return "qipao_b";
                    
            }
        }

        /// <summary>
        /// Runs after the drop bundle loads. It names the object after the vo, skins the "goods"
        /// mesh with the icon, adds a DropGoodsController and then either starts the flight or
        /// plays the idle effect.
        /// </summary>
        public static void CreateDropCallBack(BaseDisplay display)
        {
            DropDisplay dropDisplay = display as DropDisplay;
            DropVo vo = display.GetVo() as DropVo;
            GameObject body = display.gameObject;
            body.name = vo.Name;
            int id = 0;
            UnityEngine.MeshRenderer meshR = NGUITools.FindInChild<UnityEngine.MeshRenderer>(display.body, "goods");
            // Passing true also gathers renderers on inactive children. Every one is given render
            // queue 4000, so later activation keeps the same draw order.
            Renderer[] items = display.transform.GetComponentsInChildren<Renderer>(true);
            foreach (Renderer item in items)
            {
                item.material.renderQueue = 4000;
            }
            UIAtlas iconAtlas = null;
            // Goods drops resolve the icon id and its atlas through the goods helpers, and skill
            // drops use the skill row's icon in the "SkillIcon" atlas. Any other drop type leaves
            // the atlas null, which logs an error and keeps the prefab's texture.
            if (vo.dropItemType == DropItemType.Goods)
            {
                id = GoodsConst.GetIconByGoodsId(vo.goodsId);

                iconAtlas = ItemManager.Instance.GetAtlasFromeIconId((uint)id);
            }
            else if (vo.dropItemType == DropItemType.Skill)
            {
                SysSkillBaseVo skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(vo.goodsId);
                id = skill.icon;
                iconAtlas = AtlasManager.Instance.GetAtlas("SkillIcon");
            }

            if (iconAtlas != null)
            {
                UISpriteData sprite = iconAtlas.GetSprite(id.ToString());

                meshR.material = iconAtlas.spriteMaterial;
                ModelEffectManager.ReloadShader(meshR.gameObject);

                Texture mainTexture = iconAtlas.spriteMaterial.mainTexture;
                meshR.materials[0].mainTexture = mainTexture;
                // The UV mapping and the aspect correction below use the same maths as the balloon
                // icon.
                meshR.materials[0].SetTextureScale("_MainTex", new Vector2(sprite.width * 1.0f / mainTexture.width, sprite.height * 1.0f / mainTexture.height));
                meshR.materials[0].SetTextureOffset("_MainTex", new Vector2(sprite.x * 1.0f / mainTexture.width, 1.0f - (sprite.y + sprite.height) * 1.0f / mainTexture.height));
                if (sprite.height > sprite.width)
                {
                    meshR.transform.localScale = new Vector3((float)sprite.width / sprite.height, 1, 1);
                }
                else if (sprite.width > sprite.height)
                {
                    meshR.transform.localScale = new Vector3(1, (float)sprite.height / sprite.width, 1);
                }


            }
            else
            {
                Debug.LogError("找不到的图片" + id);
            }

            DropGoodsController controller = body.AddComponent<DropGoodsController>();
            controller.SetMe(display);
            // Drops with a non-zero X and a dropType other than 2 fly from their position to the
            // target, and type 3 also enables the spin tween on "goods". All others stay put and
            // only get AddEffect.
            if (vo.X != 0 && vo.dropType != 2)
            {
                if (vo.dropType == 3)
                {
                    NGUITools.FindInChild<TweenRotation>(dropDisplay.body, "goods").enabled = true;
                }
                dropDisplay.DropStartFly(new Vector3(vo.X, vo.Y), dropDisplay.to);
            }
            else
            {
                dropDisplay.AddEffect();
            }
        }
    }
}
