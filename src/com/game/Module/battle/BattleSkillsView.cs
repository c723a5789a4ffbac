/*
 * Runs the battle HUD's skill panel, made up of the normal attack, six skill buttons, jump,
 * message and fight-mode switch. Init binds the controls once. SetSkillIcon then reads the
 * player's learned skill ids and maps them onto slot 0 (normal attack) and slots 1 to 6 (buttons),
 * writing each slot's group and id into skillGroup and skillId. CallSkill and Update later read
 * those arrays. Update ticks the mode-switch countdown, repeats a held jump or attack, dims icons
 * in safe zones and fills cooldown shades. Model events subscribed in OnRegiest rebuild icons or
 * toggle state. The guide region unlocks buttons step by step on the first guide map, using a
 * stage value stored on BattleView.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.Guide;
using com.game.module.map;
using com.game.module.marry;
using com.game.module.NpcDialog;
using com.game.module.test;
using com.game.module.main;
using com.game.module.effect;
using com.game.module.fight;
using com.game.module.battle.view;
using com.game.utils;
using com.game.vo;
using com.net.debug;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using Com.Game.Module.Role;
using Com.Game.Module.Pet;
using Com.Game.Module.Manager;
using Com.Game.Module.BOSS;
using UnityEngine;
using com.game.module;
using Holoville.HOTween;

namespace com.game.module.battle
{
    /// <summary>
    /// Most controls live under container/jineng. Skill slot numbering is 1-based everywhere except
    /// the six-element UI arrays, where button N sits at index N-1.
    /// </summary>
    public class BattleSkillsView : SimpleView
    {
        /// <summary>
        /// Update refreshes safe-zone alpha, cooldown shades and the held attack only while this
        /// object is active.
        /// </summary>
        public GameObject skillObj;
        private Button _btnMsg;
        private Button _btnJump;
        private UISprite _spNuqi;

        /// <summary>
        /// Indexed like skillGroup: 0 is the normal attack and 1 to 6 are the skill buttons.
        /// SetSkillIcon sets entries 1 to 6, and CallSkill refuses a slot whose entry is false.
        /// </summary>
        private bool[] _canUse = new bool[7];
        private bool[] _isIncd = new bool[7];
        private Button btn_changeMode;
        private UISprite sp_change;
        private UILabel lab_mode;
        private UILabel lab_changeModecd;
        private UISprite sp_changeModeCD;
        /// <summary>
        /// Seconds since the last fight-mode switch. It starts at 10 so the switch is ready at
        /// once. ResetChangeModeCd sets it to 0, and Update adds 0.1 per tick until it passes 10.
        /// </summary>
        private float _changeModeTime = 10f;
        /// <summary>
        /// Last state applied by ChangeAttackBtnState, used to skip redundant toggles.
        /// </summary>
        private bool attackBtnState = true;
        public static bool AutomaticCall;
        /// <summary>
        /// Restarts the 10-second mode-switch countdown that Update draws on lab_changeModecd and
        /// sp_changeModeCD.
        /// </summary>
        public void ResetChangeModeCd()
        {
            _changeModeTime = 0f;
        }

        /// <summary>
        /// True once Update has accumulated at least 10 seconds since the last ResetChangeModeCd.
        /// </summary>
        public bool CheckChangeModeCd()
        {
            return _changeModeTime >= 10f;
        }
        /// <summary>
        /// Reads the current map's row by MapParser's map id. Independently of the PK choice, the
        /// jump button is hidden on ZorkDoorBoss and DarkBoss maps and shown elsewhere.
        /// </summary>
        public void UpdateBtnChangeModeState()
        {
            SysMapVo map_local = BaseDataMgr.instance.GetDataById<SysMapVo>(MapParser.Instance.MapId);
            // The switch button is shown, and its label and sprite refreshed, only when the
            // map offers more than one PK choice.
            bool ChangeModeState = map_local.choice_pk.Length > 1;
            btn_changeMode.SetActive(ChangeModeState);
            if (ChangeModeState)
                UpdateBtnChangeMode();
            _btnJump.gameObject.SetActive_EX(!MapParser.Instance.IsZorkDoorBoss && !MapParser.Instance.IsDarkBoss);
        }

        /// <summary>
        /// Picks the label and background sprite from the player's FightMode. PVE gets its own
        /// sprite, while PVP and every other mode share the second one. Does nothing if the player
        /// object is absent.
        /// </summary>
        public void UpdateBtnChangeMode()
        {
            if (AppMap.Instance.me == null)
            {
                return;
            }
            string modeText = string.Empty;
            string spriteName = string.Empty;
            if (AppMap.Instance.me.PlayerVo.FightMode == FightMode.PVE)
            {
                modeText = "PVE";
                spriteName = "zhuanhuan_diban2";
            }
            else if (AppMap.Instance.me.PlayerVo.FightMode == FightMode.PVP)
            {
                modeText = "PVP";
                spriteName = "zhuanhuan_diban1";
            }
            else
            {
                // Reached for any mode other than PVE and PVP, such as DarkBoss.
                modeText = "归属者";
                spriteName = "zhuanhuan_diban1";
            }
            ItemSpriteExt.SetCommon(sp_change, spriteName);
            lab_mode.text = modeText;
        }

        /// <summary>
        /// Runs CheckNpcDistance before reading NearestNpc, then makes that NPC the dialog model's
        /// current NPC. A server NPC only reacts on guild maps, by passing it to the click handler.
        /// Any other NPC has its task info cleared with 0 and the NPC dialog view opened.
        /// </summary>
        private void OnMsgClick(GameObject go)
        {
            AppMap.Instance.CheckNpcDistance();
            NpcDisplay npc = AppMap.Instance.NearestNpc;
            if (npc == null)
            {
                return;
            }
            Singleton<NpcDialogModel>.Instance.SetCurNpc((uint)npc.ID, 0u, 200);
            if (npc is ServerNpcDisplay)
            {
                if (MapParser.Instance.IsGuildMap)
                {
                    ClickEventHandler.hitCallback(npc);
                }
            }
            else
            {
                npc.SetTaskInfo(0);
                Singleton<NpcDialogView>.Instance.OpenView();
            }
        }

        /// <summary>
        /// The attack and message buttons are kept mutually exclusive. Besides a change of state,
        /// the condition also re-applies when either button's actual visibility has drifted from
        /// what the state implies. Hiding the attack button clears _isAttack so Update stops
        /// repeating attacks.
        /// </summary>
        public void ChangeAttackBtnState(bool state)
        {
            if (attackBtnState != state || _btnAttack.gameObject.activeSelf != state || _btnMsg.gameObject.activeSelf == state)
            {
                _btnAttack.gameObject.SetActive_EX(state);
                _btnMsg.gameObject.SetActive_EX(!state);
                attackBtnState = state;
                if (!state)
                {
                    _isAttack = false;
                }
            }
        }

        /// <summary>
        /// Enforces a 60-second cooldown measured with Time.time. Since curCallLoveCd starts at
        /// -60, the first click at any time passes, because Time.time minus -60 is at least 60.
        /// </summary>
        private void CallLoveOnClick(GameObject go)
        {
            if (Time.time - curCallLoveCd < CALL_LOVE_CD)
            {
                MessageManager.Show("1分钟冷却未到", MessageManager.ShowType.NORMAL);
                return;
            }
            curCallLoveCd = Time.time;
        }

        private Button _btnAttack;
        private Button _btnSkill1;
        private Button _btnSkill2;
        private Button _btnSkill3;
        private Button _btnSkill4;
        private Button _btnSkill5;
        private Button _btnSkill6;
        private UISprite _skill1Cd;
        private UILabel _skill1CdTimeLabel;
        private UISprite _skill1Icon;
        private UISprite _skill2Cd;
        private UILabel _skill2CdTimeLabel;
        private UISprite _skill2Icon;
        private UISprite _skill3Cd;
        private UILabel _skill3CdTimeLabel;
        private UISprite _skill3Icon;
        private UISprite _skill4Cd;
        private UILabel _skill4CdTimeLabel;
        private UISprite _skill4Icon;
        private UISprite _skill5Cd;
        private UILabel _skill5CdTimeLabel;
        private UISprite _skill5Icon;
        private UISprite _skill6Cd;
        private UILabel _skill6CdTimeLabel;
        private UISprite _skill6Icon;
        /// <summary>
        /// Layout state toggled by doChangeSkillState: 1 has the attack button enabled and 2 is the
        /// half-auto layout with it disabled. LoadSkillIcon forces it back to 1.
        /// </summary>
        private int _skillButtonState = 1;
        private UISprite[] _skillCdGameObjects;
        private Button[] _skillButtons;
        private UILabel[] _skillCdTimeLabels;
        private UISprite[] _skillIcons;
        /// <summary>
        /// Seven entries: index 0 holds the normal-attack group and 1 to 6 the skill buttons'
        /// groups. CallSkill passes an entry to RequestUseSkill, and Update passes entries 1 to 6
        /// to GetCDRateByGroup. A value of 0 means the slot is empty.
        /// </summary>
        private uint[] skillGroup;
        /// <summary>
        /// Skill row id per slot, laid out exactly like skillGroup.
        /// </summary>
        private int[] skillId;
        /// <summary>
        /// Pending guide button index consumed once by CheckShowGuide, which resets it to -1; -1
        /// means nothing is pending.
        /// </summary>
        public int toShowSkill = -1;
        /// <summary>
        /// Local positions of each icon's parent button captured in InitSkillIcon. LoadSkillIcon
        /// restores them outside the half-auto system.
        /// </summary>
        private Vector3[] _skillOldPositions;
        private Vector3[] _skillNewPositions;

        /// <summary>
        /// Returns the array itself, so callers see later writes from SetSkillIcon.
        /// </summary>
        public uint[] GetSkillGroup()
        {
            return skillGroup;
        }

        /// <summary>
        /// Stored on BattleView so both views share one guide stage. SetGuideInfo sets 0 to start
        /// the guide or -1 to turn it off, and CancelGuide sets 4, after which CheckGuide returns
        /// false.
        /// </summary>
        private int _guideStage
        {
            get { return Singleton<BattleView>.Instance._guideStage; }
            set { Singleton<BattleView>.Instance._guideStage = value; }
        }

        private UISprite _normalAttackIcon;
        /// <summary>
        /// Indexed [slot][step], for 2 slots by 3 steps. Wai holds the outer use markers, and Nei
        /// holds the used fill under each of them.
        /// </summary>
        private GameObject[][] _skillUsedTagWai;
        private GameObject[][] _skillUsedTagNei;
        private const int SkillUsedTagSize = 2;
        public const int SkillUsedTagSubSize = 3;

        /// <summary>
        /// Fades the container's alpha and slides it along local x over 0.5 seconds while keeping y
        /// and z. Showing moves it from x=150 to 0 and raises alpha from 0 to 1; hiding does the
        /// reverse.
        /// </summary>
        public void SetActive(bool active)
        {
            if (active)
            {
                TweenUtils.AddTweenAlphaComponent(container, 0f, 1f, .5f, true);
                var oldPosition = container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(container,
                    new Vector3(150, oldPosition.y, oldPosition.z),
                    new Vector3(0, oldPosition.y, oldPosition.z), .5f, true, UITweener.Method.EaseIn);
            }
            else
            {
                TweenUtils.AddTweenAlphaComponent(container, 1, 0, .5f, true);
                var oldPosition = container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(container,
                    new Vector3(0, oldPosition.y, oldPosition.z),
                    new Vector3(150, oldPosition.y, oldPosition.z), .5f, true, UITweener.Method.EaseIn);
            }
        }

        /// <summary>
        /// A tap jumps once. Holding the button also sets IsPressJump, and Jump's 0.15-second
        /// throttle keeps the two paths from doubling up.
        /// </summary>
        private void OnClickJump(GameObject go)
        {
            Jump();
        }

        /// <summary>
        /// While this flag is true, Update calls Jump on each pass.
        /// </summary>
        private void OnPressJump(GameObject go, bool state)
        {
            IsPressJump = state;
        }

        /// <summary>
        /// Earliest realtimeSinceStartup at which UseDefAtt may issue the next attack command.
        /// </summary>
        private float _lastAttackCommandTime = 0;
        /// <summary>
        /// Held-attack flag set by CallAttack. While it is true and skillObj is active, Update
        /// calls UseDefAtt.
        /// </summary>
        private bool _isAttack = false;

        /// <summary>
        /// Lookups use fixed child paths. The per-slot fields must all be found before
        /// InitSkillIcon and the array packing below run.
        /// </summary>
        protected override void Init()
        {
            huanlingVo = BaseDataMgr.instance.GetDataById<SysFunctionTrailerVo>(11u);
            container = FindChild("container");
            skillObj = FindChild("container/jineng");
            _btnMsg = FindInChild<Button>("container/jineng/btn_xiaoxi");
            // Starts hidden; ChangeAttackBtnState shows it whenever the attack button is hidden.
            _btnMsg.SetActive(false);
            _btnMsg.onClick = OnMsgClick;
            _btnJump = FindInChild<Button>("container/jineng/btn_jump");
            _btnJump.onPress = OnPressJump;
            _btnJump.onClick = OnClickJump;
            _btnSkill1 = FindInChild<Button>("container/jineng/btn_jineng1");
            _btnSkill2 = FindInChild<Button>("container/jineng/btn_jineng2");
            _btnSkill3 = FindInChild<Button>("container/jineng/btn_jineng3");
            _btnSkill4 = FindInChild<Button>("container/jineng/btn_jineng4");
            _btnSkill5 = FindInChild<Button>("container/jineng/btn_jineng5");
            _btnSkill6 = FindInChild<Button>("container/jineng/btn_jineng6");

            // These are drawn by UpdateCallLoveCD as the call-love countdown label and fill.
            _spCallLoveNuqi = FindInChild<UISprite>("container/btn_callLove/nuqi");
            lab_CallLoveNuQiCD = FindInChild<UILabel>("container/btn_callLove/CDtime");

            _btnAttack = FindInChild<Button>("container/jineng/btn_bigjineng");

            // 为了解决触发额外点击事件的问题
            _btnAttack.NotNotifyClickStatic =
                _btnSkill4.NotNotifyClickStatic =
                _btnSkill3.NotNotifyClickStatic =
                _btnSkill2.NotNotifyClickStatic =
                _btnSkill1.NotNotifyClickStatic =
                true;

            // Each lambda passes its button's 1-based slot, which is the index CallSkill uses in
            // skillGroup and _canUse.
            _btnSkill1.onClick += temp => { CallSkill(temp, 1); };
            _btnSkill2.onClick += temp => { CallSkill(temp, 2); };
            _btnSkill3.onClick += temp => { CallSkill(temp, 3); };
            _btnSkill4.onClick += temp => { CallSkill(temp, 4);};
            _btnSkill5.onClick += temp => { CallSkill(temp, 5); };
            _btnSkill6.onClick += temp => { CallSkill(temp, 6); };
            // Press and release drive the held attack through CallAttack. The onClick set further
            // down gives a single attack on tap.
            _btnAttack.onPress += CallAttack;
            btn_changeMode = FindInChild<Button>("container/jineng/btn_change");
            // Switching is refused in DarkBoss mode, and refused for a ZorkDoorBoss occupier who
            // is currently in PVP. Otherwise it requests PK mode 10 when the current mode is PVE
            // and 9 in any other mode.
            btn_changeMode.onClick = si =>
            {
                if (AppMap.Instance.me.PlayerVo.FightMode == FightMode.DarkBoss)
                {
                    ErrorCodeManager.ShowError("归属者模式下无法切换！");
                    return;
                }

                if (MapParser.Instance.IsZorkDoorBoss &&
                    Singleton<ZorkDoorBossMode>.Instance.IsOcuppier(AppMap.Instance.me.ID))
                {
                    if (AppMap.Instance.me.PlayerVo.FightMode == FightMode.PVP)
                    {
                        ErrorCodeManager.ShowError("占领者无法切换成PVE模式！");
                        return;
                    }
                }

                Singleton<RoleMode>.Instance.SetPKMode(
                    AppMap.Instance.me.PlayerVo.FightMode == FightMode.PVE
                        ? (byte)10
                        : (byte)9);
            };
            sp_change = btn_changeMode.FindInChild<UISprite>("bg");
            lab_mode = btn_changeMode.FindInChild<UILabel>("lab_mode");
            lab_changeModecd = btn_changeMode.FindInChild<UILabel>("lab_changeModecd");
            sp_changeModeCD = btn_changeMode.FindInChild<UISprite>("sp_changeModeCD");
            _btnAttack.onClick = OnClickAttack;
            _skill1Cd = FindInChild<UISprite>("container/jineng/btn_jineng1/CD/CD_shade");
            _skill2Cd = FindInChild<UISprite>("container/jineng/btn_jineng2/CD/CD_shade");
            _skill3Cd = FindInChild<UISprite>("container/jineng/btn_jineng3/CD/CD_shade");
            _skill4Cd = FindInChild<UISprite>("container/jineng/btn_jineng4/CD/CD_shade");
            _skill5Cd = FindInChild<UISprite>("container/jineng/btn_jineng5/CD/CD_shade");
            _skill6Cd = FindInChild<UISprite>("container/jineng/btn_jineng6/CD/CD_shade");
            _skill1CdTimeLabel = FindChild("container/jineng/btn_jineng1/CD/txt").GetComponent<UILabel>();
            _skill2CdTimeLabel = FindChild("container/jineng/btn_jineng2/CD/txt").GetComponent<UILabel>();
            _skill3CdTimeLabel = FindChild("container/jineng/btn_jineng3/CD/txt").GetComponent<UILabel>();
            _skill4CdTimeLabel = FindChild("container/jineng/btn_jineng4/CD/txt").GetComponent<UILabel>();
            _skill5CdTimeLabel = FindChild("container/jineng/btn_jineng5/CD/txt").GetComponent<UILabel>();
            _skill6CdTimeLabel = FindChild("container/jineng/btn_jineng6/CD/txt").GetComponent<UILabel>();
            _skill1Icon = FindChild("container/jineng/btn_jineng1/icon").GetComponent<UISprite>();
            _skill2Icon = FindChild("container/jineng/btn_jineng2/icon").GetComponent<UISprite>();
            _skill3Icon = FindChild("container/jineng/btn_jineng3/icon").GetComponent<UISprite>();
            _skill4Icon = FindChild("container/jineng/btn_jineng4/icon").GetComponent<UISprite>();
            _skill5Icon = FindChild("container/jineng/btn_jineng5/icon").GetComponent<UISprite>();
            _skill6Icon = FindChild("container/jineng/btn_jineng6/icon").GetComponent<UISprite>();
            _normalAttackIcon = FindChild("container/jineng/btn_bigjineng/icon").GetComponent<UISprite>();

            // Must follow the icon lookups, because it packs _skill1Icon to _skill6Icon and
            // records their parents' positions.
            InitSkillIcon();
            _skillCdGameObjects = new[]
            {
                _skill1Cd,
                _skill2Cd,
                _skill3Cd,
                _skill4Cd,
                _skill5Cd,
                _skill6Cd
            };

            _skillButtons = new[]
            {
                _btnSkill1,
                _btnSkill2,
                _btnSkill3,
                _btnSkill4,
                _btnSkill5,
                _btnSkill6
            };

            _skillCdTimeLabels = new[]
            {
                _skill1CdTimeLabel,
                _skill2CdTimeLabel,
                _skill3CdTimeLabel,
                _skill4CdTimeLabel,
                _skill5CdTimeLabel,
                _skill6CdTimeLabel
            };

            // Slot i and step j map to the path btn_jineng{i+1}/use{j+1} and its child used. For
            // example, i=1 and j=2 give btn_jineng2/use3 and btn_jineng2/use3/used.
            _skillUsedTagNei = new GameObject[SkillUsedTagSize][];
            _skillUsedTagWai = new GameObject[SkillUsedTagSize][];
            for (int i = 0; i < SkillUsedTagSize; i++)
            {
                _skillUsedTagWai[i] = new GameObject[SkillUsedTagSubSize];
                _skillUsedTagNei[i] = new GameObject[SkillUsedTagSubSize];
                for (int j = 0; j < SkillUsedTagSubSize; j++)
                {
                    _skillUsedTagWai[i][j] = FindChild("container/jineng/btn_jineng" + (i + 1) + "/use" + (j + 1));
                    _skillUsedTagNei[i][j] = FindChild("container/jineng/btn_jineng" + (i + 1) + "/use" + (j + 1) + "/used");
                }
            }
        }

        /// <summary>
        /// Root transform that SetActive fades and slides.
        /// </summary>
        private GameObject container;
        public BattleUseItemView UseItem = null;
        private SysFunctionTrailerVo huanlingVo;

        /// <summary>
        /// Shows the view, rebuilds the skill icons, and activates the bottom view's guaJi object.
        /// </summary>
        public void HandleAfterOpenView()
        {
            Show();
            LoadSkillIcon();
            Singleton<MainBottomView>.Instance.guaJi.SetActive(true);
        }

        /// <summary>
        /// Sends a release through the attack press handler. Every path of CallAttack then leaves
        /// _isAttack false.
        /// </summary>
        public void ResetUi()
        {
            _btnAttack.onPress(_btnAttack.gameObject, false);
        }

        /// <summary>
        /// A pending doChangeSkillState timer is cancelled first so its callback cannot flip the
        /// layout after this reset. Outside the half-auto system, buttons go back to their recorded
        /// positions and attack is shown. The atlas is fetched only once, then icons are rebuilt.
        /// </summary>
        private void LoadSkillIcon()
        {
            if (_isChangingState)
            {
                _isChangingState = false;
                if (_changingStateHandle != null)
                {
                    _changingStateHandle.Cancel();
                    _changingStateHandle = null;
                }
            }
            _skillButtonState = 1;
            if (!Singleton<BattleMode>.Instance.IsHalfAutoSystem)
            {
                for (int i = 0; i < _skillIcons.Length; i++)
                {
                    _skillIcons[i].transform.parent.transform.localPosition = _skillOldPositions[i];
                }
                _btnAttack.SetActive(true);
            }

            if (_skillAtlas == null)
            {
                _skillAtlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
            }
            SetSkillIcon();
        }

        /// <summary>
        /// Last safe-zone state applied by Update: 0 is unknown, 1 is not safe, 2 is safe.
        /// SetSkillIcon sets it to 0, which forces Update to re-apply alpha on its next pass.
        /// </summary>
        private int lastIsSafe = 0;
        /// <summary>
        /// Each learned id's last digit minus 2 gives its button index. For each button, if its
        /// guide slot (i+1) is open, the icon shows only when some learned id maps there. If the
        /// slot is not open, the icon is hidden and the lock is shown, labelled with the opening
        /// level when that level is above 1.
        /// </summary>
        private void SkillPosIsNull(List<uint> learnedSkillIds)
        {
            List<uint> hasPosSkills = new List<uint>();
            for (int i = 0; i < learnedSkillIds.Count; i++)
            {
                // This is unsigned arithmetic, so ids ending in 0 or 1 wrap around: 1000 % 10 - 2
                // gives 4294967294. That value never matches a button index from 0 to 5.
                uint position = learnedSkillIds[i] % 10u - 2u;
                hasPosSkills.Add(position);
            }

            bool hasSkill = false;
            for (uint i = 0u; i < _skillIcons.Length; i++)
            {
                hasSkill = hasPosSkills.Contains(i);
                _skillButtons[(int)i].gameObject.FindChild("icon").SetActive(hasSkill);

                // Guide slots are 1-based, so button index i is checked as slot i+1.
                if (Singleton<GuideSkillOpen>.Instance.IsSkillOpen((int)i+1))
                {
                    if (_skillButtons[(int)i].gameObject.FindChild("lock") != null)
                    {
                        if (hasSkill)
                        {
                            _skillButtons[(int)i].gameObject.FindChild("lock").SetActive(false);
                        }
                        else
                        {
                            _skillButtons[(int)i].gameObject.FindChild("lock").SetActive(false);
                        }
                    }
                    _skillButtons[(int)i].gameObject.FindChild("icon").SetActive(hasSkill);
                }
                else
                {
                    _skillButtons[(int)i].gameObject.FindChild("icon").SetActive(false);
                    _skillButtons[(int)i].gameObject.FindChild("lock").SetActive(true);
                    int skillLevel = Singleton<GuideSkillOpen>.Instance.GetSkillOpenLevel((int)i + 1);
                    // For example, an opening level of 15 shows Lv.15, while level 1 or below
                    // leaves the label blank.
                    if (skillLevel > 1)
                    {
                        _skillButtons[(int)i].gameObject.FindChild("lock").gameObject.FindInChild<UILabel>("Label").text = string.Format("Lv.{0}", skillLevel);
                    }
                    else
                    {
                        _skillButtons[(int)i].gameObject.FindChild("lock").gameObject.FindInChild<UILabel>("Label").text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Index 4 is the fifth button, the one SetSkillIcon assigns to the pet skill through its
        /// trailing digit 6.
        /// </summary>
        public void SetPetSkill(bool isGray)
        {
            if (_skillIcons.Length > 0)
            {
                _skillIcons[4].IsGray = isGray;
            }
        }

        /// <summary>
        /// Slots 1 to 6 are cleared, then each learned id is placed on a button by its last digit.
        /// Ids of 100000 or more are divided by 10 to get the table id; smaller ids are looked up
        /// as they are, but their last digit still gives the position. Digits below 2 and normal
        /// attacks are skipped. For example, id 1234563 gives table id 123456 and position 3, so it
        /// lands on button index 1, guide slot 2 and skillGroup[2].
        /// </summary>
        public void SetSkillIcon()
        {
            if (skillGroup == null)
                return;

            lastIsSafe = 0;
            List<uint> learnedSkillIds = new List<uint>();
            // The list is a copy, so appending the pet skill below does not change MeVo's list.
            learnedSkillIds.AddRange(MeVo.instance.skills);
            if (Singleton<PetMode>.Instance.skillId != 0)
            {
                // A pet skill id 12 becomes 126: its last digit 6 puts it on button index 4
                // (button 5), and being below 100000 it is looked up as 126.
                learnedSkillIds.Add(Singleton<PetMode>.Instance.skillId * 10 + 6);
            }

            // Starts at 1 so the normal-attack slot keeps its group unless a normal attack is
            // found below.
            for (int i = 1; i < skillGroup.Length; i++)
            {
                skillGroup[i] = 0;
                skillId[i] = 0;
            }

            for (int i = 0; i < learnedSkillIds.Count; i++)
            {
                uint groupId = learnedSkillIds[i];
                groupId = groupId >= 100000 ? groupId / 10 : groupId;
                uint position = learnedSkillIds[i] % 10;

                if (position < 2)
                {
                    continue;
                }

                // skillIndex is the zero-based button and skillPosition the 1-based guide slot.
                // Position 4, for example, gives button index 2 and guide slot 3.
                uint skillIndex = position - 2;
                int skillPosition = (int) position - 1;

                var isAttack = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(groupId).is_normal_attack;
                if (isAttack)
                {
                    continue;
                }

                UISprite tempSpr = _skillIcons[skillIndex];
                tempSpr.atlas = _skillAtlas;

                var lockObj = _skillButtons[skillIndex].gameObject.FindChild("lock");

                // An open slot records the group and id, shows the icon in white and becomes
                // usable.
                if (groupId != 0 && Singleton<GuideSkillOpen>.Instance.IsSkillOpen(skillPosition))
                {
                    SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(groupId);
                    skillGroup[skillIndex + 1] = vo.skill_group;
                    skillId[skillIndex + 1] = vo.id;
                    tempSpr.spriteName = vo.icon.ToString(CultureInfo.InvariantCulture);

                    tempSpr.color = ColorConst.WHITE_COLOR;
                    _canUse[skillIndex + 1] = true;
                }
                else
                {
                    // For a locked slot, the icon is still set when the learned count exceeds the
                    // guide slot number. It is always grayed and marked unusable.
                    if (learnedSkillIds.Count > skillPosition)
                    {
                        SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(groupId);
                        tempSpr.spriteName = vo.icon.ToString(CultureInfo.InvariantCulture);
                    }
                    tempSpr.color = ColorConst.GRAY_COLOR;
                    _canUse[skillIndex + 1] = false;
                }
                _skillButtons[skillIndex].SetActive(true);
            }

            // List.Find returns 0, the default for uint, when no learned id is a normal attack.
            // That is why 0 is tested next and slot 0 is then left unchanged.
            uint normalAttackId = learnedSkillIds.Find(groupId =>
            {
                groupId = groupId >= 100000 ? groupId / 10 : groupId;
                return BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(groupId).is_normal_attack;
            });
            if (normalAttackId != 0)
            {
                var temp = normalAttackId >= 100000 ? normalAttackId / 10 : normalAttackId;
                SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(temp);
                skillGroup[0] = vo.skill_group;
                skillId[0] = vo.id;
            }

            // Runs last, so icon visibility and lock labels reflect this pass's learned ids.
            SkillPosIsNull(learnedSkillIds);
        }

        private float checkJumpTime = 0;

        /// <summary>
        /// Allows at most one jump per 0.15 seconds of real time, and only while the player
        /// CanOperate. Any running common attack is cancelled before jumping.
        /// </summary>
        private void Jump()
        {
            if (Time.realtimeSinceStartup > checkJumpTime && AppMap.Instance.me.CanOperate(false))
            {
                checkJumpTime = Time.realtimeSinceStartup + 0.15f;
                AppMap.Instance.me.CancelCommonAttack();
                AppMap.Instance.me.Jump();
            }
        }

        private int lastLength = 0;
        private float lastTime = 0;
        private float lastTime1 = 0;

        /// <summary>
        /// Does nothing until the player object exists. The mode countdown and jump repeat run on
        /// every call, while icon alpha, cooldown shades and the held attack wait for skillObj to
        /// be active.
        /// </summary>
        public void Update()
        {
            if(AppMap.Instance.me == null)
            {
                return;
            }
            // Each tick of at least 0.1 seconds adds 0.1 while the timer is at most 10. The label
            // shows the remaining time rounded up: after 3 ticks, 9.7 remains and it shows 10.
            // lastTime1 only advances while counting, so once the count is over the else branch
            // runs on every call and keeps the label empty.
            if (Time.time - lastTime1 >= 0.1)
            {
                if (10f - _changeModeTime >= 0)
                {
                    lastTime1 = Time.time;
                    _changeModeTime += 0.1f;
                    if (10f - _changeModeTime >= 0)
                        lab_changeModecd.text = Mathf.Ceil(10f - _changeModeTime).ToString();
                }
                else
                {
                    lab_changeModecd.text = string.Empty;
                }
                sp_changeModeCD.fillAmount = (10f - _changeModeTime) / 10;
            }

            if (IsPressJump)
            {
                Jump();
            }
            if (skillObj.activeSelf)
            {
                Vector3 currentPos = AppMap.Instance.me.Position;

                if (AppMap.Instance.me.CanWalk)
                {
                    bool isSafe = AppMap.Instance.me.IsSafe;
                    // Alpha is re-applied only when the safe state differs from lastIsSafe or
                    // lastIsSafe is 0. For example, with lastIsSafe 1 and the player still unsafe,
                    // the first clause holds and the loop is skipped.
                    if (!(lastIsSafe == 1 && !isSafe) && !(lastIsSafe == 2 && isSafe))
                    {
                        lastIsSafe = isSafe ? 2 : 1;
                        for (int i = 0; i < _skillIcons.Length; i++)
                        {
                            // In a safe zone, skill icons drop to 130/255 alpha and the normal
                            // attack icon to 200/255.
                            _skillIcons[i].alpha = isSafe ? (130f / 255f) : 1f;
                        }
                        _normalAttackIcon.alpha = isSafe ? 200f / 255f : 1f;
                    }
                }
                // Button i reads its cooldown from skillGroup[i+1]. GetCDRateByGroup returns the
                // fill rate and writes the remaining time through ref, and that value is copied
                // into cdTimes.
                int[] cdTimeArray = new int[6];
                for (int i = 0; i < _skillCdGameObjects.Length; i++)
                {
                    if (skillGroup.Length > i + 1)
                    {
                        _skillCdGameObjects[i].fillAmount = AppMap.Instance.me.GetCDRateByGroup(skillGroup[i + 1], ref cdTimeArray[i]);
                    }
                    else
                    {
                        _skillCdGameObjects[i].fillAmount = 0;
                        cdTimeArray[i] = 0;
                    }
                    cdTimes[i] = cdTimeArray[i];
                }
                // A time label is shown only while that slot's remaining time is above 0.
                for (int i = 0; i < 6; i++)
                {
                    if (cdTimes[i] > 0)
                    {
                        _skillCdTimeLabels[i].gameObject.SetActive(true);
                        _skillCdTimeLabels[i].text = cdTimes[i].ToString();
                    }
                    else
                    {
                        _skillCdTimeLabels[i].gameObject.SetActive(false);
                    }
                }

                // Called on every pass while the attack is held; UseDefAtt throttles itself to one
                // command per 0.12 seconds.
                if (_isAttack)
                {
                    UseDefAtt();
                }
            }
        }

        private int[] cdTimes = new int[6];

        private const float CALL_LOVE_CD = 60f;
        /// <summary>
        /// Starts at minus the cooldown so the first use is allowed immediately.
        /// </summary>
        private float curCallLoveCd = -CALL_LOVE_CD;

        /// <summary>
        /// Refreshes at most once per second while the call-love button is active. Fifteen seconds
        /// after a use, the label reads 45 (truncated) and the fill is 15/60 = 0.25. Once 60
        /// seconds have passed, the label is cleared and the fill is full.
        /// </summary>
        private void UpdateCallLoveCD()
        {
            if (_btnCallLove.gameObject.activeSelf && (Time.time - callLoveLastTime) >= 1.0f)
            {
                callLoveLastTime = Time.time;
                if (CALL_LOVE_CD > (Time.time - curCallLoveCd))
                {
                    lab_CallLoveNuQiCD.text = ((int)(CALL_LOVE_CD - Time.time + curCallLoveCd)).ToString() + string.Empty;
                    _spCallLoveNuqi.fillAmount = (Time.time - curCallLoveCd) / CALL_LOVE_CD;
                }
                else
                {
                    lab_CallLoveNuQiCD.text = string.Empty;
                    _spCallLoveNuqi.fillAmount = 1;
                }
            }
        }

        private Button _btnCallLove;
        private UILabel lab_CallLoveNuQiCD;
        private UISprite _spCallLoveNuqi;
        private float callLoveLastTime = 0.0f;
        /// <summary>
        /// Issues one common attack per 0.12 seconds of real time, and only while current HP is
        /// above 0. Each issued command is also logged to StatisLog.
        /// </summary>
        public void UseDefAtt()
        {
            if (Time.realtimeSinceStartup > _lastAttackCommandTime && MeVo.instance.CurHp > 0)
            {
                AppMap.Instance.me.AddCommonAttack();
                _lastAttackCommandTime = Time.realtimeSinceStartup + 0.12f;
                StatisLog.MeStartAttack();
            }
        }

        /// <summary>
        /// Each handler added here is removed in OnRemove with the same method, so the pair must be
        /// changed together.
        /// </summary>
        protected override void OnRegiest()
        {
            Singleton<Com.Game.Module.Role.SkillMode>.Instance.dataUpdated += UpdateSkillPos;
            Singleton<ChapterMode>.Instance.dataUpdated += UpdateSkillPos;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdate;
            Singleton<MapMode>.Instance.dataUpdated += MapUpdate;
            Singleton<MarryMode>.Instance.dataUpdated += CallLoveUpdate;
            Singleton<PetMode>.Instance.dataUpdated += DataUpdate;
        }

        protected override void OnRemove()
        {
            Singleton<Com.Game.Module.Role.SkillMode>.Instance.dataUpdated -= UpdateSkillPos;
            Singleton<ChapterMode>.Instance.dataUpdated -= UpdateSkillPos;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdate;
            Singleton<MapMode>.Instance.dataUpdated -= MapUpdate;
            Singleton<MarryMode>.Instance.dataUpdated -= CallLoveUpdate;
            Singleton<PetMode>.Instance.dataUpdated -= DataUpdate;
        }

        private void CallLoveUpdate(object sender, int code)
        {

        }

        /// <summary>
        /// On code 6666, when the player and an existing enemy location are both present, the
        /// player moves to the enemy's x and y scaled by 0.2. An enemy at (500, 300) gives the
        /// point (100, 60, 0).
        /// </summary>
        public void MapUpdate(object sender, int code)
        {
            if (code == 6666 &&
                AppMap.Instance.me != null &&
                Singleton<MapMode>.Instance.m_EnemyLocal != null &&
                Singleton<MapMode>.Instance.m_EnemyLocal.exist)
            {
                AppMap.Instance.me.MoveByPoint(new Vector3(Singleton<MapMode>.Instance.m_EnemyLocal.x * .2f,
                    Singleton<MapMode>.Instance.m_EnemyLocal.y * .2f, 0f));
            }
        }

        /// <summary>
        /// Dispatches on the sender. Role code 9999, while self-control is not allowed, stops the
        /// held attack. Pet code 25 grays the pet slot and code 26 restores it.
        /// </summary>
        public void DataUpdate(object sender, int code)
        {
            if (sender == Singleton<RoleMode>.Instance)
            {
                if (code == 9999 && !RoleMode.AllowControlSelf)
                {
                    _isAttack = false;
                }
            }
            else if (sender == Singleton<PetMode>.Instance)
            {
                if (code == 25)
                {
                    SetPetSkill(true);
                }
                else if (code == 26)
                {
                    SetPetSkill(false);
                }
            }
        }

        /// <summary>
        /// skillGroup and skillId get seven entries: slot 0 plus the six buttons. The column layout
        /// places indices 0 to 4 at x=-50.6 and y=46, 129, 212, 295 and 378. Index 5 then takes the
        /// 378 entry, and index 4 moves to (-137.6, 46).
        /// </summary>
        private void InitSkillIcon()
        {
            _skillIcons = new[]
            {
                _skill1Icon,
                _skill2Icon,
                _skill3Icon,
                _skill4Icon,
                _skill5Icon,
                _skill6Icon
            };
            skillGroup = new uint[7] {0, 0, 0, 0, 0, 0, 0};
            skillId = new int[7] {0, 0, 0, 0, 0, 0, 0};

            _skillOldPositions = new Vector3[6];
            _skillNewPositions = new Vector3[6];

            for (int i = 0; i < _skillIcons.Length; i++)
            {
                _skillOldPositions[i] = _skillIcons[i].transform.parent.transform.localPosition;
            }
            for (int i = 0; i < _skillIcons.Length; i++)
            {
                _skillNewPositions[i] = new Vector3(-50.6f, 46 + 83 * i, 0);
            }
            _skillNewPositions[5] = _skillNewPositions[4]; 
            _skillNewPositions[4] = new Vector3(-137.6f, 46, 0f);
        }
        
        /// <summary>
        /// Toggles between state 1 and state 2 to follow IsHalfAutoSystem. The attack button is
        /// enabled or disabled immediately. After 0.01 seconds, vp_Timer flips the state and calls
        /// this method again, which does nothing once the state matches. _isChangingState blocks
        /// re-entry meanwhile, and the stored handle lets LoadSkillIcon cancel the timer.
        /// </summary>
        public void doChangeSkillState()
        {
            if (Singleton<BattleMode>.Instance.IsHalfAutoSystem)
            {
                if (_skillButtonState == 1 && _isChangingState == false)
                {
                    _isChangingState = true;
                    _changingStateHandle = new vp_Timer.Handle();
                    setAttackBtnEnable(_btnAttack, false);
                    vp_Timer.In(0.01f, delegate()
                    {
                        _changingStateHandle = null;
                        _skillButtonState = 2;
                        _isChangingState = false;
                        doChangeSkillState();
                    }, _changingStateHandle);
                }
            }
            else
            {
                if (_skillButtonState == 2 && _isChangingState == false)
                {
                    _isChangingState = true;
                    _changingStateHandle = new vp_Timer.Handle();
                    setAttackBtnEnable(_btnAttack, true);
                    vp_Timer.In(0.01f, delegate()
                    {
                        _changingStateHandle = null;
                        _skillButtonState = 1;
                        _isChangingState = false;
                        // After returning to state 1, the attack button is re-checked against
                        // guide slot 0, so a locked attack stays disabled.
                        ShowSkillByGuide(_btnAttack, true, 0);
                        doChangeSkillState();
                    }, _changingStateHandle);
                }
            }
        }

        public bool IsAttack
        {
            get { return _isAttack; }
            set { _isAttack = value; }
        }
        
        /// <summary>
        /// Rebuilds icons for skill-model codes 1 and 3 and for chapter-model code 5; other codes
        /// are ignored.
        /// </summary>
        private void UpdateSkillPos(object sender, int code)
        {
            if (sender == Singleton<Com.Game.Module.Role.SkillMode>.Instance)
            {
                if (code == 3 || code == 1)
                {
                    SetSkillIcon();
                }
            }

            if (sender == Singleton<ChapterMode>.Instance)
            {
                if (code == 5)
                {
                    SetSkillIcon();
                }
            }
        }

        /// <summary>
        /// Only the first atlas is kept, and icons are rebuilt with it.
        /// </summary>
        private void LoadAtlas(UIAtlas atlas)
        {
            if (_skillAtlas == null)
            {
                _skillAtlas = atlas;
                SetSkillIcon();
            }
        }

        #region 技能引导
        private bool IsPressJump = false;

        private bool _isChangingState = false;
        private vp_Timer.Handle _changingStateHandle = null;

        /// <summary>
        /// An index from 1 to 5 selects button index-1 directly. Any other index picks a button
        /// through GetSkillBtnByIndex by monsterWave: wave 1 gives attack, 2 gives skill 1, 3 gives
        /// skill 2, 4 gives skill 3, and any other wave gives skill 4. A UI effect then plays at
        /// that button, and 0.3 seconds after it is created, ButtonFlyCallBack receives skillIndex.
        /// </summary>
        public void ShowSkillGuide(int index)
        {
            ShowGuideText(false);

            int skillIndex = 0;
            if (index <= 0 || index > 5)
            {
                if (monsterWave == 1)
                    skillIndex = 0;
                else if (monsterWave == 2)
                    skillIndex = 1;
                else if (monsterWave == 3)
                    skillIndex = 2;
                else if (monsterWave == 4)
                    skillIndex = 3;
                else
                    skillIndex = 4;

                _currentGuideSkillBtn = GetSkillBtnByIndex(skillIndex).gameObject;
            }
            else
            {
                _currentGuideSkillBtn = _skillButtons[index - 1].gameObject;
                skillIndex = index; //index为具体技能位置，从1开始
            }
            EffectMgr.Instance.CreateUIEffect("30059", _currentGuideSkillBtn.transform.position, null, true, (GameObject effectObj) =>
            {
                SkillOpenEffectCreatedCallback(effectObj, skillIndex);
            });
        }

        /// <summary>
        /// 0 returns attack and 1 to 3 return skills 1 to 3. Any other value, negative ones
        /// included, returns skill 4.
        /// </summary>
        private Button GetSkillBtnByIndex(int skillIndex)
        {
            if (skillIndex == 0)
            {
                return _btnAttack;
            }
            else if (skillIndex == 1)
            {
                return _btnSkill1;
            }
            else if (skillIndex == 2)
            {
                return _btnSkill2;
            }
            else if (skillIndex == 3)
            {
                return _btnSkill3;
            }

            return _btnSkill4;
        }

        private void SkillOpenEffectCreatedCallback(GameObject effectObj, int skillIndex)
        {
            vp_Timer.In(0.3f, () => 
            {
                ButtonFlyCallBack(skillIndex);
            });
        }

        //技能解锁等级不同可能会出现"梯子解锁"的情况，解决方式是把比当前index技能下的技能也显示出来并设置为open 
        //比如当前index==2时，要把skillIndex<2即技能一的是解锁状态设置为解锁
        private void CheckLowSkillOpen(int skillIndex)
        {
            if (skillIndex > 4)
            {
                return;
            }

            // For example, skillIndex 3 checks guide slots 0, 1 and 2. Each one not yet open is
            // opened and its button refreshed.
            for (int i = 0; i < skillIndex; i++)
            {
                if (!Singleton<GuideSkillOpen>.Instance.IsSkillOpen(i))
                {
                    Singleton<GuideSkillOpen>.Instance.SetSkillOpen(i, 1);
                    ShowSkillByGuide(GetSkillBtnByIndex(i), true, i);
                }
            }
        }

        /// <summary>
        /// Marks the slot open, then shows and enables the current guide button. The button is
        /// moved to the world origin and plays a sequence that doubles its scale over 0.5 seconds,
        /// then returns to the original scale after a further 0.5-second delay.
        /// </summary>
        private void ShowButtonFly(int index)
        {
            Singleton<GuideSkillOpen>.Instance.SetSkillOpen(index, 1);

            if (_currentGuideSkillBtn == null)
                return;

            _currentGuideSkillBtn.SetActive(true);
            ShowSkillByGuide(_currentGuideSkillBtn.GetComponent<Button>(), true, index);
            Vector3 scale = _currentGuideSkillBtn.transform.localScale;

            Vector3 finalPos = GetSkillTargetPos(_currentGuideSkillBtn);
            _currentGuideSkillBtn.transform.position = Vector3.zero;

            Sequence sequ = new Sequence(new SequenceParms().Loops(1, LoopType.Yoyo));
            sequ.Append(HOTween.To(_currentGuideSkillBtn.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(scale.x * 2f, scale.y * 2f, scale.z * 2f))));
            sequ.Append(HOTween.To(_currentGuideSkillBtn.transform, 0.5f, new TweenParms().Prop("localScale", scale).Delay(0.5f)));
            sequ.Play();
        }

        /// <summary>
        /// Returns the local position of whichever button matches guideObj, falling back to the
        /// attack button's position when none match.
        /// </summary>
        private Vector3 GetSkillTargetPos(GameObject guideObj)
        {
            if (guideObj == _btnAttack.gameObject)
            {
                return _btnAttack.gameObject.transform.localPosition;
            }

            for (int i = 0; i < _skillButtons.Length; i++)
            {
                if (guideObj == _skillButtons[i].gameObject)
                {
                    return _skillButtons[i].gameObject.transform.localPosition;
                }
            }

            return _btnAttack.gameObject.transform.localPosition;
        }

        /// <summary>
        /// Marks the slot open, unlocks lower slots, refreshes the button and closes GuideView. It
        /// then triggers the next guide script for that button: attack 101 and skill 1 102. Skills
        /// 2 to 4 use 103 to 105 on the first guide map and 106 to 108 elsewhere. Any other button
        /// just hides the guide text.
        /// </summary>
        private void ButtonFlyCallBack(int index)
        {
            Singleton<GuideSkillOpen>.Instance.SetSkillOpen(index, 1);
            if (_currentGuideSkillBtn == null)
                return;

            _currentGuideSkillBtn.SetActive(true);
            CheckLowSkillOpen(index);
            ShowSkillByGuide(_currentGuideSkillBtn.GetComponent<Button>(), true, index);
            Singleton<GuideView>.Instance.CloseView();
            if (_currentGuideSkillBtn == _btnAttack.gameObject)
            {
                GuideScriptManager.TriggerGuideForTest(101);
            }
            else if (_currentGuideSkillBtn == _btnSkill1.gameObject)
            {
                GuideScriptManager.TriggerGuideForTest(102);
            }
            else if (_currentGuideSkillBtn == _btnSkill2.gameObject)
            {
                if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
                    GuideScriptManager.TriggerGuideForTest(103);
                else
                    GuideScriptManager.TriggerGuideForTest(106);
            }
            else if (_currentGuideSkillBtn == _btnSkill3.gameObject)
            {
                if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
                    GuideScriptManager.TriggerGuideForTest(104);
                else
                    GuideScriptManager.TriggerGuideForTest(107);
            }
            else if (_currentGuideSkillBtn == _btnSkill4.gameObject)
            {
                if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
                    GuideScriptManager.TriggerGuideForTest(105);
                else
                    GuideScriptManager.TriggerGuideForTest(108);
            }
            else
            {
                ShowGuideText(false);
            }
        }

        /// <summary>
        /// Maps other than the first guide map always allow a refresh. On the first guide map,
        /// refreshing is blocked while the stage is 0 or below. With the stage above 0 and no guide
        /// skill pending, waves 0, 1 and 2 each block once and raise monsterWave, so the fourth
        /// call returns true.
        /// </summary>
        public bool CanRefreshMonster()
        {
            if (!Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
            {
                return true;
            }
            if (_guideStage > 0)
            {
                if (monsterWave <= 2 && Singleton<GuideSkillOpen>.Instance.guideSkillId == -1)
                {
                    // Releasing through the press handler clears any held attack before the guide
                    // continues.
                    _btnAttack.onPress(_btnAttack.gameObject, false);
                    monsterWave++;
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Attack and skills 2 to 4 are checked against guide slots 0, 2, 3 and 4.
        /// </summary>
        private void ShowSkillBtn(bool value)
        {
            ShowSkillByGuide(_btnAttack, value, 0);

            ShowSkillByGuide(_btnSkill2, value, 2);
            ShowSkillByGuide(_btnSkill3, value, 3);
            ShowSkillByGuide(_btnSkill4, value, 4);
        }

        /// <summary>
        /// An open guide slot is always visible, enabled and unlocked. A closed slot follows value
        /// for visibility but is always disabled and shows its lock.
        /// </summary>
        private void ShowSkillByGuide(Button btnSkill, bool value, int index)
        {
            UISprite spr = btnSkill.gameObject.FindInChild<UISprite>("icon");
            GameObject lockObj = btnSkill.gameObject.FindChild("lock");
            if (Singleton<GuideSkillOpen>.Instance.IsSkillOpen(index))
            {
                btnSkill.SetActive(true);
                setAttackBtnEnable(btnSkill, true);
                if (lockObj != null)
                    lockObj.SetActive(false);
            }
            else
            {
                btnSkill.SetActive(value);
                setAttackBtnEnable(btnSkill, false);
                if (lockObj != null)
                    lockObj.SetActive(true);
            }
        }

        /// <summary>
        /// Enabled gives a white icon at full alpha. Disabled gives a dark gray (0.2) icon at half
        /// alpha and makes the button non-interactive.
        /// </summary>
        private void setAttackBtnEnable(Button btnSkill, bool value)
        {
            UISprite spr = btnSkill.gameObject.FindInChild<UISprite>("icon");
            if (value)
            {
                btnSkill.isEnabled = true;
                spr.color = Color.white;
                spr.alpha = 1;
            }
            else
            {
                btnSkill.isEnabled = false;
                spr.color = new Color(0.2f, 0.2f, 0.2f);
                spr.alpha = 0.5f;
            }
        }

        /// <summary>
        /// Set by ShowSkillGuide and read by the fly callbacks once the guide effect is ready.
        /// </summary>
        public GameObject _currentGuideSkillBtn;
        private UIAtlas _skillAtlas;

        private void CancelGuide()
        {
            _guideStage = 4;
        }

        /// <summary>
        /// Monster 900001 cancels the guide by setting stage 4 and returns false. Any stage of 4 or
        /// more also returns false, and every other case returns true.
        /// </summary>
        public bool CheckGuide(uint monid, ushort x, ushort y)
        {
            if (monid == 900001u)
            {
                CancelGuide();
                return false;
            }
            if (_guideStage  >= 4)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// On the first guide map with a stage below 2, guide script 100 is scheduled through
        /// vp_Timer, skill buttons are hidden, and stage and wave reset to 0. Otherwise the guide
        /// is switched off with stage -1. In that case buttons show only when this is not the first
        /// guide map, so a guide map at stage 3 keeps them hidden.
        /// </summary>
        public void SetGuideInfo()
        {
            if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId) && _guideStage < 2)
            {
                vp_Timer.In(0f, delegate()
                {
                    GuideScriptManager.TriggerGuideForTest(100);
                });
                ShowSkillBtn(false);
                _guideStage = 0;
                monsterWave = 0;
            }
            else
            {
                _guideStage = -1;
                monsterWave = 0;
                ShowGuideText(false);
                ShowSkillBtn(!Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId));
            }
        }

        /// <summary>
        /// Forces a monster refresh on the first guide map when the guide is running, no monster is
        /// alive and some are waiting. Then it consumes any pending toShowSkill and lets
        /// GuideSkillOpen run its own check.
        /// </summary>
        public void CheckShowGuide()
        {
            if (_guideStage >= 0 && Singleton<MonsterMgr>.Instance.LiveMonsterNumber == 0 && Singleton<MapMode>.Instance.waitMonList.Count > 0 && Singleton<GuideModel>.Instance.IsFirstGuideMap(MapParser.Instance.MapId))
            {
                Singleton<MapControl>.Instance.RefreshMonster();
            }
            if (toShowSkill>=0)
            {
                ShowSkillGuide(toShowSkill);
                toShowSkill = -1;
            }
            Singleton<GuideSkillOpen>.Instance.CheckShowGuide();
        }

        public void ResetGuide()
        {
            monsterWave = 0;
            toShowSkill = -1;
        }

        /// <summary>
        /// True when the player is within 1.3 units of any point in the list; an empty list gives
        /// false.
        /// </summary>
        private bool CheckPos(List<Vector3> pos)
        {
            for (int i = 0; i < pos.Count; i++)
            {
                if (Vector3.Distance(AppMap.Instance.me.gameObject.transform.position, pos[i]) < 1.3f)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes to BattleView's shared guide text. The default content empties the desc label.
        /// </summary>
        private void ShowGuideText(bool value, string content = "")
        {
            Singleton<BattleView>.Instance.guideText.SetActive(value);
            Singleton<BattleView>.Instance.guideText.FindInChild<UILabel>("desc").text = content;
        }
        #endregion

        private float timer = 0;
        private int monsterWave;
        private bool isSummon;

        /// <summary>
        /// Checks run in order: input disabled, slot unusable (slot 0 reads _canUse[4]), charm,
        /// battle stopped and safe zone. If all pass, team follow stops and skillGroup[useIndex] is
        /// requested. The use is logged and an effect plays at the button. For example, useIndex 3
        /// requests skillGroup[3] with the effect at _btnSkill3.
        /// </summary>
        private void CallSkill(GameObject go, int useIndex)
        {
            if (MapMode.DisableInput)
            {
                return ;
            }
            if (!_canUse[useIndex == 0 ? 4 : useIndex])
            {
                return;
            }
            if (MeVo.instance.IsCharm())
            {
                return;
            }

            if (Singleton<BattleView>.Instance.Stop)
            {
                return;
            }

            if (CheckSafe())
            {
                return;
            }

            MeVo.instance.StopTeamFollowState();
            AppMap.Instance.me.RequestUseSkill(skillGroup[useIndex], 0);
            StatisLog.MeStartSkill(useIndex);

            Vector3 refPos;

            switch (useIndex)
            {
                case 1:
                    refPos = this._btnSkill1.transform.position;
                    break;

                case 2:
                    refPos = this._btnSkill2.transform.position;
                    break;

                case 3:
                    refPos = this._btnSkill3.transform.position;
                    break;

                case 4:
                    refPos = this._btnSkill4.transform.position;
                    break;

                case 5:
                    refPos = this._btnSkill5.transform.position;
                    break;

                case 6:
                    refPos = this._btnSkill6.transform.position;
                    break;

                default:
                    refPos = this._btnSkill1.transform.position;
                    break;
            }

            EffectMgr.Instance.CreateUIEffect("30071", refPos);
            // The attack role is set everywhere except boss and ZorkDoorBoss maps.
            if(!MapParser.Instance.IsBossMap && !MapParser.Instance.IsZorkDoorBoss)
                AppMap.Instance.me.SetAttackRole();
        }

        private void CallSkillChange(GameObject go, int skillType)
        {
            if (MapMode.DisableInput)
            {
                return;
            }
            if (MeVo.instance.IsCharm())
            {
                return;
            }

            if (Singleton<BattleView>.Instance.Stop)
            {
                return;
            }

            if (CheckSafe())
            {
                return;
            }
        }

        /// <summary>
        /// A true result blocks the action. It is always true when the player or its object is
        /// gone, and always false on city maps. A player who cannot walk is judged by the tile at
        /// their last tile coordinates, with no message. A walking player in a safe zone gets an
        /// error message.
        /// </summary>
        private bool CheckSafe()
        {
            if (AppMap.Instance.me == null || !AppMap.Instance.me.gameObject) return true;

            if (MapControl.isCityMap)
                return false;

            bool isSafe = AppMap.Instance.me.IsSafe;
            bool canWalk = AppMap.Instance.me.CanWalk;

            if (!canWalk)
            {
                isSafe = MapParser.Instance.IsSafeTile(AppMap.Instance.me.LastTx, AppMap.Instance.me.LastTy);
            }
            else if (isSafe)
            {
                MessageManager.ShowError(LanguageManager.GetWord("BattleSkillsView_300"));
            }

            return isSafe;
        }

        private void CallTrumpSkill(uint petId)
        {
            if (MapMode.DisableInput)
            {
                return;
            }
            if (Singleton<BattleView>.Instance.Stop)
            {
                return;
            }

            if (CheckSafe())
            {
                return;
            }
        }

        /// <summary>
        /// Turns an active view off and on again, so its components receive Unity's disable and
        /// enable callbacks.
        /// </summary>
        public void ReShow()
        {
            if (this.view && this.view.activeSelf)
            {
                this.view.SetActive(false);
                this.view.SetActive(true);
            }
        }

        /// <summary>
        /// Issues a single attack through UseDefAtt, unless input is disabled, in which case the
        /// held attack is cleared instead.
        /// </summary>
        private void OnClickAttack(GameObject go)
        {
            if (MapMode.DisableInput)
            {
                _isAttack = false;
                return;
            }
            UseDefAtt();
        }

        /// <summary>
        /// Press sets the held-attack flag to true and release sets it to false. Each gate failure
        /// forces it to false, so a blocked press never starts repeating attacks.
        /// </summary>
        private void CallAttack(GameObject go, bool flag)
        {
            if (MapMode.DisableInput)
            {
                _isAttack = false;
                return;
            }
            if (!RoleMode.AllowControlSelf)
            {
                _isAttack = false;
                return;
            }

            if (MeVo.instance.IsCharm())
            {
                _isAttack = false;
                return;
            }

            if (CheckSafe())
            {
                _isAttack = false;
                return;
            }
            _isAttack = flag;
        }

        /// <summary>
        /// Only slots below 2 are drawn. Job 2 only shows slot 1 and job 3 only shows slot 0. Every
        /// outer marker is shown, and inner fills cover steps 0 to position; position 1, for
        /// example, fills steps 0 and 1 and leaves step 2 empty. Reaching position 2 hides the slot
        /// after 0.5 seconds.
        /// </summary>
        public void ShowSkillUsedTag(int skillPosition, int position)
        {
            if (this.view == null || !this.view.activeSelf || skillPosition >= _skillUsedTagWai.Length)
                return;

            if (MeVo.instance.job == 2 && skillPosition != 1)
                return;

            if (MeVo.instance.job == 3 && skillPosition != 0)
                return;

            for (int i = 0; i <= position; i++)
            {
                //技能状态
                this._skillUsedTagWai[skillPosition][i].SetActive(true);
                this._skillUsedTagNei[skillPosition][i].SetActive(true);
            }
            for (int i = position + 1; i < SkillUsedTagSubSize; i++)
            {
                _skillUsedTagWai[skillPosition][i].SetActive(true);
                _skillUsedTagNei[skillPosition][i].SetActive(false);
            }

            if (position == 2)
            {
                vp_Timer.In(.5f, () => { this.HideSkillUsedTag(skillPosition); });
            }
        }

        /// <summary>
        /// Hides only the outer markers. The inner used objects sit under them in the hierarchy, so
        /// they disappear with them.
        /// </summary>
        public void HideSkillUsedTag(int skillPosition)
        {
            if (this.view == null || !this.view.activeSelf || skillPosition >= _skillUsedTagWai.Length)
                return;

            var list = _skillUsedTagWai[skillPosition];

            for (int i = 0; i < list.Length; i++)
            {
                list[i].SetActive(false);
            }
        }
    }
}
