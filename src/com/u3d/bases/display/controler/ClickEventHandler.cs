/*
 * Static hub for the local character's map interactions. Update is polled to check whether the
 * character stands on a transfer point. Depending on that point's configured type, it requests a
 * scene change or a star maze portal. It also starts or ends goddess-light prayer as the character
 * enters or leaves the area. hitCallback dispatches a clicked display by its Type code to dialogs,
 * requests and confirmations. SaveClicker, GetClicker, Call() and IsHit share one pending clicked
 * display. hitMapPoint latches so a transfer point fires once until the character leaves it. All
 * state is static and shared by every caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Assets.Scripts.com.game.utils.Tile;

using com.game;
using com.game.manager;
using com.game.utils;
using com.game.data;
using com.game.vo;
using com.u3d.bases.display.character;
using com.game.module.map;
using com.game.module.test;
using com.game.module.NpcDialog;
using com.game.consts;

using Com.Game.Module.Copy;
using com.game.Public.Message;
using com.game.module.fight.arpg;
using Com.Game.Module.Guild;
using Assets.Scripts.com.game.module.WaBao;
using com.game.Public.Confirm;

using Assets.Scripts.com.game.module.GodnessLight;
using Com.Game.Module.Role;
using Com.Game.Module.Chat;
using com.game.module.StarMaze;
using Assets.Scripts.com.game.consts;
using com.game.module.SystemData;
using Assets.Scripts.com.game.module;

namespace com.u3d.bases.display.controler
{
    internal class ClickEventHandler
    {

        public delegate void MapPointHitCallback();

        /// <summary>
        /// Display saved by SaveClicker for a later Call() or IsHit; null means none is pending.
        /// </summary>
        private static BaseDisplay _display;

        /// <summary>
        /// Latched true once a transfer point fires, so Update does not fire it again every frame
        /// while the character stands on it.
        /// </summary>
        private static bool hitMapPoint;
        /// <summary>
        /// Callback given to HitCopyMapPoint and run by openCopyPoint after the scene change
        /// request; replaced on the next HitCopyMapPoint call.
        /// </summary>
        private static MapPointHitCallback mapPointHitCallBack;

        /// <summary>
        /// Standing timer for a transfer point, growing by 2 per second; at 3, which is 1.5 s,
        /// Update opens the point regardless of direction.
        /// </summary>
        private static float time;
        private static float VpTime = 0;

        /// <summary>
        /// Transfer point currently under the character, cached so the target map name is only
        /// looked up when it changes.
        /// </summary>
        private static MapTransferVo curTransferVO;
        private static SysTransPosVo currHitTransferPosVO;
        private static string curTransterMapName = null;

        /// <summary>
        /// Lets the kill-all-monsters message show once; re-armed when HitCopyMapPoint returns
        /// early on its direction check.
        /// </summary>
        private static bool canBeTriggered = true;

        public ClickEventHandler()
        {

        }

        /// <summary>
        /// Dispatches the display saved by SaveClicker, then clears it so it is handled once.
        /// </summary>
        public static void Call()
        {
            hitCallback( _display );
            _display = null;
        }

        /// <summary>
        /// Drops any saved display first, so a direct click replaces a pending one.
        /// </summary>
        public static void Call(BaseDisplay bd)
        {
            _display = null;
            hitCallback(bd);
        }

        public static void PickDropthing()
        {
            IList<BaseDisplay>  list =    AppMap.Instance.ObjectList;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                BaseDisplay display = list[i];
            }
        }


     

        public static bool HitMapPoint
        {
            set { hitMapPoint = value; }
            get { return hitMapPoint; }
        }

        public static string TransferMapName()
        {
            return curTransterMapName;
        }

        /// <summary>
        /// Does nothing while the scene is changing or before the local character exists.
        /// </summary>
        public static void Update()
        {
            if (Singleton<MapMode>.Instance.IsChangingScene) return;  // 在切换场景
            if (null == AppMap.Instance.me) return;

            MapTransferVo transferVo = AppMap.Instance.CheckTransformPos(AppMap.Instance.me.Position);

            // The name becomes null when the character is off a transfer point or the target map
            // has no config entry.
            if (curTransferVO != transferVo)
            {
                curTransferVO = transferVo;
                if (null != curTransferVO)
                {
                    SysMapVo vo = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)transferVo.tar_Map);
                    if (null != vo) { curTransterMapName = vo.name; }
                    else { curTransterMapName = null; }
                }
                else { curTransterMapName = null; }

            }

            // Example: with deltaTime 0.02 each frame adds 0.04, so after about 75 frames time
            // reaches 3 and the point opens, except on Babel tower maps; time resets either way,
            // so this repeats every 1.5 s while standing there.
            if (transferVo != null)
            {
                time += Time.deltaTime * 2;
                if (time>=3)
                {
                    if (!MapParser.Instance.IsBabelTower)
                        openCopyPoint(transferVo);
                    time = 0;
                }

                SysTransPosVo tp = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)transferVo.id);
                if (null != tp)
                {
                    currHitTransferPosVO = tp;

                    // Types 1 and 2 go through HitCopyMapPoint, which may refuse. Type 4 fires
                    // only when the maze has no position (Pos 0) or sub_type matches it. Any other
                    // type clears the latch and the stored point.
                    if (tp.type == 2 || tp.type == 1)
                    {
                        if (!hitMapPoint)
                        {
                            hitMapPoint = HitCopyMapPoint(transferVo);
                        }
                    }
                    else if (tp.type == 4)
                    {
                        if(!hitMapPoint)
                        {
                            if (StarMazeMode.Instance.Pos == 0 || tp.sub_type == StarMazeMode.Instance.Pos)
                            {
                                hitMapPoint = HitStarMazePoint(tp.sub_type);
                            }
                        }
                    }
                    else if (!(CopyMode.Instance.IsRunOpenCopy == true && tp.type == 1))
                    {
                        hitMapPoint = false; currHitTransferPosVO = null;
                    }
                }
            }
            else
            {
                // Leaving the points resets the timer only if a point was stored; the latch is
                // cleared in every case.
                if(currHitTransferPosVO != null)
                {
                    time = 0;
                    currHitTransferPosVO = null;
                   
                }
                hitMapPoint = false;
            }
       
            {
                // Runs on every Update. While the event is on and the level is high enough, prayer
                // starts inside the area if blessing has not begun. Normal type also needs
                // remaining bless time; Special does not. Leaving the area while blessing ends
                // prayer.
                GoddessLightMode mode = Singleton<GoddessLightMode>.Instance;
                if (mode.IsBegin()&&mode.IsEnoughLv())
                {
                    if (mode.IsInArea())
                    {
                        if (!mode.IsBlessBegin())
                        {
                            if (mode.type == GoddessLightMode.Type.Normal)
                            {
                                if (mode.HasLeftBlessTime())
                                {
                                    Singleton<GoddessLightControl>.Instance.BeginPray();
                                }
                            }
                            else if (mode.type == GoddessLightMode.Type.Special)
                            {
                                Singleton<GoddessLightControl>.Instance.BeginPray();
                            }
                        }
                    }
                    else
                    {
                        if (mode.IsBlessBegin())
                        {
                            Singleton<GoddessLightControl>.Instance.EndPray();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 挑战星空迷宫副本
        /// </summary>
        /// <param name="subType"></param>
        public static bool HitStarMazePoint(int subType)
        {
            // Always returns true, so Update latches hitMapPoint after one portal request.
            Singleton<StarMazeControl>.Instance.ReqStarMazeEnterPortal(subType);
            return true;
        }

        /// <summary>
        /// 副本入口
        /// </summary>
        /// <param name="transferVo"></param>
        /// <param name="callBack"></param>
        /// <returns>是否触发</returns>
        public static bool HitCopyMapPoint(MapTransferVo transferVo, MapPointHitCallback callBack = null)
        {
            // Outside team dungeon maps, the entrance triggers only while the operate direction is
            // 1; otherwise it re-arms the message and returns false.
            if (AppMap.Instance.me.GetOperateDirect() != 1 && false == MapParser.Instance.IsDungeonTeamMap)
            {
                canBeTriggered = true;
                return false;
            }
            // Restarts the 1.5 s standing timer in Update so it does not fire straight after this
            // entry.
            time = 0;
            // On team dungeon maps, direction is ignored but the kill count must equal MonsterNum;
            // the refusal message shows only while canBeTriggered is set.
            if (MapParser.Instance.IsDungeonTeamMap && MapMode.Instance.killNum != MapParser.Instance.MonsterNum)
            {
                if (canBeTriggered)
                {
                    MessageManager.Show("需要剿灭所有怪物", MessageManager.ShowType.NORMAL);
                    canBeTriggered = false;
                }
                return false;
            }
            // A null argument clears any earlier callback; it is stored before openCopyPoint so it
            // runs after the scene change request.
            mapPointHitCallBack = callBack;
            openCopyPoint(transferVo);
            return true;
        }

        /// <summary>
        /// True means NGUI has a hovered object, which JoysticControler treats as the pointer being
        /// over UI.
        /// </summary>
        public static bool monseClickEnable() 
        {
            if(UICamera.hoveredObject )
            {
                return true;
            }
            return false;
        }

        private static void openCopyPoint(MapTransferVo transferVo)
        {
            MapControl.Instance.changeSceneByTransPoint(transferVo);
            if (mapPointHitCallBack != null)
            {
                // 回掉点击事件，在逻辑模块卸载这个回掉事件
                mapPointHitCallBack();
            }
        }

        #region 点击回调

        

        /// <summary>
        /// Selects by display.Type; types not listed are ignored, and the display is dereferenced
        /// without a null check.
        /// </summary>
        public static void hitCallback(BaseDisplay display)
        {
            // 之前这些点击事件都放在点击的地方，后重构为本函数集中处理
            switch (display.Type)
            {
                // 点击传送点
                // 先处理点击事件，再判断是否传送
                case 500:
                    {
                        // 点击传送点
                        MapTransferVo transferVo = MapParser.Instance.mapDataVo.getTransferVoById((int)display.GetVo().Id);
                        
                        // Any transfer click hides other heads, but only points whose config type
                        // is 2 are entered, and they still pass HitCopyMapPoint's direction and
                        // kill checks.
                        com.game.data.SysTransPosVo vo = null != transferVo ? BaseDataMgr.instance.GetDataById<com.game.data.SysTransPosVo>((uint)transferVo.id) : null;

                        DamageCheck.Instance.ShowOtherHead = false ;

                        if (null != transferVo && null != vo && 2 == vo.type)
                        {
                            HitCopyMapPoint(transferVo);
                        }
                    }
                    break;
                // 点击npc
                case 200:
                    {
                        // 检查npc是否有任务
                        ulong npcid = display.GetVo().Id;
                        // Static NPCs are registered with server id 0 and source 200, their task
                        // info is cleared, and the dialog opens.
                        Singleton<NpcDialogModel>.Instance.SetCurNpc( (uint)npcid, 0u, 200 );
                        (display as NpcDisplay).SetTaskInfo(0);

                        Singleton<NpcDialogView>.Instance.OpenView();
                    }
                    break;
                // 点击服务器NPC
                case 201:
                    {
                        // An invasion NPC is refused while its state is 1 or its cooldown end is
                        // after the server timestamp.
                        ServerNpcDisplay snpc = AppMap.Instance.GetServerNpc(display.GetVo().Id.ToString());
                        // 虚空入侵怪检查
                        if (snpc.isInvasionNpc)
                        {
                            if (snpc.Invasionstate == 1)
                            {
                                MessageManager.Show("该怪物正在被挑战中", MessageManager.ShowType.NORMAL);
                                break;
                            }
                            if (snpc.cdEndTime > ServerTime.Instance.Timestamp)
                            {
                                MessageManager.Show("虚空入侵活动冷却中", MessageManager.ShowType.NORMAL);
                                break;
                            }
                        }
                        else
                        {
                            // 强盗
                            if (MapParser.Instance.IsGuildMap && GuildMode.Instance.RobberIsOpen &&
                                snpc.Invasionstate == 1)
                            {
                                MessageManager.Show("该强盗正在被挑战中", MessageManager.ShowType.NORMAL);
                                break;
                            }

                            // 服务器npc处理
                            uint tmpNpcId = (display.GetVo() as NpcVo).NpcId;

                            // NPC ids in the digger list open the mystical view; others open the
                            // dialog with both the config id and the server id.
                            if(DiggerModle.list_NpcId.Contains((int)tmpNpcId))
                            {
                                Singleton<MysticalFBView>.Instance.OpenView(display);
                            }
                            else
                            {
                                Singleton<NpcDialogModel>.Instance.SetCurNpc(tmpNpcId, (uint)display.GetVo().Id, 201);
                                Singleton<NpcDialogView>.Instance.ServerNpcId = (uint)display.GetVo().Id;

                                Singleton<NpcDialogView>.Instance.OpenView();
                            }
                        }
                    }
                    break;
                // 点击其他玩家
                case 100:
                    {
                        PlayerVo vo = (display.GetVo() as PlayerVo);
                        // Other players open the info alert; clicking the player's own character
                        // only logs a warning.
                        if( vo.Id != MeVo.instance.Id)
                        {
                            Singleton<SeeOtherInfoAlert>.Instance.OpenView(vo);
                        }
                        else if (vo.Id == MeVo.instance.Id) 
                        {
                            Debug.LogWarning("click me");
                        }
                    }
                    break;
                // 点击掉落物
                case 400:
                    {
                        MonsterVo vo = display.GetVo() as MonsterVo;
                        ulong id = Convert.ToUInt64( display.GetVo().Id);

                        // Only the two monster ids below do anything; any other id is ignored.
                        switch (vo.monsterId)
                        {
                            // 宝箱
                            case 980001:
                                {
                                    Singleton<DiggerModle>.Instance.Request67_3((uint)id);
                                    break;
                                }
                            // 保险箱
                            case 980002:
                                {
                                    // The player's own box is requested directly; anyone else's
                                    // first shows a confirm with the price and reward.
                                    if(id == Singleton<DiggerModle>.Instance.myBoxId)
                                    {
                                        Singleton<DiggerModle>.Instance.Request67_6((uint)id);
                                    }
                                    else
                                    {
                                        SysMonsterVo monsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(980002);
                                        SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4900);
                                        // rewards[0] is passed to GetNameColor for the name and
                                        // color, and rewards[1] is shown as the count in the
                                        // message.
                                        int[] rewards = StringUtils.GetArrayStringToInt(monsterVo.goods_normal);
                                        string name;
                                        string color;
                                        GoodsConst.GetNameColor((uint)rewards[0], out name, out color);

                                        // Clamped at 0; e.g. a limit of 3 with 5 already used
                                        // shows 0 rather than -2.
                                        int num = Singleton<DiggerModle>.Instance.doubleLimitTimes - Singleton<DiggerModle>.Instance.boxTimes;
                                        if(num<0)
                                        {
                                            num = 0;
                                        }

                                        ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("ClickEventHandler_100"),
                                                                                            priceVo.diam[0],rewards[1],name,
                                                                                            Singleton<DiggerModle>.Instance.doubleLimitTimes,
                                                                                            num),
                                                                               "DIGGER_BOX",
                                                                               delegate
                                        {
                                            // Confirming sends the same request as the own-box
                                            // path, with id captured by the closure.
                                            Singleton<DiggerModle>.Instance.Request67_6((uint)id);
                                        });

                                    }
                                    break;
                                }
                        }
                    }
                    break;
                case 900:
                    {
                        // Opens a UI guide by a fixed id.
                        UIGuideConst.openByUIGuideID(215, null);
                    }
                    break;
            }
        }
        #endregion

        #region 定义方法

        /// <summary>
        /// 保存点击物体
        /// </summary>
        /// <param name="clicker"></param>
        public static void SaveClicker(BaseDisplay clicker)
        {
            // A null argument leaves the saved display unchanged; RemoveClicker is what clears it.
            if (null == clicker)
                return;
            _display = clicker;
        }

        /// <summary>
        /// 获取点击的物体
        /// </summary>
        /// <returns></returns>
        public static BaseDisplay GetClicker()
        {
            return _display;
        }

        /// <summary>
        /// 清除点击物体
        /// </summary>
        public static void RemoveClicker()
        {
            _display = null;
        }

        /// <summary>
        /// 是否可以点击
        /// </summary>
        /// <param name="display"></param>
        /// <returns></returns>
        public static bool IsHit(BaseDisplay display = null)
        {
            // Checks the argument if given, otherwise the saved display; false when both are null.
            if (null == _display && null == display)
                return false;
            if (null == display)
                display = _display;

            Transform meTrans = AppMap.Instance.me.transform;
            Transform destTrans = display.transform;

            // Unity's overloaded bool test also rejects destroyed transforms.
            if (!meTrans || !destTrans) return false;

            ushort myTx, myTy;
            AppMap.Instance.me.GetTilePos(out myTx, out myTy);
            ushort dtX, dtY;
            display.GetTilePos(out dtX, out dtY);
            // Example: an NPC at tile (20,10) with the character at (26,12) gives |dx| 6 ≤ 7 and
            // |dy| 2 ≤ 3, so true; any other display there fails because 6 > 3. The vertical limit
            // is 3 for all.
            int range = (display is NpcDisplay) ?  7 :  3;

            if (Mathf.Abs(dtX - myTx) > range)
                return false;
            if (Mathf.Abs(dtY - myTy) > 3)
                return false;
            return true;
        }

        #endregion // 定义方法

    }
}
