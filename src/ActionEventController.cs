/*
 * Keeps the body, head, hair, weapon, wing and mount Animation components of one displayed
 * character on the same action. PlayAnimation first checks the ARole transition table, then
 * ReallyPlay plays the body clip and makes every other part follow curAction. StopAction plays a
 * clip at a fixed fraction of its length, and LateUpdate halts the parts on the second frame after
 * that. ActionStateVo holds the stop request and the clip name each part really played.
 * tmpActionState is the value every transition check compares against, and clip names may gain the
 * job number or a ride variant before playing.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.utils;
using com.game;
using com.game.data;
using com.game.module.test;
using com.game.utils;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Copy;
using Proto;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class ActionEventController : MonoBehaviour
{
    /// <summary>
    /// Numeric state from ActionMgr.GetState for the last body clip played; it stays -1 until a
    /// clip with a known state plays, and it keeps its old value when a new clip has no entry.
    /// </summary>
    public int curActionState = -1;
    private float _speed = 1;
    public ARole aRole;
    public string curAction;
    public string CurRealAction;

    /// <summary>
    /// Combined with the display's sex by GameUtils.GetRideActionType to choose the ride clip set
    /// in AdjustMountAction.
    /// </summary>
    public int MountType = 0;
    public int WingRole = 1;

    /// <summary>
    /// Left-hand value of every CheckState comparison; SetState and ReallyPlayByTime change it.
    /// </summary>
    public int tmpActionState;

    public bool isStart = false;
    ActionDisplay display;
    /// <summary>
    /// Per-part clip speeds keyed "PART_action", created on the first speed change; GetAtionSpeed
    /// reads a missing entry as 1.
    /// </summary>
    Dictionary<string, float> animationSpeed;

    /// <summary>
    /// When false, PlayAnimation and CheckStateString do nothing, but ReallyPlay and StopAction
    /// still play clips.
    /// </summary>
    public bool AllowChangeAction { get; set; }

    Animation mount;

    public Animation MountAnimation
    {
        get { return mount; }
        set
        {
            // Only a real change of component calls OnAnimationUpdate; assigning the same
            // Animation again is skipped. Head, hair and body follow the same rule.
            if (mount != value)
            {
                mount = value;
                OnAnimationUpdate(PartType.MOUNT);
            }
        }
    }

    public Animation WingAnimation { get; set; }

    Animation body;

    Animation head;


    public Animation HeadAnimation
    {
        get { return head; }
        set
        {
            if (head != value)
            {
                head = value;
                OnAnimationUpdate(PartType.HEAD);
            }
        }
    }

    Animation hair;

    public Animation HairAnimation
    {
        get { return hair; }
        set
        {
            if (hair != value)
            {
                hair = value;
                OnAnimationUpdate(PartType.HAIR);
            }
        }
    }

    public Animation BodyAnimation
    {
        get { return body; }
        set
        {
            if (body != value)
            {
                body = value;
                OnAnimationUpdate(PartType.BODY);
            }
        }
    }

    void OnAnimationUpdate(PartType part)
    {
    }

    public Animation WeaponAnimation { get; set; }


    public void SetDisplay(ActionDisplay display)
    {
        this.display = display;
    }


    /// <summary>
    /// Only body, head and hair get the new speed; mount, wing and weapon keep theirs.
    /// </summary>
    public void ChangeActionSpeed(string action, float speed)
    {
        this.ChangeActionSpeed(action, PartType.BODY, speed);
        this.ChangeActionSpeed(action, PartType.HEAD, speed);
        this.ChangeActionSpeed(action, PartType.HAIR, speed);
    }

    /// <summary>
    /// Picks the part's component, skips parts that are not set, then changes the first clip that
    /// matches the plain or job-suffixed name and records the speed.
    /// </summary>
    private void ChangeActionSpeed(string action, PartType type, float speed, bool force = false)
    {
        Animation current = null;
        if (type == PartType.BODY)
        {
            current = this.BodyAnimation;
        }
        else if (type == PartType.HEAD)
        {
            current = this.HeadAnimation;
        }
        else if (type == PartType.MOUNT)
        {
            current = this.MountAnimation;
        }
        else if (type == PartType.HAIR)
        {
            current = this.HairAnimation;
        }

        if (current == null)
        {
            return;
        }

        // Example: the first call for "run" at speed 1 returns here, because a missing entry
        // already reads as 1.
        if (!force && GetAtionSpeed(action, type) == speed)
        {
            return;
        }

        string newClipName = this.ConvertActionByJob(action);
        // Matches either "attack1" or its job form such as "attack1_2"; only the first match
        // changes, and the speed is stored under the plain action name.
        foreach (AnimationState a in current)
        {
            if (a.name == action || a.name == newClipName)
            {
                a.speed = speed;
                // 存储每个action的播放速度，用于界面action可能重新播放的情况而需要重置播放
                if (animationSpeed == null)
                {
                    animationSpeed = new Dictionary<string, float>();
                }

                // Gives "BODY_run"; GetAtionSpeed builds the same key by concatenation, so both
                // must keep this format.
                string key = string.Format("{0}_{1}", type, action);
                float tempSpeed = 0;
                if (animationSpeed.TryGetValue(key, out tempSpeed))
                {
                    animationSpeed[key] = speed;
                }
                else
                {
                    animationSpeed.Add(key, speed);
                }

                break;
            }
        }
    }

    private float GetAtionSpeed(string action, PartType type)
    {
        if (animationSpeed == null)
        {
            return 1;
        }

        string key = type + "_" + action;
        float speed = 0;
        if (animationSpeed.TryGetValue(key, out speed))
        {
            return speed;
        }

        return 1;
    }

    /// <summary>
    /// Reads the body field directly, so the body component must be set and CurRealAction must name
    /// one of its clips.
    /// </summary>
    public float CurrAnimationTime()
    {
        if (!string.IsNullOrEmpty(CurRealAction))
        {
            return body[CurRealAction].time;
        }

        return 0;
    }

    public float CurrAnimationLength()
    {
        // Passes false because CurRealAction is already the job-suffixed name; converting again
        // would give names like "attack1_2_2".
        return this.GetAnimationLength(CurRealAction, false);
    }

    /// <summary>
    /// Looks only at body clips, and returns 0 for an empty name or a missing clip.
    /// </summary>
    public float GetAnimationLength(string ClipName, bool convertByJob = true)
    {
        if (!string.IsNullOrEmpty(ClipName))
        {
            if (convertByJob)
            {
                ClipName = this.ConvertActionByJob(ClipName);
            }

            AnimationState state = null;
            state = this.BodyAnimation[ClipName];
            if (state != null)
            {
                return state.length;
            }
        }

        return 0;
    }

    /// <summary>
    /// SetDisplay has to run before Start, or InitAction finds no display and leaves the character
    /// unposed.
    /// </summary>
    void Start()
    {
        isStart = true;
        InitAction();
    }

    public void InitAction()
    {
        // In a scene, a dead character either holds the die pose (type 100) or runs DoDeath. The
        // player's own character in a fish area plays fish_idel. A role standing on stairs holds
        // climb, a frozen character holds idel, and all others play their initial action. Outside
        // a scene, the initial action always plays.
        if (display != null)
        {
            if (display.isSence)
            {
                if (display.IsDie)
                {
                    if (display.Type == 100)
                    {
                        // Time 1 is a fraction of the clip length, so this holds the last frame of
                        // die.
                        StopAction("die", 1);
                    }
                    else
                    {
                        display.DoDeath();
                    }
                }
                else
                {
                    if (display == AppMap.Instance.me && MapParser.Instance.IsFishArea())
                    {
                        AppMap.Instance.me.PlayAction("fish_idel", true, true, true);
                    }
                    else
                    {
                        Vector3 pos = display.Position;
                        bool isStair = MapParser.Instance.IsStairs(pos.x, pos.y);
                        if (isStair && display is RoleDisplay)
                        {
                            //当角色出生在梯子上时播放角色攀爬动作
                            StopAction("climb", 0);
                        }
                        else if (display.IsFrozen)
                        {
                            //冻结时静止不动
                            StopAction("idel", 0);
                        }
                        else
                        {
                            display.PlayInitAction();
                        }
                    }
                }
            }
            else
            {
                display.PlayInitAction();
            }
        }
    }

    /// <summary>
    /// Returns true only when a transition fires. tmpActionState is stored before the curAction
    /// check, so a repeat call with the same value returns false even if the first call found no
    /// action.
    /// </summary>
    public bool SetState(int state)
    {
        if (state == tmpActionState)
        {
            return false;
        }

        tmpActionState = state;

        if (string.IsNullOrEmpty(curAction))
        {
            return false;
        }


        if (aRole.Astates.ContainsKey(curAction))
        {
            AState aState = aRole.Astates[curAction];

            // The checks run in stored order, and the first one that matches wins.
            foreach (AEventStateCheckVo ac in aState.AEventChanges)
            {
                if (CheckState(ac))
                {
                    PlayAnimation(ac.actionId);
                    return true;
                }
            }
        }

        return false;
    }


    /// <summary>
    /// Takes "eqType,value,actionId" as built by ActionMgr.initActData, for example
    /// "Greater,0,run". eqType is parsed by enum name because it was written with ToString. A
    /// string with fewer than three fields throws.
    /// </summary>
    void CheckStateString(string st)
    {
        if (!AllowChangeAction)
        {
            return;
        }

        string[] eq = st.Split(',');
        AEventStateCheckVo ac = new AEventStateCheckVo();
        ac.eqType = (EqualsType) Enum.Parse(typeof(EqualsType), eq[0]);
        ac.value = int.Parse(eq[1]);
        ac.actionId = eq[2];

        if (CheckState(ac))
        {
            //需要在这里调用display的OnPlayAction，避免播放下一个动作后，回调被中断，不执行OnPlayAction()的问题
            display.OnPlayAction(ac.actionId);
            PlayAnimation(ac.actionId);
        }
    }

    /// <summary>
    /// Follows the target clip's transitions, stops the body, swaps in a ride clip if needed and
    /// plays through ReallyPlay.
    /// </summary>
    public void PlayAnimation(string clipName)
    {
        if (!AllowChangeAction)
        {
            return;
        }

        // Clearing isStop cancels a pending freeze from StopAction before LateUpdate applies it.
        actionStateVo.ClearStopState();

        if (aRole.Astates.ContainsKey(clipName))
        {
            AState aState = aRole.Astates[clipName];

            // Example: if the target is "idel", a check reads Equals,1 -> "run" and tmpActionState
            // is 1, the method recurses and plays "run" instead. A match that points at the same
            // clip ends the search and plays it.
            foreach (AEventStateCheckVo ac in aState.AEventChanges)
            {
                if (CheckState(ac))
                {
                    if (ac.actionId.Equals(clipName))
                    {
                        break;
                    }

                    PlayAnimation(ac.actionId);
                    return;
                }
            }
        }

        // If ReallyPlay finds no clip, Play() without a name restarts the component's default
        // clip, so the body does not stay stopped.
        BodyAnimation.Stop();
        clipName = AdjustMountAction(clipName);
        bool play = ReallyPlay(clipName);

        if (!play)
        {
            BodyAnimation.Play();
        }
    }

    /// <summary>
    /// Changes names only while a mount exists and is visible. "arder1" becomes "idel" first. Then
    /// idel, run, fall, falling and jump take suffix 1→"ride_x", 2→"ride_x1" or 3→"ride_x2"; for
    /// example, suffix 2 turns "run" into "ride_run1". Suffix 0 and any other action pass through.
    /// </summary>
    private string AdjustMountAction(string clipName)
    {
        if (MountAnimation != null && display.MountVisible)
        {
            if (clipName == "arder1")
            {
                //战士双击后，动作切换为骑马的跑步动作，骑马狂奔，直接强制改为骑马待机状态
                clipName = "idel";
            }

            int rideActionSuffix = GameUtils.GetRideActionType(MountType, display.GetSex());
            if (rideActionSuffix == 0)
            {
                return clipName;
            }

            switch (clipName)
            {
                case "idel":
                    switch (rideActionSuffix)
                    {
                        case 1:
                            clipName = "ride_idel";
                            break;
                        case 2:
                            clipName = "ride_idel1";
                            break;
                        case 3:
                            clipName = "ride_idel2";
                            break;
                    }
                    break;
                case "run":
                    switch (rideActionSuffix)
                    {
                        case 1:
                            clipName = "ride_run";
                            break;
                        case 2:
                            clipName = "ride_run1";
                            break;
                        case 3:
                            clipName = "ride_run2";
                            break;
                    }
                    break;
                case "fall":
                    switch (rideActionSuffix)
                    {
                        case 1:
                            clipName = "ride_fall";
                            break;
                        case 2:
                            clipName = "ride_fall1";
                            break;
                        case 3:
                            clipName = "ride_fall2";
                            break;
                    }
                    break;
                case "falling":
                    switch (rideActionSuffix)
                    {
                        case 1:
                            clipName = "ride_falling";
                            break;
                        case 2:
                            clipName = "ride_falling1";
                            break;
                        case 3:
                            clipName = "ride_falling2";
                            break;
                    }
                    break;
                case "jump":
                    switch (rideActionSuffix)
                    {
                        case 1:
                            clipName = "ride_jump";
                            break;
                        case 2:
                            clipName = "ride_jump1";
                            break;
                        case 3:
                            clipName = "ride_jump2";
                            break;
                    }
                    break;
            }
        }
        return clipName;
    }

    /// <summary>
    /// A curActionState of 1 (run) always gives "rush" on the mount. With no name given, the mount
    /// plays the canonical clip for curActionState.
    /// </summary>
    public void MountPlay(String clipName = null)
    {
        if (MountAnimation == null)
        {
            return;
        }

        string animName = clipName;
        if (curActionState == 1)
        {
            //防止狂奔动作骑坐骑变形,骑坐骑奔跑动作固定
            animName = "rush";
        }
        else if (animName == null)
        {
            animName = ActionMgr.GetAction(curActionState);
        }
        Play(MountAnimation, animName);
    }

    /// <summary>
    /// Example: for job 3, "run" becomes "run_3"; job 0, or a display that is neither RoleDisplay
    /// nor NpcDisplay, keeps the name as it is.
    /// </summary>
    private string ConvertActionByJob(string action)
    {
        if (display is RoleDisplay || display is NpcDisplay)
        {
            byte job = display.BaseRoleVo.job;
            if (job != 0)
            {
                action = action + "_" + job;
            }
        }

        return action;
    }

    /// <summary>
    /// Tries the exact clip, then the job-suffixed one, and records the played name for the
    /// matching part. It returns null and leaves the component alone when neither clip exists.
    /// </summary>
    private string Play(Animation ani, string action)
    {
        if (ani.GetClip(action) == null)
        {
            action = this.ConvertActionByJob(action);
        }

        if (ani.GetClip(action) != null)
        {
            ani.Stop();
            ani.Play(action);

            // If one component is assigned to two parts, only the first part in this chain records
            // the name.
            if (ani == MountAnimation)
            {
                this.actionStateVo.mountAct = action;
            }
            else if (ani == WingAnimation)
            {
                this.actionStateVo.wingAct = action;
            }
            else if (ani == HeadAnimation)
            {
                this.actionStateVo.headAct = action;
            }
            else if (ani == BodyAnimation)
            {
                this.actionStateVo.bodyAct = action;
            }
            else if (ani == WeaponAnimation)
            {
                this.actionStateVo.weaponAct = action;
            }
            else if (ani == HairAnimation)
            {
                this.actionStateVo.hairAct = action;
            }

            return action;
        }

        return null;
    }

    /// <summary>
    /// The body decides success; the other parts then follow with whatever clips they have.
    /// </summary>
    public bool ReallyPlay(string clipName)
    {
        string action = this.Play(BodyAnimation, clipName);
        if (action != null)
        {
            // curAction keeps the requested name so that each other part can do its own job
            // conversion; CurRealAction holds the name the body really played.
            curAction = clipName;
            CurRealAction = action;

            int state = ActionMgr.GetState(curAction);
            if (state != -1)
            {
                curActionState = state;
            }

            // With null, wing, head, weapon and hair use curAction, and the mount uses
            // curActionState.
            WingPlay(null);
            HeadPlay(null);
            MountPlay(null);
            WeaponPlay();
            HairPlay();

            return true;
        }

        return false;
    }

    /// <summary>
    /// 播放特定动作，将所有的动画播放转化为 当前动画的 time/length倍 的进度
    /// </summary>
    /// <param name="action"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    public bool ReallyPlayByTime(string action, float time)
    {
        // time is a fraction of each clip's length; for example, time 0.5 on a 2-second clip seeks
        // to 1 second. tmpActionState is synced so that later transition checks see the new state.
        // A part whose Play failed this time still holds the name from its last successful play.
        bool played = this.ReallyPlay(action);
        if (played)
        {
            this.tmpActionState = curActionState;
            
            // 因为身体动作可能为 action_job，所以这里用实际播放的动作名 作为播放动作的名称
            this.BodyAnimation[actionStateVo.bodyAct].time = this.BodyAnimation[actionStateVo.bodyAct].clip.length * time;

            if (this.HeadAnimation != null && actionStateVo.headAct != null)
            {
                this.HeadAnimation[actionStateVo.headAct].time = this.HeadAnimation[actionStateVo.headAct].clip.length * time;
            }

            if (this.WeaponAnimation != null && actionStateVo.weaponAct != null)
            {
                this.WeaponAnimation[actionStateVo.weaponAct].time = this.WeaponAnimation[actionStateVo.weaponAct].clip.length * time;
            }

            if (this.MountAnimation != null && actionStateVo.mountAct != null)
            {
                this.MountAnimation[actionStateVo.mountAct].time = this.MountAnimation[actionStateVo.mountAct].clip.length * time;
            }

            if (this.WingAnimation != null && actionStateVo.wingAct != null)
            {
                this.WingAnimation[actionStateVo.wingAct].time = this.WingAnimation[actionStateVo.wingAct].clip.length * time;
            }

            if (this.HairAnimation != null && actionStateVo.hairAct != null)
            {
                this.HairAnimation[actionStateVo.hairAct].time = this.HairAnimation[actionStateVo.hairAct].clip.length * time;
            }
        }

        return played;
    }

    /// <summary>
    /// 重播停止动作
    /// </summary>
    public void RePlayAction()
    {
        // Puts the last frozen pose back, or else replays the canonical clip of curActionState.
        if (actionStateVo.isStop)
        {
            this.StopAction(actionStateVo.stopAction, actionStateVo.stopTime);
        }
        else
        {
            this.PlayAnimation(ActionMgr.GetAction(curActionState));
        }
    }

    //最终Action的停止播放的方式
    public void StopAction(string action, float time = 0)
    {
        // The ride swap comes first. Stop state is recorded only when the clip played, so a
        // missing clip leaves the earlier state as it was.
        action = AdjustMountAction(action);
        bool played = this.ReallyPlayByTime(action, time);
        if (played)
        {
            actionStateVo.ResetStopState(action, time);
        }
    }

    /// <summary>
    /// A struct kept in a field, so calls such as ResetStopState change it in place; copying it to
    /// a local first would change only the copy.
    /// </summary>
    private ActionStateVo actionStateVo;

    /// <summary>
    /// With delay 1, the first LateUpdate after StopAction raises count to 1 and returns, and the
    /// second halts the parts, which lets the seeked frame show first.
    /// </summary>
    void LateUpdate()
    {
        if (actionStateVo.isStop && !actionStateVo.haveStop)
        {
            actionStateVo.count++;
            if (actionStateVo.count <= actionStateVo.delay)
            {
                return;
            }

            actionStateVo.haveStop = true;
            // Weapon and hair keep playing; only body, head, mount and wing are halted.
            BodyAnimation.Stop();

            if (HeadAnimation != null)
            {
                HeadAnimation.Stop();
            }

            if (MountAnimation != null)
            {
                MountAnimation.Stop();
            }

            if (WingAnimation != null)
            {
                WingAnimation.Stop();
            }
        }
    }

    /// <summary>
    /// 继续播放动作
    /// </summary>
    public void ContinuePlayAction()
    {
        // Play() without a name resumes each component's default clip; hair and weapon are not
        // touched, and the stop flags stay as they are.
        if (BodyAnimation != null)
        {
            BodyAnimation.Play();
        }

        if (HeadAnimation != null)
        {
            HeadAnimation.Play();
        }

        if (MountAnimation != null)
        {
            MountAnimation.Play();
        }

        if (WingAnimation != null)
        {
            WingAnimation.Play();
        }
    }

    /// <summary>
    /// Compares tmpActionState against value; for example, Less with value 3 is true for states 0
    /// to 2. An unknown eqType gives false.
    /// </summary>
    bool CheckState(AEventStateCheckVo ac)
    {
        switch (ac.eqType)
        {
            case EqualsType.Equals:
                if (tmpActionState == ac.value)
                {
                    return true;
                }
                break;
            case EqualsType.Less:
                if (tmpActionState < ac.value)
                {
                    return true;
                }
                break;
            case EqualsType.Greater:
                if (tmpActionState > ac.value)
                {
                    return true;
                }
                break;
            case EqualsType.NotEqual:
                if (tmpActionState != ac.value)
                {
                    return true;
                }
                break;
        }

        return false;
    }

    void CheckDamanage(int attNum)
    {
        display.CheckDamage(attNum);
    }

    /// <summary>
    /// The int argument is ignored; the call only forwards to the display.
    /// </summary>
    void ShowActionEffect(int value)
    {
        display.ShowActionEffect();
    }

    void CheckHitFly()
    {
        display.CheckHitFly();
    }

    void SkillStartMove(string action)
    {
        display.StartSkillMove(action);
    }


    void DeathCallBack(int type)
    {
        if (actionStateVo.isStop)
        {
            /**
             * 待机动画播到一半就死了，再调用这个方法就可能导致动画被新播放的动画给stop掉，这时候tint就会报错找不到
             */
            return;
        }

        display.DeathCallBack(type);
    }

    public void NoBeFind(int NoBefind)
    {
    }

    /// <summary>
    /// MapVo.type 1 skips the award notice; the character goes idle in every case.
    /// </summary>
    void WinCallBack()
    {
        if (MapParser.Instance != null && MapParser.Instance.MapVo != null &&
            MapParser.Instance.MapVo.type != 1)
        {
            Singleton<AwardControl>.Instance.winActionPlayOver();
        }

        display.Idel();
    }

    int loopNum = 0;

    /// <summary>
    /// Counts calls until num is reached; with num 3, the third call and every later one set idle
    /// until InitLoopNum resets the count.
    /// </summary>
    void LoopStop(int num)
    {
        loopNum++;
        if (num <= loopNum)
        {
            display.Idel();
        }
    }

    public void InitLoopNum()
    {
        loopNum = 0;
    }

    #region 工具方法，辅助搜索/设置动作

    /// <summary>
    /// Exact body clip names only, with no job conversion.
    /// </summary>
    public bool HasAnimation(string clipName)
    {
        foreach (AnimationState a in BodyAnimation)
        {
            if (a.name == clipName)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Several names share a state, so any of them matches; for example, "run" and "ride_run" both
    /// give 1.
    /// </summary>
    public bool HasAnimation(int state)
    {
        foreach (AnimationState a in BodyAnimation)
        {
            int s = ActionMgr.GetState(a.name);
            if (s != -1 && s == state)
            {
                return true;
            }
        }

        return false;
    }

    public void SetCullingType(AnimationCullingType cullingType)
    {
        BodyAnimation.cullingType = cullingType;
    }

    #endregion

    #region 播放辅助动作, wing, head

    /// <summary>
    /// The wing always plays "idel" whatever clipName is, and clipName only decides whether it
    /// stops again at once for "die".
    /// </summary>
    public void WingPlay(string clipName = null)
    {
        if (WingAnimation == null)
        {
            return;
        }

        if (clipName == null)
        {
            clipName = curAction;
        }

        RoleDisplay rd = display as RoleDisplay;
        if (rd != null)
        {
            // State 11 is "die" in ActionMgr's table, so the wing effect is hidden while dead.
            rd.IsShowWingEffect = !(curActionState == 11);
        }

        Play(WingAnimation, "idel");
        if (clipName == "die")
        {
            WingAnimation.Stop();
        }
    }

    /// <summary>
    /// Head, hair and weapon share one pattern: default to curAction, and let Play fall back to the
    /// job clip. A part with neither clip keeps its current one.
    /// </summary>
    public void HeadPlay(String clipName = null)
    {
        if (HeadAnimation == null)
        {
            return;
        }
        if (clipName == null)
            clipName = curAction;
        Play(HeadAnimation, clipName);
    }

    public void HairPlay(String clipName = null)
    {
        if (HairAnimation == null)
        {
            return;
        }
        if (clipName == null)
            clipName = curAction;
        Play(HairAnimation, clipName);
    }

    public void WeaponPlay(String clipName = null)
    {
        if (WeaponAnimation == null)
        {
            return;
        }
        if (clipName == null)
            clipName = curAction;
        Play(WeaponAnimation, clipName);
    }

    /// <summary>
    /// Any nonzero value shows the shadow.
    /// </summary>
    public void ShowFootShadow(int value)
    {
        display.ShowFootShadow(value != 0);
    }

    #endregion
}

/// <summary>
/// Stop request plus the clip name each part last played; it is reset by ResetStopState and
/// ClearStopState.
/// </summary>
internal struct ActionStateVo
{
    public bool isStop; //是否是停止动作
    public string stopAction; //停止动作
    public float stopTime; //停止时间
    /// <summary>
    /// haveStop is set by LateUpdate once the parts are halted; delay and count are frames counted
    /// in LateUpdate.
    /// </summary>
    public bool haveStop;
    public int delay;
    public int count;

    /// <summary>
    /// Written by Play for each part and read by ReallyPlayByTime to seek the exact clip, job
    /// suffix included.
    /// </summary>
    public string wingAct;
    public string mountAct;
    public string headAct;
    public string bodyAct;
    public string weaponAct;
    public string hairAct;

    /// <summary>
    /// Sets up a freeze that LateUpdate applies on the second frame.
    /// </summary>
    public void ResetStopState(string action, float time)
    {
        stopAction = action;
        stopTime = time;

        isStop = true;
        delay = 1;
        count = 0;
        haveStop = false;
    }

    /// <summary>
    /// haveStop and count are left as they are; LateUpdate ignores them while isStop is false.
    /// </summary>
    public void ClearStopState()
    {
        isStop = false;
        stopAction = null;
        stopTime = 0;
    }
}
