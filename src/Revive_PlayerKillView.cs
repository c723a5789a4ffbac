/*
 * Shows the death panel that names the killer and offers two ways back. The in-place revive may
 * cost an item or a price; the safe revive either leaves the copy or revives at a respawn point.
 * OpenView stores the options and the countdown deadline before the base open, and
 * HandleAfterOpenView builds the labels and the cost display from them. Update counts down to that
 * deadline and triggers the safe revive once it passes. Both buttons share one click handler,
 * which tells them apart by the clicked object.
 */
using com.game;
using com.game.data;
using com.game.manager;
using UnityEngine;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Confirm;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;


/**
 * 玩家被击杀
 */
public class Revive_PlayerKillView : BaseView<Revive_PlayerKillView>
{
	//复活石消耗
	private uint reviveCost;
	
	private UILabel lab_time;
	private UILabel lab_cost;
	private UISprite costIcon;
	//复活钱数量 
	private uint itemCount;

	//默认自动安全复活倒计时
	private const uint defaultAutoSafeReviveTime = 10;

	//行会领地战自动复活时间
	private float reviveTime;
	//是否显示安全复活按钮
	private bool isShowBtnSafe;
	//是否安全复活回到主城
	private bool isReviveInTheMainCity;

	//是否可以复活
	private bool CanRevive;
	private Button btnRevive;

	private ButtonDelay btnSafeRevive;

	private UILabel lab; 

	//击杀者
	private string killer;
    private static ClickCallback big;

	private float time = -1f;

	//自动安全复活
	private uint autoSafeReviveTime = defaultAutoSafeReviveTime;

	protected override void Init()
	{
		lab_cost = FindInChild<UILabel> ("btn_queding/cost/lab_num");
		costIcon = FindInChild<UISprite> ("btn_queding/cost");
		lab_time = FindInChild<UILabel>("lab_time");

		lab = FindInChild<UILabel>("lab");

		btnSafeRevive = FindInChild<ButtonDelay>("btn_safe");
		
		this.btnRevive = this.FindInChild<Button>("btn_queding");

		// Both buttons go to one handler, which checks whether the safe button sent the click.
		btnSafeRevive.onClick = this.OnReviveNowClick;
		this.btnRevive.onClick = OnReviveNowClick;

	
		if (MapParser.Instance.IsZorkDoorBoss)
		{
			lab.text = "倒计时结束后将退出副本并清空占领时长，复活可保留占领时长";		
		}
	}


	public void OpenView(bool	isShowBtnSafe,
	                     bool 	isReviveInTheMainCity,
	                     bool CanRevive,
	                     float 	reviveTime,
	                     uint	reviveCost,
		                 string	killer)
	{
		this.isShowBtnSafe = isShowBtnSafe;
		
		this.isReviveInTheMainCity = isReviveInTheMainCity;
		
		//是否可以复活
		this.CanRevive = CanRevive;
		
		//倒计时结束时间
		this.reviveTime = reviveTime;
		//复活石T
		this.reviveCost = reviveCost;

		//被击杀的杀手
		this.killer = killer;
		
		base.OpenView();
	}
	
	protected override void HandleAfterOpenView ()
	{
		base.HandleAfterOpenView ();
		
			
		
		this.lab.fontSize = 24;
		/**被击杀*/
		lab.text = string.Format("您被{0}{1}[-]击杀了!", "[F4CC24]", killer);


		//如果复活石T大于0，则安全复活按钮不可点击，需要消耗复活石才可以复活
		this.btnSafeRevive.isEnabled = (this.reviveCost == 0);
		if (MapParser.Instance.IsZorkDoorBoss)
		{
			btnSafeRevive.SetInitLabel("退出副本",0);
		}
		else
		{
			btnSafeRevive.SetInitLabel(isReviveInTheMainCity ? "回城" : "复活点复活", MapParser.Instance.MapVo.revive);		
		}
		
		this.btnSafeRevive.SetActive (isShowBtnSafe);
		
		if (!isShowBtnSafe)
		{
			this.lab_time.text = string.Empty;				
		}
		else if(isReviveInTheMainCity)
		{	
			// autoSafeReviveTime only fills this label on opening; Update replaces it with the
			// real time left before reviveTime.
			lab_time.text = (this.autoSafeReviveTime > 0 ? this.autoSafeReviveTime : 0) + "秒后将自动回城";	
		}
		else
		{
			lab_time.text = (this.autoSafeReviveTime > 0 ? this.autoSafeReviveTime : 0) + "秒后复活点自动复活";
		}

		btnRevive.label.text = CanRevive ? "原地复活" : "退出副本";
		
		/**原地复活*/       
		
		costIcon.gameObject.SetActive(CanRevive);
		
		if (CanRevive)
		{
            //复活币数量
			itemCount = GoodsMode.Instance.getGoodsCountInBag(100055);
			// Item 100055 in the bag takes priority and is shown with a cost of 1; otherwise the
			// icon of item 900001 is shown with reviveCost, or with the free-count text when the
			// cost is zero. itemCount is refreshed only here, and the click handler reads it
			// later.
			if (itemCount > 0)
			{
                SysItemVo SysItem = BaseDataMgr.instance.GetDataById<SysItemVo>(100055);
                costIcon.SetItemIcon(SysItem.icon.ToString());
				lab_cost.text = 1.ToString();
			}
			else
			{
                SysItemVo SysItem = BaseDataMgr.instance.GetDataById<SysItemVo>(900001);
                costIcon.SetItemIcon(SysItem.icon.ToString());
				lab_cost.text = reviveCost == 0 ? "免费次数:" : reviveCost.ToString();
			}
		}
	}
	
	protected override void HandleBeforeCloseView ()
	{
		this.killer 	= null;
		base.HandleBeforeCloseView ();
	}


	public override void Update ()
	{			
		if (this.isShowBtnSafe)
		{		
			// reviveTime is an absolute Time.realtimeSinceStartup deadline, not a duration.
			// Example: a deadline of 105.0 read at 98.6 shows 6; from zero downward the label
			// shows 0.
			float tempCountDown 	= this.reviveTime - Time.realtimeSinceStartup;
			

			if (MapParser.Instance.IsZorkDoorBoss)
			{							
				lab_time.text = (tempCountDown > 0 ? (int)tempCountDown : 0) + "自动退出副本";
			}
			else if(this.isReviveInTheMainCity)
			{
				lab_time.text = (tempCountDown > 0 ? (int)tempCountDown : 0) + "秒后将自动回城";
			}			
			else
			{
				lab_time.text = (tempCountDown > 0 ? (int)tempCountDown : 0) + "秒后复活点自动复活";
			}		
			
			//当倒计时结束时
			if(tempCountDown <= 0)
			{
				// Clearing the flag first stops Update from redrawing the label and from calling
				// SafeRevive again on later frames.
				this.isShowBtnSafe = false;
		
				this.SafeRevive();
			}
		}
	}
	


	
	//原地复活
	private void OnRevive()
	{
		RoleMode.Instance.ReLife();
	}
	
	//安全复活
	private void SafeRevive()
	{		
		// Serves both the timer and the safe button: the copy is left for the main-city case or
		// this map type, and everything else revives through ReLife(4).
		if(this.isReviveInTheMainCity || MapParser.Instance.IsZorkDoorBoss)
		{		
			CopyMode.Instance.ApplyQuitCopy(false);
		}
		else
		{
			RoleMode.Instance.ReLife(4);
		}
	}
	
	private void OnReviveNowClick (GameObject go)
	{
		if (btnSafeRevive.gameObject == go)
		{
			this.SafeRevive();
			return;
		}
			
		// A free in-place revive goes ahead without confirmation. When revive is not allowed, the
		// button means leaving the copy and asks first. With revive items in the bag, ReLife(2) is
		// used; otherwise the price is confirmed and OnRevive runs.
		if (reviveCost == 0 && CanRevive)
			OnRevive();
		else
		{
			if (!CanRevive)
			{
				ConfirmMgr.Instance.ShowOkCancelAlert("是否确定要退出副本？","确定",()=>{CopyMode.Instance.ApplyQuitCopy(false);});
				return;
			}
		    if (itemCount > 0)
            {
				RoleMode.Instance.ReLife(2); //复活钱
            }
            else
            {
                ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("ReviveView_400"), reviveCost), "Revive_item", () => { this.OnRevive(); });
            }
		}
	}

}
