using System;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.module.test;
using com.game.module.fight.arpg;
using com.game.module.Mall;
using com.game.module.Task;
using com.game.vo;
using com.u3d.bases.display.character;
using Com.Game.Module.CommonNewItemsAlert;
using UnityEngine;
using Assets.Scripts.com.game.utils;
using com.game.module.effect;
using Com.Game.Module.Guard;
using Com.Game.Module.Manager;
using Assets.Scripts.com.game.module;
using com.game.sound;
using com.u3d.bases.display;
using com.u3d.bases.display.vo;
using Assets.Scripts.com.u3d.bases.display.character;
using com.game.module.TurnPlate;

namespace com.game.module.GetTrumpEffectView
{
    public class CommonGetTreasureView : BaseView<CommonGetTreasureView>
    {

        /// <summary>
        /// Chooses which branch of HandleAfterOpenView fills the view. Sprite, Holy, Dancer,
        /// Spellbook and Fashion have no branch there, so for them only the common steps run:
        /// hiding the label, setting the title sprite, and arming the close timer.
        /// </summary>
        public enum OpenType
        {
            TrumpAndPet,
            GodWeapon,
            SpecialFromChoujiang,
            Mount,
            Sprite,
            Wing,
            Fashion,
            ShenBing,
            ELFN,
            Holy,
            Dancer,
            Spellbook,
            Amulet,
            Title,
            Soul,
            Guarder,
        }

        //打开窗体的类型
        OpenType openType;
        /// <summary>
        /// While true, closing skips the task auto-find. HandleBeforeCloseView resets it, so it
        /// lasts for one opening only.
        /// </summary>
        bool isLuckDraw = false;

        const float iconEffectDuration = 0.25f;

        /// <summary>
        /// Fields keep their values from one opening to the next, so each opener must set the id
        /// its openType reads before it calls OpenView.
        /// </summary>
        PCustomDataType.PPet ptrump = null;
        uint trumpId;
        PCustomDataType.PGift specialPgift;
        uint itemNum;
        UILabel txtName, txtDesc, txtSkill, lab_type;
        UISprite labSprite;
        /// <summary>
        /// Icon slot built in Init. Each branch either fills it or hides it, and the hidden cases
        /// show a 3D model under petGo instead.
        /// </summary>
        ItemContainer trumpItem;
        GameObject petGo;

        GameObject modelContainer;
        EffectControler _effectTrumpControler;
        EffectControler _effectBgControler;
        Button btn_mask;

        PetVo currentTrump = null;
        private PetDisplay petDisplay;
        private SoulDisplay soulDisplay;
        private RoleDisplay RoleModel = null;

        // 2D View
        private uint mountId;
        private uint wingId;
        private uint spriteId;
        private uint fashionId;
        private uint shenbingid;
        private uint ElfNID;
        private uint HolyID;
        private uint dancerId;
        private uint spellbookId;
        private uint amulet;
        private uint titleid;
        private uint soulId;
        private uint guarderId;
        /// <summary>
        /// Star value stored by ShowMount and ShowSoul, which pass it in along with their ids.
        /// </summary>
        private byte mountStar;
        private GuardDisplay guardDisplay;

        private GuarderDisplay guarderDisplay;

        private UISprite spr_title;
        private UnitDisplay unitDisplay;
        /// <summary>
        /// Besides running after close, it can run right away inside CheckSpecial for items of type
        /// 5, subtype 6.
        /// </summary>
        Action callBack;
        /// <summary>
        /// Takes priority over the task auto-find on close. It is cleared once it runs, so each
        /// registration fires at most once.
        /// </summary>
        Action guideCallBack;
        /// <summary>
        /// Only tested against null here. Any non-null value blocks the task auto-find on close.
        /// </summary>
        public Action AfterCloseGuideDelegate;
        // End 2D 

        bool showDesc = false;

        private string mappingUrl;
        private GameObject modelDisplay;
        private RoleDisplay modelList;

        public override string url { get { return "UI/CommonGetTreasure/CommonGetTreasureView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool IsFullUI { get { return true; } }
        public override bool isDestroy { get { return true; } }

        public override ShowTweenType isShowTween { get { return ShowTweenType.SCALE; } }

        /// <summary>
        /// Finds the child widgets by path once, so the paths must match the hierarchy of the
        /// prefab at url. Both the mask and the "btn" button close the view.
        /// </summary>
        protected override void Init()
        {

            btn_mask = FindInChild<Button>("mask");
            GameUtils.AdaptGameObject(btn_mask.gameObject);
            btn_mask.onClick = (go) => CloseView();

            petGo = FindChild("info/pet");
            modelContainer = FindChild("info/pet/modelContainer");
            txtName = FindInChild<UILabel>("info/lab_type/name");
            txtDesc = this.FindInChild<UILabel>("info/desc");
            txtSkill = this.FindInChild<UILabel>("info/skill");
            lab_type = FindInChild<UILabel>("info/lab_type/lab_type");
            labSprite = FindInChild<UISprite>("info/lab_type/bg");
            trumpItem = this.FindChild("info/trump").AddComponent<ItemContainer>().initContainer();
			spr_title = this.FindInChild<UISprite>("info/title");
			NGUITools.SetActive(spr_title, false);
            // Starts hidden. HandleAfterOpenView activates the object after the content is filled
            // in.
            this.gameObject.SetActive(false);
            global::NGUITools.FindInChild<Button>(this.gameObject, "btn").onClick = (GameObject obj) =>
            {
                this.CloseView();
            };
        }

        public override bool IsCloseCantrol { get { return false; } }

        /// <summary>
        /// Sets GodWeapon mode. HandleAfterOpenView then sets the label text and calls
        /// showWeaponInfo.
        /// </summary>
        public void OpenGodWeapon(System.Action _callBack = null)
        {
            callBack = _callBack;
            openType = OpenType.GodWeapon;
            base.OpenView();
        }

        /// <summary>
        /// Replaces any callback registered earlier. The next close consumes it.
        /// </summary>
        public void AddGuideCallBack(Action callBack = null)
        {
            this.guideCallBack = callBack;
        }

        public void OpenGetTrump(uint trumpId, System.Action _callBack = null)
        {
            openType = OpenType.TrumpAndPet;
            this.trumpId = trumpId;
            this.callBack = _callBack;
            OpenView();
        }
        
        /// <summary>
        /// callBack is stored before CheckSpecial runs because CheckSpecial may invoke it straight
        /// away. When CheckSpecial returns false, the item is not shown in this mode: either the
        /// callback has already run, or ShowMount has taken over.
        /// </summary>
        public void OpenGetSpecialFromChoujiang(PCustomDataType.PGift pgift, uint num = 1, System.Action _callBack = null, bool isShowDesc = false, bool isLuckDraw = false)
        {
            this.callBack = _callBack;
            if (!CheckSpecial(pgift.id))
                return;

            this.isLuckDraw = isLuckDraw;

            this.openType = OpenType.SpecialFromChoujiang;
            this.specialPgift = pgift;
            this.itemNum = num;
            this.showDesc = isShowDesc;
            OpenView();
        }

        /// <summary>
        /// Returns true when the item should be shown as a special item. It returns true when the
        /// item has no data row or its type does not match one of the two handled cases. For type
        /// 5, subtype 6 it only runs callBack. For type 9, subtype 2 it reopens the view as a mount
        /// and returns false.
        /// </summary>
        private bool CheckSpecial(uint id)
        {
            uint myId = 0;
            bool isLeft = false;
            var data = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            if(data!=null)
            {
                if (data.other != "0")
                {
                    // Takes the first number of a bracketed list. For example, "[1001,5]" becomes
                    // "1001,5]", splits to "1001", and gives myId 1001. If the first element is
                    // not numeric, uint.Parse throws FormatException. When other is "0", myId
                    // stays 0.
                    myId = uint.Parse(data.other.TrimStart('[').Split(',')[0]);
                }

                if (data.type == 5 && data.subtype == 6)
                {
                    if (callBack != null)
                        callBack();
                }
                else if (data.type == 9 && data.subtype == 2)
                {
                    // ShowMount may itself return without opening the view when CheckIsFirstShow
                    // returns true.
                    ShowMount(myId, 0);
                }
                else
                {
                    isLeft = true;
                }
            }
            else
            {
                isLeft = true;
            }

            return isLeft;

        }

        /// <summary>
        /// If the view is no longer active when loading finishes, the display is disposed instead
        /// of attached. Otherwise it is placed at the container origin at scale 200, on the TopUI
        /// layer, facing right, and its show animation plays.
        /// </summary>
        void LoadGuardSpriteComplete(BaseDisplay go)
        {

            if (!gameObject.activeSelf) {
                go.Dispose();
                return;
            }

            this.guardDisplay = (GuardDisplay)go;

            guardDisplay.gameObject.transform.parent = modelContainer.transform;
            guardDisplay.gameObject.transform.localPosition = new Vector3(0, 0f, 0f);
            guardDisplay.gameObject.transform.localScale = new Vector3(200, 200f, 200f);

            NGUITools.SetLayer(guardDisplay.gameObject, LayerMask.NameToLayer("TopUI"));

            guardDisplay.ChangeDirect(com.u3d.bases.consts.Directions.RIGHT);

            guardDisplay.PlayUIShow();

        }

        /// <summary>
        /// Picks the banner sprite from openType, using "hdxwg" for every type not listed. It
        /// resets the sprite and resizes it only when the name actually changes.
        /// </summary>
        private void UpdateTitleSprite()
        {
            string spriteName = string.Empty;
            if (this.openType == OpenType.Soul)
            {
                //战灵领取
                spriteName = "jsxzl";
            }
            else if (this.openType == OpenType.Fashion)
            {
                //幻兽新时装
                spriteName = "hdxsz";
            }
            else if (this.openType == OpenType.Mount)
            {
                spriteName = "hdxzq";
            }
            else if (this.openType == OpenType.Wing)
            {
                spriteName = "hdxyy";
            }
            else if (this.openType == OpenType.TrumpAndPet)
            {
                spriteName = "hdxcw";
            }
            else spriteName = "hdxwg";
            if (spriteName != this.labSprite.spriteName)
            {
                this.labSprite.SetCommon(spriteName);
                this.labSprite.MakePixelPerfect();
            }
        }

        protected override void HandleAfterOpenView() {

			// The very high depth draws this panel above other NGUI panels.
			this.gameObject.GetComponent<UIPanel> ().depth = 100000;
			
            SoundMgr.Instance.PlayUIAudio("3017", 0, false, false);
			MyCamera.Instance.MainCamera.enabled = true;

            // Hidden by default. Each branch that wants a type label turns it back on, so the
            // Guarder branch leaves it hidden, and showSpecialItem turns it on itself.
            this.lab_type.gameObject.SetActive(false);

            //这里我们处理宠物相关内容
            if (openType == OpenType.TrumpAndPet)
            {
                this.lab_type.gameObject.SetActive(true);
                this.lab_type.text = "宠物";
                showTrumpInfo();
            }
            else if (openType == OpenType.GodWeapon)
            {
                this.lab_type.gameObject.SetActive(true);
                this.lab_type.text = "时装";


                showWeaponInfo();
            }
            // 这里我们处理物品相关内容
            else if (openType == OpenType.SpecialFromChoujiang)
            {
                showSpecialItem();
            }
            else if (openType == OpenType.ELFN)
            {
                this.lab_type.gameObject.SetActive(true);
                this.lab_type.text = "精灵";
                trumpItem.gameObject.SetActive(false);
            }
            else if (openType == OpenType.Soul)
            {
                this.lab_type.gameObject.SetActive(true);
                this.lab_type.text = "战灵";
                showSoulInfo();
            }
            else if (openType == OpenType.Guarder)
            {
                showGuarderInfo();
            }
            else if (openType == OpenType.Amulet)
            {

                this.lab_type.gameObject.SetActive(true);
                this.lab_type.text = "护符";

                // getEquipVo's result is used without a null check, so amulet must be a known
                // equipment id.
                var data = BaseDataMgr.instance.getEquipVo(amulet);
                this.txtName.text = data.name;

                this.trumpItem.gameObject.SetActive(true);
                this.trumpItem.setGoods(amulet, 0, true);
                this.trumpItem.updateGoodsSprite();

                this.trumpItem.onClick = null;
                this.trumpItem.onPress = null;
            }
            else if (openType == OpenType.Title)
            {
                this.lab_type.gameObject.SetActive(true);
                this.trumpItem.gameObject.SetActive(false);
                this.lab_type.text = "称号";
                this.spr_title.gameObject.SetActive(true);
				spr_title.atlas = AtlasManager.Instance.GetAtlas("TitleIcon");
                
                UIGrid grid = spr_title.gameObject.FindInChild<UIGrid>("grid");

                // Ids above 1000 are looked up in SysTitleVo and use a sprite named after the id;
                // for example, 1205 uses sprite "1205" with the grid hidden. Smaller ids show the
                // child grid instead and leave txtName unchanged.
                if (titleid > 1000)
                {
                    SysTitleVo titleData = BaseDataMgr.instance.GetDataById<SysTitleVo>(titleid);
                    txtName.text = titleData.name;
                    spr_title.spriteName = titleid.ToString();
                    grid.SetActive(false);
                }
                else
                {
                    grid.SetActive(true);
                    grid.Reposition();
                }
                spr_title.MakePixelPerfect();
                spr_title.transform.localScale = new Vector3(1.2f, 1.2f, 0);

            }
            else if (openType == OpenType.Mount || openType == OpenType.Wing || openType == OpenType.ShenBing)
            {
                this.petGo.SetActive(true);
                this.trumpItem.gameObject.SetActive(false);
                loadSimpleRoleModel();

                if (openType == OpenType.Wing)
                {
                    this.lab_type.gameObject.SetActive(true);
                    this.lab_type.text = "羽翼";
                    txtName.text = GetWingName(wingId);
                }
                else if (openType == OpenType.Mount)
                {
                    this.lab_type.gameObject.SetActive(true);
                    this.lab_type.text = "坐骑";

                    SysMount mountData = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
                    if (mountData != null)
                    {
                        txtName.text = mountData.name;
                    }
                }
            }
            UpdateTitleSprite();
			// Turning the object off and on again makes OnDisable and OnEnable run on the whole
			// hierarchy after the content changes above.
			gameObject.SetActive(false);
            gameObject.SetActive(true);
			// Closes the view after 15 seconds. HandleBeforeCloseView calls CancelAll with this
			// callback's method name.
			vp_Timer.In(15f, new vp_Timer.Callback(ColseCommonGetTreasureView));
        }

        /// <summary>
        /// Static lookup that returns an empty string when the wing id has no data row.
        /// </summary>
        public static string GetWingName(uint wingId)
        {
            SysWingVo data = BaseDataMgr.instance.GetDataById<SysWingVo>(wingId);
            if (data != null)
            {
                return data.name;
            }
            return string.Empty;
        }


        private void ColseCommonGetTreasureView()
        {
            CloseView();
        }

        /// <summary>
        /// Reads the name and description from the equipment table when GoodsConst.IsEquip matches,
        /// and from the item table otherwise. The icon then shows the gift id with itemNum as its
        /// count, and clicks and presses are turned off.
        /// </summary>
        void showSpecialItem()
        {
            if (GoodsConst.IsEquip(specialPgift.id))
            {
                this.lab_type.gameObject.SetActive(true);
                lab_type.text = "装备";
                var data = BaseDataMgr.instance.getEquipVo(specialPgift.id);
                this.txtName.text = data.name;
                if (this.showDesc)
                {
                    this.txtDesc.text = data.desc;
                    NGUITools.SetActive(this.txtDesc, true);
                }
            }
            else
            {
                this.lab_type.gameObject.SetActive(true);
                lab_type.text = "物品";
                var data = BaseDataMgr.instance.GetDataById<SysItemVo>(specialPgift.id);
                this.txtName.text = data.name;
                if (this.showDesc)
                {
                    this.txtDesc.text = data.desc;
                    NGUITools.SetActive(this.txtDesc, true);
                }
            }
            this.trumpItem.gameObject.SetActive(true);
            this.trumpItem.setGoods(this.specialPgift.id, 0, true);
            this.trumpItem.setItemCount(this.itemNum, true);

            this.trumpItem.onClick = null;
            this.trumpItem.onPress = null;
            this.trumpItem.updateGoodsSprite();
        }

        /// <summary>
        /// The name goes into both labels. A missing data row only logs a message; the pet model is
        /// still built from trumpId.
        /// </summary>
        void showTrumpInfo()
        {
            var data = BaseDataMgr.instance.GetDataById<SysPetBase>(trumpId);
            if (data != null)
            {
                txtName.text = data.name;
                txtDesc.text = data.name;
                
            }
            else
                Debug.Log("宠物ID错误");
            petGo.SetActive(true);
            trumpItem.gameObject.SetActive(false);
            showPet();
        }

        void showSoulInfo()
        {
            var data = BaseDataMgr.instance.GetDataById<SysBloodSoul>(soulId);
            if (data != null)
            {
                txtName.text = data.name;
                txtDesc.text = data.name;

            }
            else
                Debug.Log("战灵ID错误");
            petGo.SetActive(true);
            trumpItem.gameObject.SetActive(false);
            showSoul();
        }

        /// <summary>
        /// destroyModel runs first so only one model sits in the container. The guarder is placed
        /// 170 units down, at 0.6 times its ScaleN.
        /// </summary>
        void showGuarderInfo()
        {
            petGo.SetActive(true);
            trumpItem.gameObject.SetActive(false);

            destroyModel();

            guarderDisplay = DisplayCreater.CreateGuarder(guarderId, false);

            txtName.text = Singleton<GuarderMode>.Instance.GetItemByGuarder(guarderId).name;

            guarderDisplay.AddToUINode(modelContainer.transform, Vector3.down * 170, guarderDisplay.ScaleN * 0.6f, 0, LayerMask.NameToLayer("Mode"));
        }

        /// <summary>
        /// Cleanup order: first the guide callback, or the deferred task auto-find when there is no
        /// guide callback, no luck draw, no AfterCloseGuideDelegate and the level is below 0. Then
        /// it cancels the timer, releases models and effects, may open the new-items alert, and
        /// finally schedules callBack.
        /// </summary>
        protected override void HandleBeforeCloseView() {

            if (guideCallBack != null)
            {
                guideCallBack();
                guideCallBack = null;
            }
            else if (!isLuckDraw && AfterCloseGuideDelegate == null && MeVo.instance.Level < 0)
            {
                // A zero-delay timer defers the auto-find until after the close has finished.
                vp_Timer.In(0f, () =>
                {
                    Singleton<TaskModel>.Instance.AutoFindTask(false);
                });
            }
            isLuckDraw = false;
            vp_Timer.CancelAll("ColseCommonGetTreasureView");

            ptrump = null;
            destroyModel();
            currentTrump = null;
            if (_effectBgControler != null)
            {
                _effectBgControler.Clear();
                _effectBgControler = null;
            }

            if (_effectTrumpControler != null)
            {
                _effectTrumpControler.Clear();
                _effectTrumpControler = null;
            }

            // The new-items alert opens only when that view's own ShowAfterTrumpEffect flag is
            // set.
            if (CommonNewItemsAlertView.Instance.ShowAfterTrumpEffect)
            {
                CommonNewItemsAlertView.Instance.OpenView();
            }
			// callBack fires 0.5 seconds after the close starts. It is cleared here, so it
			// runs only once, for the opening that stored it.
			if (callBack != null)
			{
				Action cb = callBack;
				callBack = null;
				vp_Timer.In(0.5f, () =>
				{
					cb();
				});
			}
        } 

        /// <summary>
        /// Builds a PetVo holding only PetId and lifts the model by the pet's configured height.
        /// </summary>
        void showPet()
        {
            destroyModel();
            trumpItem.SetActive(false);
            var pro = new PetVo();
            pro.PetId = trumpId;

            petDisplay = DisplayCreater.CreatePet(pro);

            petDisplay.AddToUINode(modelContainer.transform, Vector3.up * pro.SysPet.height, 150, 130, LayerMask.NameToLayer("Mode"), null, 345, 0);
        }


        void showSoul()
        {
            destroyModel();
            trumpItem.SetActive(false);
  

            // The load callback reads the soulDisplay field rather than its parameter. It attaches
            // the model only if the view is still open, raising it by the height of its
            // BoxCollider.
            soulDisplay = DisplayCreater.CreateSoul(soulId, false, (display) =>
            {
                if (IsOpened)
                    soulDisplay.AddToUINode(modelContainer.transform, Vector3.up * soulDisplay.BoxCollider.size.y, 150, 130, LayerMask.NameToLayer("Mode"), null, 345, 0);
            });
        }
       
        /// <summary>
        /// Replaces any earlier modelDisplay, then places the new object under the container with a
        /// fixed offset, rotation and scale of 100. It turns off any BoxCollider on the object and
        /// moves it to the TopUI layer.
        /// </summary>
        void LoadModelCallBack(GameObject obj)
        {
            if (modelDisplay != null)
                GameObject.Destroy(modelDisplay);
            modelDisplay = obj;
            obj.transform.parent = modelContainer.transform;
            obj.transform.localPosition = new Vector3(0, -50, 0);
            obj.transform.localRotation = Quaternion.Euler(0, 150, 0);
            obj.transform.localScale = new Vector3(100, 100, 100);
            obj.name = "GetPet";
            if (obj.GetComponent<BoxCollider>()!=null)
                obj.GetComponent<BoxCollider>().enabled = false;
            NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
        }

        /// <summary>
        /// Disposes the display if it arrives after the view has closed. Otherwise it reparents the
        /// display, moves it to TopUI, and plays its show animation.
        /// </summary>
        void onTrumpModelLoadBack(BaseDisplay go)
        {
            if (!IsOpened)
            {
                go.Dispose();
                return;
            }
            go.gameObject.transform.parent = modelContainer.transform;
            var tvo = go.gameObject.transform.localScale;
            if (currentTrump.SysPet != null)
            {
            }
            NGUITools.SetLayer(go.gameObject, LayerMask.NameToLayer("TopUI"));
            gameObject.SetActive(true);
            go.PlayUIShow();
        }



		/// <summary>
		/// Spawns UI effect "30034" at the icon's world position. TrumpEffectCreatedCallback
		/// finishes the setup once the effect exists.
		/// </summary>
		private void ShowTrumpEffect()
		{
			if (trumpItem == null)
			{
				return;
			}
			Vector3 pos = trumpItem.gameObject.transform.position;
			EffectMgr.Instance.CreateUIEffect("30034", pos, null,
					true, TrumpEffectCreatedCallback, false, false, false, Priority.UIObj);
           
		}

        /// <summary>
        /// Pins the effect at local y 0 and z -70. If the view closed before the effect arrived,
        /// the controller is cleared right away; otherwise the effect loops until
        /// HandleBeforeCloseView clears it.
        /// </summary>
        private void TrumpEffectCreatedCallback(GameObject effectObj)
        {
            _effectTrumpControler = effectObj.GetComponent<EffectControler>();
            Vector3 pos = effectObj.transform.localPosition;
            pos.z = -70;
            pos.y = 0;
            effectObj.transform.localPosition = pos;
            if (_effectTrumpControler != null)
            {
                if (!IsOpened)
                {
                    _effectTrumpControler.Clear();
                    _effectTrumpControler = null;
                }
                else
                {
                    _effectTrumpControler.SetLoop(true);
                    _effectTrumpControler.Show();
                }
            }
        }



        /// <summary>
        /// Fills an icon container with a goods id, with its tips turned off.
        /// </summary>
        void SetIconSpriteName(ItemContainer item, uint trumpId)
        {
            item.setTipsActive(false);
            item.setGoods(trumpId, 0, true);
            item.updateGoodsSprite();
        }

        /// <summary>
        /// A reconnect closes the popup, which runs the normal close cleanup.
        /// </summary>
        public override void OnReConnect() {
            this.CloseView();
        }

        
        /// <summary>
        /// Models are released before base.Destroy runs.
        /// </summary>
        public override void Destroy() {
            this.destroyModel();
            base.Destroy();
        }

        /// <summary>
        /// Handles only the pet, soul and guarder displays. unitDisplay is kept, and
        /// loadSimpleRoleModel reuses it as long as its gameObject still exists.
        /// </summary>
        void destroyModel() {

            if (this.petDisplay != null)
            {
                this.petDisplay.Dispose();
                this.petDisplay = null;
            }

            if (this.soulDisplay != null)
            {
                this.soulDisplay.Dispose();
                this.soulDisplay = null;
            }

            if (guarderDisplay != null)
            {
                guarderDisplay.Dispose();
                guarderDisplay = null;
            }
        }

        void showWeaponInfo()
        {
            
        }

        public void ShowFashion(uint fashionId)
        {
            
        }

        public void ShowGuardSprite(uint id)
        {
            this.spriteId = id;
            this.openType = OpenType.Sprite;
            OpenView();
        }

        /// <summary>
        /// Does nothing while GiftLuckyRouletteView is open.
        /// </summary>
        public void ShowElfN(uint id)
        {
            if (Singleton<GiftLuckyRouletteView>.Instance.IsOpened)
            {
                return;
            }
            this.ElfNID = id;
            this.openType = OpenType.ELFN;
            OpenView();
        }

        public void ShowHoly(uint id)
        {
            this.HolyID = id;
            this.openType = OpenType.Holy;
            OpenView();
        }

        public void ShowShenBing(uint id)
        {
            this.shenbingid = id;
            this.openType = OpenType.ShenBing;
            OpenView();
        }

        public void ShowDancer(uint id)
        {
            this.dancerId = id;
            this.openType = OpenType.Dancer;
            OpenView();
        }

        public void ShowSpellbook(uint id)
        {
            this.spellbookId = id;
            this.openType = OpenType.Spellbook;
            OpenView();
        }

        /// <summary>
        /// Returns without opening when CheckIsFirstShow returns true. That happens only the first
        /// time id 1001 is shown for this player; later calls, and any other id, open the view.
        /// </summary>
        public void ShowWing(uint wingId)
        {
            if (CheckIsFirstShow(wingId, OpenType.Wing))
            {
                return;
            }
            this.wingId = wingId;
            this.openType = OpenType.Wing;
            OpenView();
        }

        public void ShowSoul(uint soulId, byte star)
        {
            this.soulId = soulId;
            this.openType = OpenType.Soul;
            this.mountStar = star;
            OpenView();
        }

        public void ShowMount(uint mountId, byte star)
        {
            if (CheckIsFirstShow(mountId, OpenType.Mount))
            {
                return;
            }
            this.mountId = mountId;
            this.openType = OpenType.Mount;
            this.mountStar = star;
            OpenView();
        }

        /// <summary>
        /// Opens mount 1001 directly, without the first-show check that ShowMount applies.
        /// </summary>
        public void ShowGetMount()
        {
            mountId = 1001;
            this.openType = OpenType.Mount;
            this.mountStar = 0;

            OpenView();
        }

        /// <summary>
        /// Records a per-player PlayerPrefs key such as "42WingId1001" for player 42. It returns
        /// true only on the call that first writes the key. Ids other than 1001 always return
        /// false. Types other than Wing and Mount return true without writing any key.
        /// </summary>
        bool CheckIsFirstShow(uint Id, OpenType type)
        {
            if(Id!= 1001)
            {
                return false;
            }
            switch(type)
            {
                case OpenType.Wing:
                    if (PlayerPrefs.HasKey(MeVo.instance.Id + "WingId" + Id.ToString()))
                    {
                        return false;
                    }
                    PlayerPrefs.SetInt(MeVo.instance.Id + "WingId" + Id.ToString(), 1);
                    break;
                case OpenType.Mount:
                    if (PlayerPrefs.HasKey(MeVo.instance.Id + "MountId" + Id.ToString()))
                    {
                        return false;
                    }
                    PlayerPrefs.SetInt(MeVo.instance.Id + "MountId" + Id.ToString(), 1);
                    break;
                default:
                    break;
            }
            return true;

        }


        public void ShowAmulet(uint id)
        {
            this.openType = OpenType.Amulet;
            amulet = id;
            OpenView();
        }

        public void ShowTitle(uint id)
        {
            this.openType = OpenType.Title;
            titleid = id;
            OpenView();
        }

        public void ShowGuarder(uint id)
        {
            this.openType = OpenType.Guarder;
            guarderId = id;
            OpenView();
        }

        /// <summary>
        /// Builds the model only when there is none yet or its gameObject is gone. Mount mode uses
        /// the mount's size and moves it down by its height divided by 10; every other mode creates
        /// the wing from wingId.
        /// </summary>
        private void loadSimpleRoleModel()
        {
            if (unitDisplay == null || unitDisplay.gameObject == null)
            {
                unitDisplay = new UnitDisplay();
                if (openType == OpenType.Mount)
                {
                    var mountData = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
                    unitDisplay = DisplayCreater.CreatMount(mountId, LoadSimpleRoleCallBack);
                    if (mountId != 260501)
                    {
                        unitDisplay.AddToUINode(modelContainer.transform, new Vector3(0, -mountData.height /10 , 0), mountData.size, 130, -1, null, 345, 0);
                    }
                    else
                    {
                        unitDisplay.AddToUINode(modelContainer.transform, new Vector3(0, -mountData.height /10, 0), mountData.size, 130, -1, null, 345, 0);
                    }
                }
                else
                {
                    var wingData = BaseDataMgr.instance.GetDataById<SysWingVo>(mountId);
                    unitDisplay = DisplayCreater.CreatWing(wingId, LoadSimpleRoleCallBack);
                    // Wing 1003 gets different trailing placement arguments from every other wing:
                    // 0 and 242 instead of 125 and 0.
                    if (wingId == 1003)
                    {
                        unitDisplay.AddToUINode(modelContainer.transform, new Vector3(0, 40f, 0), 150, 0, -1, null, 345, 242);
                    }
                    else
                    {
                        unitDisplay.AddToUINode(modelContainer.transform, new Vector3(0, 40f, 0), 150, 125, -1, null, 345, 0);
                    }
                    // Tilts the wing model after it is added to the container.
                    unitDisplay.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 270));

                }
            }
        }
        /// <summary>
        /// Disposes a display that arrives after close. Otherwise it adds an EffectDepth that sets
        /// the "Mode" layer's depth against the mask's sprite, with an offset of 1000.
        /// </summary>
        public void LoadSimpleRoleCallBack(BaseDisplay go)
        {
            if (!IsOpened && go != null)
            {
                go.Dispose();
                return;
            }

            if (go.gameObject)
            {
                var ecm = go.gameObject.AddMissingComponent<Assets.Scripts.com.game.module.effect.EffectDepth>();
                ecm.AddLayer(btn_mask.gameObject.FindInChild<UISprite>(), "Mode", true, 1000, false);
            }
        }

        /// <summary>
        /// Fashion builds the player model through SetModel. Other modes call CreateRole with the
        /// current job, weapon, fashion and FirstPayView.wingId, passing 2 as the last argument for
        /// GodWeapon and 1 otherwise.
        /// </summary>
        private void loadRoleModel()
        {
            if (RoleModel == null || RoleModel.gameObject == null)
            {
                RoleModel = new RoleDisplay();
                if (openType == OpenType.Fashion)
                {
                    SetModel(MeVo.instance.job, fashionId);

                }
                else if (openType == OpenType.GodWeapon)
                {
                    RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, 0, MeVo.instance.fashionId, 0, FirstPayView.wingId, 0, new LoadAssetFinish<GameObject>(LoadRoleCallBack), 2);

                }
                else
                {
                    RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, 0, MeVo.instance.fashionId, 0, FirstPayView.wingId, 0, new LoadAssetFinish<GameObject>(LoadRoleCallBack), 1);
                }
            }
        }
		
		
		
		/// <summary>
		/// Destroys any previous model first, so only one player model stays under the container.
		/// </summary>
		private void SetModel(byte job, uint clothId)
		{
			if (modelList != null)
			{
				GameObject.Destroy(modelList.gameObject);
				modelList = null;
			}
			
			PlayerVo vo = new PlayerVo();
			vo.job = job;
			
			RoleDisplay model = DisplayCreater.CreatePlayer(vo, clothId, false);

            model.transform.parent = modelContainer.transform;

            model.transform.name = "model_1";
			// The TopUI layer is applied 0.35 seconds later, to whatever children the model has by
			// then.
			vp_Timer.In(0.35f, () => { NGUITools.SetLayer(model.gameObject, LayerMask.NameToLayer("TopUI"));});
			model.transform.localPosition = new Vector3(0, 12.5f, 0);
			model.transform.localScale = Vector3.one * 150;
			model.transform.localRotation = Quaternion.Euler(new Vector3(0, 160, 0));
			modelList = model;
		}
		
		
		
        /// <summary>
        /// Ignores its parameter and positions the RoleModel field instead. It does this only when
        /// the RoleModel field and its gameObject both exist.
        /// </summary>
        public void LoadRoleCallBack(GameObject go)
        {
            if (RoleModel != null && RoleModel.gameObject != null)
            {
                RoleModel.gameObject.transform.parent = modelContainer.transform;
                NGUITools.SetActive(RoleModel.gameObject, true);
                RoleModel.gameObject.transform.localPosition = new Vector3(10, 0, 0);
                RoleModel.gameObject.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                RoleModel.gameObject.transform.localScale = new Vector3(180, 180, 180);
				NGUITools.SetLayer(RoleModel.gameObject, LayerMask.NameToLayer("TopUI"));
            }
        }
    }
}
