using System.Collections.Generic;
using System.IO;
using UnityEngine;
using com.game.data;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;

namespace com.game.module.map
{
    /// <summary>
    /// The world's data: which map the player is on and on which line, whether a scene change is
    /// under way, the first entry into the world, and the requests the scene sends to the server
    /// (scene change, moves, deaths). MapControl fills it from the server's answers.
    /// Data codes: UPDATE_CHANGE_SCENE when the server has moved the player to another scene (the
    /// views of the old scene close), UPDATE_CHANGE_SCENE_OVER once the new scene is loaded,
    /// UPDATE_ENEMY_LOCAL when the enemy's place is known, UPDATE_LINE when the line changes.
    /// </summary>
    public class MapMode : BaseMode<MapMode>
    {
        public const int UPDATE_CHANGE_SCENE = 40000;
        public const int UPDATE_CHANGE_SCENE_OVER = 40010;
        public const int UPDATE_ENEMY_LOCAL = 6666;
        public const int UPDATE_LINE = 40001;

        /// <summary>
        /// Seconds after which a scene change the server has not answered may be asked again.
        /// </summary>
        private const float CHANGE_SCENE_TIMEOUT = 8f;

        /// <summary>
        /// True stops every AI (players, pets, monsters) until it is set back.
        /// </summary>
        public static bool AIPause;

        /// <summary>
        /// True while a story plays; DisableInput: the player's controls are locked (a fight's
        /// countdown); StartAutoMove: the player walks by itself and its AI keeps still.
        /// </summary>
        public static bool InStory;
        public static bool DisableInput;
        public static bool StartAutoMove;

        /// <summary>
        /// The timed map's end (server time, seconds), its length in seconds (999999: no time
        /// limit) and the seconds passed on it.
        /// </summary>
        public static int EndTimestamp;
        public static int expire = 999999;
        public static int PassTime;

        /// <summary>
        /// dataUpdatedWithParam codes: DEATH_ROLE carries the ids (List&lt;ulong&gt;) of players who
        /// died.
        /// </summary>
        public enum DataUpateCode
        {
            DEATH_ROLE = 40020,
        }

        /// <summary>
        /// Map the player is on (0 before the first entry) and its line.
        /// </summary>
        public uint CurMapId;
        public uint Line = 1;

        /// <summary>
        /// True from the first scene-change answer of the session until the frame after its scene
        /// is entered: InitAfterIntoScene runs, and the main view queues its pop-ups, on that first
        /// entry only.
        /// </summary>
        public bool IsFirstInToScene = true;

        private readonly vp_Timer.Handle firstEntryEnd = new vp_Timer.Handle();

        /// <summary>
        /// True from the request until the new scene is loaded.
        /// </summary>
        public bool IsChangingScene;

        /// <summary>
        /// Runs once after the next scene has loaded (set by views that open on the new scene).
        /// </summary>
        public EventDelegate.Callback changeMapFunc;

        /// <summary>
        /// Where the server last said the enemy is (answer to MapControl.WhereEnemy).
        /// </summary>
        public EnemyLocal m_EnemyLocal;

        /// <summary>
        /// Monster waves of the guide map still to come; MapControl.RefreshMonster pulls the next.
        /// </summary>
        public List<uint> waitMonList = new List<uint>();

        /// <summary>
        /// Non-zero: the boss's head is shown on the main view.
        /// </summary>
        public int isShowHead;

        /// <summary>
        /// Revives the player has used on this map, shown by the revive view; monsters killed on
        /// this map.
        /// </summary>
        public uint reviveNum;
        public int killNum;

        /// <summary>
        /// After the scene change, the main task is walked to.
        /// </summary>
        public bool NeedGuideMainTask;

        /// <summary>
        /// Name of whoever killed the player last; null when none.
        /// </summary>
        public string killer;

        private float changeSceneTime;
        private EventDelegate.Callback changeSceneCallback;
        private bool showEnterEffect;
        private Vector2 rolePoint;

        /// <summary>
        /// Asks the server for map mapId: at its born point when isBornPlace, otherwise at tile
        /// (targetX, targetY); npcId is the NPC the player goes to there (0 for none). callback
        /// runs once the new scene has loaded. Nothing is sent while another change is under way
        /// (unless it is older than CHANGE_SCENE_TIMEOUT) or when the player is already on mapId
        /// and force is false. isSilent: no caller passes true. showEnterEffect: the enter effect
        /// plays before the scene loads. enterCallFunction: only PUBGOverView passes it (false),
        /// right after setting changeMapFunc, which runs after the change either way. Returns true
        /// when the request was sent.
        /// </summary>
        public bool changeScene(uint mapId, bool isBornPlace = true, float targetX = 0f, float targetY = 0f, uint npcId = 0, EventDelegate.Callback callback = null, bool force = false, bool isSilent = false, bool showEnterEffect = false, bool enterCallFunction = true)
        {
            if (IsChangingScene && Time.realtimeSinceStartup - changeSceneTime < CHANGE_SCENE_TIMEOUT)
            {
                return false;
            }
            if (mapId == CurMapId && !force)
            {
                return false;
            }
            IsChangingScene = true;
            changeSceneTime = Time.realtimeSinceStartup;
            changeSceneCallback = callback;
            this.showEnterEffect = showEnterEffect;
            uint x = isBornPlace ? 0u : (uint)targetX;
            uint y = isBornPlace ? 0u : (uint)targetY;
            Debug.Log("change scene: request map " + mapId);
            AppNet.gameNet.send(Module_4.write_4_1(mapId, x, y, npcId));
            return true;
        }

        /// <summary>
        /// The server has moved the player to mapId on line: the old scene's views close
        /// (UPDATE_CHANGE_SCENE). A refused change only ends the wait.
        /// </summary>
        public void ChangeSceneAnswered(ushort code, uint mapId, uint line)
        {
            if (code != 0)
            {
                IsChangingScene = false;
                changeSceneCallback = null;
                return;
            }
            IsChangingScene = true;
            CurMapId = mapId;
            reviveNum = 0;
            killNum = 0;
            if (line != Line)
            {
                Line = line;
                DataUpdate(UPDATE_LINE);
            }
            DataUpdate(UPDATE_CHANGE_SCENE);
        }

        /// <summary>
        /// The new scene is loaded: the change ends, the callbacks waiting for it run once and
        /// UPDATE_CHANGE_SCENE_OVER is raised. The first entry ends after this frame: the main
        /// view, which ends the change as it opens, still reads it as the first entry then.
        /// </summary>
        public void ChangeSceneOver()
        {
            IsChangingScene = false;
            showEnterEffect = false;
            EventDelegate.Callback callback = changeSceneCallback;
            EventDelegate.Callback func = changeMapFunc;
            changeSceneCallback = null;
            changeMapFunc = null;
            DataUpdate(UPDATE_CHANGE_SCENE_OVER);
            if (IsFirstInToScene)
            {
                vp_Timer.In(0f, () => IsFirstInToScene = false, firstEntryEnd);
            }
            if (callback != null)
            {
                callback();
            }
            if (func != null)
            {
                func();
            }
        }

        /// <summary>
        /// The enter effect is shown before the scene being loaded (asked for with showEnterEffect).
        /// </summary>
        public bool NeedShowEnterEffect()
        {
            return showEnterEffect;
        }

        /// <summary>
        /// Map types where the player's half AI comes on: copies (2), wild maps (4), PvP (5) and
        /// activity maps (6).
        /// </summary>
        public bool IsAutoAIMap(uint mapType)
        {
            return mapType == 2 || mapType == 4 || mapType == 5 || mapType == 6;
        }

        /// <summary>
        /// The player's tile as last sent to the server; monsters without a path of their own
        /// head for it.
        /// </summary>
        public Vector2 GetMonsterTargetPos()
        {
            return rolePoint;
        }

        /// <summary>
        /// Tells the server the player stands on tile (x, y); isSave: the place is kept as the
        /// player's position (stories save it before they end).
        /// </summary>
        public void SendRolePoint(ushort x, ushort y, bool isSave = false)
        {
            rolePoint = new Vector2(x, y);
            AppNet.gameNet.send(Module_4.write_4_3(x, y, isSave));
        }

        /// <summary>
        /// The player's next step (one point) on its way.
        /// </summary>
        public void SendRoleMovePath(PPath path, uint type, ulong id)
        {
            List<PPath> paths = new List<PPath>();
            paths.Add(path);
            SendDisplayMovePath(paths, type, id);
        }

        /// <summary>
        /// The path of a display (type and id) that the client moves: the player, its pets.
        /// </summary>
        public void SendDisplayMovePath(List<PPath> paths, uint type, ulong id)
        {
            if (paths == null || paths.Count == 0)
            {
                return;
            }
            AppNet.gameNet.send(Module_4.write_4_2(type, id, paths));
        }

        /// <summary>
        /// A monster died on the client: kind 1 killed, 2 expired; its tile, its drops and the hp
        /// of the pets that fought it.
        /// </summary>
        public void MonsterDeath(uint monsterId, byte kind, ushort x, ushort y, List<PGoodsSimple> drops, List<PKeyValue64> petHps)
        {
            killNum++;
            AppNet.gameNet.send(Module_4.write_4_4(monsterId, kind, x, y, drops, petHps));
        }

        public void RoleDeath(ulong roleId)
        {
            AppNet.gameNet.send(Module_4.write_4_5(roleId));
        }

        public void SendPetDeath(ulong petId)
        {
            AppNet.gameNet.send(Module_4.write_4_6(petId));
        }

        /// <summary>
        /// Starts the fight of task taskId with its NPC; isHelp: the help variant.
        /// </summary>
        public void FightNpc(ulong roleId, uint taskId, bool isHelp)
        {
            AppNet.gameNet.send(Module_4.write_4_7(roleId, taskId, isHelp));
        }

        public override void Clear()
        {
            base.Clear();
            CurMapId = 0;
            Line = 1;
            IsFirstInToScene = true;
            firstEntryEnd.Cancel();
            IsChangingScene = false;
            changeSceneCallback = null;
            changeMapFunc = null;
            m_EnemyLocal = null;
            waitMonList.Clear();
            killer = null;
        }

        /// <summary>
        /// Gives a monster the base attributes of its row in the monster table (hp, attack,
        /// defence, hit, dodge, crit, flex); false when the monster has no row.
        /// </summary>
        public bool GetMonsterBaseAttr(MonsterVo vo)
        {
            if (vo == null)
            {
                return false;
            }
            SysMonsterVo sys = vo.SysMonsterVO;
            if (sys == null)
            {
                return false;
            }
            vo.Hp = sys.hp;
            vo.AttPMin = (uint)sys.att_p_min;
            vo.AttPMax = (uint)sys.att_p_max;
            vo.AttMMin = (uint)sys.att_m_min;
            vo.AttMMax = (uint)sys.att_m_max;
            vo.DefP = (uint)sys.def_p;
            vo.DefM = (uint)sys.def_m;
            vo.Hit = (uint)sys.hit;
            vo.Dodge = (uint)sys.dodge;
            vo.Crit = (uint)sys.crit;
            vo.Flex = (uint)sys.flex;
            return true;
        }
    }

    /// <summary>
    /// Where the enemy is: exist false when the server knows of none; x and y in map pixels.
    /// </summary>
    public class EnemyLocal
    {
        public bool exist;
        public int x;
        public int y;
    }
}
