/*
 * Runs the hang-up screen where the player picks a map and then one of its monster spots. On open
 * it sends `Sen_8_80`, loads every `SysSodom` row and reduces them to one entry per
 * `monster_group` for the map list. It then picks a default map and fills the monster spots from
 * `CurVo`'s group. Clicking a spot sends `Sen_8_82`. When `HangUpMode` reports `UPDATE_ROLECOUNT`,
 * the tips panel opens, and its go button moves to the chosen map after level and activity checks.
 * `Update` drives a 3-second lock on that button when the player's defense is below the
 * recommended value.
 */
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display.character;
using Com.Game.Module.SystemSetting;
using Com.Game.Module.Waiting;
using Proto;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.Experience;

namespace Com.Game.Module.HangUp
{
    public class HangUpMainView : BaseView<HangUpMainView>
    {
        /// <summary>
        /// Holds the first `SysSodom` row met for each distinct `monster_group`, in `AllData`
        /// order. `initData` fills it only while it is empty, so later openings reuse the first
        /// grouping.
        /// </summary>
        private List<SysSodom> TypeData = new List<SysSodom>();
        /// <summary>
        /// Reloaded from `BaseDataMgr` on every open, before `initData` and `InitSelectInfo` read
        /// it.
        /// </summary>
        private List<SysSodom> AllData;

        public override int panelID { get { return 561; } }

        public override string url { get { return "UI/HangUp/HangUpMainView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override ShowTweenType isShowTween { get { return ShowTweenType.NORMAL; } }
        public override bool IsFullUI { get { return true; } }
        public override bool IsHideMainView { get { return true; } }
        public override bool isDestroy { get { return true; } }

        private SysSodom _CurVo;
        /// <summary>
        /// Assigning this refreshes the select button's label and rebuilds every monster spot. Code
        /// that needs a silent reset writes `_CurVo` directly, as `HandleAfterOpenView` does.
        /// </summary>
        private SysSodom CurVo
        {
            get { return _CurVo; }
            set
            {
                _CurVo = value;
                btn_select.label.text = _CurVo.monster_name;
                UpdateMonsterInfo();
            }
        }
        /// <summary>
        /// Index of the clicked monster spot, parsed from the spot's object name.
        /// `ShowCurMonsterTips` uses it to place the tips panel.
        /// </summary>
        private int CurSelectPos;
        private GameObject curSelectMap;
        /// <summary>
        /// Set by a monster spot click and read later by `ShowCurMonsterTips` and `OnGo_`, once the
        /// role-count reply arrives.
        /// </summary>
        public SysSodom CurSelectVo;
        private SysMonsterVo CurMonsterVo;
        private UISprite CurSelectMonsterHead;

        /// <summary>
        /// Refers only to the most recently created model; the models themselves are found again by
        /// their `MonsterDisplay` child name when they are destroyed.
        /// </summary>
        private MonsterDisplay curSelectMonsterMode;

        Button btn_select;
        GameObject go_select;
        UIScrollView sc_select;
        UIGrid grid_select;

        UILabel lab_active;

        GameObject go_monster;
        GameObject monsterItemMode;
        GameObject curMonsterTips;
        UILabel lab_name;
        UILabel lab_defense;
        UILabel lab_efficiency;
        UILabel lab_num;
        UILabel lab_desc;
        UnityEngine.GameObject effectMode;
        UIGrid grid_reward;
        Button btn_go;
        Button btn_up;

        Button btn_hookHelper;
        /// <summary>
        /// Binds the child widgets by path and hides the map list at start. The mask widgets close
        /// their popups when clicked.
        /// </summary>
        protected override void Init()
        {
            btn_hookHelper = FindInChild<Button>("btn_hookHelper");
            btn_hookHelper.onClick = OnHookHelperBtnClick;

            btn_select = FindInChild<Button>("btn_select");
            btn_select.onClick = OnSelect;
            go_select = FindChild("go_select");
            go_select.SetActive(false);
            sc_select = FindInChild<UIScrollView>("go_select/ScrollView");
            grid_select = FindInChild<UIGrid>("go_select/ScrollView/Grid");
            FindInChild<UIWidgetContainer>("go_select/mask").onClick = delegate
            {
                go_select.SetActive(false);
            };

            lab_active = FindInChild<UILabel>("go_active/lab_num");
            FindInChild<Button>("go_active/btn_get").onClick = delegate
            {
                Singleton<ExperienceView>.Instance.OpenView();
                CloseView();
            };
            FindInChild<Button>("go_active/btn_role").onClick = delegate
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(560);
            };

            go_monster = FindChild("go_monster");
            // The template is the child named "0", which `UpdateMonsterInfo` also finds by that
            // name, so it doubles as the first spot while clones become the others.
            monsterItemMode = FindChild("go_monster/0");
            curMonsterTips = FindChild("curMonster");
            lab_name = FindInChild<UILabel>("curMonster/lab_name");
            lab_defense = FindInChild<UILabel>("curMonster/lab_defense");
            lab_efficiency = FindInChild<UILabel>("curMonster/lab_efficiency");
            lab_num = FindInChild<UILabel>("curMonster/lab_num");
            lab_desc = FindInChild<UILabel>("curMonster/lab_desc");
            btn_up = FindInChild<Button>("curMonster/btn_up");
            btn_up.onClick = onUp;
            grid_reward = FindInChild<UIGrid>("curMonster/lab_reward/grid");
            btn_go = FindInChild<Button>("curMonster/btn_go");
            btn_go.onClick = OnGo;

            FindInChild<UIWidgetContainer>("curMonster/mask").onClick = delegate
            {
                curMonsterTips.SetActive(false);
            };
        }

        /// <summary>
        /// Passes this view's `panelID` so the settings view opens on its hook helper page with
        /// this panel given, then closes this view.
        /// </summary>
        private void OnHookHelperBtnClick(GameObject go)
        {
            Singleton<SystemSettingNewView>.Instance.OpenView(Com.Game.Module.SystemSetting.SystemSettingNewView.SubView.HookHelper, (uint)this.panelID);
            this.CloseView();
        }

        /// <summary>
        /// The request goes out first, but its reply arrives later through
        /// `DataUpdated(UPDATE_INFO)`, which rebuilds the map list again. Until then the liveness
        /// label shows the cached value. `_CurVo` and `curSelectMap` are cleared before
        /// `InitSelectInfo` so the default map is chosen afresh.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<HangUpControl>.Instance.Sen_8_80();

            lab_active.text = Singleton<HangUpMode>.Instance.liveness.ToString();

            AllData = BaseDataMgr.instance.GetDataListByType<SysSodom>();
            initData();
            _CurVo = null;
            curSelectMap = null;
            InitSelectInfo();

            // The hook helper button is shown only while `HookHelperModel` reports the function
            // open.
            ExtendUtils.SetActive_EX(btn_hookHelper.gameObject, Singleton<HookHelperModel>.Instance.FuncIsOpen());
        }
        protected override void HandleBeforeCloseView()
        {
            // Destroys the monster models of the current group before the base close runs.
            DisposeAllMode();

            base.HandleBeforeCloseView();
        }

        /// <summary>
        /// Example: if the groups in `AllData` run A, A, B, C, C, `TypeData` becomes the first A,
        /// the first B and the first C rows. `Exists` scans the list for each row.
        /// </summary>
        private void initData()
        {
            if (TypeData.Count <= 0)
            {
                for (int i = 0; i < AllData.Count; i++)
                {
                    if (!TypeData.Exists(o => o.monster_group == AllData[i].monster_group))
                    {
                        TypeData.Add(AllData[i]);
                    }
                }
            }
        }

        //map
        private void InitSelectInfo()
        {
            // Builds one list item per group, showing the map name, its level and a lock when the
            // player's level is below the map level.
            List<GameObject> list = VoUtils.GetGameObjList(grid_select, TypeData.Count);
            for (int i = 0; i < list.Count; i++)
            {
                SysSodom vo = TypeData[i];
                SysMapVo vo_map = BaseDataMgr.instance.GetDataById<SysMapVo>(TypeData[i].map_id);
                NGUITools.FindInChild<UILabel>(list[i], "lab").text = vo_map.name;
                NGUITools.FindInChild<UILabel>(list[i], "lvl").text = "lv." + vo_map.lvl;
                // Locked entries still show, but their click handler ignores them.
                bool isSuo = MeVo.instance.Level < vo_map.lvl;
                NGUITools.FindChild(list[i], "suo").SetActive(isSuo);
                GameObject select = NGUITools.FindChild(list[i], "select");
                select.SetActive(false);
                // The default is the first entry whose next map is above the player's level, or
                // the last entry if none is. Example: map levels 10, 20, 30 and player level 25
                // give index 1. On later rebuilds `CurVo` is already set, so the choice stays as
                // it was.
                if (i + 1 < TypeData.Count)
                {
                    SysMapVo next_map = BaseDataMgr.instance.GetDataById<SysMapVo>(TypeData[i + 1].map_id);
                    if (MeVo.instance.Level < next_map.lvl && CurVo == null)
                    {
                        CurVo = vo;
                        curSelectMap = select;
                    }
                }
                else if (CurVo == null)
                {
                    CurVo = vo;
                    curSelectMap = select;
                }
                // Clicking the current group or a locked map does nothing. Otherwise the setter
                // rebuilds the spots, and the highlight moves from the old item to this one.
                list[i].GetComponent<Button>().onClick = delegate
                {
                    if (CurVo.monster_group != vo.monster_group && !isSuo)
                    {
                        CurVo = vo;
                        select.SetActive(true);
                        curSelectMap.SetActive(false);
                        curSelectMap = select;
                    }
                };
            }
            // Unity's object test skips this when no item was chosen or the object was destroyed.
            if (curSelectMap) { curSelectMap.SetActive(true); }
        }

        private void OnSelect(GameObject go)
        {
            go_select.SetActive(true);

            AutoRePosition();
        }

        //定位当前选定的地图
        private void AutoRePosition()
        {
            // The target y is 45·n − 60, where n is parsed from the name of the chosen item's
            // parent. Example: n = 3 gives 75, while n = 1 gives −15, clamped to 0. The upper
            // clamp is 45 per grid child minus the panel's view height. For example, 10 children
            // and a height of 300 cap it at 150.
            if (CurVo != null)
            {
                float x = sc_select.transform.localPosition.x;
                float cur_map_pos = -int.Parse(curSelectMap.transform.parent.name) * -30 * 1.5f - 60;
                if (cur_map_pos < 0)
                {
                    cur_map_pos = 0;
                }
                else
                {
                    float full_view = 45 * grid_select.transform.childCount - sc_select.GetComponent<UIPanel>().GetViewSize().y;
                    if (cur_map_pos > full_view)
                    {
                        cur_map_pos = full_view;
                    }
                }
                // Keeps the current x and scrolls only vertically, to the clamped y.
                ExtendUtils._MoveTo(this.sc_select, new Vector3(x, cur_map_pos, 0), 8);
            }
        }

        //monster
        private void UpdateMonsterInfo()
        {
            // Spot a reuses the child named a or clones the template. Positions are set only for
            // spots 0 to 3 by `updateTransfrom`. Each spot shows the monster's name and level, a
            // marker when its map equals the server's `lastMap`, and a fresh model.
            List<SysSodom> list = AllData.FindAll(o => o.monster_group == CurVo.monster_group);
            for (int a = 0; a < list.Count; a++)
            {
                SysSodom vo = list[a];
                GameObject mode = NGUITools.FindChild(go_monster, a.ToString());
                if (mode == null)
                {
                    mode = NGUITools.AddChild(go_monster, monsterItemMode);
                    mode.name = a.ToString();
                }
                mode.SetActive(true);
                updateTransfrom(a, mode.transform);

                SysMonsterVo monster = BaseDataMgr.instance.GetDataById<SysMonsterVo>(vo.monster);
                NGUITools.FindInChild<UILabel>(mode, "lab_name").text = monster.name;
                NGUITools.FindInChild<UILabel>(mode, "lab_lvl").text = "lv." + monster.lvl;

                bool b = vo.map_id == Singleton<HangUpMode>.Instance.lastMap;
                NGUITools.FindChild(mode, "stare").SetActive(b);
                Transform stars = NGUITools.FindChild(mode, "stars").transform;
                // Spot a gets "star_02" on its first a+2 stars and "star_01" on the rest. Example:
                // spot 0 has two, spot 1 has three.
                int index = a + 2;
                for (int i = 0; i < stars.childCount; i++)
                {
                    stars.GetChild(i).GetComponent<UISprite>().spriteName = i + 1 > index ? "star_01" : "star_02";
                }

                UISprite head = NGUITools.FindInChild<UISprite>(mode, "head");
                // The head sprite is hidden because the 3D model loaded below takes its place.
                NGUITools.SetActive(head, false);

                Transform monsterModeT = NGUITools.FindChild(mode, "monster").transform;
                LoadMode(vo.monster, monsterModeT, b);

                // The click only records the spot and sends `Sen_8_82` with the map id. The tips
                // panel opens once `HangUpMode` raises `UPDATE_ROLECOUNT`.
                NGUITools.FindInChild<Button>(mode, null).onClick = delegate (GameObject o)
               {
                   CurSelectPos = int.Parse(o.name);
                   CurSelectVo = vo;
                   CurMonsterVo = monster;

                   Singleton<HangUpControl>.Instance.Sen_8_82(vo.map_id);
               };
            }
            // Spots left over from a larger earlier group are hidden and their models destroyed.
            for (int a = list.Count; a < go_monster.transform.childCount; a++)
            {
                GameObject extra = NGUITools.FindChild(go_monster, a.ToString());
                if (extra != null)
                {
                    GameObject extraMode = NGUITools.FindChild(extra, "monster/MonsterDisplay");
                    if (extraMode) { DisposeMode(extraMode); }
                    extra.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Walks the same spots `UpdateMonsterInfo` filled for `CurVo`'s group and destroys each
        /// `MonsterDisplay` model found.
        /// </summary>
        private void DisposeAllMode()
        {
            List<SysSodom> list = AllData.FindAll(o => o.monster_group == CurVo.monster_group);
            for (int a = 0; a < list.Count; a++)
            {
                SysSodom vo = list[a];
                GameObject mode = NGUITools.FindChild(go_monster, a.ToString());
                if (mode != null)
                {
                    GameObject monsterMode = NGUITools.FindChild(mode, "monster/MonsterDisplay");
                    if (monsterMode) { DisposeMode(monsterMode); }
                }
            }
        }

        /// <summary>
        /// Any earlier `MonsterDisplay` under the spot is destroyed first, so each spot holds one
        /// model. A model is created only when `vo.SysMonsterVO` is non-null. With `reset` set, its
        /// "box" collider is disabled and its "400_0" child is moved to the origin.
        /// </summary>
        private void LoadMode(uint id, Transform tran, bool reset = false)
        {
            GameObject oldMode = NGUITools.FindChild(tran.gameObject, "MonsterDisplay");
            if (oldMode) { DisposeMode(oldMode); }

            MonsterVo vo = new MonsterVo();
            vo.Type = 400;
            vo.monsterId = id;
            vo.Name = "monster";
            vo.CurHp = 100000;
            if (vo.SysMonsterVO != null)
            {
                curSelectMonsterMode = DisplayCreater.CreateMonster(vo, false);
                curSelectMonsterMode.AddToUINode(tran, new Vector3(0, -65f, 0), 100, 125, -1, null, 345, 0, null);

                if (reset)
                {
                    BoxCollider collider = NGUITools.FindInChild<BoxCollider>(curSelectMonsterMode.gameObject, "box");
                    Transform Collider = curSelectMonsterMode.transform.Find("400_0");
                    if (collider != null)
                    {
                        collider.enabled = false;
                    }
                    if (Collider != null)
                    {
                        Collider.localPosition = Vector3.zero;
                    }
                }
            }
        }

        /// <summary>
        /// Unity's `Object.Destroy` takes effect at the end of the current frame, not immediately.
        /// </summary>
        private void DisposeMode(GameObject dic)
        {
            UnityEngine.Object.Destroy(dic);
        }

        /// <summary>
        /// Only indices 0 to 3 have slots, scaled by 1.5. Example: index 0 lands at (−150, 210).
        /// Other indices keep their current position.
        /// </summary>
        private void updateTransfrom(int index, Transform g)
        {
            switch (index)
            {
                case 0:
                    g.localPosition = new Vector3(-100f, 140f, 0) * 1.5f;
                    break;

                case 1:
                    g.localPosition = new Vector3(150f, 85f, 0) * 1.5f;
                    break;

                case 2:
                    g.localPosition = new Vector3(-240f, -30f, 0) * 1.5f;
                    break;

                case 3:
                    g.localPosition = new Vector3(35f, -100f, 0) * 1.5f;
                    break;
            }
        }

        /// <summary>
        /// Places the panel by `CurSelectPos` and fills it from `CurMonsterVo` and `CurSelectVo`.
        /// The player count is shown only when the reply's `mapId` matches the chosen map;
        /// otherwise it is 0.
        /// </summary>
        private void ShowCurMonsterTips()
        {
            curMonsterTips.SetActive(true);
            switch (CurSelectPos)
            {
                case 0:
                    curMonsterTips.transform.localPosition = new Vector3(90f, 40f, 0) * 1.5f;
                    break;

                case 1:
                    curMonsterTips.transform.localPosition = new Vector3(-40f, 40f, 0) * 1.5f;
                    break;

                case 2:
                    curMonsterTips.transform.localPosition = new Vector3(-48f, 10f, 0) * 1.5f;
                    break;

                case 3:
                    curMonsterTips.transform.localPosition = new Vector3(-155f, 10f, 0) * 1.5f;
                    break;
            }
            lab_name.text = CurMonsterVo.name;
            lab_defense.text = "[ebd9c2]推荐防御：[FFFFFF]" + CurSelectVo.defend;
            lab_efficiency.text = "[ebd9c2]标准效率：[FFFFFF]" + VoUtils.GetStringValue(CurSelectVo.eff) + "经验/分钟";
            lab_num.text = "[ebd9c2]怪点人数：[FFFFFF]" + (CurSelectVo.map_id == Singleton<HangUpMode>.Instance.mapId ? Singleton<HangUpMode>.Instance.num : 0);
            // When the recommended defense exceeds the player's, the upgrade button, a red warning
            // and the effect appear, and go is locked for 3 seconds. Otherwise go is enabled and
            // the effect hidden.
            if (CurSelectVo.defend > MeVo.instance.Def)
            {
                btn_up.SetActive(true);
                lab_desc.SetDimensions(150, 36);
                lab_desc.text = string.Format("[db0606]您的当前防御{0}未达标准，建议提升装备后前往", MeVo.instance.Def);
                ShowEffect();
                // `timer` keeps its last value, so `Update` may make the first decrement on the
                // very next frame if that time has already passed.
                countdown = 3;
                btn_go.isEnabled = false;
                btn_go.label.text = string.Format("坚持前往（{0}s）", countdown);
            }
            else
            {
                btn_up.SetActive(false);
                lab_desc.SetDimensions(200, 36);
                lab_desc.text = string.Format("[129f31]您的当前防御{0}", MeVo.instance.Def);
                if (effectMode) { effectMode.SetActive(false); }
                btn_go.isEnabled = true;
            }
            // Rewards come from daily-activity row 561, parsed into integer item ids, with one
            // grid cell per id.
            SysDailyActivityVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(561);
            int[] datas = StringUtils.GetStringToInt(vo.rewards);
            List<GameObject> list = VoUtils.GetGameObjList(grid_reward, datas.Length);
            for (int i = 0; i < list.Count; i++)
            {
                // `AddMissingComponent` keeps one container per reused cell. Each cell is then
                // scaled to 0.7.
                ItemContainer cell = list[i].AddMissingComponent<ItemContainer>().initContainer();
                cell.setGoods((uint)datas[i], 0, true);
                cell.updateGoodsSprite();
                cell.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            }
        }
        /// <summary>
        /// −1 means no countdown is running, so `Update` does nothing.
        /// </summary>
        private int countdown = -1;
        private float timer;
        /// <summary>
        /// The first call loads the effect asynchronously, and the callback checks `effectMode`
        /// again so overlapping loads make only one instance. Later calls toggle the existing
        /// effect off and on, which re-runs its enable logic.
        /// </summary>
        void ShowEffect()
        {
            if (effectMode == null)
            {
                AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/10051.assetbundle", (obj) =>
                {
                    if (obj != null)
                    {
                        if (effectMode != null)
                        {
                            return;
                        }
                        obj.name = "effect";
                        effectMode = GameObject.Instantiate<GameObject>(obj);
                        UtilsHelper.AddChild(this.lab_desc.transform, effectMode.transform);
                        effectMode.transform.localScale = Vector3.one * 1.5f;
                    }
                }, null);
            }
            else
            {
                effectMode.SetActive(false);
                effectMode.SetActive(true);
            }
        }

        /// <summary>
        /// Closes this view before opening UI guide 2.
        /// </summary>
        private void onUp(GameObject go)
        {
            CloseView();
            Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID2(2);
        }

        private static UIWidgetContainer.VoidDelegate dbo = null;

        /// <summary>
        /// When the hook helper is on for this panel and its count exceeds liveness, the player
        /// chooses between the daily tab and entering anyway. Example: count 60 and liveness 40
        /// show the dialog. Otherwise it goes straight to `OnGo_`.
        /// </summary>
        private void OnGo(GameObject go)
        {
            if (Singleton<HookHelperModel>.Instance.IsOpen((uint)this.panelID))
            {
                int counter = Singleton<HookHelperModel>.Instance.GetCurTimes((uint)this.panelID);
                if (counter > (int)Singleton<HangUpMode>.Instance.liveness)
                {
                    com.game.Public.Confirm.ConfirmMgr.Instance.ShowSelectOneAlert(string.Format("内挂助手提醒您:当前活跃度不足{0}点，是否需要获得活跃度，补足最大效果?", counter), "SELECT_ONE", () =>
                    {
                         Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.RCHD);
                         CloseView();
                     }, "前往日常", () =>
                     {
                         OnGo_(go);
                     }, "直接进入", 0);
                    return;
                }
            }

            OnGo_(go);

        }

        /// <summary>
        /// A gap of 10 or more levels either way asks for confirmation before changing scene.
        /// Example: at player level 50, a level 60 monster warns of higher damage, a level 40 one
        /// warns of less experience, and levels 41 to 59 travel directly.
        /// </summary>
        private void OnGo_(GameObject go)
        {
            if (CurMonsterVo.lvl >= MeVo.instance.Level + 10)
            {
                string str = string.Format("[0d7ea8]【{0}】[-]等级比您高[db0606]{1}[-]级！怪物对您造成的伤害将大幅增加，是否继续前往该怪点挂机？", CurMonsterVo.name, CurMonsterVo.lvl - MeVo.instance.Level);
                com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkAlertClose2(str, "HANGUPTIPS", delegate
                {
                    Singleton<MapMode>.Instance.changeScene(CurSelectVo.map_id, true, 0, 0, 0);
                }, "坚持前往");
            }
            else if (CurMonsterVo.lvl <= MeVo.instance.Level - 10)
            {
                string str = string.Format("[0d7ea8]【{0}】[-]等级比您低[db0606]{1}[-]级！您获得的经验将会大幅减少，是否继续前往该怪点挂机？", CurMonsterVo.name, MeVo.instance.Level - CurMonsterVo.lvl);
                com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkAlertClose2(str, "HANGUPTIPS", delegate
                {
                    Singleton<MapMode>.Instance.changeScene(CurSelectVo.map_id, true, 0, 0, 0);
                }, "坚持前往");
            }
            else { Singleton<MapMode>.Instance.changeScene(CurSelectVo.map_id, true, 0, 0, 0); }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<HangUpMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<HangUpMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// `UPDATE_INFO` rebuilds the map list and liveness label. `UPDATE_ROLECOUNT` opens the
        /// tips panel for the clicked spot and closes the waiting view.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<HangUpMode>.Instance)
            {
                if (code == Singleton<HangUpMode>.Instance.UPDATE_INFO)
                {
                    InitSelectInfo();

                    lab_active.text = Singleton<HangUpMode>.Instance.liveness.ToString();
                }
                else if (code == Singleton<HangUpMode>.Instance.UPDATE_ROLECOUNT)
                {
                    ShowCurMonsterTips();
                    Singleton<WaitingView>.Instance.CloseView();
                }
            }
        }

        /// <summary>
        /// Decrements once per second and rewrites the label. Starting from 3 it shows 2, 1 and 0,
        /// then re-enables go and stops at −1.
        /// </summary>
        public override void Update()
        {
            if (countdown >= 0)
            {
                if (Time.time > timer)
                {
                    timer = Time.time + 1f;
                    countdown--;
                    btn_go.label.text = string.Format("坚持前往（{0}s）", countdown);
                    if (countdown == 0)
                    {
                        btn_go.isEnabled = true;
                        countdown = -1;
                    }
                }
            }
        }
    }
}
