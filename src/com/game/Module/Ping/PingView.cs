/*
 * Drives a small status overlay showing the server clock, network delay, battery level and
 * optional FPS and memory readouts. The lazily created singleton is bound to an existing
 * GameObject by OpenViewByGameObject, which looks up the widgets. Update must be called from
 * outside once those widgets exist; it refreshes FPS and RAM on every call while ShowFPS is on,
 * and the clock and delay about once a second. Battery data arrives as a string, is stored in
 * current and is applied to the slider whenever one is bound.
 */
using UnityEngine;
using com.game.module.effect;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game;
using com.game.module.login;
using System.Collections.Generic;
using com.game.module.SystemData;

namespace com.game.module.Ping
{
	internal class PingView
	{
		/// <summary>
		/// Bytes per megabyte, 1024 * 1024.
		/// </summary>
		private const long mbSize = 1048576L;
		/// <summary>
		/// 进入场景时间，每次进入时会刷新
		/// </summary>
		private float _enterSceneTime;
		private float updateTime;
		/// <summary>
		/// 更新时间信息
		/// </summary>
		private float timeUpdate;
		private bool _showFPS;
		/// <summary>
		/// 保持时间
		/// </summary>
		private float _keepTime=6f;

		private static PingView _instance;
		public static PingView Instance{
			get{
				if(_instance==null){
					_instance=new PingView();
				}
				return _instance;
			}
		}

		private GameObject container;

		private UISprite item1;
		private UISprite item2;
		private UISprite item3;
		private UISprite item4;
		private UISprite item5;

		private List<UISprite> items;

		private UILabel lab_Time;
		private UILabel lab_delay;
		private UILabel lab_fps;
		private UILabel lab_ram;
		private UISlider battery;

		private Color green_color=new Color(40f/255f,255f/255f,0f/255f);
		private Color yellow_color=new Color(230f/255f,255f/255f,0f/255f);
		private Color red_color=new Color(255f/255f,0f/255f,58f/255f);
		private Color black_color=new Color(68f/255f,68f/255f,68f/255f);
		private Color white_color=new Color(1f,1f,1f);
		private Color gray_color=new Color(168f/255f,168f/255f,168f/255f);

		private GameObject _gameObject;
		protected void Init(){
			container=NGUITools.FindChild(_gameObject,"container");

			item1=NGUITools.FindInChild<UISprite>(_gameObject,"container/sign/item1");
			item2=NGUITools.FindInChild<UISprite>(_gameObject,"container/sign/item2");
			item3=NGUITools.FindInChild<UISprite>(_gameObject,"container/sign/item3");
			item4=NGUITools.FindInChild<UISprite>(_gameObject,"container/sign/item4");
			item5=NGUITools.FindInChild<UISprite>(_gameObject,"container/sign/item5");

			items=new List<UISprite>();
			items.Add(item1);
			items.Add(item2);
			items.Add(item3);
			items.Add(item4);
			items.Add(item5);

			lab_Time=NGUITools.FindInChild<UILabel>(_gameObject,"container/Time");
			lab_fps=NGUITools.FindInChild<UILabel>(_gameObject,"container/fps");
			lab_ram=NGUITools.FindInChild<UILabel>(_gameObject,"container/ram");
			lab_delay=NGUITools.FindInChild<UILabel>(_gameObject,"container/delay");
			battery=NGUITools.FindInChild<UISlider>(_gameObject,"container/battery");
			UpdateTime();
		}

		public void OpenViewByGameObject(GameObject obj){
			this._gameObject=obj;
			Init();
			// Starts the one-second refresh window from the moment of binding; the stored battery
			// value is applied now because SetCurrentBattery may have run before any slider
			// existed.
			updateTime=Time.time;

			SetCurrentBatteryUI();
		}

		/// <summary>
		/// Both branches use the same 0.5 s duration and the same y = 0 and y = 40 endpoints with
		/// the argument order swapped, so showing and hiding animate in opposite directions; x and
		/// z keep the current position.
		/// </summary>
		public void SetActive(bool active){
			if(active)
			{
				TweenUtils.AddTweenAlphaComponent(container, 1, 0, 0.5f, true);
				var pos=container.transform.localPosition;
				TweenUtils.AddTweenPositionComponent(container,new Vector3(pos.x,0f,pos.z),new Vector3(pos.x,40f,pos.z),0.5f,true,UITweener.Method.EaseIn);
			}
			else
			{
				TweenUtils.AddTweenAlphaComponent(container, 0, 1, 0.5f, true);
				var pos=container.transform.localPosition;
				TweenUtils.AddTweenPositionComponent(container,new Vector3(pos.x,40f,pos.z),new Vector3(pos.x,0f,pos.z),0.5f,true,UITweener.Method.EaseIn);
			}
		}

		private float current=1f;
		/// <summary>
		/// value：10-100
		/// </summary>
		/// <param name="value"></param>
		public void SetCurrentBattery(string value){
			// Expects "current-max", e.g. "45-100" gives 0.45; any other number of parts keeps the
			// previous fraction, while non-numeric parts make int.Parse throw.
			string[] values= value.Split(new string[]{"-"},System.StringSplitOptions.RemoveEmptyEntries);
			if(values!=null && values.Length==2){
				int cur=int.Parse(values[0]);
				int maxValue=int.Parse(values[1]);
				current=cur/(float)maxValue;
			}
			SetCurrentBatteryUI();
		}

		private void SetCurrentBatteryUI(){
			if(battery!=null){
				battery.value=current;
			}
		}

		public void ResetEnterScene()
		{
			_enterSceneTime = Time.time;
		}

		void UpdateTime(){
			lab_Time.text=TimeUtil.GetTimeHhmm((uint)ServerTime.Instance.Timestamp);
		}

		/// <summary>
		/// Setting it also shows or hides the two labels and enables or disables FPS.instance,
		/// which supplies the fpsnum read in Update.
		/// </summary>
		public bool ShowFPS{
			get{
				return _showFPS;
			}
			set{
				_showFPS=value;
				NGUITools.SetActive(lab_fps,_showFPS);
				NGUITools.SetActive(lab_ram,_showFPS);
				FPS.instance.enabled=value;
			}
		}

		public void Update(){
			if(ShowFPS){
				lab_fps.text=string.Format("FPS:{0}/{1}",FPS.instance.fpsnum.ToString("f0"),AppNet.main.GetDataPackNum());
				// Long division truncates before formatting, so 150,000,000 bytes shows as
				// "143.00".
				lab_ram.text=string.Format("RAM:{0}MB",((UnityEngine.Profiling.Profiler.GetTotalAllocatedMemoryLong() / mbSize).ToString("F2")));
			}

			if (Time.time - updateTime > 1f)
			{
				updateTime =Time.time;
				UpdateTime();
				// The last delay, scaled by 1000, is capped at 460, and a disconnected AppNet
				// forces 460, so 460 stands for either too slow or offline.
				uint delay=(uint)(Singleton<LoginControl>.Instance.getLastDelayTime()*1000);
				delay=System.Math.Min(delay,460u);
				if(AppNet.main!=null && !AppNet.main.connected){
					delay=460u;
				}
				string pColor=null;
				// Colours: 100 or below is green, 101 to 459 yellow, 460 red; e.g. a delay value
				// of 0.25 gives 250 ms in yellow.
				if(delay <= 100u)
				{
					pColor="[00d124]{0}[-]";
				}
				else if(delay>100u && delay<460u)
				{
					pColor="[FED600]{0}[-]";
				}
				else
				{
					pColor="[db0606]{0}[-]";
				}
				lab_delay.text=string.Format(pColor,delay+"ms");
			}
		}
	}
}
