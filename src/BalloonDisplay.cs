/*
 * Drives a pickup balloon on the map. StartFly places it partway along a straight path according
 * to elapsed server time and tweens the rest of the way. Each Update checks whether it overlaps
 * the local player and sends one break request. Once FlyToMe has been called, Update also pulls
 * the balloon toward the player. The balloon disposes itself when it reaches the player, or when
 * server time reaches startTime plus timeOfDuration.
 */
using UnityEngine;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.data;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class BalloonDisplay : ActionDisplay
{
    //交互热区宽高
    public float width = 0;
    public float height = 0;
    //水平移动速度
    public uint speed = 0;
    //气球颜色
    public uint color = 0;
    //气球ID
    public ushort balloonID = 0;

    public uint goodsId = 0;

    private bool isBreak = false;
    public uint startTime;
    public uint endTime;
    public uint timeOfDuration;

    private TweenPosition tw;

    private bool isFly = false;
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.zero;
    /// <summary>
    /// Half-size of the square hit area used by GetBox: a point touches when both its x and y
    /// distances are within 0.35 units.
    /// </summary>
    private float radius=0.35f;

    private uint marryCanGetNum = 0;
    public BalloonDisplay()
	{
	}

    private int endtime = -1;
    private float timer = -1;
    private Vector3 mePosition;

    // 气球是要被捡到的, 只需要判断地面层的数据
    public override int Layer
    {
        get
        {
            return 4;
        }
    }

    public override Assets.Scripts.com.game.Rectangle GetDisplay2DBox()
    {
        return new Assets.Scripts.com.game.Rectangle((Vector2)Position, width, height);
    }

    public void StartFly(Vector3 fromPos, Vector3 toPos)
    {
        // Integer division takes whole seconds from the ten-thousands digit and adds the thousands
        // digit as tenths; for speed 12345, 12345/10000 = 1 and 12345/1000 % 10 = 2, giving 1.2
        // seconds.
        float time = speed / 10000 + (speed / 1000 % 10) * 0.1f;
        from = fromPos;
        to = toPos;
        // Stays 0 while server time is at or before startTime, so the balloon begins at from.
        uint nowTime = 0;
        if ((uint)ServerTime.Instance.Timestamp > startTime)
        {
            nowTime = (uint)ServerTime.Instance.Timestamp - startTime;
        }
        // Mid-flight, the balloon is set to the elapsed fraction of the path and tweened for the
        // remaining time only. A finished flight snaps to the target unless FlyToMe has already
        // taken over.
        if (nowTime < time)
        {
            gameObject.transform.position = new Vector3(((to.x - from.x) * nowTime / time) + from.x, ((to.y - from.y) * nowTime / time) + from.y);
            tw = TweenPosition.Begin(gameObject, time - nowTime, to);
        }
        else if(nowTime >= time && !isFly)
        {
            gameObject.transform.position = to;
        }
    }

    public bool GetBox(Vector3 me, Vector3 pos)
    {
        float ex = Mathf.Abs(pos.x - transform.position.x);
        if (ex <= radius)
        {
            float ey = Mathf.Abs(pos.y - transform.position.y);
            if (ey <= radius)
            {
                return true;
            }
        }
        return false;

    }

    private uint GetTOD()
    {
        return timeOfDuration;
    }

    public void FlyToMe()
    {
        // Disabling the tween stops it from overwriting the position that Update moves toward the
        // player.
        isFly = true;
        if (tw != null)
        {
            tw.enabled = false;
        }
    }

    void CheckIsEnd()
    {
        // A zero startTime skips the expiry check.
        if (startTime == 0)
            return;

        if ((uint)ServerTime.Instance.Timestamp < startTime + GetTOD())
            return;

        Dispose();
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        var meRect = AppMap.Instance.me.GetDisplay2DBox();
        var balloonRect = GetDisplay2DBox();

        if (GetBox(gameObject.transform.position, AppMap.Instance.me.Position) || meRect.IsIntersect(balloonRect))
        {
            // isBreak makes the request go out once per balloon, even though the overlap lasts
            // many frames.
            if (!isBreak)
            {
                isBreak = true;
                if (MapParser.Instance.IsMarryMap)
                {
                    if (marryCanGetNum == 0)
                    {
                        // The cap is read once from wedding config entry 1 and cached; requests
                        // stop once bubbleNum reaches it.
                        marryCanGetNum = BaseDataMgr.instance.GetDataById<SysLoveWedding>(1u).can_num;
                    }
                    if(Singleton<com.game.module.marry.MarryMode>.Instance.bubbleNum < marryCanGetNum)
                    {
                        Singleton<com.game.module.marry.MarryControl>.Instance.Request_152_19(balloonID);
                    }
                }
                else
                {

                    Singleton<RobberTreasureBattleControl>.Instance.SendBreakBalloonInfo(this.balloonID);
                }

            }
        }
        if (isFly)
        {
            RoleDisplay me = AppMap.Instance.me;
            // The target is 1.3 units above the player. Within a squared distance of 0.2 (about
            // 0.45 units), the balloon disposes instead of moving.
            mePosition = me.Position + Vector3.up * 1.3f;
            if ((transform.position - mePosition).sqrMagnitude <= 0.2)
            {
                Dispose();
                return;
            }
            float speed = 10f;

            if (me == null || me.gameObject == null)
            {
                Dispose();
            }
            if (me.gameObject == null)
            {
                Dispose();
            }

            // Moves at a fixed 10 units per second, independent of the speed field.
            transform.position = Vector3.MoveTowards(transform.position, mePosition, speed * Time.deltaTime);
        }

        CheckIsEnd();
    }
}
