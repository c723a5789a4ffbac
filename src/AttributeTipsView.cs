/*
 * Shows the player's combat-power gain as a counting-up number on the top UI layer, and queues
 * floating attribute texts. Start snapshots the player's attributes and fight point. Later, each
 * time the view opens, UpdateMeAttribute compares the stored fight point with the current one. On
 * a gain, ShowZhanLi sets up the count and starts the effect. Update then advances the count every
 * 0.05 s, holds the final value for one second and closes the view. SetEffect loads a UI effect
 * and starts the alpha fade, which HandleBeforeCloseView resets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.utils;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class AttributeTipsView : BaseView<AttributeTipsView>
{
    private GameObject m_effobj;
    private GameObject m_effectObj;
    /// <summary>
    /// One floating text entry: its text, position, text colour and shadow colour.
    /// </summary>
    private class AttributMsg
    {
        public string msg;   //需要飘的字符
        public Vector2 point; //位置
        public Color color; //颜色
        public Color effectColor; //影子颜色
    }


    private Queue msgQueue = new Queue();
    private UILabel zhanli;
    private UILabel zhanliAdd;
    private UISprite zhanli_diban;

    private Vector2 defPoint = new Vector2(0, -100);
    StringBuilder stb = new StringBuilder();
    /// <summary>
    /// Snapshot of the player's attributes, refreshed by setValue on Start and after every
    /// UpdateMeAttribute.
    /// </summary>
    ulong Hp;//生命值

    uint Att;//攻击

    uint AttMin;//物攻小值

    uint AttMax;//物攻大值

    uint DefP;//物防

    uint DefM;//魔防

    uint Luck;//幸运

    uint DefRe;//坚韧

    uint Hit;//命中

    uint Dodge;//闪避

    uint Crit;//暴击

    uint Flex;//柔韧

    uint HurtReP;//物理减伤

    uint HurtReM;//法术减伤

    uint HurtP;//物理伤害

    uint HurtM;//法术伤害

    uint RatioFire;//火墙几率

    uint RatioThunder;//闪电几率

    uint RatioIce;//冰霜几率

    uint HurtFire;//火墙伤害

    uint HurtThunder;//闪电伤害

    uint HurtIce;//冰霜伤害

    public AttributeTipsView()
    {

    }

    public override string url
    {
        get
        {

            return "UI/Main/AttributeTipsView.assetbundle";
        }
    }
    public override ViewLayer layerType
    {
        get { return ViewLayer.TopUILabyer; }
    }


    public void ShowZhanLi(ulong curZl, ulong newZl, string prefix = "")
    {
        // Nothing is shown for an unchanged value, a drop, a label not yet found by Init, or while
        // ChapterView is open. Otherwise the count runs from curZl up to newZl, with addZl as the
        // gain.
        if (curZl == newZl || zhanli == null || curZl > newZl || Singleton<ChapterView>.Instance.IsOpened) return;
        this.prefix = prefix;
        oldZl = (long)curZl;
        addZl = (long)(newZl - curZl);
        this.newZl = (long)newZl;
        tempAddZl = (long)curZl;
        showZl = true;
        // The number is reset to a fixed position; the background and gain label are placed
        // relative to it in Update.
        zhanli.transform.localPosition = new Vector3(10.1f, -114f, 0);
        SetEffect(m_effobj);
        if (!this.IsOpened)
        {
            base.OpenView();
        }
    }
    /// <summary>
    /// Fight point last seen by Start or UpdateMeAttribute; it is the baseline for the next gain.
    /// </summary>
    ulong curMeZhanLi;
    long addZl;
    long tempAddZl;
    long curZl;
    long newZl;
    long oldZl;
    bool showZl = false;
    string prefix;

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        UpdateMeAttribute();
    }


    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
        // Full alpha is restored and the fade is stopped, so the next open starts fully visible.
        this.gameObject.GetComponent<UIPanel>().alpha = 1;
        this.gameObject.GetComponent<TweenAlpha>().enabled = false;
    }
    public void ShowAttributeTips(PropertyConst type, long value, Vector2 point)
    {
        // Zero and negative values are ignored.
        if (value <= 0)
        {
            return;
        }
        // The label comes from the language key "Role.Attr" followed by the type's name, then the
        // signed value is appended, giving for example the attribute word followed by "+25".
        string msg = LanguageManager.GetWord("Role.Attr" + type);
        AttributMsg obj = new AttributMsg();


        if (value < 0)
        {
            msg += value;
            obj.color = Color.red;
            obj.effectColor = Color.red;
        }
        else
        {
            msg += "+" + value;
            // Gains use green text with a dark green shadow.
            obj.color = new Color(132 / 255f, 1f, 0f);
            obj.effectColor = new Color(11f / 255, 90 / 255f, 31f / 255);
        }
        obj.msg = msg;
        obj.point = point;

        msgQueue.Enqueue(obj);
        if (!this.IsOpened)
        {
            base.OpenView();
        }

    }
    public void ShowAttributeTips(PropertyConst type, long value)
    {
        ShowAttributeTips(type, value, defPoint);
    }

    public override void OpenView()
    {
        base.OpenView();
        GameUtils.Print("888888********");
    }
    /// <summary>
    /// 实例化UI
    /// </summary>
    protected override void Init()
    {
        zhanli = FindInChild<UILabel>("zhanli");
        zhanliAdd = FindInChild<UILabel>("zhanliAdd");
        zhanli_diban = FindInChild<UISprite>("zhanli_diban");
        m_effobj = FindChild("effobj");
        
    }
    bool isStart = false;

    /// <summary>
    /// Gains are only tracked after Start, which sets the baseline fight point that the first
    /// UpdateMeAttribute compares against; Stop turns tracking off.
    /// </summary>
    public void Start()
    {
        isStart = true;
        setValue();
        this.curMeZhanLi = MeVo.instance.FightPoint;
    }

    public void Stop()
    {
        isStart = false;
    }

    private void setValue()
    {
        Hp = MeVo.instance.Hp;
        Att = MeVo.instance.Att;
        AttMin = MeVo.instance.AttMin;
        AttMax = MeVo.instance.AttMax;
        Luck = MeVo.instance.Luck;
        DefP = MeVo.instance.DefP;
        DefM = MeVo.instance.DefM;
        DefRe = MeVo.instance.DefRe;
        Hit = MeVo.instance.Hit;
        Dodge = MeVo.instance.Dodge;
        Crit = MeVo.instance.Crit;
        Flex = MeVo.instance.Flex;
        HurtReP = MeVo.instance.HurtReP;
        HurtReM = MeVo.instance.HurtReM;
        HurtP = MeVo.instance.HurtP;
        HurtM = MeVo.instance.HurtM;
        RatioFire = MeVo.instance.RatioFireWall;
        RatioThunder = MeVo.instance.RatioThunder;
        RatioIce = MeVo.instance.RatioIceFrost;
        HurtFire = MeVo.instance.HurtFireWall;
        HurtThunder = MeVo.instance.HurtThunder;
        HurtIce = MeVo.instance.HurtIceFrost;
    }
    /// <summary>
    /// 刷新我的属性
    /// </summary>
    public void UpdateMeAttribute()
    {
        if (!isStart)
        {
            return;
        }
        // ShowZhanLi acts only on an increase, but the baseline and snapshot are updated either
        // way, so a drop resets the baseline without any display.
        ShowZhanLi(curMeZhanLi, MeVo.instance.FightPoint);
        curMeZhanLi = MeVo.instance.FightPoint;
        setValue();
    }
    private int times=0;
    private float nextTime = 0;
    private float nextTime_zl = 0;
    private float overTime = 0;
    public override void Update()
    {
        
        // _open stays true, and so the view closes, on any frame where no count is running.
        bool _open = true;
        if (showZl)
        {
            _open = false;
            
            // After the shown value reaches the target, the count ends once Time.time passes
            // overTime, one second after the last step.
            if (tempAddZl == Math.Abs(newZl))
            {
                times = 0;
                if (Time.time >= overTime)
                {
                    showZl = false;
                }
            }
            else
            {   //增加飘字频率 
                if (Time.time >= nextTime_zl)
                {
                    nextTime_zl = Time.time + 0.05f;
                    string symbol = "+";
                    // The gain is split into ninths: count = addZl / 9 and temp = addZl % 9. A
                    // gain under 9 adds 1 per step. Otherwise nine steps add count each and the
                    // tenth adds the remainder. For example, a gain of 100 gives count 11 and temp
                    // 1, so 9 × 11 = 99 and then +1 reaches 100 in ten steps.
                    uint count = (uint)addZl / 9;
                    uint temp = (uint)addZl % 9;
                    times++;
                    if (addZl < 9)
                    {
                        tempAddZl += 1;
                    }
                    else {
                        if (times <= 9)
                         {
                             tempAddZl += count;
                         }
                        else
                        {
                            times = 0;
                            tempAddZl += temp;
                        }
                    }



                    zhanli.text = ConvertToColorStr(prefix + tempAddZl, "zl_");
                    // The background and gain label move 11 units per digit of the current value
                    // so they stay clear of the widening number. With 5 digits, the gain label
                    // sits 10.8 + 55 = 65.8 right of the number.
                    zhanli_diban.transform.localPosition = zhanli.transform.localPosition + new Vector3(-46.4f - tempAddZl.ToString().Length * 11, -6, 0);
                    zhanliAdd.transform.localPosition = zhanli.transform.localPosition + new Vector3(10.8f + tempAddZl.ToString().Length*11, -5.9f, 0);
                    // The symbol is placed before the gain counted so far, e.g. "[i]+40" when 40
                    // of the gain has been counted.
                    zhanliAdd.text = String.Format("[i]{1}{0}", tempAddZl - oldZl, symbol);
                    if (Math.Abs(newZl) == tempAddZl)
                    {
                        overTime = Time.time + 1;
                        times = 0;
                    }
                }
            }

        }

        if (_open)
        {
            prefix = string.Empty;
            CloseView();
        }
    }

    /// <summary>
    /// Rebuilds val with colorPrefix before each non-space character, reusing the shared
    /// StringBuilder after clearing it. For example, "12" with "zl_" becomes "zl_1zl_2".
    /// </summary>
    private StringPlus ConvertToColorStr(string val, string colorPrefix)
    {
        stb.Remove(0,stb.Length);
        for (int i = 0; i < val.Length; i++)
        {
            char tempChar = val[i];
            if (!tempChar.Equals(' '))
            {
                stb.Append(colorPrefix);
                stb.Append(tempChar);
            }
        }
        return (StringPlus)stb.ToString();
    }

    /// <summary>
    /// The view's alpha tween begins one second later. If the view is not open when the effect
    /// "10003" finishes loading, nothing is created. Otherwise any previous instance is destroyed,
    /// and the new one is parented under effobj at its origin, given render queue 5000 and put on
    /// the TopUI layer.
    /// </summary>
    public void SetEffect(GameObject effobj)
    {
        string url = UrlUtils.GetUIEffectUrl("10003");
        vp_Timer.In(1, delegate()
        {
            gameObject.GetComponent<TweenAlpha>().Begin();
        });
        AssetManager.Instance.LoadAsset<GameObject>(url, (prefab) =>
        {
            if (!this.IsOpened)
            {
                return;
            }
            if (prefab != null)
            {
				if (m_effectObj != null)
				{
					UnityEngine.GameObject.Destroy(m_effectObj);
					m_effectObj = null;
				}
                m_effectObj = UnityEngine.GameObject.Instantiate(prefab);
                CommonEffectControler.DoGameObject(m_effectObj, url);
                m_effectObj.SetActive(false);
                m_effectObj.transform.parent = effobj.transform;
                m_effectObj.transform.localPosition = new Vector3(0, 0, 0);
                EffectMgr.Instance.SetRenderQ(this.m_effectObj, 5000);
                m_effectObj.SetActive(true);
                m_effectObj.name = "r_effect";
                NGUITools.SetLayer(m_effectObj, LayerMask.NameToLayer("TopUI"));
            }
        });
    }
}
