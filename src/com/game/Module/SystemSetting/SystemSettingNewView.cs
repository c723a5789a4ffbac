/*
 * Builds a tabbed settings window and routes each tab to its own panel. Init fills the account
 * labels and head icon, then sets up the account buttons, whose visibility, text and action depend
 * on GameConst build flags and the SDK type. It attaches the child panels to sub-objects of this
 * prefab and binds each tab toggle to a handler. When a toggle turns on, its handler opens or
 * shows that panel and sets the title; when it turns off, the handler closes or hides the panel.
 * OpenView(SubView, uint) stores the wanted tab before the base open so HandleAfterOpenView can
 * select it. Closing clears that request, sends settings to the server through SystemSettingMode
 * and closes the singleton panels.
 */
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game;
using com.game.consts;
using com.game.manager;
using com.game.start;
using com.game.vo;
using UnityEngine;
using com.game.module.LoginAward;
namespace Com.Game.Module.SystemSetting
{
	public class SystemSettingNewView : BaseView<SystemSettingNewView>
    {
        private UIToggle tog_Onhook;
        private UIToggle tog_Window;
        private UIToggle tog_screening;
        private UIToggle tog_skill;
        private UIToggle tog_cdkey;
        private UIToggle tog_hookHelper;

        private UILabel lab_title;
        private Button btnTwBind;
        private Button btnChangeAccount;
        private Button btnCustomer;
        private UILabel name;
        private UILabel server;
        private UILabel labAccid;
        private UISprite headIcon;
		
        /// <summary>
        /// These two panels are instances owned by this window and built on its own children, so
        /// their tabs call Show and Hide on them. The other tabs call OpenView and CloseView on
        /// shared singletons.
        /// </summary>
        private SystemScreeningView systemScreeningView;
        private SystemSkillView systemSkillView;

        /// <summary>
        /// HookHelper is the first member, so it is the default value of subView. It is also the
        /// value that reaches the default branch in HandleAfterOpenView, which picks the hook
        /// helper tab only when that feature is open and the system tab otherwise.
        /// </summary>
        public enum SubView
        {
            HookHelper,
            System,
            Hook,
            Screen,
            Fight,
            Gift
        }
        private SubView subView;
        /// <summary>
        /// Stored by OpenView(SubView, uint) and reset to 0 in HandleBeforeCloseView.
        /// </summary>
        private uint subParam;
        public SystemSettingNewView()
        {
             
        }
             

        public override string url
        {
            get
            {
                return "UI/SystemSetting/SystemSettingNewView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsHideMainView
        {
            get
            {
                return true;
            }
        }

        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.NORMAL;
            }
        }

        protected override void Init()
        {
            labAccid = FindInChild<UILabel>("txt_userId");
            labAccid.text = LanguageManager.GetWord("SystemSettingView.AccountId") + MeVo.instance.Id;

            name = FindInChild<UILabel>("txt_name");
            name.text = MeVo.instance.Name;

            server = FindInChild<UILabel>("txt_server");
            // The bracketed hex values are NGUI color tags, so the prefix and the server name from
            // LoginMode are drawn in different colors.
            server.text = "[e9c984]服务器 :[fff5df]" + Singleton<com.game.module.login.LoginMode>.Instance.serverName;

            btnTwBind = FindInChild<Button>("BtnTwBind");
            btnChangeAccount = FindInChild<Button>("BtnChangeAccount");
            btnCustomer = FindInChild<Button>("btn_customer");

            btnCustomer.onClick = CustomerOnClick;
            btnChangeAccount.onClick = ChangeAccountOnClick;
            btnTwBind.onClick = TwBindOnClick;

            // The default label is set first and replaced only when one of the three build flags
            // holds. Visibility is decided separately by ShowChangeAccountBtn and, for the
            // BrateZoTw build, by the branch at the end of Init.
            btnChangeAccount.label.text = LanguageManager.GetWord("SystemSettingView.ChangeAccount");
            if (GameConst.IsYingYongBao()||GameConst.IsBrateZoTw() ||GameConst.IsShowChangeUser())
            {
                btnChangeAccount.label.text = LanguageManager.GetWord("SystemSettingView_400");
            }

            ShowChangeAccountBtn();

            headIcon = FindInChild<UISprite>("headIcon");
            headIcon.SetHeadIcon(MeVo.instance.custom_icon,MeVo.instance.job,MeVo.instance.sex,MeVo.instance._changJobLevel,true);

            FindInChild<Button>("btn_close").onClick = go => CloseView();

            lab_title = FindInChild<UILabel>("diban/title_bg/label");

            tog_Onhook = FindInChild<UIToggle>("tab/tog_onhook");
            tog_Window = FindInChild<UIToggle>("tab/tog_window");
            tog_screening = FindInChild<UIToggle>("tab/tog_screening");
            tog_skill = FindInChild<UIToggle>("tab/tog_fighting");
            tog_cdkey = FindInChild<UIToggle>("tab/tog_cdkey");
            tog_hookHelper = FindInChild<UIToggle>("tab/tog_HookHelper");

            // The singleton panels get their gameObjects from children of this prefab before any
            // tab handler is wired below. A handler therefore reaches a panel only after its
            // object has been assigned.
            Singleton<OnhookSettingView>.Instance.gameObject = FindChild("onhook");
            Singleton<SystemSettingView>.Instance.gameObject = FindChild("window");
            Singleton<HookHelperView>.Instance.gameObject = FindChild("HookHelperView");
            // Hook helper is closed right away so it stays hidden until its tab is chosen.
            Singleton<HookHelperView>.Instance.CloseView();
            // Each owned panel is built on its child and hidden at once, so no panel shows before
            // HandleAfterOpenView selects a tab.
            systemScreeningView = new SystemScreeningView();
            systemScreeningView.buildView(FindChild("screening"));
            systemScreeningView.Hide();

            systemSkillView = new SystemSkillView();
            systemSkillView.buildView(FindChild("skill"));
            systemSkillView.Hide();

            Singleton<CdKeyView>.Instance.gameObject = FindChild("cdkey");



            tog_hookHelper.onStateChange = OnHookHelperStateChange;
            // No tab is picked here; HandleAfterOpenView chooses the tab once the view is open.
            tog_hookHelper.startsActive = false;

            tog_Onhook.onStateChange = onTogOnhook;
            tog_Window.onStateChange = onTogWindow;
            tog_screening.onStateChange = onTogScreening;
            tog_skill.onStateChange = onTogSkill;
            tog_cdkey.onStateChange = onCDKey;

            // In the BrateZoTw build, the bind button follows RoleMode.TwCheckNeedBind: it is
            // enabled with one label while binding is needed, and disabled with another once it is
            // not. This branch also shows the change-account button whatever ShowChangeAccountBtn
            // decided. Other builds hide the customer and bind buttons and leave change-account as
            // ShowChangeAccountBtn set it.
            if (GameConst.IsBrateZoTw())
            {
                if (Singleton<RoleMode>.Instance.TwCheckNeedBind())
                {
                    btnTwBind.label.text = LanguageManager.GetWord("SystemSettingView_600");
                    btnTwBind.isEnabled = true;
                }
                else
                {
                    btnTwBind.label.text = LanguageManager.GetWord("SystemSettingView_700");
                    btnTwBind.isEnabled = false;
                }
                btnCustomer.SetActive(true);
                btnChangeAccount.SetActive(true);
                btnTwBind.SetActive(true);
            }
            else
            {
                btnCustomer.SetActive(false);
                btnTwBind.SetActive(false);
            }
        }
        // 判断显示切换账号
        private void ShowChangeAccountBtn()
        {
            // The button shows on iPhone for the listed SDK types. It also shows on Android when
            // the SDK type is none of the excluded ones and neither IsEngMob nor IsFantiVer holds.
            // Because && binds tighter than ||, IsShowChangeUser alone shows it on any platform.
            bool iosUserCenter = Application.platform == RuntimePlatform.IPhonePlayer &&
                (com.game.Main.MySDKManager.SDKType == "100007" || com.game.Main.MySDKManager.SDKType == "100008" ||
                 com.game.Main.MySDKManager.SDKType == "100021" || com.game.Main.MySDKManager.SDKType == "100009" ||
                 com.game.Main.MySDKManager.SDKType == "100010" || com.game.Main.MySDKManager.SDKType == "100013");
            if (iosUserCenter)
            {
                btnChangeAccount.SetActive(true);
                Debug.Log("User center on.");
            }
            else if (Application.platform == RuntimePlatform.Android &&
                com.game.Main.MySDKManager.SDKType != "000011" && com.game.Main.MySDKManager.SDKType != "000064" &&
                com.game.Main.MySDKManager.SDKType != "009999" && com.game.Main.MySDKManager.SDKType != "000013" &&
                com.game.Main.MySDKManager.SDKType != "000018" && com.game.Main.MySDKManager.SDKType != "000104" &&
                com.game.Main.MySDKManager.SDKType != "000026" && com.game.Main.MySDKManager.SDKType != "000019" &&
                com.game.Main.MySDKManager.SDKType != "000017" && com.game.Main.MySDKManager.SDKType != "000016" &&
                com.game.Main.MySDKManager.SDKType != "000015" && com.game.Main.MySDKManager.SDKType != "000501" &&
                com.game.Main.MySDKManager.SDKType != "000502" && !GameConst.IsEngMob() &&
                com.game.Main.MySDKManager.SDKType != "000014" && !GameConst.IsFantiVer()
                || GameConst.IsShowChangeUser())
            {
                btnChangeAccount.SetActive(true);
                Debug.Log("User center on.");
            }
            else
            {
                btnChangeAccount.SetActive(false);
                Debug.Log("User center off.");
            }
            // A debug build hides the button last, overriding whichever branch above showed it.
            if(AppStart.IsDebug())
            {
                btnChangeAccount.SetActive(false);
            }
        }

        private void CustomerOnClick(GameObject go)
        {
            // Customer service is delegated to the SDK's extension call, with an empty argument.
            com.game.Main.MySDKManager.extFunc("CustomerService", string.Empty);
        }

        private void ChangeAccountOnClick(GameObject go)
        {
            // Exactly one account action runs, chosen in this order: BrateZoTw opens the SDK login
            // view, IsShowChangeUser logs out, and anything else opens the SDK user center. A
            // build with both of the first two flags takes the login view.
            if (GameConst.IsBrateZoTw())
            {
                AppNet.main.ShowSDKLoginView(true);
            }
            else if (GameConst.IsShowChangeUser())
            {
                com.game.Main.MySDKManager.SDKLogout();
            }
            else 
            {
                com.game.Main.MySDKManager.SDKUserCenter();
            }

            // Independently of the branch above, YingYongBao builds clear the TecentLogined flag
            // on AppNet.main.
            if (GameConst.IsYingYongBao())
            {
                AppNet.main.TecentLogined = false;
            }
        }

        private void TwBindOnClick(GameObject go)
        {
            // Binding acts only in the BrateZoTw build and passes a localized string to
            // RoleMode.TwBindUser.
            if (GameConst.IsBrateZoTw())
            {
                Singleton<RoleMode>.Instance.TwBindUser(LanguageManager.GetWord("ActivityItem_1400"));
            }
        }

        /// <summary>
        /// Each tab handler follows the same pattern: turning on opens its panel and writes that
        /// tab's title into lab_title, and turning off only closes or hides the panel. The title is
        /// left as the last tab set it.
        /// </summary>
        private void onTogWindow(bool state)
        {
            if (state)
            {
                Singleton<SystemSettingView>.Instance.OpenView();
                lab_title.text = "系统设置";

            }
            else
            {
                Singleton<SystemSettingView>.Instance.CloseView();
            }

        }


        private void OnHookHelperStateChange(bool state) {

            if (state)
            {
                Singleton<HookHelperView>.Instance.OpenView();
                lab_title.text = "内挂助手";

            }
            else
            {
                Singleton<HookHelperView>.Instance.CloseView();
  
            }


        }
        private void onTogOnhook(bool state)
        {
            if (state)
            {
                Singleton<OnhookSettingView>.Instance.OpenView();
                lab_title.text = "挂机设置";
            }
            else
            {
                Singleton<OnhookSettingView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// The screening panel is an owned instance, so its tab calls Show and Hide instead of a
        /// singleton's OpenView.
        /// </summary>
        private void onTogScreening(bool state)
        {
            if (state)
            {

                systemScreeningView.Show();
                lab_title.text = "屏蔽设置";
            }
            else
            {
                systemScreeningView.Hide();
            }
        }

        private void onTogSkill(bool state)
        {
            if (state)
            {
                systemSkillView.Show();
                lab_title.text = "战斗设置";
            }
            else
            {
                systemSkillView.Hide();
            }
        } 
         

        
       

        private void onCDKey(bool state) {

            if (state)
            {
                Singleton<CdKeyView>.Instance.OpenView();
                lab_title.text = "礼包兑换";
            }
            else
            {
                Singleton<CdKeyView>.Instance.CloseView();
            }

        }

        /// <summary>
        /// The tab and parameter must be stored before base.OpenView, because HandleAfterOpenView
        /// reads subView. For example, OpenView(SubView.Gift, 0) makes the cdkey tab the selected
        /// one.
        /// </summary>
        public void OpenView(SubView view,uint subParam)
        {
            subView = view;
            this.subParam = subParam;
            base.OpenView();
        }

        /// <summary>
        /// One tab is always selected on open. A requested tab is selected when given; otherwise
        /// it is the hook helper tab while that feature is open, else the system tab, and the
        /// hook helper tab is hidden while the feature is closed.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            bool hookOpen = Singleton<HookHelperModel>.Instance.FuncIsOpen();
            // The hook helper tab is hidden while HookHelperModel reports the feature closed, so
            // it can't be picked by hand.
            tog_hookHelper.gameObject.SetActive_EX(hookOpen);
            // Requested tabs map one to one onto toggles. The handlers wired in Init are what open
            // the matching panel once a toggle turns on.
            switch (subView)
            {
                case SubView.System: tog_Window.ForceSetValueTrue(); break;
                case SubView.Hook: tog_Onhook.ForceSetValueTrue(); break;
                case SubView.Screen: tog_screening.ForceSetValueTrue(); break;
                case SubView.Fight: tog_skill.ForceSetValueTrue(); break;
                case SubView.Gift: tog_cdkey.ForceSetValueTrue(); break;
                default:
                    if (hookOpen)
                    {
                        tog_hookHelper.ForceSetValueTrue();
                    }
                    else
                    {
                        tog_Window.ForceSetValueTrue();
                    }
                    break;
            }
        }



        /// <summary>
        /// subView is reset to HookHelper so a later open that doesn't set a tab falls to the
        /// default choice.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            subParam = 0;
            subView = SubView.HookHelper;
            // Settings changed in the sub panels live in SystemSettingMode and are sent to the
            // server here, once per close of the whole window.
            Singleton<SystemSettingMode>.Instance.SaveSystemSettingToServer();
            Singleton<SystemSettingView>.Instance.CloseView();
            Singleton<OnhookSettingView>.Instance.CloseView();
            Singleton<HookHelperView>.Instance.CloseView();
            Singleton<HookHelperView>.Instance.CloseView();
            
        }
	}
}
