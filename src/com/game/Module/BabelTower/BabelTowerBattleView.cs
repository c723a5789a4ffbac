/*
 * Drives the side panel shown while the player is on a tower map. TryOpen opens it only on such a
 * map, and on open it reads the floor's SysBabelTower row by map id to fill the task text and
 * reward grid. It listens to BabelTowerMode, GoodsMode and CMessageModel. Tower info updates
 * refresh boss state, task, rank and the rewarded flag, goods updates refresh the task,
 * door-history updates spawn three looping door effects, and a transfer result shows a two-second
 * success or failure effect. Door effects live in effectList until close, and the slide-out state
 * lives in isOpen, which the left button, Hide and Show all flip through FunctionMenuSwitch.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using PCustomDataType;
using Proto;
using UnityEngine;
using System.Linq;
using com.game.module.test;
using com.game.module.map;
using com.game.module.effect;
using com.game.module.battle;
using com.game.module.main;
using com.game.manager;
using com.game;
using com.game.autoroad;

namespace com.game.module.BabelTower
{
    /// <summary>
    /// Implements BattleViewNode, so a BattleView can offer it the top slot through TryOpen and
    /// drive its visibility with Hide, Show and SetActive.
    /// </summary>
    public class BabelTowerBattleView : BaseView<BabelTowerBattleView>, BattleViewNode
    {
        private Button btnLeft;

        private GameObject panel;

        /// <summary>
        /// True while the side panel is expanded. It starts true, so the first FunctionMenuSwitch
        /// collapses the panel.
        /// </summary>
        private bool isOpen = true;

        private GameObject container;

        private UILabel lab_mapName;

        private UILabel lab_task;

        private UILabel lab_tips;

        private UILabel lab_bossReward;

        private GameObject rank;

        private GameObject item;

        private GameObject hav;

        private UIGrid grid_item;

        private UIGrid grid_rank;

        private SysBabelTower info;

        private UIToggle tog_task;

        private Button btn_go;

        private uint MapId;

        private GameObject bossState;

        private UISprite bossIcon;



        private List<int> rightDoor = new List<int>();

        private bool needCreateDoor = true;

        /// <summary>
        /// Door effects delivered by CreateDoorEffect's callbacks. The list is capped at three and
        /// is destroyed and cleared in HandleBeforeCloseView.
        /// </summary>
        private List<GameObject> effectList = new List<GameObject>();

        /// <summary>
        /// World positions of the three doors, indexed by door number minus one, so door 1 uses
        /// pos[0] at x 2.65.
        /// </summary>
        private List<Vector3> pos = new List<Vector3>() { new Vector3(2.65f, 30), new Vector3(9.48f, 30), new Vector3(16.15f, 30) };

        public BabelTowerBattleView()
        {

        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        public override bool IsLazyUI
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Root of the boss-state widget. DataUpdated lifts it out of view or returns it when
        /// friend views change, and close resets it to the origin.
        /// </summary>
        private GameObject bossState_root;

        protected override void Init()
        {
            bossState = FindChild("bossState");
            bossState_root = NGUITools.FindChild(bossState, "root");
            bossIcon = this.FindInChild<UISprite>("bossState/root/icon");


            // The boss icon comes once from BabelTowerMode's fixed bossId and starts grayed. Its
            // sprite name is the monster icon with "0" appended, so icon "57" becomes sprite
            // "570".
            SysMonsterVo mv = BaseDataMgr.instance.GetDataById<SysMonsterVo>(Singleton<BabelTowerMode>.Instance.bossId);
            bossIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            bossIcon.spriteName = mv.icon + "0";
            bossIcon.IsGray = true;

            this.btnLeft = NGUITools.FindInChild<Button>(this.gameObject, "container/btnLeft");
            btnLeft.onClick = FunctionMenuSwitch;
            this.panel = FindChild("container/panel");
            this.container = this.FindChild("container");
            lab_mapName = this.FindInChild<UILabel>("container/panel/task/name");
            lab_task = this.FindInChild<UILabel>("container/panel/task/desc");
            // Grid child "0" is both the first reward slot and the template that UpdateTask clones
            // for extra slots.
            this.item = this.FindChild("container/panel/task/ScrollView/Grid/0");
            grid_item = this.FindInChild<UIGrid>("container/panel/task/ScrollView/Grid");
            // Rank row "3" is the template that UpdateRank clones when a row is missing.
            rank = this.FindChild("container/panel/rank/ScrollView/members/3");
            grid_rank = this.FindInChild<UIGrid>("container/panel/rank/ScrollView/members");
            hav = FindChild("container/panel/task/hav");
            tog_task = this.FindInChild<UIToggle>("container/panel/btnTask");
            lab_tips = this.FindInChild<UILabel>("container/panel/task/tips");

            btn_go = this.FindInChild<Button>("container/panel/btn_go");
            lab_bossReward = this.FindInChild<UILabel>("container/panel/task/bossReward");
            // Switches off the player's half AI, then auto-paths the player's display object to
            // the fixed map point (6, 27.8).
            btn_go.onClick = (GameObject o) =>
            {
                AppMap.Instance.me.SetHalfAi(false);
                AutoRoad.intance.MoveDislayToTarget(AppMap.Instance.me, new Vector3(6f, 27.8f, 0));
            };
        }

        /// <summary>
        /// The widget shows only when the server reports killBoss exactly 1. Any other value hides
        /// it.
        /// </summary>
        private void UpdateBossState()
        {
            bossState.SetActive(Singleton<BabelTowerMode>.Instance.info.killBoss == 1);
        }

        protected override void HandleAfterOpenView()
        {
            UpdateBossState();
            // The task toggle is turned on two seconds after opening, not immediately.
            vp_Timer.In(2, () =>
            {
                tog_task.value = true;
            });
            lab_mapName.text = MapParser.Instance.MapVo.name;
            // UpdateTask reads this row's task and reward arrays, so the lookup must come before
            // the call below.
            info = BaseDataMgr.instance.GetDataById<SysBabelTower>(MapParser.Instance.MapId);
            UpdateTask();
        }

        protected override void HandleBeforeCloseView()
        {
            // Resets the boss-state root in case a friend view had lifted it. The truthiness check
            // skips door effects Unity has already destroyed.
            bossState_root.transform.localPosition = Vector3.zero;
            base.HandleBeforeCloseView();
            for (int i = 0; i < effectList.Count; i++)
            {
                GameObject effect = effectList[i];
                if (effect) GameObject.Destroy(effect);
            }
            effectList.Clear();
            needCreateDoor = true;
        }

        /// <summary>
        /// Requests one effect per door 1 to 3: a door listed in BabelTowerMode.rightDoor gets
        /// "600571" and any other door gets "600572". Creation is asynchronous, so the cap is
        /// checked in the callback. Once effectList holds three effects, later arrivals are
        /// destroyed, so repeated UPDATE_RIGHT_DOOR events add nothing until close clears the list.
        /// </summary>
        private void CreateDoorEffect()
        {
            for (int j = 0; j < 3; j++)
            {
                int i = j;
                EffectMgr.Instance.CreateMainEffect(Singleton<BabelTowerMode>.Instance.rightDoor.Contains((byte)(i + 1)) ? "600571" : "600572",
                                    pos[i],
                                    true,
                                    null,
                                    false,
                                    0,
                                    0, (go) =>
                                    {
                                        if (go)
                                        {
                                            EffectControler controler = go.GetComponent<EffectControler>();
                                            controler.SetLoop(true);
                                            controler.SetCanPlay(true);
                                            if (effectList.Count >= 3)
                                            {
                                                GameObject.Destroy(go);
                                            }
                                            else
                                            {
                                                MeshRenderer[] mr = go.transform.GetComponentsInChildren<MeshRenderer>();
                                                for (int n = 0; n < mr.Length; n++)
                                                {
                                                    for (int k = 0; k < mr[n].materials.Length; k++)
                                                    {
                                                        // 2000 is Unity's Geometry render queue, so each
                                                        // material of a door effect sorts like opaque scene
                                                        // geometry.
                                                        mr[n].materials[k].renderQueue = 2000;
                                                    }
                                                }
                                                effectList.Add(go);
                                            }
                                        }
                                    }, false, true, Priority.sceneEff);
            }
        }

        /// <summary>
        /// Shows one result effect at a time and returns at once while obj is set. The effect is
        /// parented to this view on the TopUI layer at scale 150 and given the passed Euler angles.
        /// A two-second timer destroys it and clears obj, which allows the next one.
        /// </summary>
        public void CreateEffect(uint id, GameObject effectParent, Vector3 rotation, bool autoDestory = false)
        {
            if (obj != null) return;
            EffectMgr.Instance.CreateMainEffect(id.ToString(),
                                    Vector3.zero,
                                    true,
                                    null,
                                    true,
                                    0,
                                    0,
                                    (go) =>
                                    {
                                        if (go)
                                        {
                                            EffectControler controler = go.GetComponent<EffectControler>();
                                            controler.SetLoop(true);
                                            controler.SetCanPlay(true);
                                            NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));

                                            go.transform.parent = gameObject.transform;
                                            go.transform.localPosition = Vector3.zero;
                                            go.transform.localScale = new Vector3(100f, 100f, 100f) * 1.5f;
                                            go.transform.localEulerAngles = rotation;
                                            obj = go;
                                            vp_Timer.In(2, () =>
                                            {
                                                GameObject.Destroy(go);
                                                obj = null;
                                            });
                                        }
                                    },
                                    false,//如果为true，同时控制物体的播放与关闭，为false时，
                                          //通过EffectCotroler的CanPlay接口来决定是否播放。
                                    true,
                                    Priority.sceneEff);
        }

        /// <summary>
        /// The result effect currently on screen, or null. CreateEffect uses it as its guard.
        /// </summary>
        private GameObject obj;

        /// <summary>
        /// Returns early while the mode holds no info. Otherwise it rebuilds the task line and the
        /// reward slots from the floor row read in HandleAfterOpenView.
        /// </summary>
        private void UpdateTask()
        {
            if (Singleton<BabelTowerMode>.Instance.info == null) return;
            // task[0] picks the task type. A value of 1 means collect task[2] of item task[1]; any
            // other value means kill monster task[1].
            if (info.task[0] == 1)
            {
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(info.task[1]);//任务物品
                uint m = Singleton<GoodsMode>.Instance.getGoodsCountInBag(info.task[1]);//玩家拥有的物品数量
                // NGUI color tags: [rrggbb] starts a color and [-] restores the previous one. The
                // owned count turns green once it reaches the target, so 3 owned of 5 shows a red
                // "3/5" and 5 of 5 a green one.
                lab_task.text = LanguageManager.GetWord("BabelTowerView_100") +
                                "[ffde6b]" + vo.name + "[-]:"
                                + (m >= info.task[2] ? "[129F31]" : "[ee7474]") + m + "[-]/" + info.task[2];
                lab_tips.text = "本层奖励";
                // Item tasks hide the boss-reward label and show the go button; kill tasks below
                // do the opposite.
                NGUITools.SetActive(lab_bossReward, false);
                btn_go.SetActive(true);
            }
            else
            {
                SysMonsterVo svo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(info.task[1]);
                // A kill task shows green "1/1" when killBoss is above zero and red "0/1"
                // otherwise.
                lab_task.text = LanguageManager.GetWord("BabelTowerView_200") + "[ffde6b]" + svo.name + "[-]:" + (Singleton<BabelTowerMode>.Instance.info.killBoss > 0 ? "[129F31]1" : "[ee7474]0") + "[-]/1";
                lab_tips.text = "BOSS掉落";
                NGUITools.SetActive(lab_bossReward, true);
                btn_go.SetActive(false);
            }
            // Runs to the larger of the existing slot count and reward count. Slots are reused by
            // child name and cloned from the template when missing, and slots past reward.Length
            // are hidden, so the grid can shrink as well as grow.
            for (int i = 0; i < grid_item.transform.childCount || i < info.reward.Length; i++)
            {
                GameObject item = grid_item.FindChild(i.ToString());
                if (item == null)
                {
                    item = NGUITools.AddChild(grid_item.gameObject, this.item);
                    item.name = i.ToString();
                }
                if (i >= info.reward.Length)
                {
                    item.SetActive(false);
                }
                else
                {
                    item.SetActive(true);
                    // AddMissingComponent reuses the ItemContainer on a recycled slot. Each reward
                    // entry is read as [goods id, count], and the slot is drawn at 0.6 scale.
                    ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
                    container.setGoods(info.reward[i][0]);
                    container.setItemCount(info.reward[i][1]);
                    container.updateGoodsSprite();
                    container.transform.localScale = Vector3.one * 0.6f;
                }
            }
            grid_item.Reposition();
        }

        public override void RegisterUpdateHandler()
        {
            // Must mirror CancelUpdateHandler exactly, since each += adds its own delegate and an
            // unmatched one keeps calling this view.
            Singleton<BabelTowerMode>.Instance.dataUpdated += DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdatedWithParam;
            Singleton<CMessageModel>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BabelTowerMode>.Instance.dataUpdated -= DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdatedWithParam;
            Singleton<CMessageModel>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Acts only on CMessageModel events, and only while the boss-state widget is visible. The
        /// add-friend view code returns its root to the origin, and the delete-friend view code
        /// lifts it 1500 units (1000 × 1.5) up out of view.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<CMessageModel>.Instance)
            {
                if (bossState.activeSelf)
                {
                    if (code == (int)CMessageModel.DATAUPDATED.SHOW_ADD_FRIEND_NAVER_VIEW)
                    {
                        bossState_root.transform.localPosition = Vector3.zero;
                    }
                    else if (code == (int)CMessageModel.DATAUPDATED.SHOW_DELETE_FRIEND_NAVER_VIEW)
                    {
                        bossState_root.transform.localPosition = Vector3.up * 1000f * 1.5f;
                    }
                }
            }
        }

        /// <summary>
        /// Routes events by code, in order. Goods updates are matched by both sender and code, and
        /// the right-door code by code alone. The result code needs BabelTowerMode as sender.
        /// Anything else, including BabelTowerMode.UPDATE_1 and other goods codes, falls through to
        /// a full refresh.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                UpdateTask();
            }
            else if (code == BabelTowerMode.UPDATE_RIGHT_DOOR)
            {
                CreateDoorEffect();
            }
            else if (code == BabelTowerMode.Update_Result && sender == Singleton<BabelTowerMode>.Instance)
            {
                uint id = 0;
                // A result of 1 shows effect 10038 rotated to (350, 90, 0). Any other result shows
                // 10039 with no rotation.
                if (Singleton<BabelTowerMode>.Instance.msg128_3.result == 1)
                {
                    id = 10038;
                    CreateEffect(id, gameObject, new Vector3(350f, 90, 0), true);
                }
                else
                {
                    id = 10039;
                    CreateEffect(id, gameObject, new Vector3(0, 0, 0), true);
                }

            }
            else
            {
                UpdateBossState();
                UpdateTask();
                UpdateRank();
                // hav shows when this floor's map id, narrowed to ushort, is in the server's
                // rewardedLayers.
                hav.SetActive(Singleton<BabelTowerMode>.Instance.info.rewardedLayers.Contains((ushort)MapParser.Instance.MapId));
            }
        }

        /// <summary>
        /// Reorders the shared info.ranks by key ascending and stores the sorted copy back on the
        /// mode. Rows are then filled like the reward slots: reused by name, cloned from the
        /// template when missing, and hidden past the list end.
        /// </summary>
        private void UpdateRank()
        {

            Singleton<BabelTowerMode>.Instance.info.ranks = Singleton<BabelTowerMode>.Instance.info.ranks.OrderBy(g => g.key).ToList();
            for (int i = 0; i < grid_rank.transform.childCount || i < Singleton<BabelTowerMode>.Instance.info.ranks.Count; i++)
            {
                GameObject item = grid_rank.FindChild(i.ToString());
                if (item == null)
                {
                    item = NGUITools.AddChild(grid_rank.gameObject, rank);
                    item.name = i.ToString();
                }
                if (i >= Singleton<BabelTowerMode>.Instance.info.ranks.Count)
                {
                    item.SetActive(false);
                }
                else
                {
                    item.SetActive(true);
                    // Rows are placed by hand 37.5 units apart (-25 × 1.5 per index), so row 2
                    // sits at y -75.
                    item.transform.localPosition = new Vector3(0, -25 * i, 0) * 1.5f;
                    NGUITools.FindInChild<UILabel>(item, "name").text = Singleton<BabelTowerMode>.Instance.info.ranks[i].val;
                    // Only rows from index 3 on get their lvl label set to the rank key. The first
                    // three keep the text their label already has.
                    if (i >= 3)
                    {
                        NGUITools.FindInChild<UILabel>(item, "lvl").text = Singleton<BabelTowerMode>.Instance.info.ranks[i].key.ToString();
                    }
                }
            }
            grid_rank.Reposition();
            grid_rank.repositionNow = true;
        }

        /// <summary>
        /// On a tower map it closes the battle's current top view, shows the exit button, opens
        /// this view and returns true. On any other map it changes nothing and returns false.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.IsBabelTower)
            {
                battle.CloseTopView(false);
                Singleton<MainTopRightView>.Instance.SetShowExit(true);
                this.OpenView();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Flips isOpen and turns the arrow button 180°. The panel tweens to x 0 when opening or
        /// -263 when closing over 0.2 s, and the button moves to (71, 55) × 1.5 or (-73, 55) × 1.5
        /// over 0.15 s. go is never read, so Hide and Show pass null.
        /// </summary>
        private void FunctionMenuSwitch(GameObject go)
        {
            isOpen = !isOpen;
            Vector3 finishPos = panel.transform.localPosition;
            btnLeft.transform.Rotate(new Vector3(0, 0, 180));
            if (isOpen)
            {
                finishPos.x = 0;
                TweenPosition.Begin(btnLeft.gameObject, .15f, new Vector3(71f, 55f, 0) * 1.5f);
            }
            else
            {
                finishPos.x = -263;
                TweenPosition.Begin(btnLeft.gameObject, .15f, new Vector3(-73f, 55f, 0) * 1.5f);
            }
            TweenPosition.Begin(panel, 0.2f, finishPos);
        }

        /// <summary>
        /// Collapses the panel if it is open and hides the toggle button. Show does the reverse, so
        /// a Hide followed by Show restores the expanded layout.
        /// </summary>
        public void Hide()
        {
            if (isOpen)
            {
                FunctionMenuSwitch(null);
            }
            btnLeft.SetActive(false);
        }

        public void Show()
        {
            if (!isOpen)
            {
                FunctionMenuSwitch(null);
            }
            btnLeft.SetActive(true);
        }


        public void SetActive(bool active)
        {
            // If the object is already active, switching it off and on re-runs OnDisable and
            // OnEnable on its components before the new tweens are added.
            if (gameObject.activeSelf)//先飞在设置active状态
            {
                gameObject.SetActive(false);
                gameObject.SetActive(true);
            }
            // Only the container is tweened. Showing fades alpha 0 to 1 while sliding from x -285
            // (-190 × 1.5) to 0 over 0.5 s, and hiding runs the same tweens in reverse.
            if (active == true)
            {
                TweenUtils.AddTweenAlphaComponent(this.container, 0, 1, 0.5f, true);
                var _finish = this.container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(this.container, new Vector3(-190 * 1.5f, _finish.y, _finish.z), new Vector3(0, _finish.y, _finish.z),
                    0.5f, true, UITweener.Method.EaseIn);
            }
            else
            {
                TweenUtils.AddTweenAlphaComponent(this.container, 1, 0, 0.5f, true);
                var _finish = this.container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(this.container, new Vector3(0, _finish.y, _finish.z), new Vector3(-190 * 1.5f, _finish.y, _finish.z),
                    0.5f, true, UITweener.Method.EaseIn);
            }
        }
    }

}
