/*
 * Keeps two bounded queues of announcements, notices and rumors. AddNotice fills them and
 * GetNotice drains them oldest-first, taking from the rumor queue only once the notice queue is
 * empty. Each addition raises UPDATE_NOTICE through DataUpdate.
 */
using System.Collections.Generic;
using com.game.module.main;


namespace com.game.module.Chat {
	public class NoticeMode : com.game.module.test.BaseMode<NoticeMode> {

		public static int MAX_NOTICE_COUNT = 10;

		public readonly int UPDATE_NOTICE = 1;



		private List<NoticeItemVO> _noticeList = new List<NoticeItemVO> ();

		private List<NoticeItemVO> _rumorList = new List<NoticeItemVO> ();



		public NoticeMode () {
		}



		public List<NoticeItemVO> noticeList {
			get { return _noticeList; }
		}



		public List<NoticeItemVO> rumorList {
			get { return _rumorList; }
		}



		public void AddNotice (com.game.module.main.NoticeType type, string content) {
			NoticeItemVO item = new NoticeItemVO (type, content);
			List<NoticeItemVO> noticeList = null;
			// Any type other than Notice goes to the rumor queue.
			if(item.type == com.game.module.main.NoticeType.Notice) {
				noticeList = this.noticeList;
			} else {
				noticeList = this.rumorList;
			}
			// When the queue is full, the oldest entry is dropped first: with the limit of 10, an
			// eleventh add removes index 0 and the count stays at 10.
			if(noticeList.Count >= MAX_NOTICE_COUNT) {
				noticeList.RemoveAt (0);
			}
			noticeList.Add (item);
			this.DataUpdate (UPDATE_NOTICE);
		}



		public NoticeItemVO GetNotice () {
			// Stays null when both queues are empty.
			NoticeItemVO item = null;
			if(noticeList.Count > 0) {
				item = noticeList [0];
				noticeList.RemoveAt (0);
			} else if (rumorList.Count > 0) {
				item = rumorList [0];
				rumorList.RemoveAt (0);

			}
			return item;
		}



		public int AllSize {
			get { return rumorList.Count + noticeList.Count; }
		}



		/// <summary>
		/// Empties both queues without raising an update.
		/// </summary>
		public void ClearList () {
			noticeList.Clear ();
			rumorList.Clear ();
		}
	}
}
