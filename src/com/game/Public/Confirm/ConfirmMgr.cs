using System.Collections.Generic;

namespace com.game.Public.Confirm
{
	/// <summary>
	/// A confirm dialog's button callback.
	/// </summary>
	public delegate void ClickCallback();

	/// <summary>
	/// Shows the confirm dialogs. cmd is a ConfirmCommands key (OK has no cancel button). The
	/// "2" forms show the dialog with a "don't ask again" box: once ticked for a cmd, later calls
	/// with that cmd run OK at once. The open dialogs are kept in alertList, the latest last, so
	/// they can be answered (Ok/Cancel) from code.
	/// </summary>
	public class ConfirmMgr
	{
		private static ConfirmMgr instance;

		public List<ConfirmView> alertList = new List<ConfirmView>();

		public static ConfirmMgr Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new ConfirmMgr();
				}
				return instance;
			}
		}

		/// <summary>
		/// The latest open dialog, or null.
		/// </summary>
		public ConfirmView current
		{
			get { return alertList.Count > 0 ? alertList[alertList.Count - 1] : null; }
		}

		/// <summary>
		/// time: seconds to answer before the dialog closes and runs timeOutCallback (0: no limit).
		/// </summary>
		public void ShowCommonAlert(string msg, string cmd, ClickCallback okCallback, string okText = null, ClickCallback cancelCallback = null, string cancelText = null, int time = 0, ClickCallback timeOutCallback = null)
		{
			Show(new ConfirmView(), msg, cmd, okCallback, okText, cancelCallback, cancelText, time, timeOutCallback);
		}

		public void ShowCommonAlert2(string msg, string cmd, ClickCallback okCallback, string okText = null, ClickCallback cancelCallback = null, string cancelText = null)
		{
			Show(new ConfirmView2(), msg, cmd, okCallback, okText, cancelCallback, cancelText, 0, null);
		}

		public void ShowOkCancelAlert(string msg, string cmd, ClickCallback okCallback, int time = 0, NGUIText.Alignment alignment = NGUIText.Alignment.Automatic)
		{
			ConfirmView view = new ConfirmView();
			view.alignment = alignment;
			Show(view, msg, cmd, okCallback, null, null, null, time, null);
		}

		public void ShowOkCancelAlert2(string msg, string cmd, ClickCallback okCallback)
		{
			Show(new ConfirmView2(), msg, cmd, okCallback, null, null, null, 0, null);
		}

		public void ShowSelectOneAlert(string msg, string cmd, ClickCallback okCallback, string okText = null, ClickCallback cancelCallback = null, string cancelText = null, int time = 0, ClickCallback timeOutCallback = null)
		{
			Show(new ConfirmView(), msg, cmd, okCallback, okText, cancelCallback, cancelText, time, timeOutCallback);
		}

		public void ShowSelectOneAlert(string msg, string cmd, ClickCallback okCallback, string okText, ClickCallback cancelCallback, string cancelText, NGUIText.Alignment alignment, ClickCallback timeOutCallback = null)
		{
			ConfirmView view = new ConfirmView();
			view.alignment = alignment;
			Show(view, msg, cmd, okCallback, okText, cancelCallback, cancelText, 0, timeOutCallback);
		}

		public void ShowSelectOneAlert2(string msg, string cmd, ClickCallback okCallback, string okText = null, ClickCallback cancelCallback = null, string cancelText = null)
		{
			Show(new ConfirmView2(), msg, cmd, okCallback, okText, cancelCallback, cancelText, 0, null);
		}

		/// <summary>
		/// A dialog the player only acknowledges (no cancel button).
		/// </summary>
		public void ShowOkAlert(string msg, string cmd = ConfirmCommands.OK, ClickCallback okCallback = null, string okText = null)
		{
			Show(new ConfirmView(), msg, cmd, okCallback, okText, null, null, 0, null);
		}

		public void ShowOkAlertClose2(string msg, string cmd, ClickCallback okCallback, string okText = null)
		{
			Show(new ConfirmView2(), msg, cmd, okCallback, okText, null, null, 0, null);
		}

		/// <summary>
		/// The OK button is usable only delay seconds after the dialog shows.
		/// </summary>
		public void ShowSelectOneAlertDelay(int delay, string msg, string cmd, ClickCallback okCallback, string okText = null, ClickCallback cancelCallback = null, string cancelText = null)
		{
			ConfirmView view = new ConfirmView();
			view.okDelay = delay;
			Show(view, msg, cmd, okCallback, okText, cancelCallback, cancelText, 0, null);
		}

		/// <summary>
		/// The dialog closes by itself after time seconds and runs timeOutCallback.
		/// </summary>
		public void ShowSelectOneOnTime(int time, string msg, string cmd, ClickCallback okCallback, string okText, ClickCallback cancelCallback, string cancelText, NGUIText.Alignment alignment, ClickCallback timeOutCallback)
		{
			ConfirmView view = new ConfirmView();
			view.alignment = alignment;
			Show(view, msg, cmd, okCallback, okText, cancelCallback, cancelText, time, timeOutCallback);
		}

		private void Show(ConfirmView view, string msg, string cmd, ClickCallback okCallback, string okText, ClickCallback cancelCallback, string cancelText, int time, ClickCallback timeOutCallback)
		{
			view.msg = msg;
			view.cmd = cmd;
			view.okClickedCallback = okCallback;
			view.okText = okText;
			view.cancelClickedCallback = cancelCallback;
			view.cancelText = cancelText;
			view.countDown = time;
			view.timeOutCallback = timeOutCallback;
			view.Show();
		}
	}
}
