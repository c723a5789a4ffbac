/*
 * Runs the 3-2-1 start countdown on PvP-style maps and holds monster AI off until it ends. Opening
 * shows 3 and sets MonsterMgr.CanSetAi to false. Update ticks once a second; after 1 it hides the
 * number, sets the player's AI state for the map and loads effect 10025. The load callback
 * attaches and shows the effect, and half a second later closes the view and sets CanSetAi back to
 * true.
 */
using com.game.module.test;
using XLua;
using com.game.module.map;
using com.game;
using com.game.module.effect;
using com.game.vo;
using UnityEngine;
using com.game.module.battle;

[Hotfix]
public class PVPStartDownTime : BaseView<PVPStartDownTime>, BattleViewNode, IView
{
    private UILabel lab_time;
    private GameObject effect;
    private float time;
    private GameObject go_time;
    /// <summary>
    /// Seconds left; -1 after the countdown ends, so Update changes nothing more.
    /// </summary>
    private int downTime = 3;

    protected override void Init()
    {
        lab_time = FindInChild<UILabel>("time/labCountDown");
        effect = FindChild("effect");
        go_time = FindChild("time");
    }

    protected override void HandleAfterOpenView()
    {
        downTime = 3;
        MonsterMgr.CanSetAi = false;
        time = Time.time;
        lab_time.text = "djs_" + downTime;
        go_time.SetActive(true);

        PkStartCountdownControl.StartCountdown(3, null);
    }

    public override void Update()
    {
        // Ticks need more than a second between them: opening at t shows 3, after t+1 shows 2,
        // after t+2 shows 1, and after t+3 ends the countdown.
        if (Time.time - time > 1)
        {
            time = Time.time;
            if (downTime > 1)
            {
                downTime--;
                lab_time.text = "djs_" + downTime;
            }
            else if (downTime == 1)
            {
                downTime = -1;
                go_time.SetActive(false);
                AppMap.Instance.me.SetAIStateByMapId(MapParser.Instance.MapId, false);
                EffectMgr.Instance.CreateUIEffect("10025", Vector3.zero, null, true, EffectLoadCallBack);
            }            
        }
    }

    void EffectLoadCallBack(GameObject obj)
    {
        EffectControler ec = obj.GetComponent<EffectControler>();
        if (ec != null)
        {
            ec.Clear(true);
        }
		obj.SetActive(true);
		obj.transform.parent = effect.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.transform.GetChild(0).transform.localScale = Vector3.one;
		MeshRenderer[] temp = obj.transform.GetComponentsInChildren<MeshRenderer>();
		for (int i = 0; i < temp.Length; i++)
		{
			for (int j = 0; j < temp[i].materials.Length; j++)
			{
				// Render queue 5000 puts every material of the effect late in draw order, so it
				// draws over other geometry.
				temp[i].materials[j].renderQueue = 5000;
			}
		}
		vp_Timer.In(0.5f, () =>
		{
			CloseView();
            MonsterMgr.CanSetAi = true;  
		});
		NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));       
    }
	
	public bool TryOpen(BattleView battle)
    {
        // Only these map kinds use the countdown; elsewhere TryOpen returns false and the view
        // stays closed.
        if (MapParser.Instance.IsSoloMap || 
           MapParser.Instance.isChallengeScore ||
           MapParser.Instance.IsDevilsTowerMap ||
		   MapParser.Instance.IsExpCopy ||
		   MapParser.Instance.IsKingWarMap || 
           MapParser.Instance.Is3_10)
        {
            OpenView();
            return true;
        }
        return false;
    }

    public override bool IsLazyUI
    {
        get
        {
            return true;
        }
    }
}
