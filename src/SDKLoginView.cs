/*
 * Shows an SDK login screen and reports which login button was pressed to a callback set through
 * SetClickDelegate. openView instantiates the prefab, applies the given background texture and
 * wires four buttons. It then picks which buttons are visible from the channel checks, moves the
 * tree to the TopUI layer and logs a load step. btn_qq and btn_wx report qq and wx, the generic
 * login button reports other, and quit exits the application.
 */
using Assets.Plugins.SDKManager;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class SDKLoginView
{
    private static SDKLoginView instance;
    private WWW curWWW;

    public string url
    {
        get { return "UI/Login/SDKLoginView.assetbundle"; }
    }

    public static SDKLoginView Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SDKLoginView();
            }
            return instance;
        }
    }

    public GameObject obj;

    private Button btn_qq;
    private Button btn_wx;

    private Button btn_login;
    private Button btn_quit;

    public delegate void AuthClickDelegate(string plat);
    AuthClickDelegate clickDelegate;

    /// <summary>
    /// Kept for ShowBg. Unity's Object truth test treats a missing or destroyed texture as false,
    /// so no texture is then applied.
    /// </summary>
    private Object _bgTexture;

    public void openView(GameObject view, Object bgTextTure)
    {
        obj = GameObject.Instantiate(view);

        _bgTexture = bgTextTure;
        // ShowBg searches under obj, so it must run after Instantiate.
        ShowBg();

        btn_qq = obj.transform.Find("btn_qq").gameObject.GetComponent<Button>();
        btn_wx = obj.transform.Find("btn_wx").gameObject.GetComponent<Button>();

        btn_qq.onClick = qqOnClick;
        btn_wx.onClick = wxOnClick;

        btn_login = obj.transform.Find("btn_login").gameObject.GetComponent<Button>();
        btn_quit = obj.transform.Find("btn_quit").gameObject.GetComponent<Button>();

        btn_login.onClick = loginOnClick;
        btn_quit.onClick = quitOnClick;

        // The two button pairs exclude each other: qq and wx show only when IsYingYongBao is true,
        // and login and quit only when it is false.
        bool isYingYongBao = com.game.consts.GameConst.IsYingYongBao();
        btn_qq.SetActive(isYingYongBao);
        btn_wx.SetActive(isYingYongBao);

        btn_login.SetActive(!isYingYongBao);
        btn_quit.SetActive(!isYingYongBao);
        // The listed SDK type values and IsDaLan also hide login and quit. If IsYingYongBao is
        // false as well, none of the four buttons is visible.
        if (SDKType.GetValue() == "000401"
            || SDKType.GetValue() == "000402"
            || SDKType.GetValue() == "000403"
            || SDKType.GetValue() == "290401"
            || com.game.consts.GameConst.IsDaLan())
        {
            btn_login.SetActive(false);
            btn_quit.SetActive(false);
        }

        SetLayer(obj, LayerMask.NameToLayer("TopUI"));
        com.game.start.AppStart.Setlog("a4", 1, string.Empty, com.game.consts.GameConst.LOAD_STEP_URL, true);
    }

    UITexture texBg;
    /// <summary>
    ///背景图
    /// </summary>
    private void ShowBg()
    {

        // texBg is found once and reused. Unity's bool conversion is false for a destroyed
        // component, so it is found again after a close and reopen.
        if (!texBg)
        {
            texBg = com.game.utils.Tools.find(obj, "bg/bg").gameObject.GetComponent<UITexture>();
        }
        if (_bgTexture)
        {
            texBg.mainTexture = _bgTexture as Texture;
            // MakePixelPerfect resizes the widget to the texture's pixel size.
            texBg.MakePixelPerfect();
        }
    }

    public static string SDKLoginBg
    {
        get
        {
            // A non-empty login_bg names an asset in the same folder; otherwise the fixed default
            // asset is used.
            if (com.game.start.AppStart.clientUpdate.login_bg != string.Empty)
            {
                return "EffectResource/DIZUN/UI/30015/" + com.game.start.AppStart.clientUpdate.login_bg + ".assetbundle";
            }
            return "EffectResource/DIZUN/UI/30015/30015.assetbundle";
        }
    }

    public void SetClickDelegate(AuthClickDelegate dele)
    {
        clickDelegate = dele;
    }

    public bool IsOpen()
    {
        // True only while the instance exists and is active in the hierarchy, so an inactive
        // parent also makes it false.
        return obj != null && obj.activeInHierarchy;
    }

    public void closeView()
    {
        if (obj != null)
        {
            obj.SetActive(false);
            GameObject.Destroy(obj);
        }
        // texBg is left set; ShowBg finds it again on the next opening because the destroyed
        // component tests false.
        obj = null;
        btn_qq = null;
        btn_wx = null;
    }

    public void qqOnClick(GameObject go)
    {
        // Clicks before SetClickDelegate are ignored, and the same holds for the other login
        // buttons.
        if (clickDelegate != null)
        {
            clickDelegate("qq");
        }
    }

    public void loginOnClick(GameObject go)
    {
        if (clickDelegate != null)
        {
            clickDelegate("other");
        }
    }

    public void quitOnClick(GameObject go)
    {
        Application.Quit();
    }

    public void wxOnClick(GameObject go)
    {
        if (clickDelegate != null)
        {
            clickDelegate("wx");
        }
    }

    /// <summary>
    /// Depth-first recursive walk that gives the root and every descendant the same layer.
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
}
