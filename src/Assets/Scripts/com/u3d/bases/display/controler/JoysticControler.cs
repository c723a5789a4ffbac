/*
 * Turns player input into movement and actions for the local character each frame. A joystick
 * vector stored by UpdateJoystick takes priority; only while it is zero are the keyboard axes,
 * jump and desktop hotkeys read. Update also reports the character's tile to the server at most
 * once per sendInterval when the map asks for sync. It runs mouse handling: vertical swipes mount
 * or dismount, and left clicks are raycast and routed to ClickEventHandler, auto-pathing or ground
 * double-click detection. Once all direction input is released after a direction move, it stops
 * the character; isMoveByDirect links the first move step, the later steps and that release.
 */
using System;
using UnityEngine;
using com.game.manager;
using com.game.module;
using com.game.module.test;
using com.game.utils;
using com.game.module.map;
using com.u3d.bases.debug;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.game.module.fight.arpg;
using com.game.Public.Message;
using com.game.Public;
using com.game;
using com.game.module.Guide;
using com.game.autoroad;
using Assets.Scripts.com.game.manager;
using Assets.Scripts.com.game.utils;
using com.game.module.main;
using com.game.module.Role;
using Com.Game.Module.Chat;
namespace Assets.Scripts.com.u3d.bases.display.controler
{
    public class JoysticControler : BaseControler
    {
        /// <summary>
        /// Latest joystick vector; Vector2.zero means the joystick is idle and keyboard input is
        /// read instead.
        /// </summary>
        private Vector2 v = Vector2.zero;
        /// <summary>
        /// Normalized keyboard direction from the last keyboard read, zero when no axis is held;
        /// together with v it decides when movement is stopped.
        /// </summary>
        private Vector2 MoveDirAngle = Vector2.zero;
        /// <summary>
        /// Seconds accumulated since the last position report; reset to 0 whenever it reaches
        /// sendInterval.
        /// </summary>
        private float syncTime = 0;
        public const float sendInterval = 0.25f;
        /// <summary>
        /// Time.realtimeSinceStartup value before which the Jump axis is not sampled again.
        /// </summary>
        private float checkJumpTime = 0;
        /// <summary>
        /// Tile coordinates last sent to the server, so an unchanged tile is not sent again.
        /// </summary>
        private ushort meTx;
        private ushort meTy;

        /// <summary>
        /// Set once a direction move is issued; cleared in Update when joystick and keyboard
        /// directions are both zero, which is when the character is stopped.
        /// </summary>
        private bool isMoveByDirect = false;

        /// <summary>
        /// Mouse press and release screen positions, compared in MouseClickCheck to detect vertical
        /// swipes.
        /// </summary>
        private Vector3 startPos;
        private Vector3 EndPos;

        public JoysticControler(ActionDisplay display) : base(display)
        {

        }

        /// <summary>
        /// Stores the vector for the next Update; passing Vector2.zero hands control back to the
        /// keyboard.
        /// </summary>
        public void UpdateJoystick(Vector2 v)
        {
            this.v = v;
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
            // needSyn ends up true only on frames where the map needs sync and at least 0.25 s has
            // built up; at 60 fps that is roughly every 15th or 16th frame.
            Boolean needSyn = MapParser.Instance.NeedSyn;
            if (needSyn)
            {
                syncTime += deltaTime;
                needSyn = syncTime >= sendInterval;
                if (needSyn)
                {
                    syncTime = 0;
                }
            }

            // The tile is reported only when the character can walk and its tile differs from the
            // last one sent.
            if (needSyn && display.CanWalk)
            {
                if (meTx != display.LastTx || meTy != display.LastTy)
                {
                    meTx = display.LastTx;
                    meTy = display.LastTy;

                    MapMode.Instance.SendRolePoint(display.LastTx, display.LastTy);
                }
            }

            //新主角摇杆操作
            if (v != Vector2.zero)
            {
                // The joystick wins: keyboard movement, jump and hotkeys are skipped entirely
                // while v is non-zero.
                MoveByDirect(VectorUtils.GetDirectByVector2(v), needSyn);
            }
            else
            {
                KeyBoardControl(display, needSyn);
            }

            //鼠标点地跑
            MouseClickCheck();

            // Release handling runs once per move, on the first frame both directions are zero,
            // because it clears isMoveByDirect; tips are hidden either way, but StopMove only
            // happens if CanOperate(false) allows it.
            if (v == Vector2.zero && MoveDirAngle == Vector2.zero && isMoveByDirect)
            {
                isMoveByDirect = false;

                MeDisplay me = display as MeDisplay;

                me.ShowTips = false;

                if (me.CanOperate(false))
                {
                    display.StopMove();
                }
            }
        }

        private void KeyBoardControl(ActionDisplay display, Boolean needSyn)
        {
            // While chat is open, Up recalls the last sent message and Return sends; unless
            // PopState is true the method then returns, so typing does not move the character.
            if (Singleton<ChatView>.Instance.IsOpened)
            {
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    Singleton<ChatView>.Instance.SetLastSendMsg();
                }
                if (Input.GetKeyDown(KeyCode.Return))
                {
                    Singleton<ChatView>.Instance.SendMsgOnClick(null);
                }
                if (!Singleton<ChatView>.Instance.PopState)
                {
                    return;
                }
            }
            MeDisplay me = display as MeDisplay;
            if (me.IsCatchingBlood)
            {
                return;
            }
            float moveH = Input.GetAxis("Horizontal");
            float moveV = Input.GetAxis("Vertical");
            float jump = 0;
            // Jump is sampled at most once every 0.12 s of real time; frames in between see jump
            // as 0, so holding the key gives spaced jump requests.
            if (Time.realtimeSinceStartup > checkJumpTime)
            {
                jump = Input.GetAxis("Jump");
                checkJumpTime = Time.realtimeSinceStartup + 0.12f;
            }
            // Example: moveH = 1 and moveV = 1 normalize to about (0.707, 0.707) before
            // VectorUtils turns the vector into a direction.
            if (moveH != 0 || moveV != 0)
            {
                MoveDirAngle.x = moveH;
                MoveDirAngle.y = moveV;
                MoveDirAngle = MoveDirAngle.normalized;
            }
            else
            {
                MoveDirAngle = Vector2.zero;
            }
            if (MoveDirAngle != Vector2.zero)
            {
                MoveByDirect(VectorUtils.GetDirectByVector2(MoveDirAngle), needSyn);
            }
            if (jump != 0 && me.CanOperate(true))
            {
                me.Jump();
            }

            // Hotkeys are read only on the listed editor, Windows and web player platforms.
            if (Application.platform == RuntimePlatform.WindowsEditor ||
                Application.platform == RuntimePlatform.OSXEditor ||
                Application.platform == RuntimePlatform.WindowsPlayer ||
                Application.platform == RuntimePlatform.WindowsWebPlayer)
            {
                // The U, I, O and K keys use positions 1, 2, 3 and 0 of this skill group.
                uint[] ids = MainView.Instance.skillView.GetSkillGroup();

                // P toggles quality between all and none, marking the change as manual only when
                // switching to all.
                if (Input.GetKeyDown(KeyCode.P))
                {
                    if(QualityMgr.Q == Quality.all)
                    {
                        QualityMgr.ChangeQuality(Quality.none);
                        QualityMgr.IsManual = false;
                    }
                    else
                    {
                        QualityMgr.ChangeQuality(Quality.all);
                        QualityMgr.IsManual = true;
                    }
                }


                // The else-if chain acts on at most one of J, Q, K, U, I, O per frame, in that
                // order; every key except Q turns half AI off first.
                if (Input.GetKeyDown(KeyCode.J))
                {
                    me.SetHalfAi(false);

                    me.AddCommonAttack(); //普通攻击
                }
                else if (Input.GetKeyDown(KeyCode.Q))
                {
                    me.Sprint();
                }
                else if (Input.GetKeyDown(KeyCode.K))
                {
                    me.SetHalfAi(false);

                    me.RequestUseSkill(ids[0]);

                    me.transform.parent = null;

                    GameObject.DontDestroyOnLoad(me.gameObject);
                }
                else if (Input.GetKeyDown(KeyCode.U))
                {
                    me.SetHalfAi(false);

                    me.RequestUseSkill(ids[1]);
                }
                else if (Input.GetKeyDown(KeyCode.I))
                {
                    me.SetHalfAi(false);

                    me.RequestUseSkill(ids[2]); 
                }
                else if (Input.GetKeyDown(KeyCode.O))
                {
                    me.SetHalfAi(false);

                    me.RequestUseSkill(ids[3]);
                }
            }
        }

        /// <summary>
        /// The CanOperate argument is true only for the first step of a move; isMoveByDirect is set
        /// even when the move is refused, so later steps are checked with false.
        /// </summary>
        private void MoveByDirect(int direct, Boolean needSyn)
        {
            MeDisplay me = display as MeDisplay;

            if (me.CanOperate(!isMoveByDirect))
            {
                me.MoveByDirect(direct, needSyn);
            }

            isMoveByDirect = true;
        }

        /// <summary>
        /// Reports the current input direction without moving: the joystick first, then the
        /// keyboard axes, 0 when neither is held; it also overwrites MoveDirAngle just as
        /// KeyBoardControl does.
        /// </summary>
        public int GetOperateDirect()
        {
            if (v != Vector2.zero)
            {
                return VectorUtils.GetDirectByVector2(v);
            }
            float moveX = Input.GetAxis("Horizontal");
            float moveZ = Input.GetAxis("Vertical");
            if (moveX != 0 || moveZ != 0)
            {
                MoveDirAngle.x = moveX;
                MoveDirAngle.y = moveZ;
                MoveDirAngle = MoveDirAngle.normalized;
                return VectorUtils.GetDirectByVector2(MoveDirAngle);
            }
            else
            {
                MoveDirAngle = Vector2.zero;
            }
            return 0;
        }

        private void MouseClickCheck()
        {
            // Every left-button release, even over UI, loads a click effect that
            // EffectCreateCallBack places at the cursor.
            if (Input.GetMouseButtonUp(0))
            {
                Vector3 point = MyCamera.Instance.UiCamera.ScreenToWorldPoint(Input.mousePosition);
                            BatchLoader.LoadUnit("Effect/UI/"+10005+".assetbundle", null, EffectCreateCallBack,Priority.View);
            }
            if (UICamera.isOverUI)
            {
                return;
            }
            // monseClickEnable is true while NGUI reports a hovered object, so swipe detection
            // runs only when nothing is hovered.
            if (! ClickEventHandler.monseClickEnable())
            {
                if (Input.GetMouseButtonDown(0))
                {
                    startPos = Input.mousePosition;
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    EndPos = Input.mousePosition;

                    // Screen y grows upward. Example: press at y 200 and release at y 320 gives
                    // +120, so the character mounts; release at y 90 gives -110, so it dismounts;
                    // anything between does neither.
                    if (EndPos.y - startPos.y >= 100)   //上拉
                    {
                        Singleton<MountMode>.Instance.MountRide();
                    }   
                    else if (EndPos.y - startPos.y <= -100)                                                   //下拉
                    {
                        Singleton<MountMode>.Instance.MountDown();
                    }  
                }
            }

            // The same release also counts as a world click, raycast from the main camera.
            if (!ClickEventHandler.monseClickEnable() && Input.GetMouseButtonUp(0))
            {
                if (ReferenceEquals(Camera.main, null))
                {
                    return;
                }
          
             //鼠标左键点击 移动角色

                    RaycastHit hit;
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);           
                    if (Physics.Raycast(ray, out hit))
                    {
                        Transform hitObject = hit.transform;
                        string name = hitObject.name;
                        // The display is looked up from the hit collider's parent; for a hit named
                        // mountBox, one level higher still.
                        hitObject = hitObject.parent;       //角色除了男主  包含衣存都在一个空节点下
                         if( name == "mountBox")
                        {
                            if(hitObject != null)
                            hitObject = hitObject.parent;
                        }
                        // No display clears nothing already saved and counts as a ground click;
                        // roles and monsters go to ClickEventHandler.Call, NPCs start
                        // auto-pathing, and any other display counts as a ground click.
                        BaseDisplay hitDisplay = hitObject != null ? AppMap.Instance.GetDisplayByTransform(hitObject) : null;
                        if (hitDisplay==null)
                        {
                                 ClickEventHandler.SaveClicker(null);
                                 DoClickGroundMove();
                        }
                        else if (hitDisplay is RoleDisplay || hitDisplay is MonsterDisplay)
                        {
                            ClickEventHandler.Call(hitDisplay);
                        }
                        else if (hitDisplay is NpcDisplay)
                        {
                            //寻路到该npc
                            AutoRoad.intance.moveTo(hitDisplay);
                        }
                        else
                        {
                            DoClickGroundMove();
                        }
                    }
                    else
                    {
                        //点击地板的时候 如果经验动画图标展开则收起
                        if (!Singleton<MainBottomRightView>.Instance.IsHideIcon && !Singleton<GuideModel>.Instance.IsInGuideMainIcon && !Singleton<GuideModel>.Instance.IsInButtonGuide)
                        {
                            // Collapses the bottom-right icons when they are expanded and no guide
                            // is pointing at them.
                            Singleton<MainBottomRightView>.Instance.reset();
                        }
                            DoClickGroundMove();
                    }//鼠标点到地板随便跑

            }
        }

        /// <summary>
        /// Puts the loaded effect at the cursor in UI-camera world space with z 0, moves it to the
        /// TopUI layer, and destroys it after 0.5 s if it still exists.
        /// </summary>
        private void EffectCreateCallBack(GameObject go, Texture texture, bool repTexture)
        {
            if (!go)
            {
                return;
            }
            Vector3 point = MyCamera.Instance.UiCamera.ScreenToWorldPoint(Input.mousePosition);
            go.transform.position = new Vector3(point.x, point.y, 0);         //设置特效
            NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
            vp_Timer.In(0.5f, ()=>
            {
                if(go)
                {
                    UnityEngine.GameObject.Destroy(go);
                }

            });
        }
        /// <summary>
        /// vp_Timer id of the pending double-click window; 0 means no timer is pending.
        /// </summary>
        private int doubleClickTime = 0;
        /// <summary>
        /// True during the 0.5 s window after a ground click.
        /// </summary>
        private bool isDoubleClick = false;

        private void ClearDoubleClickTime()
        {
            if(doubleClickTime != 0)
            {
                vp_Timer.CancelById(doubleClickTime);
                doubleClickTime = 0;
            }
        }

        /// <summary>
        /// Does not move anything itself; it only detects two ground clicks within 0.5 s. Example:
        /// a click at t = 0 opens the window, a click at t = 0.3 cancels the timer and turns half
        /// AI off, while a click at t = 0.7 would open a new window instead.
        /// </summary>
        private void DoClickGroundMove()
        {
            ClearDoubleClickTime();

            if(isDoubleClick)
            {
                (display as MeDisplay).SetHalfAi(false);
                isDoubleClick = false;
            }
            else
            {
                isDoubleClick = true;
                doubleClickTime = vp_Timer.In(0.5f, ()=>
                {
                    isDoubleClick = false;
                });  
            }           
        }
    }
}
