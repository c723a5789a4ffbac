/*
 * Drives the screen where a player either picks one of their existing characters or creates a new
 * one by choosing class, sex, name and, in creation, hair, hair colour and face. OpenView(hasRole,
 * callback) fixes the starting mode, Init wires every widget, and an icon atlas load ends in
 * LoadAtlas, which fills the role slots, reveals the view and selects a role. Every class, sex or
 * slot change funnels through UpdateJob, which in the creation flow refreshes the sculpt panel and
 * always rebuilds the 3D preview through LoadModel. The shared job, sex and openMode fields decide
 * which role-data row, toggles and start-button action apply. StartGame validates the name locally
 * before asking the login module to enter or create the role.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.com.game.utils;
using Assets.Scripts.com.game.module.effect;
using Com.Game.Module.Role;
using com.game.module.login;
using com.game.module.login.rolecreate;
using System;
using System.Security;
using com.u3d.bases.display;
using com.game.Public.Confirm;
using com.u3d.bases.display.character;
using Com.Game.Module.Waiting;
using Com.Game.Module.Chat;
using Com.Game.Module.Manager;
using com.game.module.rolecreate;
using com.game.module.effect;
using static com.game.AppNet;
using com.game.start;
using com.game.consts;
using com.net.debug;
using com.game.Public.Message;
using com.u3d.bases.debug;
using com.game.module.test;
using com.game.data;
using com.game.vo;
using com.game.manager;
using com.game.utils;
using com.game.module.loading;

namespace com.game.module.rolecreate
{
    public class RoleCreateView : BaseView<RoleCreateView>
    {
        public override string url
        {
            get
            {
                return "UI/RoleCreate/RoleCreateView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool waiting
        {
            get
            {
                return false;
            }
        }

        public void RemoveRigidbody()
        {
            UnityEngine.Object.Destroy(this.gameObject.GetComponent<Rigidbody>());
        }

        private Button btn_start;

        private Button btn_del;

        private Button btn_random;

        private Button btn_input;

        private UIInput input;

        private UIInput inputRegCode;

        private UILabel getRegCode;

        private UIToggle yaoHu;

        private UIToggle jianZun;

        private UIToggle moYing;

        private UIToggle current;

        private UIToggle tog_man;

        private UIToggle tog_wm;

        private List<Button> btnSelects;

        private Button newJob;

        private bool bOpenThirdJob;

        private GameObject createObj;

        private GameObject selectObj;

        private RoleCreateJobInfo jobInfo;

        private int job = 1;

        private int sex = 1;


        /// <summary>
        /// Create mode shows the class, sex and name panel; select mode shows the slot list of
        /// existing roles. Switching between them also swaps the start button text and what
        /// StartGame sends.
        /// </summary>
        public enum OpenMode : int
        {
            CreateMode = 0,

            SelectMode
        }

        private OpenMode openMode;

        private GameObject gridItemBase;

        private UIGrid grid;

        /// <summary>
        /// Indexed by job minus one, so jobs 1, 2 and 3 map to the three corner badges shown on
        /// filled role slots.
        /// </summary>
        private string[] jobsprite = { "jiaobiao_zhanshi", "jiaobiao_fashi", "jiaobiao_qiangshou" };

        private SpinWithMouse spin;

        string singleFamilys;

        string[] doubleFamilys;

        string[] firstNames;

        private GameObject go_sculpt;

        private GameObject go_markRoot;
        private GameObject go_sculptMark;
        private GameObject go_sculptFuncMark;

        private GameObject go_btns;
        private Button btn_hair;
        private UILabel lab_hairKey;

        private Button btn_hairColor;
        private UILabel lab_hairColorKey;

        private Button btn_face;
        private UILabel lab_faceKey;

        private GameObject go_sculptSelecter;
        private UILabel lab_sculptSelecterTitle;
        private UISprite sp_sculptSelecterBg;
        private GameObject temp_sculptItem;
        private UIScrollView sv_sculptSelecter;
        private UIGrid grid_sculptSelecter;

        private GameObject go_sculptHeadInfo;
        private UISprite sp_sculptHeadIcon;

        /// <summary>
        /// Ids of the sculpt items chosen in the current session; 0 means nothing chosen yet, and
        /// the tab handlers then fall back to the first list item.
        /// </summary>
        private uint curSelectHairId;
        private uint curSelectHairColorId;
        private uint curSelectFaceId;

        /// <summary>
        /// Remembers which sculpt tab is open so a click on a list item can tell whether it changes
        /// the hair, the hair colour or the face.
        /// </summary>
        private SculptType _sculptType;

        private enum SculptType : int
        {
            None = 0,
            Hair,
            HairColor,
            Face
        }

        private GameObject view;
        private GameObject scene;

        /// <summary>
        /// Set once the icon atlas has arrived; HandleAfterOpenView relies on it to know whether
        /// the default role can be shown right away or must wait for LoadAtlas.
        /// </summary>
        private bool isLoaded = false;
        private bool hasRole = false;
        private const int MaxJob = 3;
        private bool userChosed;
        /// <summary>
        /// Optional action handed to OpenView; it runs once after the view opens and is then
        /// cleared.
        /// </summary>
        private Action _callback;
        private bool isShowView;


        private GameObject modelNode;
        private GameObject selectNode;

        private Button btn_return;
        private UIAtlas iconAltas;

        private GameObject currJobGO;
        private RoleDisplay model;
        private EffectControler selectEffect;

        private GameObject lightEffect;

        private GameObject effRoot;

        private int curMoveNum;

        private int nNum = 0;

        /// <summary>
        /// Random class and sex chosen once by InitDefault; 0 means not chosen yet, so the same
        /// default survives later calls to OnSelectDefaultRole.
        /// </summary>
        int defaultJob;

        int defaultSex;

        /// <summary>
        /// Hides the root until LoadAtlas shows it, so the player never sees empty slots. Reads
        /// openMode, which OpenView(hasRole, callback) must already have set before the base
        /// OpenView leads here.
        /// </summary>
        protected override void Init()
        {
            gameObject.SetActive(false);
            view = FindChild("view");
            view.SetActive(true);

            effRoot = NGUITools.FindChild(view, "beijing/beijing");
            btn_start = Tools.find(view, "anchor/btn_enter").GetComponent<Button>();
            btn_return = Tools.find(gameObject, "anchorReturn/btn_return").GetComponent<Button>();
            Tools.find(gameObject, "anchorReturn").SetActive(true);
            btn_return.onClick = OnReturn;
            // The start button label set here is overwritten a few lines below with the create or
            // enter text for the current mode.
            btn_start.FindInChild<UILabel>("label").text = LanguageManager.GetWord("RoleCreateView_100");

            btn_random = Tools.find(view, "create/bottom/btn_random").GetComponent<Button>();
            btn_input = Tools.find(view, "create/bottom/inp_name").GetComponent<Button>();

            input = Tools.find(view, "create/bottom/inp_name").GetComponent<UIInput>();
            inputRegCode = Tools.find(view, "create/right/inp_reg_code").GetComponent<UIInput>();
            getRegCode = Tools.find(view, "create/right/getregcode").GetComponent<UILabel>();

            yaoHu = Tools.find(view, "create/left/chbs/ckb_yh").GetComponent<UIToggle>();
            jianZun = Tools.find(view, "create/left/chbs/ckb_jz").GetComponent<UIToggle>();
            moYing = Tools.find(view, "create/left/chbs/ckb_ck").GetComponent<UIToggle>();

            tog_man = view.FindInChild<UIToggle>("create/right/sex/ckb_man");
            tog_wm = view.FindInChild<UIToggle>("create/right/sex/ckb_wm");

            newJob = Tools.find(view, "create/left/chbs/ckb_ck").GetComponent<Button>();

            scene = FindChild("view/scene");
            GameUtils.AdaptGameObject(effRoot);

            modelNode = NGUITools.FindChild(scene, "model");
            selectNode = NGUITools.FindChild(scene, "select");

            spin = view.FindInChild<SpinWithMouse>("job/container");

            NGUITools.FindChild(view, "create/right/jobInfo").SetActive(false);

            grid = view.FindInChild<UIGrid>("select/anchor/role/ScrollView/Grid");
            gridItemBase = NGUITools.FindChild(view, "select/anchor/role/ScrollView/Grid/0");
            // Slot "0" is taken from the grid directly; the loop below adds the rest. Each slot's
            // name is its index, which RoleSelect later parses back into a role index.
            btnSelects = new List<Button>();

            Button selectBase = gridItemBase.GetComponent<Button>();
            selectBase.onClick += RoleSelect;
            btnSelects.Add(selectBase);

            // At least three slots are wired, and more if there are more roles. For example 2
            // roles give i = 1 and 2, three slots in all; 5 roles give five slots. The grid must
            // already hold children named by these indexes.
            for (int i = 1; i < Math.Max(3, LoginMode.Instance.LoginInfos.Length); i++)
            {
                GameObject go = NGUITools.FindChild(grid.gameObject, i.ToString());
                go.name = i.ToString();
                selectBase = go.GetComponent<Button>();
                btnSelects.Add(selectBase);

                selectBase.onClick += RoleSelect;
            }

            createObj = Tools.find(view, "create");
            selectObj = Tools.find(view, "select");

            btn_del = selectObj.FindInChild<Button>("TR/btn_del");
            btn_del.onClick = OnDelBtnClick;


            btn_del.label.text = "删除角色";
            btn_random.onClick = RandomName;
            btn_input.onClick = InputName;
            btn_start.onClick = StartGame;
            // The class toggles start off so that OnSelectDefaultRole's later assignment of true
            // is a real state change and fires CheckBoxStateChange.
            yaoHu.startsActive = false;
            jianZun.startsActive = false;
            moYing.startsActive = false;
            moYing.onStateChange = CheckBoxStateChange;
            // All three class toggles share one handler, and both sex toggles share another; each
            // handler reads UIToggle.current to learn which toggle fired.
            jianZun.onStateChange = yaoHu.onStateChange = CheckBoxStateChange;
            tog_man.onStateChange = tog_wm.onStateChange = CheckSexStateChange;
            // Spaces and line breaks are stripped on every edit, and the field accepts at most 7
            // characters, the same limit StartGame checks again.
            input.onChange.Add(new EventDelegate(LimitSpecialChar));
            input.characterLimit = 7;

            // The registration code field shows only when the login data asks for it; the link
            // label showing how to get a code appears only when a non-empty URL is configured.
            if (LoginMode.Instance.NeedRegActiveCode)
            {
                inputRegCode.gameObject.SetActive(true);
                if (ServerListInfo.regCodeUrl != null && ServerListInfo.regCodeUrl.Length > 0)
                {
                    getRegCode.gameObject.SetActive(true);
                    getRegCode.text = "[u][url=" + ServerListInfo.regCodeUrl + LanguageManager.GetWord("RoleCreateView_200");
                }
                else
                {
                    getRegCode.gameObject.SetActive(false);
                }
            }
            else
            {
                inputRegCode.gameObject.SetActive(false);
                getRegCode.gameObject.SetActive(false);
            }

            if (openMode == OpenMode.CreateMode)
            {
                createObj.SetActive(true);
                selectObj.SetActive(false);
                btn_start.label.text = LanguageManager.GetWord("RoleCreateView_StartBtnKey_Create");
                btn_start.SetActive(true);
            }
            else
            {
                createObj.SetActive(false);
                selectObj.SetActive(true);
                btn_start.label.text = LanguageManager.GetWord("RoleCreateView_StartBtnKey_Enter");
                btn_start.SetActive(true);
            }

            // InitVar must run here, before DisposeLangText or any sculpt handler uses the sculpt
            // widgets it looks up.
            InitVar();
            ModelEffectManager.ReloadShader(scene);
            // The loading view opened here stays up until OnLoadModel closes it, once the first
            // preview model has loaded.
            StartLoadingView.Instance.OpenView();
            StartLoadingView.Instance.SetProgress(5, 99, false);
            // Starts the atlas load whose callback, LoadAtlas, finishes setting up the screen.
            OnFirstEffectOver();

            UIAnchor[] anchors = gameObject.transform.GetComponentsInChildren<UIAnchor>();
            if (null == anchors)
                return;

            for (int i = 0; i < anchors.Length; i++)
            {
                anchors[i].enabled = true;
            }
        }

        /// <summary>
        /// Runs after each opening. The background effect "30016" is created asynchronously, and
        /// the callback checks that both the effect and effRoot still exist before attaching it
        /// behind the root's parent. This effect is removed again in HandleBeforeCloseView.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            InitDefault();
            base.HandleAfterOpenView();
            btn_del.gameObject.SetActive(this.openMode == OpenMode.SelectMode);
            EffectMgr.Instance.CreateUIEffect("30016", effRoot.transform.position, null, false, p =>
            {
                if (p != null && effRoot)
                {
                    p.FindInChild<EffectControler>().SetLoop(true);
                    p.transform.parent = effRoot.transform.parent;
                    p.transform.localScale = Vector3.one;
                    p.transform.localPosition = Vector3.forward * 50.0f * 1.5f;

                    EffectDepth depth = p.AddMissingComponent<EffectDepth>();
                    var isOpen = IsOpened;
                    depth.AddLayer(effRoot.GetComponent<UIWidget>(), "NGUI", true, 1);

                }
            }, false, false, false, Priority.UIObj);

            LoginView.Instance.CloseView();

            if (model != null)
                model.IdelCity1();

            // On a reopening in create mode with the atlas already loaded, the default role is
            // shown again here; on a first opening LoadAtlas does this once the atlas arrives.
            if (openMode == OpenMode.CreateMode)
            {
                if (isLoaded)
                {
                    OnSelectDefaultRole(null);
                }
            }

            if (_callback != null)
            {
                _callback();
                _callback = null;
            }
        }

        /// <summary>
        /// Puts both sculpt marks back under their root, because the click handlers reparent them
        /// onto buttons and list items. Also resets the tab and the chosen ids, so the next session
        /// starts from the first item of each list.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            EffectMgr.Instance.RemoveEffect(UrlUtils.GetUIEffectUrl("30016"), true);

            _sculptType = SculptType.None;
            go_markRoot.transform.AddChild(go_sculptMark.transform, false);
            go_markRoot.transform.AddChild(go_sculptFuncMark.transform, false);
            curSelectHairId = curSelectHairColorId = curSelectFaceId = 0;
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            LoginMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            LoginMode.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Code 16 from the login module, with a non-empty role list, rebuilds the slots from the
        /// cached atlas and switches to select mode. An empty list leaves the screen as it is.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == LoginMode.Instance && code == 16)
            {
                if (LoginMode.Instance.LoginInfos != null && LoginMode.Instance.LoginInfos.Length != 0)
                {
                    UpdateRoleList(iconAltas);
                    ReturnToSelect();
                }
            }
        }

        /// <summary>
        /// Acts only in select mode with a loaded model whose id is positive. Deletion also needs
        /// more than one role, and the chosen role must be below level 80. If the id is not found
        /// in the list, lv stays 0 and the level check passes. The request is sent only after the
        /// player confirms the delayed alert.
        /// </summary>
        void OnDelBtnClick(GameObject go)
        {
            if (openMode == OpenMode.SelectMode && model != null && model.ID > 0)
            {
                if (LoginMode.Instance.LoginInfos != null && LoginMode.Instance.LoginInfos.Length > 1)
                {
                    int lv = 0;
                    for (int i = 0, length = LoginMode.Instance.LoginInfos.Length; i < length; i++)
                    {
                        if (LoginMode.Instance.LoginInfos[i].id == model.ID)
                        {
                            lv = LoginMode.Instance.LoginInfos[i].level;
                            break;
                        }
                    }
                    if (lv < 80)
                    {
                        ConfirmMgr.Instance.ShowSelectOneAlertDelay(3, LanguageManager.GetWord("RoleCreateView_Del_Desc"), "SELECT_ONE", () =>
                        {
                            LoginControl.Instance.RequestDelRole(this.model.ID);
                        });
                    }
                    else
                    {
                        MessageManager.ShowError(LanguageManager.GetWord("RoleCreateView_Del_Condition_Lv"));
                    }
                }
                else
                {
                    MessageManager.ShowError(LanguageManager.GetWord("RoleCreateView_Del_Condition_RoleNum"));
                }
            }
        }

        #region sculpt
        /// <summary>
        /// Looks up the sculpt panel's parts and wires the three tab buttons. The panel starts
        /// hidden until ShowSculptInfo finds role data for the current class and sex.
        /// </summary>
        void InitVar()
        {
            go_sculpt = FindChild("view/create/right/go_sculpt");
            go_markRoot = go_sculpt.FindChild("go_markRoot");
            go_sculptMark = go_sculpt.FindChild("go_markRoot/go_sculptMark");
            go_sculptFuncMark = go_sculpt.FindChild("go_markRoot/go_sculptFuncMark");

            go_btns = go_sculpt.FindChild("go_btns");

            btn_hair = go_sculpt.FindInChild<Button>("go_btns/btn_hair");
            lab_hairKey = go_sculpt.FindInChild<UILabel>("go_btns/btn_hair/lab_hairKey");

            btn_hairColor = go_sculpt.FindInChild<Button>("go_btns/btn_hairColor");
            lab_hairColorKey = go_sculpt.FindInChild<UILabel>("go_btns/btn_hairColor/lab_hairColorKey");

            btn_face = go_sculpt.FindInChild<Button>("go_btns/btn_face");
            lab_faceKey = go_sculpt.FindInChild<UILabel>("go_btns/btn_face/lab_faceKey");

            go_sculptSelecter = go_sculpt.FindChild("go_sculptSelecter");
            sp_sculptSelecterBg = go_sculpt.FindInChild<UISprite>("go_sculptSelecter/bg/sp_bg");
            lab_sculptSelecterTitle = go_sculpt.FindInChild<UILabel>("go_sculptSelecter/lab_sculptSelecterTitle");
            temp_sculptItem = go_sculpt.FindChild("go_sculptSelecter/temp_sculptItem");
            sv_sculptSelecter = go_sculpt.FindInChild<UIScrollView>("go_sculptSelecter/list/sv_sculptSelecter");
            grid_sculptSelecter = go_sculpt.FindInChild<UIGrid>("go_sculptSelecter/list/sv_sculptSelecter/grid_sculptSelecter");

            go_sculptHeadInfo = go_sculpt.FindChild("go_sculptHeadInfo");
            sp_sculptHeadIcon = go_sculpt.FindInChild<UISprite>("go_sculptHeadInfo/sp_sculptHeadIcon");

            btn_hair.onClick = OnHairBtnClick;
            btn_hairColor.onClick = OnHairColorBtnClick;
            btn_face.onClick = OnFaceBtnClick;

            go_sculpt.SetActive_EX(false);
        }

        /// <summary>
        /// Fills the sculpt tab captions and the three class captions with localized text. It reads
        /// widgets set by InitVar and by Init.
        /// </summary>
        protected override void DisposeLangText()
        {
            lab_hairKey.text = LanguageManager.GetWord("RoleCreateView_Sculpt_Hair_Desc");
            lab_hairColorKey.text = LanguageManager.GetWord("RoleCreateView_Sculpt_HairColor_Desc");
            lab_faceKey.text = LanguageManager.GetWord("RoleCreateView_Sculpt_Face_Desc");

            createObj.FindInChild<UILabel>("left/chbs/ckb_yh/lab_job").text = LanguageManager.GetWord("PlayerConst_200");
            createObj.FindInChild<UILabel>("left/chbs/ckb_jz/lab_job").text = LanguageManager.GetWord("PlayerConst_100");
            createObj.FindInChild<UILabel>("left/chbs/ckb_ck/lab_job").text = LanguageManager.GetWord("PlayerConst_300");
        }

        /// <summary>
        /// Role data is keyed by job * 10 + sex; for example a second class with sex 1 reads row
        /// 21. With no row, the whole sculpt panel hides. The hair button sprite index is (sex - 1)
        /// * 3 + 1, giving 1 for sex 1 and 4 for sex 2.
        /// </summary>
        void ShowSculptInfo(int job, int sex)
        {
            curSelectHairId = curSelectHairColorId = curSelectFaceId = 0;

            btn_hair.GetComponent<UISprite>().spriteName = string.Format("cj_xx_{0}", (sex - 1) * 3 + 1);
            var roleVo = BaseDataMgr.instance.GetDataById<SysRoleBaseInfoVo>((uint)(job * 10 + sex));
            if (roleVo != null)
            {
                go_sculpt.SetActive_EX(true);
                sp_sculptHeadIcon.SetHeadIcon("", (byte)job, (byte)sex, 0, true);
                // Opening the hair tab fills the list and selects its first item, because the
                // chosen ids were just reset to 0.
                OnHairBtnClick(btn_hair.gameObject);
            }
            else
            {
                go_sculpt.SetActive_EX(false);
            }
        }

        /// <summary>
        /// Each tab handler follows the same order. It sets the tab type first, so the item click
        /// below applies to the right part. It moves the tab mark onto the pressed button and fills
        /// the list from the matching role-data array. Then it reselects the remembered id if that
        /// item exists, or else the first child.
        /// </summary>
        void OnHairBtnClick(GameObject go)
        {
            _sculptType = SculptType.Hair;
            go.transform.AddChild(go_sculptFuncMark.transform, true);
            lab_sculptSelecterTitle.text = LanguageManager.GetWord("RoleCreateView_Sculpt_Hair_Desc");

            var roleVo = BaseDataMgr.instance.GetDataById<SysRoleBaseInfoVo>((uint)(job * 10 + sex));
            if (roleVo != null)
            {
                ShowSculptList(roleVo.Hairstyle, _sculptType, true);
            }
            else
            {
                ShowSculptList(null, _sculptType, true);
            }

            Transform selectItem = null;

            if (curSelectHairId != 0)
            {
                selectItem = grid_sculptSelecter.transform.Find(curSelectHairId.ToString());
            }

            if (selectItem == null && grid_sculptSelecter.transform.childCount > 0)
            {
                selectItem = grid_sculptSelecter.transform.GetChild(0);
            }

            if (selectItem != null)
            {
                OnSculptItemBtnClick(selectItem.gameObject);
                AutoMoveToTargetPos(selectItem.GetSiblingIndex());
            }
        }

        /// <summary>
        /// Reuses grid children as a pool: existing children are reactivated in order, missing ones
        /// are cloned from the template and get the click handler. Each item is named after its id
        /// so OnSculptItemBtnClick can parse it. A null list shows no items.
        /// </summary>
        void ShowSculptList(uint[] list, SculptType type, bool resetSV)
        {
            if (resetSV)
            {
                sv_sculptSelecter._Reset_();
            }

            int index = 0;
            if (list != null)
            {
                for (int i = 0, length = list.Length; i < length; i++)
                {
                    Transform trans;
                    if (index < grid_sculptSelecter.transform.childCount)
                    {
                        trans = grid_sculptSelecter.transform.GetChild(index);
                        trans.gameObject.SetActive_EX(true);
                    }
                    else
                    {
                        var go = GameObject.Instantiate(temp_sculptItem);
                        trans = go.transform;
                        grid_sculptSelecter.transform.AddChild(trans, true);

                        go.GetComponent<Button>().onClick = OnSculptItemBtnClick;
                    }

                    index++;
                    // Face icons depend on the current job and sex as well as the id, while hair
                    // and hair colour icons depend only on the id.
                    trans.name = list[i].ToString();
                    var sp = trans.Find("sp_icon").GetComponent<UISprite>();
                    switch (type)
                    {
                        case SculptType.Hair:
                            sp.SetItemIcon(list[i].ToString());
                            break;
                        case SculptType.HairColor:
                            sp.SetItemIcon(string.Format("hairColor_{0}", list[i]));
                            break;
                        case SculptType.Face:
                            sp.SetItemIcon(string.Format("face_{0}_{1}_{2}", job, sex, list[i]));
                            break;
                        default:
                            sp.SetItemIcon(list[i].ToString());
                            break;
                    }
                }
            }

            // Hides the leftover children from the end. For example, 5 children and a list of 3
            // leave index at 3, so children 4 and 3 are deactivated, and the pool keeps its size
            // for later lists.
            var childCount = grid_sculptSelecter.transform.childCount;
            while (index < childCount)
            {
                childCount--;
                grid_sculptSelecter.transform.GetChild(childCount).gameObject.SetActive_EX(false);
            }

            grid_sculptSelecter.Reposition();

            // index now equals the number of visible items, which sizes the background.
            SetSculptSelectorBg(type, index);
        }

        /// <summary>
        /// Rows are the item count divided by items per line, rounded up, with 3 per line when the
        /// grid sets no limit. For example 7 items give 2 rows plus 1 left over, so 3 rows. Up to 2
        /// rows keep the base height of 228. Each extra row adds one cell height, for hair 5 more;
        /// with a cell height of 80, three hair rows give 228 + 80 + 5 = 313.
        /// </summary>
        void SetSculptSelectorBg(SculptType type, int count)
        {
            var normalHeight = 228;
            var perCount = grid_sculptSelecter.maxPerLine > 0 ? grid_sculptSelecter.maxPerLine : 3;
            var row = count / perCount;
            var left = count % perCount;
            if (left > 0)
                row++;
            switch (type)
            {
                case SculptType.Hair:
                    go_sculptSelecter.transform.localPosition = new Vector3(20, 110, 0) * 1.5f;
                    sp_sculptSelecterBg.transform.localScale = Vector3.one;
                    sp_sculptSelecterBg.transform.localPosition = Vector3.zero;
                    if (row <= 2)
                    {
                        sp_sculptSelecterBg.height = normalHeight;
                    }
                    else
                    {
                        var height = normalHeight + (row - 2) * (int)grid_sculptSelecter.cellHeight + 5;
                        sp_sculptSelecterBg.height = height;
                    }
                    break;
                case SculptType.HairColor:
                    go_sculptSelecter.transform.localPosition = new Vector3(20, 16, 0) * 1.5f;
                    sp_sculptSelecterBg.transform.localScale = Vector3.one;
                    sp_sculptSelecterBg.transform.localPosition = Vector3.zero;
                    if (row <= 2)
                    {
                        sp_sculptSelecterBg.height = normalHeight;
                    }
                    else
                    {
                        var height = normalHeight + (row - 2) * (int)grid_sculptSelecter.cellHeight;
                        sp_sculptSelecterBg.height = height;
                    }
                    break;
                // For faces the background is flipped vertically and shifted down by its own
                // height, and the whole selector moves up by the extra rows, so a taller face list
                // grows upward.
                case SculptType.Face:
                    go_sculptSelecter.transform.localPosition = new Vector3(20, 0, 0) * 1.5f;
                    sp_sculptSelecterBg.transform.localScale = new Vector3(1, -1, 1);
                    if (row <= 2)
                    {
                        sp_sculptSelecterBg.height = normalHeight;
                    }
                    else
                    {
                        go_sculptSelecter.transform.localPosition += Vector3.up * ((row - 2) * (int)grid_sculptSelecter.cellHeight);
                        var height = normalHeight + (row - 2) * (int)grid_sculptSelecter.cellHeight;
                        sp_sculptSelecterBg.height = height;
                    }
                    sp_sculptSelecterBg.transform.localPosition = Vector3.down * sp_sculptSelecterBg.height;
                    break;
                default:
                    break;
            }
        }

        void OnHairColorBtnClick(GameObject go)
        {
            _sculptType = SculptType.HairColor;
            go.transform.AddChild(go_sculptFuncMark.transform, true);
            lab_sculptSelecterTitle.text = LanguageManager.GetWord("RoleCreateView_Sculpt_HairColor_Desc");
            var roleVo = BaseDataMgr.instance.GetDataById<SysRoleBaseInfoVo>((uint)(job * 10 + sex));
            if (roleVo != null)
            {
                ShowSculptList(roleVo.Haircolor, _sculptType, true);
            }
            else
            {
                ShowSculptList(null, _sculptType, true);
            }

            Transform selectItem = null;

            if (curSelectHairColorId != 0)
            {
                selectItem = grid_sculptSelecter.transform.Find(curSelectHairColorId.ToString());
            }

            if (selectItem == null && grid_sculptSelecter.transform.childCount > 0)
            {
                selectItem = grid_sculptSelecter.transform.GetChild(0);
            }

            if (selectItem != null)
            {
                OnSculptItemBtnClick(selectItem.gameObject);
                AutoMoveToTargetPos(selectItem.GetSiblingIndex());
            }
        }

        void OnFaceBtnClick(GameObject go)
        {
            _sculptType = SculptType.Face;
            go.transform.AddChild(go_sculptFuncMark.transform, true);
            lab_sculptSelecterTitle.text = LanguageManager.GetWord("RoleCreateView_Sculpt_Face_Desc");
            var roleVo = BaseDataMgr.instance.GetDataById<SysRoleBaseInfoVo>((uint)(job * 10 + sex));
            if (roleVo != null)
            {
                ShowSculptList(roleVo.Face, _sculptType, true);
            }
            else
            {
                ShowSculptList(null, _sculptType, true);
            }

            Transform selectItem = null;

            if (curSelectFaceId != 0)
            {
                selectItem = grid_sculptSelecter.transform.Find(curSelectFaceId.ToString());
            }

            if (selectItem == null && grid_sculptSelecter.transform.childCount > 0)
            {
                selectItem = grid_sculptSelecter.transform.GetChild(0);
            }

            if (selectItem != null)
            {
                OnSculptItemBtnClick(selectItem.gameObject);
                AutoMoveToTargetPos(selectItem.GetSiblingIndex());
            }
        }

        void AutoMoveToTargetPos(int index)
        {
        }

        /// <summary>
        /// Names that do not parse as a number, such as the template's, are ignored. The selection
        /// mark is attached to the item with an offset of the item's size minus half the mark's
        /// size minus 3 on each axis; for a 100 by 100 item and a 20 by 20 mark that is 87 down and
        /// 87 right.
        /// </summary>
        void OnSculptItemBtnClick(GameObject go)
        {
            uint _id = 0;
            if (uint.TryParse(go.name, out _id))
            {
                var goW = go.GetComponent<UIWidget>();
                var markW = go_sculptMark.GetComponent<UIWidget>();

                go.transform.AddChild(go_sculptMark.transform, true, Vector3.one, Vector3.down * (goW.height - markW.height * 0.5f - 3) + Vector3.right * (goW.width - markW.width * 0.5f - 3));

                switch (_sculptType)
                {
                    case SculptType.Hair:
                        curSelectHairId = _id;
                        // Changes are applied to the preview only when a model exists; the chosen
                        // id is stored either way, and StartGame later reads the hat, hair and
                        // head ids from the model.
                        if (model != null)
                        {
                            model.IdelCity1();
                            model.ChangeHairModel(_id, true);
                        }
                        break;
                    case SculptType.HairColor:
                        curSelectHairColorId = _id;
                        if (model != null)
                        {
                            model.ChangeHairColor(_id, true);
                        }
                        break;
                    case SculptType.Face:
                        curSelectFaceId = _id;
                        if (model != null)
                        {
                            model.ChangeFace(_id, true);
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// In create mode, a player who already has roles goes back to the slot list; otherwise,
        /// and always in select mode, the view closes and the app returns to server choice.
        /// </summary>
        void OnReturn(GameObject go)
        {
            if (openMode == RoleCreateView.OpenMode.CreateMode)
            {
                if (hasRole)
                {
                    ReturnToSelect();
                }
                else
                {
                    ReturnToServer();
                }
            }
            else
            {
                ReturnToServer();
            }
        }

        void ReturnToServer()
        {
            CloseView();
            AppNet.main.ReturnToServer();
        }

        /// <summary>
        /// Clears the class toggles so a later return to create mode fires their change handlers
        /// again. It then switches to select mode and shows the role stored as LoginMode's selected
        /// index.
        /// </summary>
        void ReturnToSelect()
        {
            //@ 登录监控
            AppStart.Setlog("返回", 0, LoginMode.Instance.serverId.ToString(), GameConst.LOAD_STEP_URL);
            jianZun.value = false;
            yaoHu.value = false;
            moYing.value = false;
            openMode = OpenMode.SelectMode;
            createObj.SetActive(false);
            selectObj.SetActive(true);
            btn_start.label.text = "进入游戏";
            SelectRole(LoginMode.Instance.selectIndex);
            SetViewVisible(true);
        }

        /// <summary>
        /// The atlas callback LoadAtlas is what reveals the view, so this call is needed for the
        /// screen to appear.
        /// </summary>
        private void OnFirstEffectOver()
        {
            AtlasManager.Instance.LoadAtlas("UI/Icon/CommonIcon/CommonIcon.assetbundle", "CommonIcon", LoadAtlas, false, Priority.res);
        }

        /// <summary>
        /// Slots below the role count show that role's head icon, level, name and class badge.
        /// Empty slots below 3 show only the add marker, and any further slots are hidden, so at
        /// least three slots are always offered.
        /// </summary>
        private void UpdateRoleList(UIAtlas obj)
        {
            for (int i = 0; i < btnSelects.Count; i++)
            {
                UISprite icon = NGUITools.FindInChild<UISprite>(btnSelects[i].gameObject, "icon");
                UISprite job = NGUITools.FindInChild<UISprite>(btnSelects[i].gameObject, "job");
                UILabel lv = NGUITools.FindInChild<UILabel>(btnSelects[i].gameObject, "lv");
                UILabel rname = NGUITools.FindInChild<UILabel>(btnSelects[i].gameObject, "name");

                if (i < LoginMode.Instance.LoginInfos.Length)
                {
                    btnSelects[i].SetActive(true);
                    NGUITools.SetActive(icon, true);
                    icon.atlas = obj;
                    icon.SetHeadIcon(LoginMode.Instance.LoginInfos[i].customIcon, LoginMode.Instance.LoginInfos[i].job,
                        LoginMode.Instance.LoginInfos[i].sex, LoginMode.Instance.LoginInfos[i].turnLvl);
                    lv.text = "Lv." + LoginMode.Instance.LoginInfos[i].level;
                    rname.text = LoginMode.Instance.LoginInfos[i].name;
                    NGUITools.SetActive(rname, true);
                    NGUITools.SetActive(lv, true);
                    NGUITools.SetActive(job, true);
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(btnSelects[i].gameObject, "add"), false);
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(btnSelects[i].gameObject, "touxiangdi"), true);
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(btnSelects[i].gameObject, "hl"), true);
                    // Badge lookup uses job minus one, which assumes a job value from 1 to 3 as
                    // the badge table holds.
                    job.spriteName = jobsprite[LoginMode.Instance.LoginInfos[i].job - 1];
                }
                else if (i < 3)
                {
                    btnSelects[i].SetActive(true);
                    NGUITools.SetActive(icon, false);
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(btnSelects[i].gameObject, "add"), true);
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(btnSelects[i].gameObject, "touxiangdi"), false);
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(btnSelects[i].gameObject, "hl"), false);
                    NGUITools.SetActive(rname, false);
                    NGUITools.SetActive(lv, false);
                    NGUITools.SetActive(job, false);
                }
                else
                {
                    btnSelects[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Keeps the atlas so DataUpdated can rebuild the slots later, shows the view hidden in
        /// Init, then shows the default role in create mode or the first role in select mode.
        /// isLoaded is set last, after the first selection.
        /// </summary>
        private void LoadAtlas(UIAtlas obj)
        {
            iconAltas = obj;
            UpdateRoleList(obj);
            gameObject.SetActive(true);

            if (openMode == OpenMode.CreateMode)
            {
                OnSelectDefaultRole(null);
            }
            else if (LoginMode.Instance.LoginInfos.Length > 0)
            {
                SelectRole(0);
            }

            isLoaded = true;
        }

        /// <summary>
        /// The mode must be set before the base OpenView because Init reads it. Random-name data
        /// loads in the background, and LoadRandomNameCallback fills the name field once it
        /// arrives.
        /// </summary>
        public void OpenView(bool hasRole, Action callback = null)
        {
            this.hasRole = hasRole;
            openMode = hasRole ? OpenMode.SelectMode : OpenMode.CreateMode;
            _callback = callback;
            OpenView();
            RoleRandomNameMode.Instance.LoadRandomNameData(LoadRandomNameCallback);
            RobotrandomnameMode.Instance.LoadRandomNameData();

            AtlasManager.Instance.LoadAtlas("UI/Icon/CommonIcon/CommonIcon.assetbundle", "CommonIcon", null, false, Priority.res);
        }
        /// <summary>
        /// The create/select panel and the model node show together, and the select node is their
        /// opposite.
        /// </summary>
        void SetViewVisible(bool visible)
        {
            isShowView = visible;
            view.SetActive(visible);
            selectNode.SetActive(!visible);
            modelNode.SetActive(visible);
        }
        /// <summary>
        /// Adds a collider to the model's "Bip001" bone with sizes chosen by class and sex. Any
        /// class other than 1 shares the second pair of sizes.
        /// </summary>
        void AddBox(RoleDisplay role)
        {
            var boxCollider = NGUITools.AddMissingComponent<BoxCollider>(NGUITools.FindChild(role.body, "Bip001"));
            int sex = role.GetSex();
            int job = role.GetJob();
            if (job == 1)
            {
                if (sex == 1)
                {
                    boxCollider.center = new Vector3(0, 0, 0.31f);
                    boxCollider.size = new Vector3(1, 0.79f, 1.61f);
                }
                else
                {
                    boxCollider.center = new Vector3(0, 0, 0.16f);
                    boxCollider.size = new Vector3(0.57f, 0.6f, 1.28f);
                }
            }
            else
            {
                if (sex == 1)
                {
                    boxCollider.center = new Vector3(0, 0, 0.0f);
                    boxCollider.size = new Vector3(1, -0.03f, 2.1f);
                }
                else
                {
                    boxCollider.center = new Vector3(0, 0, 0.24f);
                    boxCollider.size = new Vector3(1, 0.88f, 1.29f);
                }
            }
        }

        /// <summary>
        /// Random.Next has an exclusive upper bound, so the class is 1 to 3 when bOpenThirdJob is
        /// set and 1 to 2 otherwise.
        /// </summary>
        private void RandomRole(GameObject go)
        {
            System.Random ro = new System.Random();
            int randomId = ro.Next(1, bOpenThirdJob ? 4 : 3);
            bool beforeClick = false;
            switch (randomId)
            {
                case 1:
                    beforeClick = jianZun.value;
                    jianZun.value = true;
                    break;
                case 2:
                    beforeClick = yaoHu.value;
                    yaoHu.value = true;

                    break;
                case 3:
                    beforeClick = moYing.value;
                    moYing.value = true;

                    break;
            }
            tog_man.value = true;
            input.value = getRandomName();


            // If the chosen toggle was already on, setting it to true raises no state change in
            // NGUI. In that case the job is applied here directly instead of through
            // CheckBoxStateChange.
            if (beforeClick)
            {
                job = randomId;
                UpdateJob();
            }

        }


        /// <summary>
        /// A null info means the create flow, which also refreshes the sculpt panel from job and
        /// sex; with a login record only the model is rebuilt, taken from that record.
        /// </summary>
        void UpdateJob(PCustomDataType.PLoginInfo info = null)
        {
            if (null == info)
            {
                ShowSculptInfo(job, sex);
            }
            LoadModel(info);
        }

        /// <summary>
        /// The state argument is ignored and UIToggle.current is read instead; only the toggle
        /// turning on acts. Any toggle other than the first two sets job 3. A new random name is
        /// drawn before the model reloads.
        /// </summary>
        void CheckBoxStateChange(bool state)
        {
            if (UIToggle.current.value)
            {
                current = UIToggle.current;
                if (current == jianZun)
                {
                    AppStart.Setlog("选角-剑士", 0, LoginMode.Instance.serverId.ToString(), GameConst.LOAD_STEP_URL);
                    job = 1;
                }
                else if (current == yaoHu)
                {
                    AppStart.Setlog("选角-法师", 0, LoginMode.Instance.serverId.ToString(), GameConst.LOAD_STEP_URL);
                    job = 2;
                }
                else
                {
                    AppStart.Setlog("选角-抢手", 0, LoginMode.Instance.serverId.ToString(), GameConst.LOAD_STEP_URL);
                    job = 3;
                }
                input.value = getRandomName();

                UpdateJob();
                UpdateSelectEffect();
            }
        }

        /// <summary>
        /// Only the toggle turning on acts, so each sex switch is handled once though both toggles
        /// share this handler. The name is drawn before sex changes, while the female toggle
        /// already holds its new value.
        /// </summary>
        void CheckSexStateChange(bool b)
        {
            if (b)
            {
                input.value = getRandomName();
                if (UIToggle.current == tog_man)
                {
                    sex = 1;
                }
                else
                {
                    sex = 2;
                }

                UpdateJob();
                LoadModel();
            }
        }

        /// <summary>
        /// Unity's integer Random.Range excludes its upper bound, so the default class is 1 to 3
        /// and the default sex 1 or 2. Each is drawn only while still 0.
        /// </summary>
        void InitDefault()
        {
            if (defaultJob == 0)
            {
                defaultJob = UnityEngine.Random.Range(1, 4);
            }

            if (defaultSex == 0)
            {
                defaultSex = UnityEngine.Random.Range(1, 3);
            }
        }

        /// <summary>
        /// Builds the preview from the job and sex fields; a login record overrides these and adds
        /// its level, id and equipment. The old model is disposed first. The stand angle comes from
        /// the role-data row keyed by job * 10 + sex, or 0 without one.
        /// </summary>
        void LoadModel(PCustomDataType.PLoginInfo info = null)
        {
            InitDefault();
            PlayerVo vo = new PlayerVo();
            vo.job = (byte)job;
            vo.sex = (byte)sex;

            if (info != null)
            {
                vo.Level = info.level;
                vo.Id = info.id;
                vo.fashionId = info.fashionId;
                vo.WeaponId = info.weaponId;
                vo.WingId = info.wing;
                vo.WeaponStar = info.weaponStar;
                vo.HeadId = info.head;
                vo.HairId = info.hair;
                vo.GlassesId = info.glasses;
                vo.FacepieceId = info.mouth;
                vo.HatId = info.hat;
                vo.job = info.job;
                vo.sex = info.sex;
            }

            if (model != null)
            {
                model.Dispose();
            }
            model = DisplayCreater.CreatePlayer(vo, false, OnLoadModel);
            var roleVo = BaseDataMgr.instance.GetDataById<SysRoleBaseInfoVo>((uint)(vo.job * 10 + vo.sex));
            model.AddToUINode(modelNode.transform, Vector3.zero, 200.0f, (int)(roleVo != null ? roleVo.angle : 0), -1, spin, 5, 0);
            // A fresh creation preview plays its show animation, while an existing role stands in
            // its idle pose.
            if (openMode == OpenMode.CreateMode)
            {
                model.Show();
            }
            else
            {
                model.IdelCity1();
            }
        }

        /// <summary>
        /// Closes the loading view opened in Init; this runs on each model load, so any later call
        /// after the first has no loading view left to close.
        /// </summary>
        void OnLoadModel(BaseDisplay display)
        {
            StartLoadingView.Instance.CloseImediately();
        }

        /// <summary>
        /// The first call creates effect "30033" asynchronously. Its callback drops the effect if
        /// the current toggle has gone meanwhile, and otherwise parents it to that toggle at 1.8
        /// scale. Later calls just move the existing effect to the current toggle.
        /// </summary>
        void UpdateSelectEffect()
        {
            if (selectEffect == null)
            {
                EffectMgr.Instance.CreateUIEffect("30033", current.transform.position, null, true, p =>
                {
                    p.SetLayer(LayerMask.NameToLayer("TopUI"));
                    selectEffect = p.GetComponent<EffectControler>();
                    if (current == null || !current)
                    {
                        selectEffect.Clear();
                        return;
                    }
                    selectEffect.gameObject.transform.parent = current.transform;
                    selectEffect.gameObject.transform.localPosition = Vector3.zero;
                    selectEffect.gameObject.transform.localScale = Vector3.one * 1.8f;
                }, false, false, false, Priority.UIObj);
            }
            else
            {
                selectEffect.gameObject.transform.parent = current.transform;
                selectEffect.gameObject.transform.localPosition = Vector3.zero;
                selectEffect.gameObject.transform.localScale = Vector3.one * 1.8f;
                selectEffect.gameObject.transform.position = UIToggle.current.transform.position;
            }
        }

        /// <summary>
        /// Fires when random-name data has loaded and fills the field, but only in create mode and
        /// once Init has found the input.
        /// </summary>
        private void LoadRandomNameCallback()
        {
            if (openMode == OpenMode.CreateMode && input != null)
            {
                input.value = getRandomName();
            }
        }

        /// <summary>
        /// Both name actions log a newbie step and set userChosed, marking that the player touched
        /// the name field.
        /// </summary>
        private void RandomName(GameObject go)
        {
            AppStart.Setlog("随机取名", 0, LoginMode.Instance.serverId.ToString(), GameConst.LOAD_STEP_URL);
            input.value = getRandomName();
            StatisLog.SendNewbieStep(10010);
            userChosed = true;
        }

        private void InputName(GameObject go)
        {
            userChosed = true;

            StatisLog.SendNewbieStep(10020);
        }

        void JobSelectCallback()
        {
            curMoveNum--;
            if (curMoveNum > 0)
            {
                return;
            }
        }

        /// <summary>
        /// The slot's name is its index. An index within the role list selects that role; a higher
        /// index is an empty slot and switches to create mode with the default class and sex.
        /// </summary>
        private void RoleSelect(GameObject go)
        {
            int index = Int32.Parse(go.name);

            if (index < LoginMode.Instance.LoginInfos.Length)
            {
                SelectRole(index);
                AppStart.Setlog("选角" + index, 0, LoginMode.Instance.serverId.ToString(), GameConst.LOAD_STEP_URL);
            }
            else
            {

                createObj.SetActive(true);
                selectObj.SetActive(false);
                btn_start.label.text = "创建角色";
                openMode = OpenMode.CreateMode;
                OnSelectDefaultRole(null);
            }
        }

        /// <summary>
        /// Stores the index in LoginMode, where StartGame later reads it. The chosen slot gets the
        /// highlight frame and the others the plain one, and the chosen role's job, sex and record
        /// drive the preview. The index must be within the role list, because the list is read at
        /// that index.
        /// </summary>
        void SelectRole(int index)
        {
            LoginMode.Instance.selectIndex = index;
            Main.Main.hasSelectRole = true;
            for (int i = 0; i < btnSelects.Count; i++)
            {
                UILabel rname = NGUITools.FindInChild<UILabel>(btnSelects[i].gameObject, "name");
                if (LoginMode.Instance.selectIndex == i)
                {
                    job = LoginMode.Instance.LoginInfos[i].job;
                    sex = LoginMode.Instance.LoginInfos[i].sex;
                    NGUITools.FindInChild<UISprite>(btnSelects[i].gameObject, "hl").spriteName = "touiangkuang_2";
                    UpdateJob(LoginMode.Instance.LoginInfos[i]);
                }
                else
                {
                    NGUITools.FindInChild<UISprite>(btnSelects[i].gameObject, "hl").spriteName = "touiangkuang_1";
                }
            }
        }

        /// <summary>
        /// Passes 2 for the female toggle and 1 otherwise, so names follow the sex currently shown.
        /// </summary>
        string getRandomName()
        {
            return RoleRandomNameMode.Instance.getRandomName(tog_wm.value ? 2 : 1, 0);
        }

        private void LimitSpecialChar()
        {

            string str = input.value;
            str = str.Replace(" ", string.Empty);
            str = str.Replace("\n", string.Empty);
            input.value = str;
        }

        /// <summary>
        /// Select mode logs in with the stored slot index. Create mode rejects a name over 7
        /// characters, then cleans it through CheckName and strips spaces. It rejects an empty
        /// name, one equal to the "RoleCreateView_500" text, or a filtered name. Each rejection
        /// closes the waiting view opened above; only a passing name sends the create request.
        /// </summary>
        private void StartGame(GameObject go)
        {
            AppStart.Setlog("开始游戏", 0, LoginMode.Instance.serverId.ToString(), GameConst.LOAD_STEP_URL);
            ChatSmallView.Instance.firstLogin = true;
            Main.Main.hasSelectRole = true;
            StatisLog.SendNewbieStep(10030);
            WaitingView.Instance.OpenView(true);
            if (openMode == OpenMode.SelectMode)
            {
                LoginControl.Instance.ChooseRoleLogin(LoginMode.Instance.selectIndex);
            }
            else
            {
                if (input.value.Length > 7)
                {
                    MessageManager.Show(LanguageManager.GetWord("RoleCreateView_400"), MessageManager.ShowType.NORMAL);
                    WaitingView.Instance.CloseView();
                }
                else
                {
                    input.value = RoleRandomNameMode.Instance.CheckName(input.value);
                    input.value = input.value.Replace(" ", string.Empty);
                    if (StringUtils.isEmpty(input.value) || input.value.Equals(LanguageManager.GetWord("RoleCreateView_500")))
                    {
                        input.label.text = LanguageManager.GetWord("RoleCreateView_600");
                        WaitingView.Instance.CloseView();
                    }
                    else if (ChatView.Instance.ContainsFilterName(input.value))
                    {
                        MessageManager.Show(LanguageManager.GetWord("RoleCreateView_700"), MessageManager.ShowType.NORMAL);
                        input.label.text = LanguageManager.GetWord("RoleCreateView_800");
                        WaitingView.Instance.CloseView();
                    }
                    else
                    {
                        RoleMode.Instance.roleName = input.value;
                        // Sex comes from the male toggle, 1 or 2, and the hat, hair and head ids
                        // come from the preview model's head data, or 0 without a model; the two
                        // other arguments are always 0.
                        LoginMode.Instance.createRole(job, tog_man.value ? 1 : 2, model != null ? model.headVo.hatId : 0, model != null ? model.headVo.hairId : 0, 0, 0,
                            model != null ? model.headVo.headId : 0, input.value, inputRegCode.value);

                    }
                }


            }
        }

        /// <summary>
        /// Closes without the create-mode scene change and without clearing the selection effect
        /// that CloseView performs.
        /// </summary>
        public void OnlyCloseView()
        {
            if (ReferenceEquals(this.gameObject, null)) { return; }
            CoroutineManager.StopAllCoroutine();
            base.CloseView();
        }

        /// <summary>
        /// Leaving from create mode asks the login control to change to the first scene before
        /// coroutines stop and the view closes.
        /// </summary>
        public override void CloseView()
        {
            if (ReferenceEquals(this.gameObject, null)) { return; }
            if (openMode == OpenMode.CreateMode)
            {
                LoginControl.Instance.ChangeToFirstScene();
            }

            CoroutineManager.StopAllCoroutine();
            if (selectEffect != null)
                selectEffect.Clear();
            base.CloseView();
        }

        /// <summary>
        /// Shows the create panel and selects the remembered default class and sex through their
        /// toggles. Each change handler fires only if its toggle was off. The closing UpdateJob
        /// then refreshes the sculpt panel and model for the defaults in every case.
        /// </summary>
        void OnSelectDefaultRole(RoleDisplay role)
        {
            SetViewVisible(true);

            InitDefault();

            job = defaultJob;
            sex = defaultSex;
            if (job == 1)
            {
                jianZun.value = true;
            }
            else if (job == 2)
            {
                yaoHu.value = true;
            }
            else
            {
                moYing.value = true;
            }

            if (sex == 1)
            {
                tog_man.value = true;
            }
            else
            {
                tog_wm.value = true;
            }
            UpdateJob();
        }
    }
}
