/*
 * Shows one shared rules popup. Its text comes either straight from the caller or from the rules
 * field of a guide config record chosen by panel id. The prefab is loaded once, asynchronously,
 * and kept in a static field; the window object is created on the first open and afterward only
 * shown and hidden. Each open resets the scroll position and rebuilds the text. Closing clears the
 * title and text and fires the close callback once.
 */
using UnityEngine;
using com.game;
using com.game.module;
using com.game.manager;
using com.game.data;

namespace com.game.Public.Rules {
    public class RulesView
{
	/// <summary>
	/// Static, so every RulesView shares one loaded prefab and it is loaded at most once.
	/// </summary>
	protected static GameObject viewPrefab;


	protected GameObject gameObject;
	protected Button btnClose;
	protected UILabel labTips;
	protected UILabel labTitle;

    private UISprite bg;
    private UISprite diban;
    private UIScrollView tipScrollview;
    private UIPanel scrollPanel;
    /// <summary>
    /// Clip offset and world position of the scroll area when first created; each reopen restores
    /// them so the text starts where it did on the first open.
    /// </summary>
    private Vector2 Initpos = Vector2.zero;
    private Vector3 InitScrollPos = Vector3.zero;
  

    public static RulesView instance = new RulesView();

	protected static string url
	{
		get
		{
			return "UI/Rules/RulesView.assetbundle";
		}
	}

	public bool visible
	{
		get
		{
			if (null != gameObject)
				return gameObject.activeSelf;
			return false;
		}
		set
		{
			if (null != gameObject)
				gameObject.SetActive(value);
		}
	}

	public int PanelId { get; set; }

	public string Title { get; set; }
	public string Text { get; set; }

	public ClosedCallback ViewClosedCallback { get; set; }

	protected virtual void Init()
	{
        UIPanel panel = gameObject.GetComponent<UIPanel>();
        // A fixed high depth puts this panel above panels with lower depth values.
        panel.depth = 60001;
		btnClose = NGUITools.FindInChild<Button>(gameObject, "btn_close");
		labTips = NGUITools.FindInChild<UILabel>(gameObject, "tip/tip");
		labTitle = NGUITools.FindInChild<UILabel>(gameObject, "title_bg/title");
        bg = NGUITools.FindInChild<UISprite>(gameObject, "bg");
        diban = NGUITools.FindInChild<UISprite>(gameObject, "diban");

        tipScrollview = NGUITools.FindInChild<UIScrollView>(gameObject, "tip");
        scrollPanel = tipScrollview.GetComponent<UIPanel>();
        Initpos = scrollPanel.clipOffset;
        InitScrollPos = tipScrollview.gameObject.transform.position;
		btnClose.onClick = CloseOnClick;

		UpdateInfo();
        labTips.color = Color.white;
	}

	protected void UpdateInfo ()
	{
        ExtendUtils._Reset_(tipScrollview, new Vector3(0, 0, 0));
		labTips.text = string.Empty;
        // Caller text wins. The guide record is used only when Text is null or empty, and a rules
        // value of "0" means the record has none, which leaves the tips empty.
        if (Text != null && Text.Length > 0)
        {
            labTips.text = "[402D27]" + Text;
            labTitle.text = Title;

        }
		else
        {
            SysGuideLimitVo guideLimitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)PanelId);
            if (guideLimitVo != null && guideLimitVo.rules != "0")
            {
                labTips.text = "[402D27]" + guideLimitVo.rules;
            }

            // An empty title falls back to a localized word; CloseView nulls Title, so
            // ShowWindow(int) after a close always gets this default.
            if (string.IsNullOrEmpty(Title))
            {
                labTitle.text = LanguageManager.GetWord("RulesView_100");
            }
            else
                labTitle.text = Title;
        }




		SetToLayerTopUI();
	}

	protected void SetToLayerTopUI ()
	{
		NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
	}

	protected void CloseOnClick (GameObject go)
	{
		CloseView();
	}

    public void ShowWindow(string title, string content, ClosedCallback callback = null)
	{
		Title = title;
		Text = content;
		ViewClosedCallback = callback;
		OpenView();
	}

	public void ShowWindow(string title, int panel, ClosedCallback callback = null)
	{
		Title = title;
		PanelId = panel;
		ViewClosedCallback = callback;
        OpenView();

	}

	public void ShowWindow(int panel, ClosedCallback callback = null)
	{
		PanelId = panel;
		ViewClosedCallback = callback;
        OpenView();
	}
	
	protected virtual void LoadViewCallBack(GameObject prefab)
	{
		// If the prefab was already set by an earlier load, this callback creates no extra window.
		if (null == viewPrefab)
		{
			viewPrefab = prefab;
			CreateView();
		}
        SetToLayerTopUI();
	}

	protected virtual void CreateView()
	{
        gameObject = NGUITools.AddChild(ViewTree.go, viewPrefab);
		gameObject.SetActive(true);
		Init();
	}

	protected virtual void LoadView()
	{
		if (null == viewPrefab)
		{
            AssetManager.Instance.LoadAsset<GameObject>(url, LoadViewCallBack);
		}
		else
		{
			CreateView();
		}
	}

	protected virtual void OpenView()
	{
		// The first open goes through loading and CreateView, whose Init calls UpdateInfo; later
		// opens reuse the object and restore the scroll state here.
		if (null == gameObject)
		{
			LoadView();
		}
		else
		{
			gameObject.SetActive(true);
            scrollPanel.clipOffset = Initpos;
            tipScrollview.gameObject.transform.position = InitScrollPos;
            UpdateInfo();
		}
	}

	protected virtual void CloseView()
	{
		// Title and Text are cleared so a later ShowWindow without content falls back to the panel
		// record.
		Text = null;
		Title = null;
        gameObject.SetActive(false);
		if (null != ViewClosedCallback)
		{
			ViewClosedCallback();
			// Cleared after the call so each callback fires for one close only.
			ViewClosedCallback = null;
		}
	}	
}

}
