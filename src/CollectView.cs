/*
 * Shows the collect progress bar and keeps the client-side state of one collect at a time: the
 * target id, its duration and a timeout. Events from CollectMode drive it. An in event calls
 * CollectStart, which picks the duration and sends the start request. The server's start reply
 * raises EVENT_COLLECTSTART, which shows the bar and restarts the clock, and Update fills the bar
 * and requests completion once the duration passes. Stop and out events hide the bar and clear
 * collectId, and a map event also ends the current collect.
 */
using System;
using UnityEngine;
using com.net;
using com.game.cmd;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Proto;
using com.game.Public.Message;
using com.game.Public.UICommon;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.utils;
using com.game.module.map;
using Com.Game;
using com.u3d.bases.display.character;
using com.game.module.effect;
using com.u3d.bases.display.vo;
using Com.Game.Module.Role;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class CollectView : BaseView<CollectView>
{
	/// <summary>
	/// Fallback duration in seconds for types other than trap and monster.
	/// </summary>
	const float COLLECT_TIME = 5f;
	/// <summary>
	/// Seconds a non-zero collectId may remain while the bar is hidden, so a start that never gets
	/// its reply does not block new collects.
	/// </summary>
	const float PROTECTION_TIME = 8f;
	float protectionTime;
	float collectTime;
	string text;
	public override bool IsCloseCantrol
	{
		get
		{
			return false;
		}
	}
	
	public override bool waiting
	{
		get
		{
			return false;
		}
	}

    public uint collectId
    {
        get;
        private set;
    }

	public TrapVo collectVo
	{
		get;
		private set;
	}
	public override string url
	{
		get
		{
			return "UI/Main/Collect.assetbundle";
		}
	}
	public override com.game.module.test.ViewLayer layerType
	{
		get
		{
			return ViewLayer.MiddleLayer;
		}
	}
	
	UISlider slider;
	UISlider slider1;
	float startTime;

	GameObject collect;
	UILabel labText;
	protected override void Init()
	{
		collect = FindChild("collect");
		labText = this.FindInChild<UILabel>("collect/ts");
		//2014年12月22日 策划要求 增加新的布局
		slider = NGUITools.FindInChild<UISlider>(collect,null);
		// Both sliders are always set to the same value: slider is the first UISlider found under
		// collect, and slider1 is the one on its child named collect.
		slider1 = NGUITools.FindInChild<UISlider>(collect,"collect");
		collect.SetActive(false);
	}

	protected override void HandleAfterOpenView()
	{
		// Opening and closing both reset collectId, so a reopened view starts with no target.
		collectId = 0;
	}
	
	protected override void HandleBeforeCloseView()
	{
		collectId = 0;
	}
	
	public override void RegisterUpdateHandler()
	{
		// Must be undone by CancelUpdateHandler with the same handlers, or the view keeps
		// receiving events.
		Singleton<CollectMode>.Instance.dataUpdatedWithParam += UpdatedCurcollect;
		Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
	}
	public override void CancelUpdateHandler()
	{
		Singleton<CollectMode>.Instance.dataUpdatedWithParam -= UpdatedCurcollect;
		Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
	}
	public override void DataUpdated (object sender, int code)
	{
		// Only MapMode events are handled; that code sends an out event for the current target,
		// which CollectStop ignores unless the id matches.
		if(sender == Singleton<MapMode>.Instance)
		{
			if(code == 40010)//2014年11月17日 策划要求脱离传送门停止采集
			{
				Singleton<CollectMode>.Instance.CollectOut(collectId);
			}
		}
	}
	void UpdatedCurcollect (object sender, int code, object param)
	{
            if (code == CollectMode.EVENT_COLLECTSTART)
            {
                // param is a uint for start, stop and out events and a DisplayVo for the two in
                // events; any other type makes the cast throw.
                uint id = (uint)param;
                collectId = id;
                slider1.value = slider.value = 0;
                // The clock restarts on the server's confirmation, so the bar measures time from
                // the reply, not from the request.
                startTime = Time.realtimeSinceStartup;
                collect.SetActive(true);
                if (!string.IsNullOrEmpty(text))
                    labText.text = text;


            }
            else if (code == CollectMode.EVENT_COLLECTSTOP)
            {
                // Stop clears state for any id, including the 0 sent on quit.
                uint id = (uint)param;
                DelEffect(id);
                collectId = 0;
                collect.SetActive(false);

            }
            else if (code == CollectMode.EVENT_COLLECTIN_TRAP)
            {
                DisplayVo trapVo = (DisplayVo)param;
                CollectStart(trapVo, CollectType.Trap);

            }
			else if(code == CollectMode.EVENT_COLLECTIN_MONSTER)
			{
				DisplayVo vo = (DisplayVo)param;
				CollectStart(vo, CollectType.Monster);
				CreateEffect(vo.Id);
			}
            else if (code == CollectMode.EVENT_COLLECTOUT)
            {
                uint id = (uint)param;
				DelEffect(id);
                CollectStop(id);
            }

	}
	public bool IsShow
	{
		get
		{
			return collect && collect.activeInHierarchy;
		}
	}
	public override void Update ()
	{
		if(collect.activeInHierarchy)
		{
			// Progress is elapsed time over duration; with collectTime 2.5 and 1 s elapsed both
			// bars read 0.4. Past 2.5 s the end request is sent once, because the bar is hidden in
			// the same step.
			float time = Time.realtimeSinceStartup - startTime;

			slider.value = slider1.value = time / collectTime;
			if (time > collectTime)//成功
			{
				Singleton<CollectMode>.Instance.CollectEnd();
				collect.SetActive(false);
			}
		}
		else if(collectId != 0)//时间保护
		{
			float time = Time.realtimeSinceStartup - startTime;
			if(time > protectionTime)
			{
				collectId = 0;
			}
		}
	}
	public override void CloseView ()
	{
		base.CloseView ();
	}
	
	public void CollectStart(DisplayVo vo,CollectType type)
	{
		if(!IsOpened)
		{
			return;
		}
		// Only one collect runs at a time: a held target blocks new starts until stop, out or the
		// timeout clears it.
		if(collectId != 0)
		{
			return;
		}
		collectId = (uint)vo.Id;
		// collectVo is null when the target is not a TrapVo, which makes CollectMode.CollectOut()
		// skip its is_stop check.
		collectVo = vo as TrapVo;
		// isCollect is reset only when the target changes, so a retry on the same target keeps the
		// flag set by a rejected start.
		if(Singleton<CollectMode>.Instance.collectId != collectId)
		{
			Singleton<CollectMode>.Instance.isCollect = false;
			Singleton<CollectMode>.Instance.collectId = collectId;
		}
		startTime = Time.realtimeSinceStartup;
		if (type == CollectType.Trap)
		{
			// The trap branch requires vo to be a TrapVo; the cast throws otherwise.
			collectTime = ((TrapVo)vo).SysTrapVo.collect_time;
			text = ((TrapVo)vo).SysTrapVo.text;
			protectionTime = PROTECTION_TIME;
		}
		else if (type == CollectType.Monster)
		{
			collectTime = 2.5f;
			text = LanguageManager.GetWord("CollectView_100");
			protectionTime = 0;
		}
		else
		{//接口上没有干扰条件
			collectTime = COLLECT_TIME;
			protectionTime = PROTECTION_TIME;
		}
        // The player is dismounted before the start request is sent.
        Singleton<MountMode>.Instance.MountDown();
        Singleton<CollectMode>.Instance.CollectStart(collectId, type);
	}
	
	public void CollectStop(uint id)
	{
		if(!IsOpened)
		{
			return;
		}
		// An out event for another id is ignored, so a stale event cannot cancel the current
		// collect.
		if(collectId != id)
		{
			return;
		}
		collect.SetActive(false);
		Singleton<CollectMode>.Instance.CollectQuit();
		collectId = 0;
	}
	public void CreateEffect(UInt64 id)
	{
		UInt64 monsterId = id;
		MonsterDisplay display = AppMap.Instance.GetMonster(monsterId.ToString());
		if(display!=null && display.gameObject!=null)
		{
			// The callback lifts the spawned effect 1.5 units above the monster's position.
			EffectMgr.Instance.CreateMainEffect("20075",display.gameObject.transform.position,true,null,true,0,0,
			                                    delegate(GameObject go) 
			                                    {						
													EffectControler e = go.GetComponent<EffectControler>();
													e.transform.position = new Vector3(e.transform.position.x,e.transform.position.y+1.5f,e.transform.position.z);   
			                                    },false,true,Priority.sceneEff);
		}
	}
	public void DelEffect(uint id)
	{
	}
}
