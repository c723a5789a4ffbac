/*
 * Drives the login screen: Init looks up the widgets under the denglu and queue nodes and wires
 * their click handlers, and HandleAfterOpenView then refreshes the account controls, restores the
 * last server from PlayerPrefs and starts a server-list fetch. Server data arrives through the
 * SelectServerMode dataUpdated event, which RegisterUpdateHandler subscribes, CancelUpdateHandler
 * removes, and UpdateServerData handles. The start button checks the chosen Info and user name,
 * saves them and opens the socket in ConnectServer. The public DoQueue and DoQueueInfo fill the
 * queue panel. Six quick clicks on the logo reveal a key check that toggles test mode.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using com.game.utils ;
using com.game.module.test ;
using com.game.module.login ;
using com.game.Public.Message ;
using com.game.Public.Confirm ;
using com.game.module.effect ;
using com.game.consts ;
using com.game.Main ;
using com.game.start ;
using com.game.manager ;
using com.game.sound ;
using Assets.Scripts.com.game.utils ;

namespace com.game.module.login
{
	public class LoginView : BaseView<LoginView>
	{
		
		private Button _btnServer ;
		private Button _btnUsername ;

		/// <summary>
		/// Server the player will log into. Null means none is chosen: LoginOnClick rejects it, and
		/// SetCurrentServerInfo shows empty labels.
		/// </summary>
		public ServerInfo Info ;

		private Button _loginGo ;
		private Button _loginGoTw ;

		private UIInput _nameInput ;

		private UILabel _nameTips;

		/// <summary>
		/// Id read from the UserServer preference. LoadSetting sets it to 0 when nothing is stored,
		/// so -1 holds only until LoadSetting runs.
		/// </summary>
		private int serverId = -1 ;

		public int ServerId{
			get{ return serverId ; }
			set{ serverId = value ; }
		}

		private UILabel _usernameLab ;

		private UILabel _announceLab ;
		private Button _btnAnnounce ;

		private GameObject _inpAccount;
		private UIInput _keyInput;

		private UIInput _inp_test;
		private Button btn_testMode;
		
		//排队窗口
		private GameObject _queueRoot ;
		
		private UILabel _queueNum ;
		private UILabel _queueTime ;
		private UILabel lab_name ;
		
		private Button _btnQueueCancel ;

		
		private UITexture _logo;

		private Texture _logoTexture;//缓存下来，假如视图被关后又开了直接再赋值，不然可能开着开着不显示
		
		private EffectControler bgEffect;

		private UILabel lab_beginGame;

		private GameObject _updateMode;
		private UILabel _labUpdate;

		private Button btnChgUpdate;

		private ServerListInfo serverList;

		public override string url { get  { return "UI/Login/LoginView.assetbundle" ; } }

		public override Priority Priority { get  { return Priority.fastUI ; } }

		public override bool isDestroy { get  { return true ; } }

		public override bool waiting { get  { return false ; } }
		
		protected override void Init()
		{
			_inpAccount = Tools.find(this.gameObject, "denglu/inp_account");
			_usernameLab = Tools.find(gameObject, "denglu/inp_account/label").GetComponent<UILabel>();
			_nameInput = Tools.find(gameObject, "denglu/inp_account").GetComponent<UIInput>();

			_keyInput = Tools.find(gameObject, "denglu/inp_key").GetComponent<UIInput>();
			// The key and test inputs start hidden. ShowModeInfo and the logo click gesture decide
			// later whether they appear.
			_keyInput.gameObject.SetActive(false);

			_inp_test = Tools.find(gameObject, "denglu/inp_test").GetComponent<UIInput>();
			_inp_test.gameObject.SetActive(false);

			btn_testMode = Tools.find(gameObject, "denglu/btn_testMode").GetComponent<Button>();
			btn_testMode.SetActive(false);
			btn_testMode.onClick = OnCheckTestMode;

			_nameTips = Tools.find(gameObject,"denglu/inp_account/tips").GetComponent<UILabel>();

			_btnServer = FindInChild<Button>("denglu/currentserver");
			_loginGo = FindInChild<Button>("denglu/btn_daanniu2");
			_loginGoTw = FindInChild<Button>("denglu/btn_daanniu_tw");
			
			_btnUsername = FindInChild<Button>("denglu/btn_account");

			_logo = FindChild("denglu/logo").GetComponent<UITexture>();


			// Both start buttons share one handler, and only one of them is shown, chosen by
			// GameConst.IsFantiVer().
			_loginGo.onClick = _loginGoTw.onClick = LoginOnClick ;

			_loginGo.SetActive(!GameConst.IsFantiVer()) ;

			_loginGoTw.SetActive(GameConst.IsFantiVer()) ;

			_btnServer.onClick = ServerOnClick ;
			
			_btnUsername.onClick = ChangeUserNameOnClick;
			
			_queueRoot = gameObject.transform.Find("queue").gameObject ;
			
			_queueNum = FindInChild<UILabel>("queue/lab_pos") ;
			
			_queueTime = FindInChild<UILabel>("queue/lab_time") ;

			//显示排队服务器名称
			lab_name = FindInChild<UILabel>("queue/name/lab_name") ;

			_btnQueueCancel = FindInChild<Button>("queue/btn_cancel") ;
			
			_btnQueueCancel.onClick += CancelQueue ;

			   
			Button queueClosebtn = FindInChild<Button>("queue/btn_close");
			
			queueClosebtn.onClick = CancelQueue ;

			Button btnSwitch = FindInChild<Button>("queue/btn_switch");

			// Switching server leaves the queue first, then opens server selection as if the
			// server button had been pressed.
			btnSwitch.onClick = delegate(GameObject o) {
				CancelQueue(null);
				ServerOnClick(null);
			};

			
			// ServerListInfo is added at runtime and does the server-list and server-state fetches
			// for this view.
			this.serverList = this.gameObject.AddComponent<ServerListInfo>() ;

			_announceLab = FindInChild<UILabel>("denglu/btn_announce");
			_btnAnnounce = FindInChild<Button>("denglu/btn_announce");
			_btnAnnounce.onClick = AnnounceOnClick ;
			_announceLab.text = LanguageManager.GetWord ("LoginView_100"); //"更新公告"
			if(GameConst.IsIdPlayTw()){
				_announceLab.color = Color.black;
			}

			_updateMode = FindChild("denglu/updateMode");
			_labUpdate = FindInChild<UILabel>("denglu/updateMode/label");
			btnChgUpdate = FindInChild<Button>("denglu/updateMode/btn_chg");
			_updateMode.SetActive(false);

			btnChgUpdate.onClick = ChgUpdate;

			Button logoBtn = FindInChild<Button>("denglu/logo");
			logoBtn.onPress = TempOnPress;		
			logoBtn.onClick = TempOnClick;
			
			lab_beginGame = FindChild("denglu/btn_daanniu2/lab_beginGame").GetComponent<UILabel>();
			lab_beginGame.text = "开始冒险";
			// Puts the glyphs of the prompt text into the dynamic font texture at size 200 before
			// the label draws them.
			_usernameLab.trueTypeFont.RequestCharactersInTexture(LanguageManager.GetWord ("LoginView_200"), 200);//"请选择登录账号"

			Button btnFacebookLogin = FindInChild<Button>("denglu/btn_facebookLogin") ;
			
			if(btnFacebookLogin != null)
			{
				btnFacebookLogin.SetActive(false);
			}
			
			Button btnVisitorLogin = FindInChild<Button>("denglu/btn_visitorLogin");
			btnVisitorLogin.SetActive(false);
		}
		
		private void OnVisitorModeClick(GameObject go)
		{
			string [] arr = new string [] {"A","B","C","D","E","F","G","H","I","J","K","L","M","N","O","P","Q","R","S","T","U","V","W","X","Y","Z"};
			// Builds an id from one random capital letter plus a number from 0 to 99998, because
			// integer Random.Range excludes its upper bound, for example "K4821". The id is then
			// used as the user name to connect.
			string id = arr[Random.Range(0,arr.Length)] + Random.Range(0,99999);

			_nameInput.value = id;
			ConnectServer();
		}
		
		public GameObject getQueueRoot()
		{
			return this._queueRoot ;
		}
		
		//显示排队的服务器名
		public void DoQueue()
		{
			// Info must be set here, since the panel shows its name.
			lab_name.text = Info.Name ;
			
			_queueRoot.SetActive(true) ;
			
		}
		
		public void DoQueueInfo(int num, int pos,int time,int max)
		{
			// When the queue count is above the maximum, the panel shows a full message instead of
			// the position and wait time.
			if (num > max)
			{
				_queueNum.text = string.Format("[675446]当前服务器排队[FF0001]人数已满[-]") ;
				_queueTime.text = string.Format("[675446]建议稍后再试[-]") ;
			}
			else
			{
				_queueNum.text = string.Format("[675446]目前排在{0}名外，{1}名玩家正在排队" , pos , num) ;
				
				// Splits seconds into hours and whole minutes and drops the leftover seconds. For
				// example, 3725 gives 1 hour 2 minutes, while 45 gives 0 and 0 and falls to the
				// under-one-minute text.
				int _hour = time / 3600 ;
				int _m = (time - _hour * 3600) / 60 ;
				
				string _str = string.Empty ;
				
				if (_hour == 0 && _m == 0)
				{
					_str = "小于1分钟" ;
				}
				else
				{
				// Hours appear only when non-zero, so 600 seconds shows just 10 minutes.
				_str = (_hour > 0 ? _hour.ToString() + "小时" : string.Empty) + _m.ToString() + "分" ;
				}
				
				
				_queueTime.text = string.Format("[675446]预计等待：[09C600]{0}[-][-]" , _str) ;
			}
		}

		public override void RegisterUpdateHandler()
		{
			// Must be paired with CancelUpdateHandler. Otherwise the singleton mode keeps this
			// handler and calls UpdateServerData on later updates.
			Singleton<SelectServerMode>.Instance.dataUpdated += UpdateServerData ;

		}
		
		public override void CancelUpdateHandler()
		{
			Singleton<SelectServerMode>.Instance.dataUpdated -= UpdateServerData ;
		}
		
		private void UpdateServerData(object send , int code)
		{
			// A server update picks Info by trying each source in turn: first the current Info
			// looked up again by its id, then the ServerId held by the LoginView singleton, then
			// the mode's default server.
			if (code == Singleton<LoginMode>.Instance.UPDATE_SERVER)
			{
				if (Info != null)
                {
					// Looking the server up again replaces the old object with the freshly fetched
					// one. The result is null if the id is gone, which moves on to the next
					// fallback.
					Info = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(Info.Id);
                }

				if (Info == null)
				{
					Info = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(Singleton<LoginView>.Instance.ServerId);
				}
				
				if (Info == null)
				{
					Info = Singleton<SelectServerMode>.Instance.GetDefaultServer() ;
				}

				SetCurrentServerInfo() ;
			}

			else if (code == Singleton<LoginMode>.Instance.UPDATE_ACCOUNT)
			{
				// An account update only changes which account controls are shown.
				this.ShowModeInfo();
			}
		}

		/// <summary>
		/// _currentTime marks the first click of a window. Six clicks within five seconds of it
		/// reveal the test-key input and button.
		/// </summary>
		private float _currentTime;
		private bool _isClick = false;
		private int _clickNum = 0;
		private float _clickTotalTime = 5;
		private int _clickTotalNum = 6;
		private void TempOnClick(GameObject obj)
		{
			// A click after the window has expired resets the count. That click then opens a new
			// window and counts as its first click.
			if(this._isClick && Time.time - this._currentTime > this._clickTotalTime)
			{
				this._isClick = false;
				this._clickNum = 0;
			}
			if(!this._isClick)
			{
				this._isClick = true;
				this._currentTime = Time.time;
			}
			_clickNum ++;
			if(_clickNum >= _clickTotalNum)
			{
				this._isClick = false;
				this._clickNum = 0;

				_inp_test.gameObject.SetActive(true);
				btn_testMode.SetActive(true);
			}
		}

		private void ChgUpdate(GameObject go)
		{
			// The flag is stored per SDK type and toggled between 0 and 1. ShowUpdateMode then
			// displays the new value.
			int _isTest = PlayerPrefs.GetInt("Is_Test_Update_Mode" + MySDKManager.SDKType, 0);
			_isTest = _isTest == 0 ? 1 : 0;
			PlayerPrefs.SetInt("Is_Test_Update_Mode" + MySDKManager.SDKType,_isTest);
			ShowUpdateMode();
		}

		private void ShowUpdateMode()
		{
			_updateMode.SetActive(true);
			int _isTest = PlayerPrefs.GetInt("Is_Test_Update_Mode" + MySDKManager.SDKType, 0);
			// Fills the LoginView_2400 template with the test or normal mode word and, when a
			// sub-channel id exists, that id in parentheses.
			_labUpdate.text = string.Format(LanguageManager.GetWord("LoginView_2400"),_isTest == 1 ? LanguageManager.GetWord("LoginView_2500") : LanguageManager.GetWord("LoginView_2600"),
			                                ApkUpdateManager.SubChannelId != string.Empty ? "(" + ApkUpdateManager.SubChannelId + ")" : string.Empty) ;

		}

		private IEnumerator RequestVersionInfo(string url  , string msg)
		{
			// Waits for the request and adds the returned text as a version suffix only when no
			// error occurred. The message is shown in both cases.
			WWW request = new WWW(url);
			yield return request;

			if(request.error == null)
			{
				msg += "（version：" + request.text + "）" ;
			}
			MessageManager.ShowError(msg);
		}

		//临时
		private void TempOnPress(GameObject obj , bool state)
		{

		}
		
		protected override void HandleBeforeCloseView()
		{
			// Releases the background effect so that a reopened view creates a new one.
			if(bgEffect != null)
			{
				bgEffect.Clear(true);
				bgEffect = null;
			}
		}

		private void ShowModeInfo()
		{
			// The first branch covers release builds with an SDK identity (a non-empty Suid or
			// VerifyToken). Debug builds, or builds without an identity, fall to the last branch,
			// which gives a freely editable name and no key.
			if(!AppStart.IsDebug() && (Singleton<LoginMode>.Instance.Suid.Length > 0 || Singleton<LoginMode>.Instance.VerifyToken.Length > 0))
			{
				
				Button btnFacebookLogin = FindInChild<Button>("denglu/btn_facebookLogin") ;
				if(btnFacebookLogin != null)
				{
					btnFacebookLogin.SetActive(false);
				}
				
				// Test mode shows the editable account together with the key input, whose value
				// LoginOnClick passes to SetCommonAuthInfo.
				if(ServerListInfo.IsTest)
				{
					_inpAccount.SetActive(true);
					_nameInput.enabled = true;
					_btnUsername.gameObject.SetActive(false);
					_nameTips.gameObject.SetActive(true);
					_keyInput.gameObject.SetActive(true);
					
				}
				else
				{
					// Outside test mode the name is a fixed placeholder account and cannot be
					// edited.
					_nameInput.value = LanguageManager.GetWord ("LoginView_1200"); //"免费账号"
					_nameInput.enabled = false;
					_btnUsername.gameObject.SetActive(true);
					_nameTips.gameObject.SetActive(false);

					// Only the SDK types listed here, plus the GameConst.IsYingYongBao() case,
					// keep the account-switch button. Every other SDK hides the account area
					// entirely.
					if(MySDKManager.SDKType != "000064" && MySDKManager.SDKType != "009999" && MySDKManager.SDKType != "100018" && !GameConst.IsYingYongBao() && MySDKManager.SDKType != "a200000" && MySDKManager.SDKType != "900000")
					{
						_btnUsername.gameObject.SetActive(false);
						_inpAccount.SetActive(false);
					}
					
					
					_keyInput.gameObject.SetActive(false);
				}
			}
			else
			{
				_nameInput.enabled = true;
				_btnUsername.gameObject.SetActive(false);
				_nameTips.gameObject.SetActive(true);
				_keyInput.gameObject.SetActive(false);
			}
		}
		
		public override void OpenView()
		{
			//背景
			AssetManager.Instance.LoadAsset<Texture>(UrlUtils.GetLogoUrl(), null,null, true, true) ; 

			//背景音乐
			SoundMgr.Instance.PlaySceneAudio("1001");

			base.OpenView();
			// The main camera is turned off here and turned back on in HandleAfterOpenView.
			ViewManager.EnableMainCamera(false);
		}

		private void LoadingLogoCallBack(Texture obj)
		{
			_logoTexture = obj;
			// The texture is cached even when the view or widget has already been destroyed, so a
			// later open can assign it directly.
			if(gameObject && _logo){ _logo.mainTexture = obj;}
		}

		public override void Destroy ()
		{
			// Clears the texture and releases the cached logo and background-effect assets, but
			// only while the view object still exists.
			if(gameObject && _logo)
			{
				_logo.mainTexture = null;	
				AssetManager.Instance.ReleaseCachedAssets(UrlUtils.GetLogoUrl()) ;
				AssetManager.Instance.ReleaseCachedAssets(UrlUtils.GetUIEffectUrl(UrlUtils.GetLogoBg()));
			}

			base.Destroy();
		}
		
		protected override void HandleAfterOpenView ()
		{

			//重新加载声音管理
			SoundMgr.Instance.PlaySceneAudio("1001");

			ViewManager.EnableMainCamera(true);

			// The update announcement is fetched only on the first open. The flag is set right
			// afterward, so later opens skip it.
			if(!Singleton<LoginMode>.Instance.IsOpenLoginView)
			{
				//检测更新公告
				Singleton<Com.Game.Module.UpdateAnnounce.UpdateAnnounceControl>.Instance.GetAnnounce();
			}
			Singleton<LoginMode>.Instance.IsOpenLoginView = true;

			// Order matters: the account controls are set first, then LoadSetting restores Info,
			// and then the list fetch can replace Info through UpdateServerData.
			ShowModeInfo();

			LoadSetting() ;
			
			serverList.GetServerInfo(false) ;

			//加载背景霸气效果
			//一定要判断窗口是否有效，有时，开加载ui特效的时候，窗口都已经被关了，然后这里仍会创建，然后一直都会显示在顶上
			//比如说，etc流程处理了（直接走etc里的人工登录），则窗口会被关，但这里仍旧会强制创建ui特效
			EffectMgr.Instance.CreateUIEffect(UrlUtils.GetLogoBg(), Vector3.zero , null , true , (GameObject obj) => {
				// Any earlier effect is cleared before the new one is stored, so two background
				// effects are not kept alive.
				if(bgEffect != null)
				{
					bgEffect.Clear(true);
					bgEffect = null;
				}
				bgEffect = obj.GetComponent<EffectControler>();
				NGUITools.SetLayer(obj, LayerMask.NameToLayer("LowUI"));

				if(!IsOpened)
				{
					bgEffect.Clear(true);
					bgEffect = null;
				}
			} , true,false,false,Priority.fastUI);
			
			// When GameConst.IsFantiVer() is true no logo is shown. Otherwise the cached texture
			// is reused, or the texture is loaded and cached through LoadingLogoCallBack.
			if(GameConst.IsFantiVer() == true)
			{
				_logo.mainTexture = null;
			}
			else if(_logoTexture != null)
			{
				LoadingLogoCallBack(_logoTexture);
			}
			else
			{
				AssetManager.Instance.LoadAsset<Texture>(UrlUtils.GetLogoUrl(), (Texture obj) => {
					LoadingLogoCallBack(obj);
				} , null, false, true);
			}
		}

		private bool IsNull(string value)
		{
			// Treats null and empty alike. PlayerPrefs.GetString returns an empty string for a
			// missing key.
			return value == null || value.Equals(string.Empty);
		}
		
		private void LoadSetting()
		{
			// Restores the last used server. If any required companion field is missing, Info is
			// left as it was and only the id is kept.
			string value = PlayerPrefs.GetString("UserServer") ;
			
			if(IsNull(value))
			{
				this.serverId = 0 ;
			}
			else
			{
				// Stored values must be numeric text, as SaveSetting writes them, because
				// int.Parse is used on them.
				this.serverId = int.Parse(value) ;
				
				string showId = PlayerPrefs.GetString("UserServerShowId");
				string name = PlayerPrefs.GetString("UserServerName") ;
				string ip = PlayerPrefs.GetString("UserServerIP") ;
				string port = PlayerPrefs.GetString("UserServerPort") ;
				string state = PlayerPrefs.GetString("UserServerState") ;
				string stateDesc = PlayerPrefs.GetString("UserServerStateDesc") ;
				string openTime = PlayerPrefs.GetString("UserServerOpenTime") ;
				
				// StateDesc is the only field allowed to be empty.
				if(!IsNull(showId) && !IsNull(name) && !IsNull(ip) && !IsNull(port) && !IsNull(state) && !IsNull(openTime))
				{
					this.Info = new ServerInfo() ;
					
					this.Info.Id = this.serverId ;
					
					this.Info.ShowId = int.Parse(showId) ;
					this.Info.Name = name ;
					this.Info.IP = ip ;
					this.Info.Port = int.Parse(port) ;
					this.Info.State = int.Parse(state) ;
					this.Info.StateDesc = stateDesc ;
					this.Info.OpenTime = openTime ;
					
					this.SetCurrentServerInfo() ;
				}
			}
			
			// Only debug builds refill the user name from preferences.
			if(!AppStart.IsDebug())
			{
				return ;
			}
			
			string userName = PlayerPrefs.GetString("UserName");
			
			Debug.Log("获取本地用户：" + userName) ;
			
			this._nameInput.value = userName;
		}
		
		private void SaveSetting()
		{
			if(this.Info != null)
			{
				// Writes each Info field as a string under the keys LoadSetting reads back, then
				// flushes with Save.
				PlayerPrefs.SetString("UserServer" , this.Info.Id.ToString()) ;
				PlayerPrefs.SetString("UserServerShowId" , this.Info.ShowId.ToString()) ;
				PlayerPrefs.SetString("UserServerName" , this.Info.Name) ;
				PlayerPrefs.SetString("UserServerIP" , this.Info.IP) ;
				PlayerPrefs.SetString("UserServerPort" , this.Info.Port.ToString()) ;
				PlayerPrefs.SetString("UserServerState" , this.Info.State.ToString()) ;
				PlayerPrefs.SetString("UserServerStateDesc" , this.Info.StateDesc) ;
				PlayerPrefs.SetString("UserServerOpenTime" , this.Info.OpenTime) ;
				PlayerPrefs.Save();
			}
						
			if(!AppStart.IsDebug())
			{
				return ;
			}
			
			// The user name is remembered only in debug builds, and only when a server is also
			// chosen.
			if(!this._nameInput.value.Equals(string.Empty) && this.Info != null)
			{
				PlayerPrefs.SetString("UserName" , this._nameInput.value);
				
				Debug.Log("存储本地用户：" + this._nameInput.value) ;
				PlayerPrefs.Save();
			}
			
			
		}

		public void SetCurrentServerInfo()
		{
			if(this.gameObject == null)return;

			if(this.Info != null)
			{				
				NGUITools.FindInChild<UILabel>(this.gameObject , "denglu/currentserver/label").text = this.Info.Name ;
				
				// The state label is hidden. The tip carries the state text, and the sprite shows
				// the run state.
				NGUITools.FindInChild<UILabel>(this.gameObject , "denglu/currentserver/state").gameObject.SetActive(false) ;
				
				NGUITools.FindInChild<UILabel>(this.gameObject , "denglu/currentserver/tip").text = this.Info.ServerStateStr() ;
				
				NGUITools.FindInChild<UISprite>(this.gameObject , "denglu/currentserver/sp_state").spriteName = this.Info.GetRunStateSpName() ;

				NGUITools.FindInChild<UILabel>(this.gameObject , "denglu/currentserver/request").text = "点击选区";
			}
			else
			{
				NGUITools.FindInChild<UILabel>(this.gameObject , "denglu/currentserver/label").text = string.Empty ;
				
				NGUITools.FindInChild<UILabel>(this.gameObject , "denglu/currentserver/tip").text = string.Empty ;
				NGUITools.FindInChild<UILabel>(this.gameObject , "denglu/currentserver/request").text = LanguageManager.GetWord ("LoginView_1600"); //"选择服务器"
				
				NGUITools.FindInChild<UISprite>(this.gameObject , "denglu/currentserver/sp_state").spriteName = string.Empty ;
			}
		}

		/// <summary>
		/// Time of the last connect attempt. ConnectServer uses it to allow at most one attempt per
		/// 8 seconds.
		/// </summary>
		private float startConnectTime = 0;

		private void LoginOnClick(GameObject go)
		{
			AppStart.Setlog("登陆",0,Singleton<LoginMode>.Instance.serverId.ToString());
			// The checks run in order: a chosen server, a non-empty name, then, outside test mode,
			// a server that is neither closed nor waiting to open. Each failure shows a message
			// and stops.
			if(this.Info == null)
			{
				MessageManager.Show(LanguageManager.GetWord("LoginView_1700"), MessageManager.ShowType.NORMAL) ;
				
				return ;
			}
			
			if(StringUtils.isEmpty(this._nameInput.value))
			{
				this._usernameLab.text = LanguageManager.GetWord("LoginView_1800") ;
				
				MessageManager.Show(LanguageManager.GetWord("LoginView_1900") , MessageManager.ShowType.NORMAL);
				
				return ;
			}
			
			
			if(!ServerListInfo.IsTest)
			{
				
				if(this.Info.State == ServerInfo.SERVER_STATE_CLOSE)
				{
					string stateDesc = this.Info.StateDesc;
					// An empty state description falls back to a generic closed message.
					if(stateDesc.Length == 0)
						stateDesc = LanguageManager.GetWord("LoginView_2000");
					
					ConfirmMgr.Instance.ShowOkAlert(stateDesc , "OK" , null , LanguageManager.GetWord("ConfirmView.Ok"));
					return ;
				}
				else if(this.Info.State == ServerInfo.SERVER_STATE_PREPARE_OPEN)
				{
					ConfirmMgr.Instance.ShowOkAlert(string.Format(LanguageManager.GetWord("LoginView_2100"), this.Info.OpenTime) , "OK" , null , LanguageManager.GetWord("ConfirmView.Ok")) ;
					return ;
				}
			}
			
			this.SaveSetting() ;

			// Credentials go to SetCommonAuthInfo only when the key input is visible (the test
			// path of ShowModeInfo) and the name differs from the LoginView_2200 word.
			if(this._keyInput.gameObject.activeSelf && this._nameInput.value != LanguageManager.GetWord("LoginView_2200")) //免费账号
			{
				Debug.Log("SetCommonAuthInfo》：" + this._nameInput.value);
				Singleton<LoginMode>.Instance.SetCommonAuthInfo(this._nameInput.value, 1, this._keyInput.value);
			}
			ConnectServer() ;  
		}
		
		private void ConnectServer()
		{
			// A new connect is allowed after a link failure, or once 8 seconds have passed since
			// the last attempt. Because startConnectTime starts at 0, no attempt passes in the
			// first 8 seconds of runtime unless the status is linkFail.
			if (AppNet.gameNet.GetNetStatus() == "linkFail" || Time.realtimeSinceStartup - startConnectTime > 8)
			{
				startConnectTime = Time.realtimeSinceStartup;
				Singleton<LoginMode>.Instance.PrepareTestLogin();

				AppStart.StepLog(GameConst.LOAD_STEP_URL,8014);
				Singleton<LoginMode>.Instance.userName = _nameInput.value;

				// The AppNet ip and port are set before connecting, and LoginMode records the
				// server id and name for the login flow.
				AppNet.ip=Info.IP;
				AppNet.port=Info.Port;
				AppNet.main.isHeartBeatError=false;

				AppNet.gameNet.connect(Info.IP, Info.Port);
				Singleton<LoginMode>.Instance.serverId = this.Info.Id;
				Singleton<LoginMode>.Instance.serverName = this.Info.Name;

			}
			else
			{
				GameUtils.Log("网络正在连接中，请稍后...");
			}
		}
		
		private void ServerOnClick(GameObject go)
		{
			AppStart.Setlog("选服",0,Singleton<LoginMode>.Instance.serverId.ToString());
			// With an empty cached list, a fetch is started and a tip is shown instead of opening
			// the selection view. Otherwise the list is fetched with true and the selection view
			// opens at once.
			if(Singleton<SelectServerMode>.Instance.serverList.Count == 0)
			{
				this.serverList.GetServerInfo(false) ;

				this.SetServerTips(LanguageManager.GetWord("LoginView_2300")); //"无可选服务器，请稍后再试"
			}
			else 
			{
				this.serverList.GetServerInfo(true);
				
				Singleton<SelectServerView>.Instance.OpenView() ;
			}
		}

		private void ChangeUserNameOnClick(GameObject go)
		{
			// Debug builds do nothing here. Release builds open the SDK user center, except for
			// the two listed SDK types, which log out instead.
			if (!AppStart.IsDebug()) {
				if (MySDKManager.SDKType != "000064" && MySDKManager.SDKType != "009999") {
					MySDKManager.SDKUserCenter();
				} else {
					MySDKManager.SDKLogout();
				}
				
				// In the GameConst.IsYingYongBao() case the logged-in flag is reset as well.
				if (GameConst.IsYingYongBao()) {
					AppNet.main.TecentLogined=false;
				}
			}
		}

		private void CancelQueue(GameObject go)
		{
			// The close button, the cancel button and the switch button all come here. Each one
			// hides the panel and stops the queue.
			_queueRoot.SetActive(false) ;

			AppNet.main.QueueStop() ;
		}

		private void AnnounceOnClick(GameObject go)
		{
			AppStart.Setlog("更新公告",0,Singleton<LoginMode>.Instance.serverId.ToString());
			Singleton<Com.Game.Module.UpdateAnnounce.UpdateAnnounceControl>.Instance.ShowAnnounce(true);
		}
	
		public void SetServerTips(string tips)
		{
			if(this.gameObject == null)
			{
				return ;
			}
			
			NGUITools.FindInChild<UILabel>(this.gameObject , "denglu/currentserver/request").text = tips ;
		}

		public void RefreshServerState()
		{
			this.serverList.GetServerStateInfo() ;
		}

		private void OnCheckTestMode(GameObject go)
		{
			string key = _inp_test.value;
			// The request carries the typed key and the URL-escaped Suid. Only the exact reply
			// "ok" toggles test mode; any other reply is shown after the LoginView_2700 text.
			string url = GameConst.TEST_MODE_CHECK_URL + "?key=" + key + "&accname=" + WWW.EscapeURL(Singleton<LoginMode>.Instance.Suid);

			CoroutineManager.StartCoroutine (LoginControl.RequestCommonAuth(url, (string result) => {
				if(result == "ok"){
					DoTestMode();
					_inp_test.gameObject.SetActive(false);
					btn_testMode.SetActive(false);
				}else{
					MessageManager.Show(LanguageManager.GetWord("LoginView_2700") + result, MessageManager.ShowType.NORMAL);
				}
			}));
		}

		private void DoTestMode()
		{
			// Each successful check flips test mode, so a second successful check switches it back
			// off.
			ServerListInfo.IsTest = !ServerListInfo.IsTest ;
			serverList.GetServerInfo(true);
			
			string msg = LanguageManager.GetWord("LoginView_800") + (ServerListInfo.IsTest ? LanguageManager.GetWord("LoginView_900") : LanguageManager.GetWord("LoginView_1000")) + LanguageManager.GetWord("LoginView_1100");
			
			string versionUrl = string.Empty;
			
			if(Application.platform == RuntimePlatform.Android)
			{
				// On Android, streaming assets sit inside the APK, so the file is read through WWW
				// with a jar URL in a coroutine. Other platforms read it synchronously from
				// streamingAssetsPath.
				versionUrl = "jar:file://" + Application.dataPath + "!/assets/" + "app_version.txt";

				CoroutineManager.StartCoroutine(RequestVersionInfo(versionUrl, msg));
			}
			else
			{
				versionUrl = Application.streamingAssetsPath + "/app_version.txt";
				
				if(File.Exists(versionUrl))
				{
					string version = File.ReadAllText(versionUrl) ;
					msg += "（version：" + version + "）" ;
				}
				MessageManager.ShowError(msg);
			}
			
			// Refreshes the account controls and the update-mode label for the new mode.
			ShowModeInfo() ;
			
			ShowUpdateMode();
		}
	}
}
