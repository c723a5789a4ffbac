using com.game.manager;
using com.game.module;
using com.game.module.test;
using UnityEngine;

namespace com.game.Public.Confirm
{
	/// <summary>
	/// One confirm dialog made by ConfirmMgr: a message with an OK button and, unless cmd is OK,
	/// a cancel button. The prefab is loaded once and kept; each dialog is a copy of it on the top
	/// UI layer. Pressing a button closes the dialog, then runs that button's callback. While open
	/// the dialog is listed in ConfirmMgr.Instance.alertList.
	/// </summary>
	public class ConfirmView
	{
		public string cmd;
		public string msg;
		public string okText;
		public string cancelText;
		public ClickCallback okClickedCallback;
		public ClickCallback cancelClickedCallback;
		public ClickCallback timeOutCallback;
		public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;

		/// <summary>
		/// Seconds the dialog waits for an answer before it closes by itself and runs
		/// timeOutCallback (0: it waits for ever).
		/// </summary>
		public int countDown;

		/// <summary>
		/// Seconds the OK button stays disabled after the dialog shows (0: usable at once).
		/// </summary>
		public int okDelay;

		public GameObject gameObject;

		private float elapsed;

		protected static GameObject viewPrefab;

		protected static string url
		{
			get { return "UI/Confirm/ConfirmView.assetbundle"; }
		}

		private UILabel contentLabel;
		private Button okButton;
		private Button cancelButton;

		/// <summary>
		/// Shows the dialog (ConfirmMgr calls this once the fields are set).
		/// </summary>
		public void Show()
		{
			OpenView();
		}

		/// <summary>
		/// Presses OK: closes the dialog and runs okClickedCallback.
		/// </summary>
		public void Ok()
		{
			OkOnClick(okButton != null ? okButton.gameObject : null);
		}

		/// <summary>
		/// Presses cancel: closes the dialog and runs cancelClickedCallback.
		/// </summary>
		public void Cancel()
		{
			CancelOnClick(cancelButton != null ? cancelButton.gameObject : null);
		}

		protected virtual void OpenView()
		{
			ConfirmMgr.Instance.alertList.Add(this);
			LoadView();
		}

		protected virtual void LoadView()
		{
			if (null == viewPrefab)
			{
				AssetManager.Instance.LoadAsset<GameObject>(url, LoadViewCallBack, null, true, true, Priority.fastUI);
			}
			else
			{
				CreateView();
			}
		}

		protected virtual void LoadViewCallBack(GameObject prefab)
		{
			if (null == viewPrefab)
			{
				viewPrefab = prefab;
			}
			CreateView();
		}

		/// <summary>
		/// A dialog answered before its prefab arrived is not built.
		/// </summary>
		protected virtual void CreateView()
		{
			if (!ConfirmMgr.Instance.alertList.Contains(this))
			{
				return;
			}
			gameObject = NGUITools.AddChild(ViewTree.go, viewPrefab);
			SetToLayerTopUI();
			gameObject.SetActive(true);
			Init();
			UpdateInfo();
			AdjustButtons();
			if (countDown > 0 || okDelay > 0)
			{
				okButton.isEnabled = okDelay <= 0;
				gameObject.AddComponent<ConfirmTimer>().view = this;
			}
		}

		/// <summary>
		/// Called every frame while a countdown or an OK delay runs.
		/// </summary>
		public void Tick(float deltaTime)
		{
			elapsed += deltaTime;
			if (okDelay > 0 && elapsed >= okDelay && !okButton.isEnabled)
			{
				okButton.isEnabled = true;
			}
			if (countDown > 0 && elapsed >= countDown)
			{
				TimeOut();
			}
		}

		/// <summary>
		/// No answer in time: closes the dialog and runs timeOutCallback.
		/// </summary>
		public void TimeOut()
		{
			if (!ConfirmMgr.Instance.alertList.Contains(this))
			{
				return;
			}
			CloseView();
			if (timeOutCallback != null)
			{
				timeOutCallback();
			}
		}

		protected virtual void Init()
		{
			contentLabel = NGUITools.FindInChild<UILabel>(gameObject, "tanchuang1/label");
			okButton = NGUITools.FindInChild<Button>(gameObject, "tanchuang1/btn_ok");
			cancelButton = NGUITools.FindInChild<Button>(gameObject, "tanchuang1/btn_cancel");
			okButton.onClick = OkOnClick;
			cancelButton.onClick = CancelOnClick;
		}

		protected virtual void UpdateInfo()
		{
			contentLabel.text = msg;
			contentLabel.alignment = alignment;
			okButton.label.text = string.IsNullOrEmpty(okText) ? LanguageManager.GetWord("ConfirmView.Ok") : okText;
			cancelButton.label.text = string.IsNullOrEmpty(cancelText) ? LanguageManager.GetWord("ConfirmView.Cancel") : cancelText;
		}

		/// <summary>
		/// An OK dialog has no cancel button.
		/// </summary>
		protected void AdjustButtons()
		{
			cancelButton.gameObject.SetActive(cmd != ConfirmCommands.OK);
		}

		protected void SetToLayerTopUI()
		{
			if (gameObject != null)
			{
				gameObject.transform.SetParent(ViewManager.GetLayer(ViewLayer.TopUILabyer).transform, false);
			}
		}

		protected virtual void OkOnClick(GameObject go)
		{
			CloseView();
			if (okClickedCallback != null)
			{
				okClickedCallback();
			}
		}

		protected virtual void CancelOnClick(GameObject go)
		{
			CloseView();
			if (cancelClickedCallback != null)
			{
				cancelClickedCallback();
			}
		}

		public virtual void CloseView()
		{
			ConfirmMgr.Instance.alertList.Remove(this);
			if (gameObject != null)
			{
				Object.Destroy(gameObject);
				gameObject = null;
			}
		}
	}

	/// <summary>
	/// Ticks its dialog's countdown and OK delay.
	/// </summary>
	public class ConfirmTimer : MonoBehaviour
	{
		public ConfirmView view;

		void Update()
		{
			if (view != null)
			{
				view.Tick(Time.deltaTime);
			}
		}
	}
}
