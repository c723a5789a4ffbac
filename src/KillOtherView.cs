/*
 * Shows a short kill banner with the victim's name, plus a boss ownership line when self is true,
 * then closes itself. AfterInit reads the display time from client config, OpenView(other, self)
 * stores the inputs before opening, and Update counts the timer down to close.
 */
using com.game.data;
using com.game.consts;
using com.game.manager;
using com.game.module.effect;
using com.game.vo;
using com.u3d.bases.display.character;
using UnityEngine;
using XLua;
using com.game.module.test;

[Hotfix]
public class KillOtherView : BaseView<KillOtherView>
{
	private GameObject go_root;
	
	private UILabel lab_owner;
	private UILabel lab_title;

	private UITexture tex_bg;
	private UITexture tex_js;

	private float duration;
	private float timer;

	private string other;
	private bool self;
	
	//在当前View的UI解析基础上再次进行操作
	protected override void Init()
	{
		base.Init();
		go_root = FindChild("go_root");
		lab_owner = FindInChild<UILabel>("go_root/lab_owner");
		lab_title = FindInChild<UILabel>("go_root/lab_title");
		tex_bg = FindInChild<UITexture>("go_root/tex_bg");
		tex_js = FindInChild<UITexture>("go_root/tex_js");
	}
	public override string url
	{
		get { return "UI/Battle/KillOtherView.assetbundle"; }
	}

	public override bool isDestroy
	{
		get { return true; }
	}
	public override ViewLayer layerType
	{
		get { return ViewLayer.MiddleLayer; }
	}
	protected override void AfterInit()
	{
		base.AfterInit();
		SysMiscClient data = BaseDataMgr.instance.GetDataById<SysMiscClient>(1050);
		if (data != null) {
			// The config value is in milliseconds: 1500 gives 1.5 seconds; without the record the
			// banner shows for 1 second.
			duration = (float)data.num[0][0] / 1000;
		} else {
			duration = 1;
		}
	}

	public void OpenView(string other, bool self)
	{
		this.other = other;
		this.self = self;
		OpenView();
	}

	protected override void HandleAfterOpenView()
	{
		base.HandleAfterOpenView();
		timer = duration;
		// The victim name is wrapped in an NGUI colour tag that "[-]" closes.
		this.lab_title.text = string.Format("您击杀了{0}{1}[-]！", "[F4CC24]", other);
		this.lab_owner.text = self?"[F4CC24]抢夺boss归属成功!":string.Empty;
		
	}

	public override void Update()
	{
		base.Update();
		timer -= Time.deltaTime;
		// Closes on the first frame the remaining time drops below zero.
		if (timer < 0)
		{
			CloseView();
		}
	}
}
