/*
 * Popup that offers one item for purchase, with content chosen by its Type, of which only
 * LevelCard exists. OpenView stores the type before the base open, and HandleAfterOpenView resets
 * every widget and then fills in the item's name and icon, a price label and a buy button. The buy
 * button sends a mall discount purchase request and closes the view. LoadSimpleRoleCallBack places
 * a loaded role model under the icon, using per-job scale, height and angle tables from
 * m_CurrTrailervo. HandleBeforeCloseView cancels the timer handle, stops the tween and destroys
 * any model.
 */
using com.game.data;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.vo;
using System;
using UnityEngine;

namespace com.game.module.main
{
	public class MainActiveThingView : BaseView<MainActiveThingView>
	{
		public enum Type
		{
			LevelCard
		}

		public Type type;

		private UILabel name;

		private int interval_time = -1;

		private vp_Timer.Handle vp_timeh = new vp_Timer.Handle();

		private Button btn_close;

		private Button btn_FirstDay;

		private UILabel btn_FirstDayLabel;

		private UISprite btn_FirstDayIcon;

		private GameObject spr_icon;

		private GameObject itemcontainer;

		private GameObject modeldi;

		private UILabel wordtips;

		private UILabel point;

		private UILabel itemCtips;

		/// <summary>
		/// Substituted into the localized price text on the buy button.
		/// </summary>
		private uint firstdaydiamcost = 1u;

		private SysFunctionTrailerVo m_CurrTrailervo;

		private string[] str;

		private TweenPosition tw;

		private GameObject model;

		private bool FirstDay;

		public override ViewLayer layerType => ViewLayer.NoneLayer;

		/// <summary>
		/// type is set before base.OpenView because HandleAfterOpenView reads it to choose the
		/// content.
		/// </summary>
		public void OpenView(Type type, bool isAutoClose = false)
		{
			this.type = type;
			base.OpenView();
		}

		/// <summary>
		/// Caches child widgets by path; both the mask and the close button close the view.
		/// </summary>
		protected override void Init()
		{
			itemcontainer = FindChild("itemcontainer");
			itemcontainer.SetActive(false);
			itemCtips = FindInChild<UILabel>("itemcontainer/tips");
			itemCtips.text = LanguageManager.GetWord("MainActiveThingView_1200");
			FindInChild<UIWidgetContainer>("mask").onClick = delegate
			{
				CloseView();
			};
			point = FindInChild<UILabel>("point");
			wordtips = FindInChild<UILabel>("btn_FirstDay/wordtips");
			modeldi = FindChild("btn_FirstDay/wordtips/modeldi");
			FindInChild<Button>("btn_close").onClick = delegate
			{
				CloseView();
			};
			spr_icon = FindChild("item/icon");
			tw = spr_icon.GetComponent<TweenPosition>();
			name = FindInChild<UILabel>("name");
			btn_FirstDay = FindInChild<Button>("btn_FirstDay");
			btn_FirstDayLabel = NGUITools.FindInChild<UILabel>(btn_FirstDay.gameObject, "label");
			btn_FirstDayIcon = NGUITools.FindInChild<UISprite>(btn_FirstDay.gameObject, "diam");
		}

		protected override void HandleAfterOpenView()
		{
			// Every widget is reset before the switch, so state from an earlier opening does not
			// carry over.
			point.text = string.Empty;
			spr_icon.transform.localPosition = Vector3.zero;
			tw.enabled = (type == Type.LevelCard);
			wordtips.text = string.Empty;
			modeldi.SetActive(value: true);
			btn_FirstDay.isEnabled = true;
			itemcontainer.SetActive(value: false);
			switch (type)
			{
			case Type.LevelCard:
			{
				modeldi.SetActive(value: false);
				btn_FirstDayIcon.SetActive(vis: true);
				btn_FirstDayLabel.text = string.Format(LanguageManager.GetWord("MainActiveThingView_1300"), firstdaydiamcost);
				name.text = BaseDataMgr.instance.GetDataById<SysItemVo>(100039u).name;
				ItemContainer itemContainer = itemcontainer.AddMissingComponent<ItemContainer>().initContainer();
				itemContainer.setGoods(100039u, 0u, showEffect: true);
				itemContainer.updateGoodsSprite();
				itemcontainer.SetActive(value: true);
				// onClick is reassigned on each opening, so one purchase handler exists at a time.
				btn_FirstDay.onClick = delegate
				{
					Singleton<MallMode>.Instance.ApplyMallDiscountGoodsBuyMsg(100039u);
					Singleton<MainActiveThingView>.Instance.CloseView();
				};
				break;
			}
			}
		}

		private void loadSimpleRoleModel(string modelUrl, string mappingUrl = null)
		{
			BatchLoader.LoadUnit(modelUrl, mappingUrl, LoadSimpleRoleCallBack, Priority.UIObj);
		}

		/// <summary>
		/// The model stays inactive until the deferred step. If the view's gameObject is already
		/// destroyed, the model is discarded, and otherwise it replaces any previous model. Per-job
		/// tables are indexed by job minus one, so job 1 reads entry 0, and m_CurrTrailervo must be
		/// set. Scaling and activation run 0.01 s later, while parenting, position and rotation
		/// apply at once.
		/// </summary>
		public void LoadSimpleRoleCallBack(GameObject obj, Texture texture, bool repTexture)
		{
			obj.SetActive(value: false);
			if (!gameObject)
			{
				UnityEngine.Object.Destroy(obj);
				return;
			}
			if (model != null)
			{
				UnityEngine.Object.Destroy(model);
			}
			model = obj;
			vp_Timer.In(0.01f, delegate
			{
				obj.transform.localScale = new Vector3(m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], m_CurrTrailervo.model_ratio[MeVo.instance.job - 1]);
				obj.SetActive(value: true);
			});
			obj.transform.parent = spr_icon.transform;
			obj.transform.localPosition = new Vector3(0f, m_CurrTrailervo.model_height[MeVo.instance.job - 1], 0f);
			obj.transform.localRotation = Quaternion.Euler(m_CurrTrailervo.show_angle[MeVo.instance.job - 1][0], m_CurrTrailervo.show_angle[MeVo.instance.job - 1][1], m_CurrTrailervo.show_angle[MeVo.instance.job - 1][2]);
		}

		public override void Update()
		{
			// interval_time starts at -1, so the first frame always records the current server
			// timestamp; afterwards it advances at most once per second.
			if (ServerTime.Instance.Timestamp - interval_time >= 1)
			{
				interval_time = ServerTime.Instance.Timestamp;
			}
		}

		protected override void HandleBeforeCloseView()
		{
			vp_timeh.Cancel();
			spr_icon.transform.localPosition = Vector3.zero;
			tw.enabled = false;
			if (model != null)
			{
				UnityEngine.Object.Destroy(model);
			}
			model = null;
		}
	}
}
