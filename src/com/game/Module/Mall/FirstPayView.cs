/*
 * Shows a first-pay / VIP gift panel: a grid of up to six reward items, a rotatable model preview
 * and one pay-or-claim button. Init finds the child widgets and sets the displayed gift level from
 * MallMode's next gift. It also fills the item slots. After the view opens, the model, the button
 * state and a background effect are loaded. ShowNextReward moves the displayed level through
 * MallMode.vipGiftLevels and refreshes the items, button and model in turn, while
 * MallMode.dataUpdated events refresh only the button. Asset and model loads finish
 * asynchronously, so each callback checks IsOpened, and the mount callback also checks the
 * displayed level, before it attaches anything.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using UnityEngine;
using com.game.module.login;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;
using Com.Game.Module.Pet;

namespace com.game.module.Mall
{
    internal class FirstPayView : BaseView<FirstPayView>
    {
        /// <summary>
        /// Goods id read by onPopTipsClicked to open the goods detail view; it stays 0 until some
        /// other code assigns it.
        /// </summary>
        public static uint wingId = 0;
        /// <summary>
        /// The six containers under right/items, in slot order; initItems shows the first N of them
        /// from the reward data and hides the rest.
        /// </summary>
        private List<ItemContainer> items;
        private Vector3 modePoint;
        /// <summary>
        /// Reset to false on every model load; Update sets it once the new body exists, so the Mode
        /// layer is applied once per model.
        /// </summary>
        private bool initAnimator;
        private SpinWithMouse spin;
        private UILabel labWeaponName;
        private Button btnGet;
        /// <summary>
        /// Gift level currently displayed. It can differ from MallMode.nextipGiftVo.level while the
        /// player browses with ShowNextReward, and that difference decides pay versus claim
        /// behaviour.
        /// </summary>
        private uint _showVipGiftLevel;
        /// <summary>
        /// Background effect parented under roleBackground; created after open and destroyed before
        /// close.
        /// </summary>
        private GameObject _bodyEffect;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        protected override bool FirstOpen
        {
            get { return false; }
        }

        /// <summary>
        /// Returns null whenever MallMode has no next gift, even if a level is set. It returns the
        /// next gift object itself when its level is the one displayed, otherwise the table row for
        /// _showVipGiftLevel. Example: next gift level 2 with displayed level 3 gives SysVipGiftVo
        /// row 3.
        /// </summary>
        private SysVipGiftVo showGiftVo
        {
            get
            {
                if (Singleton<MallMode>.Instance.nextipGiftVo == null)
                    return null;

                if (Singleton<MallMode>.Instance.nextipGiftVo.level == _showVipGiftLevel)
                    return Singleton<MallMode>.Instance.nextipGiftVo;

                return BaseDataMgr.instance.GetDataById<SysVipGiftVo>(_showVipGiftLevel);
            }
        }

        protected override void Init()
        {
            // Exactly one of bg and bg1 is shown, chosen by whether the next gift is level 0; with
            // no next gift both keep their prefab state.
            if (Singleton<MallMode>.Instance.nextipGiftVo != null)
            {
                this.FindChild("right/bg").SetActive(Singleton<MallMode>.Instance.nextipGiftVo.level == 0);
                this.FindChild("right/bg1").SetActive(Singleton<MallMode>.Instance.nextipGiftVo.level != 0);
            }

            // Assigned here because the model and effect callbacks parent their objects to it.
            roleBackground = FindChild("left/weapon/background");

            btnGet = FindInChild<Button>("right/btn_pay");
            btnGet.onClick = onGetClicked;

            spin = FindInChild<SpinWithMouse>("left/weapon/weaponbg");
            labWeaponName = FindInChild<UILabel>("left/name");

            items = new List<ItemContainer>();
            // Slots are named item1 through item6; AddMissingComponent reuses a container that
            // already exists on the slot.
            for (int i = 1; i <= 6; i++)
            {
                GameObject item = FindChild("right/items/item" + i);

                ItemContainer itemContainer = item.AddMissingComponent<ItemContainer>();
                itemContainer.initContainer();
                items.Add(itemContainer);
            }

            // Set before initItems, because showGiftVo and therefore the item list depend on it; 0
            // when there is no next gift.
            _showVipGiftLevel = Singleton<MallMode>.Instance.nextipGiftVo != null
                ? Singleton<MallMode>.Instance.nextipGiftVo.level
                : 0;

            initItems();
            // Puts the whole left/weapon subtree, including its background, on the TopUI layer.
            NGUITools.SetLayer(FindChild("left/weapon"), LayerMask.NameToLayer(Layer.TopUI.ToString()));
        }

        protected override void HandleAfterOpenView()
        {
            loadWeaponModel();
            SetButtonStatus();
            // Created only while the field is null; HandleBeforeCloseView clears it, so each
            // reopen requests a new effect.
            if (_bodyEffect == null)
            {
                EffectMgr.Instance.CreateUIEffect("30073", Vector3.zero, null, true,
                    delegate(GameObject go)
                    {
                        // The effect arrives later; if the view has closed or its object is gone
                        // by then, the spawned object is destroyed instead of being attached.
                        if (gameObject == null || !IsOpened)
                        {
                            GameObject.Destroy(go);
                            return;
                        }
                        _bodyEffect = go;
                        _bodyEffect.transform.parent = roleBackground.transform;
                        _bodyEffect.transform.localPosition = Vector3.zero;
                        _bodyEffect.transform.localScale = Vector3.one;
                        _bodyEffect.transform.localRotation = Quaternion.identity;
                    }, false, false, false, Priority.UIObj);
            }
        }

        private void onGetClicked(GameObject go)
        {
            // Pay path: taken when the player cannot claim yet or is viewing a level other than
            // the next gift. With payment closed a message is shown; otherwise MallMainView's pay
            // toggle is switched on.
            if (Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANNOT ||
                Singleton<MallMode>.Instance.nextipGiftVo.level != _showVipGiftLevel)
            {
                if (!Singleton<LoginMode>.Instance.PaymentOpened)
                {
                    MessageManager.Show(LanguageManager.GetWord("FirstPayView_100"));
                }
                else
                {
                    Singleton<MallMainView>.Instance.btn_pay.value = true;
                }
            }
            else if (Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANGET)
            {
                Singleton<MallControl>.Instance.GetFirstPayReward((byte) Singleton<MallMode>.Instance.nextipGiftVo.level);
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(btnGet);
            }
        }

        private void onLeftClicked(GameObject go)
        {
            ShowNextReward(true);
        }

        private void onRightClicked(GameObject go)
        {
            ShowNextReward(false);
        }

        /// <summary>
        /// Steps one place in vipGiftLevels. Example: list [0,1,2] with level 1 shown, left gives
        /// index 0 and level 0. At either end it returns with nothing changed. A level missing from
        /// the list gives IndexOf -1, so right goes to the first entry and left returns.
        /// </summary>
        private void ShowNextReward(bool left)
        {
            int index = Singleton<MallMode>.Instance.vipGiftLevels.IndexOf(_showVipGiftLevel);
            index = left ? index - 1 : index + 1;

            if (index < 0 || index > Singleton<MallMode>.Instance.vipGiftLevels.Count - 1)
                return;

            _showVipGiftLevel = Singleton<MallMode>.Instance.vipGiftLevels[index];
            initItems();
            SetButtonStatus();
            loadWeaponModel();
        }

        private void onPopTipsClicked(GameObject go)
        {
            Singleton<GoodsDetailView>.Instance.OpenView(Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId1(wingId));
        }

        /// <summary>
        /// Returns early without a next gift. For the next gift's own level, firstPayStatus picks
        /// the text: CANNOT shows pay text, CANGET shows claim text, and any other status disables
        /// the button. For every other level the button always shows pay text and stays enabled.
        /// </summary>
        private void SetButtonStatus()
        {
            if (Singleton<MallMode>.Instance.nextipGiftVo == null)
                return;
            if (Singleton<MallMode>.Instance.nextipGiftVo.level == _showVipGiftLevel)
            {
                if (Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANNOT)
                {
                    // Level 0 uses a fixed word; other levels format the level number into the
                    // text. Both are replaced by the payment-closed text when payment is not open.
                    btnGet.label.text = Singleton<MallMode>.Instance.nextipGiftVo.level == 0
                        ? LanguageManager.GetWord("FirstPayView_200")
                        : string.Format(LanguageManager.GetWord("FirstPayView_600"),
                            Singleton<MallMode>.Instance.nextipGiftVo.level);
                    if (!Singleton<LoginMode>.Instance.PaymentOpened)
                    {
                        btnGet.label.text = LanguageManager.GetWord("FirstPayView_300");
                    }
                    NGUITools.SetButtonEnabled(btnGet, true);
                }
                else if (Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANGET)
                {
                    btnGet.label.text = LanguageManager.GetWord("FirstPayView_400");
                    NGUITools.SetButtonEnabled(btnGet, true);
                }
                else
                {
                    btnGet.label.text = LanguageManager.GetWord("FirstPayView_500");
                    NGUITools.SetButtonEnabled(btnGet, false);
                }
            }
            else
            {
                // Browsing branch: showGiftVo here comes from the table lookup, not from MallMode.
                btnGet.label.text = showGiftVo.level == 0
                    ? LanguageManager.GetWord("FirstPayView_200")
                    : string.Format(LanguageManager.GetWord("FirstPayView_600"), showGiftVo.level);
                if (!Singleton<LoginMode>.Instance.PaymentOpened)
                {
                    btnGet.label.text = LanguageManager.GetWord("FirstPayView_300");
                }
                NGUITools.SetButtonEnabled(btnGet, true);
            }

            // Also mirrors the displayed level into MallMainView's first-pay text, again with a
            // separate wording for level 0.
            if (showGiftVo != null)
            {
                string text = showGiftVo.level == 0
                    ? LanguageManager.GetWord("MallMainView_600")
                    : string.Format(LanguageManager.GetWord("MallMainView_700"), showGiftVo.level);
                Singleton<MallMainView>.Instance.SetFirstPayText(text);
            }
        }

        /// <summary>
        /// Disposes both displays and nulls the fields, so Update and later callbacks do not touch
        /// a disposed model.
        /// </summary>
        private void ClearModel()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
            if (petModel != null)
            {
                petModel.Dispose();
                petModel = null;
            }
        }

        public RoleDisplay RoleModel;
        private PetDisplay petModel;
        private GameObject roleBackground;

        /// <summary>
        /// Disposes the previous models, resets initAnimator and creates fresh role and pet
        /// displays before branching on model_type. Type 3 shows a mount under a role of the
        /// player's job, and type 4 shows a pet; both take their id from model[0]. Other types
        /// leave the name label as it was and show no model.
        /// </summary>
        private void loadWeaponModel()
        {
            if (showGiftVo == null)
                return;
            ClearModel();
            initAnimator = false;

            RoleModel = new RoleDisplay();
            petModel = new PetDisplay();

            //避免旧的武器模型创建后赋值到最新的武器模型主ui绘制在一起
            uint oldShowVipLevel = _showVipGiftLevel;
            switch (showGiftVo.model_type)
            {
                case 1:
                    break;
                case 3:
                    SysMount mountData = BaseDataMgr.instance.GetDataById<SysMount>(showGiftVo.model[0]);
                    labWeaponName.text = mountData.name;
                    RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0
                        , delegate(GameObject go)
                        {
                            // Compares the level captured before the load with the current one; if
                            // the player browsed on meanwhile, the late object is destroyed
                            // instead of being attached.
                            if (oldShowVipLevel != _showVipGiftLevel && go != null)
                            {
                                Debug.LogWarning("too fast");
                                GameObject.Destroy(go);
                                return;
                            }
                            LoadRoleCallBack2(go);
                        }, 1, false);
                    // Called right after CreateRole, without waiting for its callback.
                    RoleModel.ChangeMount(showGiftVo.model[0], 1, false);
                    break;
                case 4:
                    PetVo vo = PetLogic.CreatePetVo(showGiftVo.model[0]);
                    labWeaponName.text = vo.SysPet.name;
                    // Created without a load callback, so nothing here parents the pet under
                    // roleBackground.
                    petModel.Create(vo, null, false, true);
                    break;
            }
        }

        private void onTrumpModelLoadBack(BaseDisplay go)
        {
        }

        /// <summary>
        /// Mount-preview callback. If the view has closed it destroys the loaded object. Otherwise
        /// it parents RoleModel under roleBackground and makes its root the spin target. It also
        /// places it 130 units down, turned 225 degrees about Y and scaled 150, with the body
        /// collider off.
        /// </summary>
        public void LoadRoleCallBack2(GameObject go)
        {
            if (!IsOpened && go != null)
            {
                GameObject.Destroy(go);
                return;
            }
            roleBackground.SetActive(true);

            if (RoleModel != null && RoleModel.gameObject != null)
            {
                spin.target = RoleModel.gameObject.transform;
                RoleModel.gameObject.transform.parent = roleBackground.transform;
                NGUITools.SetActive(RoleModel.gameObject, true);
                RoleModel.gameObject.transform.localPosition = new Vector3(0, -130, 0);
                RoleModel.gameObject.transform.localRotation = Quaternion.AngleAxis(225, Vector3.up);
                RoleModel.gameObject.transform.localScale = new Vector3(150, 150, 150);
                RoleModel.body.GetComponent<BoxCollider>().enabled = false;

                // Hides every direct child of the body, leaving only the body object itself
                // active.
                for (int i = 0; i < RoleModel.body.transform.childCount; i++)
                {
                    RoleModel.body.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Alternative placement: the spin target is the model's first child, the pose and offset
        /// differ, and the weapon is hidden instead of the body's children.
        /// </summary>
        public void LoadRoleCallBack(GameObject go)
        {
            if (!IsOpened && go != null)
            {
                GameObject.Destroy(go);
                return;
            }
            roleBackground.SetActive(true);

            if (RoleModel != null && RoleModel.gameObject != null)
            {
                spin.target = RoleModel.gameObject.transform.GetChild(0);
                RoleModel.gameObject.transform.parent = roleBackground.transform;
                NGUITools.SetActive(RoleModel.gameObject, true);
                RoleModel.gameObject.transform.localPosition = new Vector3(4, -50, -150);
                RoleModel.gameObject.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                RoleModel.gameObject.transform.localScale = new Vector3(150, 150, 150);
                RoleModel.body.GetComponent<BoxCollider>().enabled = false;
                RoleModel.SetWeaponVisible(false);
            }
        }

        /// <summary>
        /// Polls each frame until the asynchronously created body exists, then moves it to the Mode
        /// layer once.
        /// </summary>
        public override void Update()
        {
            if (!initAnimator)
            {
                if (RoleModel != null && RoleModel.body != null)
                {
                    NGUITools.SetLayer(RoleModel.body, LayerMask.NameToLayer("Mode"));
                    initAnimator = true;
                }
            }
        }

        /// <summary>
        /// Must stay paired with CancelUpdateHandler so the same handler is added and removed.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdated += DataUpdatedHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdated -= DataUpdatedHandle;
        }

        /// <summary>
        /// Destroys the effect and clears the field so the next HandleAfterOpenView creates a new
        /// one.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (_bodyEffect != null)
            {
                GameObject.Destroy(_bodyEffect);
                _bodyEffect = null;
            }
        }

        /// <summary>
        /// Events arriving while closed are ignored. Both first-pay codes only refresh the button;
        /// any other code does nothing.
        /// </summary>
        public void DataUpdatedHandle(object sender, int code)
        {
            if (!IsOpened)
                return;

            if (code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_INFO)
            {
                SetButtonStatus();
            }
            else if (code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_REWARD)
            {
                SetButtonStatus();
            }
        }

        /// <summary>
        /// Runs the base clear first, then disposes the models, which the view does not otherwise
        /// release on close.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            ClearModel();
        }

        /// <summary>
        /// Reads the goods row for reward[0] and splits its other field into one string per job,
        /// indexed by job minus 1 (job 1 uses entry 0). That string is parsed into rows of
        /// [goodsId, count]. Slots beyond the row count are hidden.
        /// </summary>
        private void initItems()
        {
            if (showGiftVo == null)
                return;
            SysItemVo vo = BaseDataMgr.instance.getGoodsVo(showGiftVo.reward[0]);
            string[] itemStr = StringUtils.GetValueListFromString3(vo.other);
            string itemsStr;
            int job = MeVo.instance.job;
            itemsStr = itemStr[job - 1];

            int[][] data = StringUtils.GetArrayStringToInt2(itemsStr);

            for (int i = 0; i < items.Count; i++)
            {
                ItemContainer container = items[i];
                if (data.Length > i)
                {
                    container.SetActive(true);
                    container.setTipsActive(true);

                    container.setGoods((uint) data[i][0]);
                    container.updateGoodsSprite();
                    container.setItemCount((uint) data[i][1], true);
                    // Slots are drawn at 0.9 scale.
                    container.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                    createItemEffect(container);

                    // For level 0 gift equipment only, a fixed per-job attribute table is appended
                    // to the first equip entry of the slot's goods. Jobs outside 1 to 3 get no
                    // table.
                    if (showGiftVo.level == 0 && container.IsEquip)
                    {
                        int selfJob = MeVo.instance.job;
                        if (selfJob == 1)
                        {
                            int[,] attrs = new int[,]
                            {
                                {4, 0, 198, 4},
                                {18, 0, 99, 4},
                                {27, 0, 149, 4},
                                {13, 2, 400, 5},
                                {11, 2, 400, 5}
                            };
                            SetEquipAppraiseAttr(container.GoodsInfo.equip[0], attrs);
                        }
                        else if (selfJob == 2)
                        {
                            int[,] attrs = new int[,]
                            {
                                {6, 0, 198, 4},
                                {19, 0, 99, 4},
                                {28, 0, 149, 4},
                                {13, 2, 400, 5},
                                {11, 2, 400, 5}
                            };
                            SetEquipAppraiseAttr(container.GoodsInfo.equip[0], attrs);
                        }
                        else if (selfJob == 3)
                        {
                            int[,] attrs = new int[,]
                            {
                                {4, 0, 198, 4},
                                {18, 0, 99, 4},
                                {29, 0, 149, 4},
                                {13, 2, 400, 5},
                                {11, 2, 400, 5}
                            };
                            SetEquipAppraiseAttr(container.GoodsInfo.equip[0], attrs);
                        }
                    }
                }
                else
                {
                    container.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Appends one appraisal per table row: column 0 is the type, any nonzero column 1 sets
        /// isPerc, column 2 is val and column 3 is color. Example: row {13, 2, 400, 5} gives type
        /// 13, isPerc true, val 400, color 5.
        /// </summary>
        private void SetEquipAppraiseAttr(PCustomDataType.PEquip equip, int[,] attrs)
        {
            for (int i = 0; i < attrs.GetLength(0); i++)
            {
                var appraiseAttr = new PCustomDataType.PEquipAppraise();
                appraiseAttr.type = (byte) attrs[i, 0];
                appraiseAttr.isPerc = attrs[i, 1] == 0 ? false : true;
                appraiseAttr.val = (uint) attrs[i, 2];
                appraiseAttr.color = (byte) attrs[i, 3];
                equip.appraiseAttr.Add(appraiseAttr);
            }
        }

        /// <summary>
        /// Picks a glow effect from the item's colour, using ItemVo when present and otherwise
        /// EquipVo. Colours outside the listed six leave effectID empty, so the old effect is only
        /// removed.
        /// </summary>
        private void createItemEffect(ItemContainer item)
        {
            if (item != null)
            {
                string effectID = string.Empty;
                int colorId = item.ItemVo == null ? item.EquipVo.color : item.ItemVo.color;
                switch (GoodsConst.GetColorType(colorId))
                {
                    case ItemColorType.GREEN:
                        effectID = "30045";
                        break;
                    case ItemColorType.BLUE:
                        effectID = "30046";
                        break;
                    case ItemColorType.PURPLE:
                        effectID = "30047";
                        break;
                    case ItemColorType.PURPLES:
                        effectID = "30048";
                        break;
                    case ItemColorType.REDS:
                        effectID = "30049";
                        break;
                    case ItemColorType.REDSS:
                        effectID = "30050";
                        break;
                    default:
                        break;
                }

                // Removes the slot's previous effect at once so a reused slot does not keep the
                // old colour while the new one loads.
                GameObject effect = item.gameObject.FindChild("effect");
                if (effect != null)
                {
                    GameObject.Destroy(effect);
                }
                
                if (!string.IsNullOrEmpty(effectID))
                {
                    string url = UrlUtils.GetUIEffectUrl(effectID);
                    AssetManager.Instance.LoadAsset<GameObject>(url,
                        prefab =>
                        {
                            // Checks again after the async load and removes any effect child added
                            // since the request, then attaches the new clone.
                            if (IsOpened && prefab != null)
                            {
                                effect = item.gameObject.FindChild("effect");
                                if (effect != null)
                                {
                                    GameObject.Destroy(effect);
                                    effect = null;
                                }

                                GameObject clone = GameObject.Instantiate(prefab);
                                CommonEffectControler.DoGameObject(clone, url);
                                // The clone's layer follows the view's own layer: NGUI maps to
                                // Viewport and any other layer maps to TopUI.
                                switch (LayerMask.LayerToName(gameObject.layer))
                                {
                                    case "NGUI":
                                        NGUITools.SetLayer(clone, LayerMask.NameToLayer(Layer.Viewport.ToString()));
                                        break;
                                    default:
                                        NGUITools.SetLayer(clone, LayerMask.NameToLayer(Layer.TopUI.ToString()));
                                        break;
                                }

                                clone.SetActive(false);
                                clone.name = "effect";
                                // The prefab's scale is saved before reparenting and restored
                                // after, because assigning transform.parent keeps the world scale
                                // and would change localScale.
                                Vector3 pos = clone.transform.localScale;
                                clone.transform.parent = item.transform;
                                clone.transform.localPosition = Vector3.zero;
                                clone.transform.localScale = pos;
                                clone.transform.localEulerAngles = Vector3.zero;
                                clone.SetActive(true);
                            }
                        });
                }
            }
        }
    }
}
