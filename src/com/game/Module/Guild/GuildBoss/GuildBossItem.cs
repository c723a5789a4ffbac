/*
 * Shows one boss model in a three-slot carousel. Slot 0 is the front centre, slot 1 sits at x -130
 * and slot 2 at x 210, and the side slots use the smaller scale setting. Set assigns the config
 * row, the slot and the callbacks, and loads the model once. Clicking a side item asks the owner
 * to rotate, ChangePos tweens each item to its neighbouring slot, and when the tween ends the item
 * now in slot 0 reports its boss and state through ChangeSelectOnFinish.
 */
using System;
using UnityEngine;
using com.game.data;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;

namespace Com.Game.Module.Guild.GuildBoss
{
/// <summary>
/// 单个展示角色用节点
/// </summary>
public class GuildBossItem : MonoBehaviour {
    public SysFamilyBoss GuildBossVo { get; set; }

    public delegate void ChangeSelectDelegate(bool turn);
    /// <summary>
    /// Called with false when a slot 1 item is clicked and with true for slot 2; the owner decides
    /// how to rotate.
    /// </summary>
    public ChangeSelectDelegate ChangeSelect = null;
    public delegate void ChangeSelectOnFinishDelegate(SysFamilyBoss vo, GuildBossState state);
    public ChangeSelectOnFinishDelegate ChangeSelectOnFinish = null;
    private GameObject modelBg;
    private UIWidgetContainer btnEnter;
    public BaseDisplay display;
    private GuildBossState state;
    /// <summary>
    /// Current carousel slot, kept in the range 0–2 by ChangePos.
    /// </summary>
    private int pos = 0;
    private Camera uiCamera;
    private TweenPosition _TweenPosition;
    private TweenScale _TweenScale;
    private bool isInit = false;
    /// <summary>
    /// False while a move tween is running; clicks are ignored until finish sets it back.
    /// </summary>
    private bool changeFinish = true;


    void Start()
    {
        if (!isInit)
        {
            Init();
        }
    }

    /// <summary>
    /// Component lookups run once, guarded by isInit. The click handler is reassigned on every
    /// call, so it is never added twice.
    /// </summary>
    public void Init()
    {
        if (!isInit)
        {
            uiCamera = Singleton<MapControl>.Instance.MyCamera.UiCamera;
            modelBg = this.gameObject;
            btnEnter = NGUITools.FindInChild<UIWidgetContainer>(gameObject);
            _TweenPosition = NGUITools.FindInChild<TweenPosition>(this.gameObject);
            _TweenScale = NGUITools.FindInChild<TweenScale>(this.gameObject);
        }
        isInit = true;
        btnEnter.onClick = EnterOnClick;
    }

    /// <summary>
    /// Clicking the front item does nothing; only side items ask for a rotation.
    /// </summary>
    private void EnterOnClick(GameObject obj)
    {
        if (changeFinish)
        {
            if (pos == 1)
            {
                if (ChangeSelect != null)
                {
                    ChangeSelect(false); ;
                }
            }
            else if (pos == 2)
            {
                if (ChangeSelect != null)
                {
                    ChangeSelect(true); ;
                }
            }
        }
    }

    public void Set(SysFamilyBoss vo, int pos,GuildBossState state, ChangeSelectDelegate ChangeSelect, ChangeSelectOnFinishDelegate ChangeSelectOnFinish)
    {
        GuildBossVo = vo;
        this.pos = pos;
        this.state = state;
        this.ChangeSelect = ChangeSelect;
        this.ChangeSelectOnFinish = ChangeSelectOnFinish;
        UpdateBossMode();
    }

    public void UpdateBossState(GuildBossState s)
    {
        state = s;
        UpdateBossMode();
    }

    public void Destroy()
    {
        if (display != null)
        {
            display.Dispose();
            display = null;
        }
    }

    /// <summary>
    /// The model is created only when none exists. Destroy clears it, so a later call creates a
    /// fresh one.
    /// </summary>
    void UpdateBossMode()
    {
        if (display == null)
        {
            MonsterVo monsterVo = new MonsterVo();
            monsterVo.Type = 400;
            monsterVo.monsterId = Convert.ToUInt32(GuildBossVo.id);
            monsterVo.Name = "monster";
            monsterVo.CurHp = 100000;
            int modelId = monsterVo.SysMonsterVO.model_radio;
            display = DisplayCreater.CreateMonster(monsterVo, false, LoadMonsterCallback);
        }
    }

    /// <summary>
    /// Loading is asynchronous. If GuildBossView has closed before it finishes, the model is
    /// disposed instead of being attached.
    /// </summary>
    void LoadMonsterCallback(BaseDisplay display)
    {
        if (!Singleton<GuildBossView>.Instance.IsOpened)
        {
            display.Dispose();
            return;
        }
        display.gameObject.transform.parent = modelBg.transform;
        NGUITools.SetLayer(display.gameObject, LayerMask.NameToLayer("Mode"));
        display.AddToUINode(modelBg.transform, new Vector3(0, -100, 0), 70, 150, -1, null, 345);
        float scale_vale = 0;
        // Config scales are percentages, so monster_scale1 = 120 gives a local scale of 1.2. Slot
        // 0 uses scale1 and both side slots use scale2.
        switch (pos)
        {
            case 0:
                scale_vale = (float)GuildBossVo.monster_scale1 / 100;
                modelBg.transform.localScale = new Vector3(scale_vale, scale_vale, scale_vale);
                break;
            case 1:
                scale_vale = (float)GuildBossVo.monster_scale2 / 100;
                modelBg.transform.localScale = new Vector3(scale_vale, scale_vale, scale_vale);
                break;
            case 2:
                scale_vale = (float)GuildBossVo.monster_scale2 / 100;
                modelBg.transform.localScale = new Vector3(scale_vale, scale_vale, scale_vale);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// left = true moves each item one slot forward (0→1→2→0) and false moves it back. The target
    /// position and scale are those of the destination slot; for example, from slot 2 moving left
    /// goes to the front at (40, -15, -100) with scale1.
    /// </summary>
    public void ChangePos(bool left = true)
    {
        changeFinish = false;
        Vector3 to = Vector3.zero;
        Vector3 scale = Vector3.zero;
        float scale_vale = 0;
        if (left) 
        {
            switch (pos)
            {
                case 0:
                    scale_vale = (float)GuildBossVo.monster_scale2 / 100;
                    to = new Vector3(-130, 15, 100);
                    break;
                case 1:
                    scale_vale = (float)GuildBossVo.monster_scale2 / 100;
                    to = new Vector3(210, 15, 100);
                    break;
                case 2:
                    scale_vale = (float)GuildBossVo.monster_scale1 / 100;
                    to = new Vector3(40, -15, -100);
                    break;
                default:
                    break;
            }
            scale = new Vector3(scale_vale, scale_vale, scale_vale);
            pos++;
            if (pos >= 3)
            {
                pos = 0;
            }
        }
        else
        {
            switch (pos)
            {
                case 0:
                    scale_vale = (float)GuildBossVo.monster_scale2 / 100;
                    to = new Vector3(210, 15, 100);
                    break;
                case 1:
                    scale_vale = (float)GuildBossVo.monster_scale1 / 100;
                    to = new Vector3(40, -15, -100);
                    break;
                case 2:
                    scale_vale = (float)GuildBossVo.monster_scale2 / 100;
                    to = new Vector3(-130, 15, 100);
                    break;
                default:
                    break;
            }
            scale = new Vector3(scale_vale, scale_vale, scale_vale);
            pos--;
            if (pos < 0)
            {
                pos = 2;
            }
        }

        // The finish callback is added only once, because the same tween is reused for every move.
        if (_TweenPosition.onFinished.Count == 0)
        {
            EventDelegate.Add(_TweenPosition.onFinished, finish);
        }
        // Both tweens start from the current transform, so a move begins from wherever the item is
        // at that moment.
        _TweenPosition.from = gameObject.transform.localPosition;
        _TweenPosition.to = to;
        _TweenPosition.Begin();
        _TweenScale.from = gameObject.transform.localScale;
        _TweenScale.to = scale;
        _TweenScale.Begin();
    }

    /// <summary>
    /// Runs at the end of the position tween; only the item that has landed in slot 0 reports the
    /// new selection.
    /// </summary>
    void finish()
    {
        changeFinish = true;
        if (pos == 0 && ChangeSelectOnFinish != null)
        {
            ChangeSelectOnFinish(GuildBossVo, state);
        }
    }
}
}
