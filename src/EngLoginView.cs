/*
 * Builds and drives the login, registration and account-binding panels of a login screen and
 * forwards account actions to EngAndroidSDKManager. openView instantiates the given prefab, caches
 * its children, wires every button, moves the whole tree to the TopUI layer and prefills the last
 * saved account. The register panel has two modes, chosen by the text of regTitle:
 * ToRegisterOnClick sets it for a new account and TipOkOnClick sets it for binding. IsFastLogin,
 * set by ShowBindTip, makes closing the register panel continue into the game through
 * CallLoginCallback. One instance is created lazily and shared by all callers.
 */
using UnityEngine;
using XLua;

//英文渠道登录界面

[Hotfix(HotfixFlag.Stateless)]
public class EngLoginView
{
    /// <summary>
    /// Created lazily in Instance and never reset here, so every call shares one set of panel
    /// references.
    /// </summary>
    private static EngLoginView instance;
    private WWW curWWW;

    public string url
    {
        get { return "UI/Login/EngLoginView.assetbundle"; }
    }

    public static EngLoginView Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new EngLoginView();
            }
            return instance;
        }
    }

    /// <summary>
    /// Root of the instantiated panel; null before openView and after closeView.
    /// </summary>
    public GameObject obj;

    private GameObject registerObj;
    private GameObject loginObj;
    private Button btnLogin;
    private Button btnToRegister;
    private Button btnFbLogin;

    private Button btnCloseLogin;
    private Button btnFastLogin;
    private UIInput inpUserName;
    private UIInput inpPassword;

    public delegate void AuthClickDelegate(string plat);
    AuthClickDelegate clickDelegate;

    private Button btnTipOk;
    private Button btnTipCancel;

    private Button btnRegister;
    private Button btnCloseReg;
    private UIInput inpRegUserName;
    private UIInput inpRegNewPsw;
    private UIInput inpRegNewPsw1;
    private UILabel regTitle;
    public void openView(GameObject view)
    {
        // Reset on each opening, so an earlier bind prompt does not make closing the register
        // panel continue into the game.
        IsFastLogin = false;

        // The copy stays inactive while its children are looked up and wired, and is shown only
        // after setup.
        obj = GameObject.Instantiate(view);
        obj.SetActive(false);
        // tip, register and login are direct children of the prefab root, and every later Find
        // path assumes this layout.
        _tipObj = obj.transform.Find("tip").gameObject;
        _tipObj.SetActive(false);
        registerObj = obj.transform.Find("register").gameObject;
        loginObj = obj.transform.Find("login").gameObject;

        registerObj.SetActive(false);
        loginObj.SetActive(true);

        btnLogin = obj.transform.Find("login/btn_login").gameObject.GetComponent<Button>();
        btnToRegister = obj.transform.Find("login/btn_register").gameObject.GetComponent<Button>();
        btnFbLogin = obj.transform.Find("login/btn_facebookLogin").gameObject.GetComponent<Button>();
        btnCloseLogin = obj.transform.Find("login/bg/btn_close").gameObject.GetComponent<Button>();
        btnFastLogin = obj.transform.Find("login/btn_fastlogin").gameObject.GetComponent<Button>();
        inpUserName = obj.transform.Find("login/inp_account").gameObject.GetComponent<UIInput>();
        inpPassword = obj.transform.Find("login/inp_psw").gameObject.GetComponent<UIInput>();

        btnTipOk = obj.transform.Find("tip/tanchuang1/btn_one").gameObject.GetComponent<Button>();
        btnTipCancel = obj.transform.Find("tip/tanchuang1/btn_two").gameObject.GetComponent<Button>();

        // Closing the login panel quits the application.
        btnCloseLogin.onClick = delegate (GameObject go) {
            Application.Quit();
        };

        btnToRegister.onClick = ToRegisterOnClick;
        btnFbLogin.onClick = FbLoginOnClick;
        btnFastLogin.onClick = FastLoginOnClick;
        btnLogin.onClick = LoginOnClick;
        btnTipOk.onClick = TipOkOnClick;
        btnTipCancel.onClick = TipCancelOnClick;

        btnRegister = obj.transform.Find("register/btn_register").gameObject.GetComponent<Button>();
        btnCloseReg = obj.transform.Find("register/bg/btn_close").gameObject.GetComponent<Button>();
        inpRegUserName = obj.transform.Find("register/inp_username").gameObject.GetComponent<UIInput>();
        inpRegNewPsw = obj.transform.Find("register/inp_psw").gameObject.GetComponent<UIInput>();
        inpRegNewPsw1 = obj.transform.Find("register/inp_psw_confirm").gameObject.GetComponent<UIInput>();
        regTitle = obj.transform.Find("register/bg/biaoti/title_bg/title").gameObject.GetComponent<UILabel>();
        btnRegister.onClick = RegisterOnClick;

        // Closing the register panel always returns to login. After a bind prompt it also
        // continues into the game, so binding can be skipped.
        btnCloseReg.onClick = delegate (GameObject go) {
            loginObj.SetActive(true);
            registerObj.SetActive(false);
            if (IsFastLogin)
            {
                //退出可以直接进入游戏
                EngAndroidSDKManager.GetInstance().CallLoginCallback();
            }
        };

        obj.SetActive(true);
        // Every descendant gets the TopUI layer, not only the root, so cameras that filter by
        // layer render the whole panel.
        SetLayer(obj, LayerMask.NameToLayer("TopUI"));

        SetLastLogin();
    }

    public void SetClickDelegate(AuthClickDelegate dele)
    {
        clickDelegate = dele;
    }

    /// <summary>
    /// Reads the saved credentials from the SDK manager. Only when both account and password are
    /// non-empty does it fill the inputs and hide the fast-login button.
    /// </summary>
    private void SetLastLogin()
    {
        string account;
        string password;
        EngAndroidSDKManager.GetInstance().GetLastAccount(out account, out password);
        if (!string.IsNullOrEmpty(account) && !string.IsNullOrEmpty(password))
        {
            inpUserName.value = account;
            inpPassword.value = password;

            //知否允许快速登陆
            btnFastLogin.SetActive(false);
        }
    }

    /// <summary>
    /// A second call finds obj null and only reassigns it.
    /// </summary>
    public void closeView()
    {
        if (obj != null)
        {
            obj.SetActive(false);
            GameObject.Destroy(obj);
        }
        obj = null;
    }

    /// <summary>
    /// Recursive depth-first walk that sets the layer on go and then on each child's subtree;
    /// recursion depth follows the hierarchy depth.
    /// </summary>
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0, imax = t.childCount; i < imax; ++i)
        {
            Transform child = t.GetChild(i);
            SetLayer(child.gameObject, layer);
        }
    }

    //切换到注册
    private void ToRegisterOnClick(GameObject go)
    {
        loginObj.SetActive(false);
        registerObj.SetActive(true);

        // These strings also select the mode: RegisterOnClick compares regTitle.text with Register
        // to choose the register call over the bind call.
        regTitle.text = "Register";
        btnRegister.label.text = "Register immediately";
    }

    //facebook登陆
    private void FbLoginOnClick(GameObject go)
    {
        EngAndroidSDKManager.GetInstance().FacebookLogin();
    }

    //游客登陆
    private void FastLoginOnClick(GameObject go)
    {
        // The device's unique identifier is the only value sent for a guest login.
        EngAndroidSDKManager.GetInstance().CallFastLoginApi(SystemInfo.deviceUniqueIdentifier);
    }

    //正常登陆
    private void LoginOnClick(GameObject go)
    {
        // The checks run in order and stop at the first empty field, showing one tip per click.
        // Non-empty values are passed on unchanged.
        if (string.IsNullOrEmpty(inpUserName.value))
        {
            EngAndroidSDKManager.GetInstance().ShowTip("username is empty");
            return;
        }
        if (string.IsNullOrEmpty(inpPassword.value))
        {
            EngAndroidSDKManager.GetInstance().ShowTip("password is empty");
            return;
        }
        EngAndroidSDKManager.GetInstance().CallLoginApi(inpUserName.value, inpPassword.value);
    }

    //正常注册
    private void RegisterOnClick(GameObject go)
    {
        if (string.IsNullOrEmpty(inpRegUserName.value))
        {
            EngAndroidSDKManager.GetInstance().ShowTip("new username is empty");
            return;
        }
        if (string.IsNullOrEmpty(inpRegNewPsw.value) || string.IsNullOrEmpty(inpRegNewPsw1.value))
        {
            EngAndroidSDKManager.GetInstance().ShowTip("new password is empty");
            return;
        }
        // Both password fields must match exactly, and inpRegNewPsw1 is the value sent on.
        if (inpRegNewPsw.value != inpRegNewPsw1.value)
        {
            EngAndroidSDKManager.GetInstance().ShowTip("two new password is not same");
            return;
        }

        // Any other title, such as the one set by TipOkOnClick, binds the guest account instead of
        // registering.
        if (regTitle.text == "Register")
        {
            EngAndroidSDKManager.GetInstance().CallRegisterApi(inpRegUserName.value, inpRegNewPsw1.value);
        }
        else
        {
            EngAndroidSDKManager.GetInstance().CallBindUserApi(inpRegUserName.value, inpRegNewPsw1.value);
        }
    }

    //快速登陆成功之后，要求返回时绑定用户
    public bool IsFastLogin;
    /// <summary>
    /// Shows the bind prompt and marks the session as a guest login, which changes what closing the
    /// register panel does.
    /// </summary>
    public void ShowBindTip()
    {
        _tipObj.SetActive(true);
        IsFastLogin = true;
    }

    private GameObject _tipObj;
    private void TipOkOnClick(GameObject go)
    {
        _tipObj.SetActive(false);

        loginObj.SetActive(false);
        registerObj.SetActive(true);

        // This title makes RegisterOnClick take the bind path.
        regTitle.text = "Bind User";
        btnRegister.label.text = "Bind immediately";

    }
    private void TipCancelOnClick(GameObject go)
    {
        // Declining the bind prompt hides it and continues into the game with the guest account,
        // through the same callback the register close button uses when IsFastLogin is set.
        _tipObj.SetActive(false);

        //取消进入游戏
        EngAndroidSDKManager.GetInstance().CallLoginCallback();
    }
}
