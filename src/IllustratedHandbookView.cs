/*
 * Runs the monster book window: it loads its asset bundle, hands two child objects to the
 * right-page and general-page singleton views, and lets one group of element toggles choose
 * between them. On registration it subscribes to the handbook model and requests the book list
 * with type 1, so the reply comes back through DataUpdatedWithParam and fills
 * IllustratedBooksView. Closing the window clears all four child views.
 */
using com.game.manager;
using com.game.module.test;
using System;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class IllustratedHandbookView : BaseView<IllustratedHandbookView>
{
	private UIToggle m_windBtn;

	private UIToggle m_fireBtn;

	private UIToggle m_groundBtn;

	private UIToggle m_warteBtn;

	private UIToggle m_showAllBtn;

	private UIToggle[] m_toggles;

	public override string url
	{
		get
		{
			return "UI/IllustratedHandbook/IllustratedHandbookView.assetbundle";
		}
	}

	public override bool isDestroy
	{
		get
		{
			return true;
		}
	}

	public override bool IsShowMoney
	{
		get
		{
			return true;
		}
	}

	public override ViewLayer layerType
	{
		get
		{
			return ViewLayer.MiddleLayer;
		}
	}

	public override void RegisterUpdateHandler()
	{
		base.RegisterUpdateHandler();
		Singleton<IllustratedHandbookModel>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
		// Subscribes before requesting so the reply's update reaches this view.
		Singleton<IllustratedHandbookControl>.Instance.GetMonsterBooksInfo(1u);
	}

	private void DataUpdatedWithParam(object sender, int code, object param)
	{
		switch (code)
		{
		case 1:
		{
			Proto.MonsterBookInfoMsg_129_1 monsterBookInfoMsg_129_ = (Proto.MonsterBookInfoMsg_129_1)param;
			// The book list is first shown on the Wind tab; daily and max exp go to the star view.
			Singleton<IllustratedBooksView>.Instance.InitBookData(monsterBookInfoMsg_129_.list, IllustratedToggleType.Wind);
			Singleton<IllustratedPromoteStarView>.Instance.m_curExp = monsterBookInfoMsg_129_.dailyExp;
			Singleton<IllustratedPromoteStarView>.Instance.m_maxExp = monsterBookInfoMsg_129_.dailyMaxExp;
			break;
		}
		case 2:
		{
			Proto.MonsterBookUpLevelMsg_129_2 monsterBookUpLevelMsg_129_ = (Proto.MonsterBookUpLevelMsg_129_2)param;
			Singleton<IllustratedPromoteStarView>.Instance.UpdateBookExp(monsterBookUpLevelMsg_129_.exp);
			Singleton<IllustratedBooksView>.Instance.m_curItem.bookInfo.exp = monsterBookUpLevelMsg_129_.exp;
			break;
		}
		default:
			return;
		}
	}

	public override void CancelUpdateHandler()
	{
		base.CancelUpdateHandler();
		Singleton<IllustratedHandbookModel>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
	}

	protected override void Init()
	{
		Singleton<IllustratedBookRightView>.Instance.gameObject = base.FindChild("windows/handbook");
		Singleton<IllustratedGeneralView>.Instance.gameObject = base.FindChild("windows/general");
		Singleton<IllustratedGeneralView>.Instance.CloseView();
		base.FindInChild<Button>("btn_close").onClick = new UIWidgetContainer.VoidDelegate(this.OnCloseBtnClick);
		this.m_windBtn = base.FindInChild<UIToggle>("btns/wind");
		this.m_fireBtn = base.FindInChild<UIToggle>("btns/fire");
		this.m_groundBtn = base.FindInChild<UIToggle>("btns/ground");
		this.m_warteBtn = base.FindInChild<UIToggle>("btns/water");
		this.m_showAllBtn = base.FindInChild<UIToggle>("btns/allshow");
		// The array is indexed by IllustratedToggleType value; slot 0 has no toggle and stays
		// null, which the loop below skips.
		this.m_toggles = new UIToggle[Convert.ToInt32(IllustratedToggleType.ShowAll) + 1];
		this.m_toggles[1] = this.m_windBtn;
		this.m_toggles[3] = this.m_fireBtn;
		this.m_toggles[4] = this.m_warteBtn;
		this.m_toggles[2] = this.m_groundBtn;
		this.m_toggles[5] = this.m_showAllBtn;
		uint index = 0u;
		while (index < this.m_toggles.Length)
		{
			if (this.m_toggles[index] != null)
			{
				this.m_toggles[index].onStateChange = new UIToggle.OnStateChange(this.OnToggleChangedHandler);
			}
			index += 1u;
		}
		base.Init();
		// Starts with the wind toggle selected once setup is done.
		this.m_toggles[1].value = true;
	}

	private void OnCloseBtnClick(GameObject go)
	{
		this.CloseView();
	}

	private void OnToggleChangedHandler(bool state)
	{
		// Deselection events are ignored; only the newly selected toggle acts.
		if (!state)
		{
			return;
		}
		for (int i = 1; i < this.m_toggles.Length + 1; i++)
		{
			if (this.m_toggles[i] == UIToggle.current)
			{
				// Slot 5 holds the show-all toggle, which opens the general page; any other slot
				// opens the right page with the slot index as its tab type.
				if (i != 5)
				{
					Singleton<IllustratedGeneralView>.Instance.CloseView();
					Singleton<IllustratedBookRightView>.Instance.OpenRightView((IllustratedToggleType)i);
				}
				else
				{
					Singleton<IllustratedGeneralView>.Instance.OpenView();
					Singleton<IllustratedBookRightView>.Instance.CloseView();
				}
				break;
			}
		}
	}

	public override void CloseView()
	{
		base.CloseView();
		// The child views are cleared after the base close.
		Singleton<IllustratedGeneralView>.Instance.Clear();
		Singleton<IllustratedBookRightView>.Instance.Clear();
		Singleton<IllustratedBooksView>.Instance.Clear();
		Singleton<IllustratedDetailView>.Instance.Clear();
	}
}
