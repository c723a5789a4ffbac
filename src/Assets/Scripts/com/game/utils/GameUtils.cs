/*
 * Static helpers shared by gameplay and UI code. Some format data for display and logs, parse
 * "x,y" and "a-b,c-d" strings, and pick equipment, mount and chat values from fixed id tables.
 * Others run movement on coroutines: Drop, MoveLine and MoveNormal each start a CoroutineManager
 * coroutine that moves a BaseDisplay every frame until it is done, then calls MoveEnd on the given
 * action. The UI helpers adapt screens to the device and fly reward icons to a target. They share
 * state through static fields: the cached phone adaptor, the running reward tweens and the packet
 * statistics dictionary.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.manager;
using com.game.module.map;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.debug;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using System.Collections;
using com.game.data;
using UnityEngine;
using com.game.module.test;
using com.game.module.main;
using com.game.consts;
using Com.Game.Module.Story;
using Com.Game.Module.Manager;
using com.game.module.effect;
using Assets.Scripts.com.game.utils.Tile;

namespace Assets.Scripts.com.game.utils
{
    public class GameUtils
    {
        public enum LogType
        {
            Debug,Warning,Error
        }

        public static SysPhoneAdaptor phoneAdaptor;
        private static bool haveCheckAdaptor;

        public static bool RemoveItemFromList<T>(T item,List<T> list)
        {
            if (list != null && list.Contains(item))
            {
                return list.Remove(item);
            }
            return false;
        }

        /// <summary>
        /// Comparison for List.Sort: it orders goods by the slot rank of their first equip entry,
        /// so each goods passed in needs at least one element in equip.
        /// </summary>
        public static int SortEquipListByPos(PCustomDataType.PGoods p1, PCustomDataType.PGoods p2)
        {
            return GetEquipSortIdByPos(p1.equip[0].pos) - GetEquipSortIdByPos(p2.equip[0].pos);
        }

        /// <summary>
        /// Maps an equip slot to its display rank. Slots 1, 2 and 3 keep their rank, slot 10 ranks
        /// 4th, ahead of slot 4 (5th), and 5/6 and 7/8 swap places. Any slot not listed ranks 10,
        /// after all of them.
        /// </summary>
        public static int GetEquipSortIdByPos(int pos)
        {
            if (pos == 1)
            {
                return 1;
            } 
            else if (pos == 2)
            {
                return 2;
            }
            else if (pos == 3)
            {
                return 3;
            }
            else if (pos == 10)
            {
                return 4;
            }
            else if (pos == 4)
            {
                return 5;
            }
            else if (pos == 6)
            {
                return 6;
            }
            else if (pos == 5)
            {
                return 7;
            }
            else if (pos == 8)
            {
                return 8;
            }
            else if (pos == 7)
            {
                return 9;
            }
            return 10;
        }

        public static void AddPath(List<PCustomDataType.PPath> list, ushort x, ushort y)
        {
            PCustomDataType.PPath path = new PCustomDataType.PPath();
            path.x = x;
            path.y = y;
            list.Add(path);
        }

        /// <summary>
        /// Picks an action type from the mount type. Types 3 and 4 depend on sex: with sex 1, type
        /// 3 gives 1 and type 4 gives 3, and the other way round for any other sex. Unknown mount
        /// types give 0.
        /// </summary>
        public static int GetRideActionType(int mountType,int sex)
        {
            int type = 0;
            switch (mountType)
            {
                case 1:
                    type = 1;
                    break;
                case 2:
                    type = 2;
                    break;
                case 3:
                    type = sex == 1 ? 1 : 3;
                    break;
                case 4:
                    type = sex == 1 ? 3 : 1;
                    break;
                case 5:
                    type = 3;
                    break;
            }
            return type;
        }

        /// <summary>
        /// Builds a comma-separated list of reward names and amounts. A key of 5 with value 3 gives
        /// "&lt;name&gt;X3", but key 900007 puts its amount first with no "X". An empty list gives
        /// an empty string.
        /// </summary>
        public static string RewardToString(List<PCustomDataType.PKeyValue> list)
        {
            string temp = string.Empty;
            foreach (var vo in list)
            {
                if (!string.IsNullOrEmpty(temp))
                {
                    temp += ",";
                }
                if (vo.key == 900007)
                {
                    temp += vo.val + GoodsConst.GetItemName(vo.key,false);
                }
                else
                {
                    temp += GoodsConst.GetItemName(vo.key, false) + "X" + vo.val;
                }
            }
            return temp;
        }

        /// <summary>
        /// One entry of the packet statistics: a key and its count, printed as "key=count" on its
        /// own line.
        /// </summary>
        struct PackageVo
        {
            public string key;
            public int val;

            public override string ToString()
            {
                return key + "=" + val + "\n";
            }
        }

        private static Dictionary<string, int> package;

        /// <summary>
        /// Recursive formatter used by Log. Dictionaries become "{k:v,...}", other collections
        /// "(a,b,...)", and Vector3/Vector2 show their components. Dictionaries are checked before
        /// ICollection because a dictionary is also a collection.
        /// </summary>
        private static string ToString(object obj)
        {
            if (obj == null)
            {
                return "null";
            }
            else if (obj is IDictionary)
            {
                string str = null;
                
                foreach (var o in ((IDictionary)obj).Keys)
                {
                    if (str != null)
                    {
                        str += ","+ToString(o)+":"+ToString(((IDictionary)obj)[o]);
                    }
                    else
                    {
                        str = "{" + ToString(o) + ":" + ToString(((IDictionary)obj)[o]);
                    }
                }
                str += "}";
                return str;
            }
            else if (obj is ICollection)
            {
                string str = null;

                foreach (var o in (ICollection) obj)
                {
                    if (str != null)
                    {
                        str += "," + ToString(o);
                    }
                    else
                    {
                        str = "(" + ToString(o);
                    }
                }
                str += ")";
                return str;
            }
            else if (obj is Vector3)
            {
                Vector3 v = (Vector3)obj;
                return "(" + v.x + "," + v.y + "," + v.z + ")";
            }
            else if (obj is Vector2)
            {
                Vector2 v = (Vector2)obj;
                return "(" + v.x + "," + v.y + ")";
            }
            else
            {
                return obj.ToString();
            }
        }

        public static void RecordNetMsg(params object[] value)
        {

        }

        public static void PrintMsg(string s)
        {
        }

        /// <summary>
        /// 统计数据包发送信息
        /// </summary>
        /// <param name="n">前n个，n=-1则清除所有统计</param>
        public static void StasticPackage(int n = int.MaxValue)
        {
            if (package != null)
            {
                if (n == -1)
                {
                    package.Clear();
                }
                else
                {
                    List<PackageVo> list = new List<PackageVo>();
                    foreach (var key in package.Keys)
                    {
                        var val = package[key];
                        PackageVo vo;
                        vo.key = key;
                        vo.val = val;
                        list.Add(vo);
                    }
                    list.Sort((a,b)=>
                    {
                        return a.val>b.val ? -1 : a.val==b.val ? 0 : 1;
                    });
                    if (n>0)
                    {
                        // Math.Min stops GetRange from throwing when n is larger than the number
                        // of recorded keys.
                        list = list.GetRange(0, Math.Min(n,list.Count));
                    }

                    Print(list);
                }
            }
        }

        public static void PrintError(params object[] value)
        {
            Print(LogType.Error,value);
        }

        public static void PrintWarning(params object[] value)
        {
            Print(LogType.Warning, value);
        }

        /// <summary>
        /// Joins the arguments with commas through the recursive ToString and writes the result
        /// with UnityEngine.Debug.Log. A null array logs nothing.
        /// </summary>
        public static void Log(params object[] value)
        {
            if (value!=null)
            {
                string str = null;
                for (int i = 0; i < value.Length; i++)
                {
                    var sss = value[i];
                    if (str != null)
                    {
                        str += ","+ToString(sss);
                    }
                    else
                    {
                        // str is still null here. Appending to null yields the formatted text
                        // alone, so the joined result has no leading comma.
                        str += ToString(sss);
                    }
                }
                UnityEngine.Debug.Log(str);
            }
        }

        public static void Print(params object[] value)
        {
        }

        /// <summary>
        /// Makes every monster on the map whose config id matches bossId cast the given skill at
        /// once, through UseSkillForce.
        /// </summary>
        public static void TestBoss(uint bossId,uint skillId)
        {
            var list = AppMap.Instance.GetMonster();
            foreach (var monster in list)
            {
                if (monster.SysMonsterVo.id == bossId)
                {
                    monster.UseSkillForce(skillId);
                }
            }
        }

        public static void TestSkill(uint skillId)
        {
            AppMap.Instance.me.UseSkillForce(skillId);
        }

        public static void TestCatchBlood()
        {
            var monster = AppMap.Instance.monsterList[0];
            if (monster!=null)
            {
                AppMap.Instance.me.CatchBlood(monster);
            }
        }

        /// <summary>
        /// Returns the name between the last '/' and the last '.', so "ui/icons/sword.png" gives
        /// "sword". It returns null when the path has no slash, has no dot, or its last dot comes
        /// before the last slash, as in "a.b/c".
        /// </summary>
        public static string GetFileName(string url)
        {
            if (url == null)
            {
                return null;
            }
            int slashIndex = url.LastIndexOf("/");
            if (slashIndex==-1)
            {
                return null;
            }
            int dotIndex = url.LastIndexOf(".");
            if (dotIndex == -1)
            {
                return null;
            }
            if (dotIndex<slashIndex)
            {
                return null;
            }
            return url.Substring(slashIndex + 1, dotIndex-slashIndex-1);
        }

        /// <summary>
        /// 计算下落时间
        /// 加速度向下
        /// </summary>
        public static float Drop(float a, float y,BaseDisplay dis,DropAction action)
        {
            if (!dis.IsUsing || a==0)
            {
                return 0;
            }
            var y0 = dis.Position.y;
            if (a>0 && y0<y)
            {
                return 0;
            }
            if (a<0 && y0>y)
            {
                return 0;
            }
            CoroutineManager.StartCoroutine(DropCoroutine(a,y,dis,action), true);
            return (float)Math.Sqrt(Math.Abs((y0-y)/a));
        }

        /// <summary>
        /// Runs each frame on real time, so Time.timeScale does not slow it. It moves only y and
        /// keeps the starting x. When it reaches or passes the target it snaps to y exactly, and
        /// then it calls MoveEnd. If the display stops being used, the loop exits early but MoveEnd
        /// is still called.
        /// </summary>
        private static IEnumerator DropCoroutine(float a,float y,BaseDisplay dis,DropAction action)
        {
            var startPos = dis.Position;
            var t = Time.realtimeSinceStartup;
            while (true)
            {
                if (!dis.IsUsing)
                {
                    break;
                }
                yield return 0;
                var time = Time.realtimeSinceStartup - t;
                float curY = startPos.y - a*time*time;
                if (curY<=y && a > 0 || curY >= y && a < 0)
                {
                    curY = y;
                    dis.SetPos(startPos.x, curY);
                    break;
                }
                else
                {
                    dis.SetPos(startPos.x, curY);
                }
            }
            action.MoveEnd();
            yield return 0;
        }

        /// <summary>
        /// 计算直线移动，返回移动所需时间，无法移动时返回0
        /// speed指初速度
        /// </summary>
        public static float MoveLine(float a, float x, float y, BaseDisplay dis,float speed,LineMoveAction action)
        {
            if (!dis.IsUsing)
            {
                return 0;
            }
            if (speed<=0)
            {
                return 0;
            }
            var l = VectorUtils.Distance(dis.transform, x, y);
            float time = 0;
            if (a==0)
            {
                time = l/speed;
            }
            else
            {
                float d = speed*speed + 4*a*l;
                if (d <0)
                {
                    return 0;
                }
                float time1 =
                -(float)
                    (speed -
                     Math.Sqrt(d))/
                (2*a);
                float time2 =
                    -(float)
                        (speed +
                         Math.Sqrt(d)) /
                    (2 * a);
                // With two positive roots the target is first reached at the smaller one.
                // Otherwise the larger root is the only candidate, and it must still be
                // non-negative.
                if (time1>0 && time2>0)
                {
                    time = Math.Min(time1, time2);
                }
                else
                {
                    time = Math.Max(time1, time2);
                    if (time<0)
                    {
                        return 0;
                    }
                }
            }
            CoroutineManager.StartCoroutine(MoveLineCoroutine(a, x, y, dis, speed,time,action), true);
            return time;
        }

        /// <summary>
        /// Moves along the normalized start-to-target direction using the same distance formula as
        /// MoveLine. Once the real time passes the precomputed t, it snaps to the exact target and
        /// calls MoveEnd.
        /// </summary>
        private static IEnumerator MoveLineCoroutine(float a, float x, float y, BaseDisplay dis, float speed,float t,LineMoveAction action)
        {
            var startPos = (Vector2)dis.Position;
            var dir = new Vector2(x,y) - new Vector2(startPos.x,startPos.y);
            dir = dir.normalized;
            float startT = Time.realtimeSinceStartup;
            while (true)
            {
                if (!dis.IsUsing)
                {
                    break;
                }
                yield return 0;
                var time = Time.realtimeSinceStartup - startT;
                if (time >= t)
                {
                    dis.SetPos(x,y);
                    break;
                }
                var pos = (Vector3) (startPos + dir*(speed*time + a*time*time));
                dis.SetPos(pos.x, pos.y);
            }
            action.MoveEnd();
            yield return 0;
        }

        /// <summary>
        /// Starts a throw-like move: x = vx*t + f*t² until the x speed slows to 4 units/s, then
        /// constant ±4; y = vy*t + g*t². t is the total move time, and data holds optional pairs of
        /// (time, speed factor) that change how fast the move's clock runs.
        /// </summary>
        public static void MoveNormal(float g,float f, float vx, float vy, float t, BaseDisplay dis, NormalMoveAction action,bool checkGround,float[] data)
        {
            CoroutineManager.StartCoroutine(MoveNormalCoroutine(g, f, vx, vy, t, dis, action, checkGround, data), true);
        }

        private static IEnumerator MoveNormalCoroutine(float g, float f, float vx, float vy, float t, BaseDisplay dis, NormalMoveAction action, bool checkGround, float[] data)
        {
            var startPos = (Vector2)dis.Position;
            float startT = Time.realtimeSinceStartup;
            // The constant x speed after slowing: 4 in the direction of vx.
            float v_x = vx < 0 ? -4 : 4;
            float v_x_time = 0;
            bool timeOver = false;
            float time = 0;

            float nextTime = -1;
            float curSpeed = 1;
            float nextSpeed = 1;
            int index = 0;
            if (data!=null && data.Length>1)
            {
                 nextTime = data[0];
                 nextSpeed = data[1];
                index += 2;
                
            }
            
            // Time at which the x speed, whose derivative is vx + 2*f*t, falls to 4. For example,
            // vx = 10 and f = -3 give |6/(2*-3)| = 1 s, and 10 + 2*(-3)*1 = 4. If |vx| ≤ 4, x
            // simply moves at vx the whole time.
            float disVx = Math.Abs(vx) - Math.Abs(v_x);
            if (disVx>0)
            {
                v_x_time = Math.Abs(disVx/(2*f));
            }
            while (true)
            {
                if (!dis.IsUsing)
                {
                    break;
                }
                yield return 0;
                float deltaTime = Time.deltaTime;
                 // Pairs are read in order. Once the scaled clock reaches nextTime, its factor
                 // applies from then on, and the next pair is queued if one exists. When no pairs
                 // remain, the last factor stays in force.
                 if (nextTime >= 0 && time >= nextTime)
                 {
                     curSpeed = nextSpeed;
                     if (data.Length>index+1)
                     {
                         nextTime = data[index];
                         nextSpeed = data[index+1];
                         index += 2;
                     }
                 }
                // The move's own clock advances by frame time times the current factor and is
                // capped at t, so the final frame lands exactly on the end position.
                time += deltaTime*curSpeed;
                if (time > t)
                {
                    time = t;
                    timeOver = true;
                }
                float dis_x;
                if (v_x_time > 0)
                {
                    if (time< v_x_time)
                    {
                        dis_x = (vx*time + f*time*time);
                    }
                    else
                    {
                        dis_x = (vx * v_x_time + f * v_x_time * v_x_time);
                        dis_x += (time - v_x_time)*v_x;
                    }
                }
                else
                {
                    dis_x = vx*time;
                }
                var dis_y = (vy*time + g*time*time);
                if (checkGround)
                {
                    var pos = dis.Position;
                    int bornX;
                    int bornY;
                    // When checkGround is on and VectorUtils reports ground between the current
                    // and next position, the display plays "fall", snaps to the reported tile
                    // converted to pixels, and ends early. MoveEnd receives the velocity at that
                    // moment: (vx + 2f*time or the constant v_x, vy + 2g*time).
                    if (VectorUtils.CheckGround(pos.x, pos.y, startPos.x + dis_x, startPos.y + dis_y, out bornX, out bornY))
                    {
                        (dis as ActionDisplay).PlayAction("fall", true, true, true);

                        dis.SetPos(TileConstant.ToPiexls(bornX), TileConstant.ToPiexls(bornY));
                        action.MoveEnd(v_x_time > 0 ? (time < v_x_time ? vx + 2 * f * time : v_x) : vx, vy + 2 * g * time);
                        break;
                    }
                    
                }
                dis.SetPos(startPos.x+dis_x,startPos.y+dis_y);
                if (timeOver)
                {
                    action.MoveEnd(v_x_time > 0 ? (t < v_x_time ? vx + 2 * f * t : v_x) : vx, vy + 2 * g * t);
                    break;
                }
            }
            yield return 0;
        }

        /// <summary>
        /// Parses "minX-maxX,minY-maxY" into {minX, maxX, minY, maxY}, so "1-5,2-8" gives
        /// {1,5,2,8}. Null or empty input gives null, and malformed text throws from Split indexing
        /// or int.Parse.
        /// </summary>
        public static int[] ParseRange(string range)
        {
            if (!string.IsNullOrEmpty(range))
            {
                var s = range.Split(',');
                var xArr = s[0].Split('-');
                var yArr = s[1].Split('-');
                var minX = int.Parse(xArr[0]);
                var maxX = int.Parse(xArr[1]);
                var minY = int.Parse(yArr[0]);
                var maxY = int.Parse(yArr[1]);
                return new int[4] {minX, maxX, minY, maxY};
            }
            return null;
        }

        /// <summary>
        /// Parses "x,y" into {x, y}, so "3,4" gives {3,4}. Null or empty input gives null.
        /// </summary>
        public static int[] ParsePoint(string point)
        {
            if (!string.IsNullOrEmpty(point))
            {
                var xy = point.Split(',');
                var x = int.Parse(xy[0]);
                var y = int.Parse(xy[1]);
                return new int[] {x, y};
            }
            return null;
        }

        /// <summary>
        /// Objects on the "NotRender" layer are drawn by the map's main camera, which is null if
        /// the map camera does not exist yet. Every other layer uses NGUI's camera lookup.
        /// </summary>
        public static Camera FindCameraForLayer(int layer)
        {
            if (layer == LayerMask.NameToLayer("NotRender"))
            {
                var mapCamera = Singleton<MapControl>.Instance.MyCamera;
                if (mapCamera!=null)
                {
                    return mapCamera.MainCamera;
                }
                return null;
            }
            else
            {
               return NGUITools.FindCameraForLayer(layer);
            }
        }

        /// <summary>
        /// Scales a full-screen object up so it covers screens wider than its design. With a
        /// UITexture, scale = screen aspect / texture aspect, and only when the screen is wider in
        /// aspect and larger in either dimension. For example, a 2340x1080 screen with a 1440x810
        /// texture gives 2.167/1.778 ≈ 1.22. Without one, the scale is screen aspect divided by
        /// 1440:810. Only a scale above 1 is applied, with 0.02 added as extra margin.
        /// </summary>
        public static void AdaptGameObject(GameObject go)
        {
            if (!go)
            {
                return;
            }
              var scale = 1f;
            UITexture texture = NGUITools.FindInChild<UITexture>(go,null);
            if (texture != null)
            {
                int w = texture.width;
                int h = texture.height;
                var ratio = Screen.width*1f/Screen.height;//屏幕宽高比
                var ratio2 = w*1f/h;//背景宽高比
                if (ratio > ratio2)
                {
                    if (Screen.width > w || (Screen.height > h))
                    {
                        scale = ratio/ratio2;
                    }
                }
            }
            else
            {
                scale = (float)810*Screen.width/(1440*(float)Screen.height);
            }
            
            if (scale > 1)
            {
                go.transform.localScale = Vector3.one*(scale+0.02f);
            }
        }

        /// <summary>
        /// 手机特殊机型适配（适配挖孔屏）
        /// </summary>
        /// <param name="go"></param>
        public static void AdaptPhone(GameObject go)
        {
            var adaptor = GetPhoneAdaptor();
            if (adaptor!=null)
            {
                if (adaptor.bord == 0 && go != Singleton<MainView>.Instance.gameObject)
                {
                    return;
                }
                var anchors = go.GetComponentsInChildren<UIAnchor>(true);
                foreach (var anchor in anchors)
                {
                    var obj = anchor.gameObject;
                    int dis = adaptor.bord;
                    if (obj == Singleton<MainBottomLeftView>.Instance.gameObject)
                    {
                        dis += adaptor.joystick;
                    }
                    else if (obj == Singleton<MainView>.Instance.skillView.view)
                    {
                        dis += adaptor.skill;
                    }
                    switch (anchor.side)
                    {
                        case UIAnchor.Side.Left:
                        case UIAnchor.Side.TopLeft:
                        case UIAnchor.Side.BottomLeft:
                            anchor.unitOffset.x += dis;
                            break;
                        case UIAnchor.Side.Right:
                        case UIAnchor.Side.BottomRight:
                        case UIAnchor.Side.TopRight:
                            anchor.unitOffset.x -= dis;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds up the counts of the goods with id 900001 or 900043, and ignores every other goods.
        /// Null gives 0.
        /// </summary>
        public static int GetMoney(List<PCustomDataType.PGoodsSimple> goods)
        {
            int money = 0;
            if (goods!=null)
            {
                foreach (var good in goods)
                {
                    if (good.id == 900001 || good.id == 900043)
                    {
                        money += (int)good.count;
                    }
                }
            }
            return money;
        }

        /// <summary>
        /// Display time for a speech bubble: 5 plus one for every started block of 5 characters
        /// past 50. For example, a length of 63 gives 5 + ceil(13/5) = 8.
        /// </summary>
        public static int GetSpeakTime(int length)
        {
            int time = 5;
            int extend = 0;
            if (length>50)
            {
                extend = (int)Math.Ceiling((length-50) / 5f);
            }
            return time + extend;
        }

        /// <summary>
        /// Bubble 0 uses the fixed chat panel sprite. Any other bubble id is used as the sprite
        /// name itself.
        /// </summary>
        public static string GetBubbleBg(uint bubble)
        {
            if (bubble==0)
            {
                return "panel_Chat";
            }
            return bubble.ToString();
        }

        /// <summary>
        /// Like GetBubbleBg, but bubble 0 falls back to defaultBg when one is given.
        /// </summary>
        public static string GetChatBubbleBg(uint bubble,string defaultBg = null)
        {
            if (bubble == 0)
            {
                return defaultBg == null? "zjm_ltqp" : defaultBg;
            }
            return bubble.ToString();
        }

        /// <summary>
        /// Looks up the adaptor row whose phone_mode matches the device model only once, after base
        /// data is loaded. Before that it returns null without caching. A missing match is cached
        /// too, so later calls return null without searching again.
        /// </summary>
        public static SysPhoneAdaptor GetPhoneAdaptor()
        {
            if (!BaseDataMgr.instance.inited)
            {
                return null;
            }
            if (!haveCheckAdaptor)
            {
                haveCheckAdaptor = true;
                phoneAdaptor = BaseDataMgr.instance.GetDataListByType<SysPhoneAdaptor>().Find(item => item.phone_mode == SystemInfo.deviceModel);
            }
            return phoneAdaptor;

        }

        /// <summary>
        /// Float form of ParsePoint that writes through out parameters. Null input sets both to 0,
        /// and malformed text throws.
        /// </summary>
        public static void ParsePoint(out float x ,out float y,string value)
        {
            if (value == null)
            {
                x = y = 0;
                return;
            }
            var xy = value.Split(',');
            x = float.Parse(xy[0]);
            y = float.Parse(xy[1]);
        }

        /// <summary>
        /// Coroutine handles of the reward icons that are still in flight, kept so that a new
        /// reward run or the last icon's finish can stop them all.
        /// </summary>
        static List<CoroutineTask> ItemsMoveToTarget = new List<CoroutineTask>();
        /// <summary>
        /// Shows one flying icon per reward under MainView.RewardItems, and reuses children named
        /// "0", "1", … before creating new ones from the template. The icon is looked up as an item
        /// first, then as equipment, and otherwise the CommonIcon sprite "10000" is used. Any
        /// earlier run is stopped first, so icons from two rewards never overlap.
        /// </summary>
        public static void RewardItemMoveToTarget(List<PCustomDataType.PKeyValue> goodsId,Vector3 Target)
        {

            Singleton<MainView>.Instance.RewardItems.SetActive(true);
            StopMoveToTarget();
            for ( var i = 0;  i < goodsId.Count; i++)
            {
                GameObject tempRewardItem = NGUITools.FindChild(Singleton<MainView>.Instance.RewardItems, i.ToString());
                if (tempRewardItem == null)
                {
                    tempRewardItem = NGUITools.AddChild(Singleton<MainView>.Instance.RewardItems,
                        Singleton<MainView>.Instance.RewardItemsMode);
                    tempRewardItem.name = i.ToString();
                }
                tempRewardItem.transform.localPosition = Vector3.zero;
                tempRewardItem.transform.localScale = Vector3.one;
                tempRewardItem.SetActive(true);

                UISprite iconSprite = tempRewardItem.GetComponent<UISprite>();
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId[i].key);

                if (itemVo == null)
                {
                    SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId[i].key);
                    if (equipVo == null)
                    {
                        iconSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                        iconSprite.spriteName = "10000";
                    }
                    else
                    {
                        UIAtlas atlas = GetAtlasFromeIconId((uint)equipVo.icon);
                        iconSprite.atlas = atlas;
                        iconSprite.spriteName = equipVo.icon.ToString();
                    }
                }
                else
                {
                    UIAtlas atlas = GetAtlasFromeIconId((uint)itemVo.icon);
                    iconSprite.atlas = atlas;
                    iconSprite.spriteName = itemVo.icon.ToString();
                }
                // Only the last icon's finish hides the container and stops the remaining tweens.
                var last = i == goodsId.Count - 1;
                ItemsMoveToTarget.Add(CoroutineManager.StartCoroutine(MoveToTarget(i,tempRewardItem, Target,last),true));
            }
        }

        /// <summary>
        /// Returns the first of CommonIcon1, CommonIcon and MonsterHeadAtlas that holds a sprite
        /// named after the icon id, or null if none of them does.
        /// </summary>
        private static UIAtlas GetAtlasFromeIconId(uint iconId)
        {
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon1");
            if (atlas == null || atlas.GetSprite(iconId.ToString()) == null)
            {
                atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                if (atlas == null || atlas.GetSprite(iconId.ToString()) == null)
                {
                    atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                    if (atlas == null || atlas.GetSprite(iconId.ToString()) == null)
                    {
                        return null;
                    }
                }
            }
            return atlas;
        }

        /// <summary>
        /// Waits 0.2 s times the icon's index so the icons leave one after another, then tweens its
        /// scale and moves it from the origin to -Target. onFinished is cleared first because
        /// reused icons would otherwise keep the callbacks of earlier runs.
        /// </summary>
        static IEnumerator MoveToTarget(int i, GameObject go, Vector3 Target,bool last)
        {
            yield return new WaitForSeconds(i * 0.2f);
            TweenPosition twP = go.GetComponent<TweenPosition>();
            TweenScale twS = go.GetComponent<TweenScale>();

            twP.onFinished.Clear();
            twP.onFinished.Add(new EventDelegate(delegate()
            {
                finish(go, last);
            }));
            twS.Begin();
            twP.from = Vector3.zero;
            twP.to = Vector3.zero - Target;
            twP.Begin();
        }

        static void finish(GameObject go, bool last)
        {
            go.SetActive(false);
            if (last)
            {
                Singleton<MainView>.Instance.RewardItems.SetActive(false);
                StopMoveToTarget();
            }
        }

        static void StopMoveToTarget()
        {
            for (int i = 0; i < ItemsMoveToTarget.Count; i++)
            {
                CoroutineManager.StopCoroutine(ItemsMoveToTarget[i]);
            }
            ItemsMoveToTarget.Clear();
        }

        /// <summary>
        /// Fills a UIGrid with count = max(data count, minCount) entries through an ItemAsynCreater
        /// on the grid. Existing children are reused in order, new ones are cloned from
        /// itemTemplete (by default the grid's first child), and entries past the data get
        /// default(K). Children beyond count are hidden. When immediately is true, one Update runs
        /// at once and the grid is repositioned.
        /// </summary>
        public static void CreateItemrenders<T,K>(UIGrid grid, List<K> dataList, Action<T, K, int> InitCallBack, GameObject itemTemplete = null, int asynCount = int.MaxValue,
            int minCount = 0, Action OnCreateComplete=null, int interval = 1,bool immediately = true) where T:ItemRender
        {
            
            Transform tran = grid.transform;
            ItemAsynCreater creater = grid.gameObject.AddMissingComponent<ItemAsynCreater>();
            // Clear drops any work still queued from an earlier fill of the same grid before the
            // new entries are added.
            creater.Clear();
            creater.createCompleteCallBack = OnCreateComplete;
            creater.itemTemplete =  itemTemplete == null ? tran.GetChild(0).gameObject : itemTemplete;
            creater.asynCount = asynCount;
            creater.interval = interval;
            creater.createIntervalCallBack = () =>
            {
                grid.Reposition();
            };
            int len = dataList == null ? 0 : dataList.Count;
            int count = Math.Max(len,minCount);

            GameObject item = null;
            int num = tran.childCount;
            K data = default(K);
            for (int i = 0; i < count; i++)
            {
                data = i < len ? dataList[i] : default(K);
                if (i < num)
                {
                    item = tran.GetChild(i).gameObject;
                    creater.AddAsyn<T, K>(InitCallBack, data, i, item);
                }
                else
                {
                    creater.AddAsyn<T, K>(InitCallBack, data, i, null);
                }
            }
            for (int i = count; i < num; i++)
            {
                tran.GetChild(i).gameObject.SetActive_EX(false);
            }
            if (immediately)
            {
                creater.Update();
                grid.Reposition();
            }
        }
        
        /// <summary>
        /// 调整游戏速度
        /// </summary>
        public static void AdjustTimeScale(float timeScale = 1.0f)
        {
            Time.timeScale = timeScale;
        }

        public static List<uint[]> ToList(uint[][] arr)
        {
            List<uint[]> list = new List<uint[]>();
            for (int i = 0; i < arr.Length; i++)
            {
                list.Add(arr[i]);
            }
            return list;
        }
    }
}
