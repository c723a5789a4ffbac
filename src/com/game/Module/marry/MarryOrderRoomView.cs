/*
 * Lists wedding time slots so a couple can book one. Init wires the close and book buttons and
 * asks the server for the room list. Replies reach DataUpdated through the MarryMode subscription,
 * which walks roomInfo.list, reuses or clones grid rows named after room ids, and styles each row
 * with SetRoom. The type given to OpenView picks the SysLoveChoic row whose price appears in the
 * confirm dialog, and confirming sends the booking with the selected room id and that type.
 */
using System;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.debug;
using PCustomDataType;

namespace com.game.module.marry
{
	public class MarryOrderRoomView : BaseView<MarryOrderRoomView>
	{
		override public string url
		{
			get { return "UI/Marry/MarryOrderRoomView.assetbundle"; }
		}
		
		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}
		public override bool isDestroy
		{
			get { return true; }
		}

        private UIGrid grid;
        private Button btnOk;
        private UnityEngine.GameObject none;

		/// <summary>
		/// type is a 1-based index into the SysLoveChoic list; selectId 0 means no room is picked
		/// yet, and the first open room in a list pass claims it.
		/// </summary>
		private byte type = 0;
		private ushort selectId = 0;

		protected override void Init()
		{
            FindInChild<Button>("btn_close").onClick = (obj) => { CloseView(); };

		    grid = FindInChild<UIGrid>("timeList/grid");
            btnOk =  FindInChild<Button>("btn_go");
            btnOk.onClick = this.OnOrder;
            // Stays hidden until a room list shows something bookable and the player may book.
            btnOk.SetActive(false);

		    none = FindChild("none");

            // The reply arrives as UPDATE_ROOM and rebuilds the grid in DataUpdated.
            Singleton<MarryControl>.Instance.Request_152_2();
        }

	    /// <summary>
	    /// Stores type before opening, so it is set by the time the confirm dialog reads it.
	    /// </summary>
	    public void OpenView(byte type)
	    {
            this.type = type;
            base.OpenView();
	    }

		/// <summary>
		/// i counts shown rows and h the current block of four rows; both start at 1 and
		/// DataUpdated resets them after each pass.
		/// </summary>
		private int i = 1, h = 1;
        private void OnOrder(UnityEngine.GameObject obj)
	    {
		    PMarryRoom room = null;
		    foreach (var mr in MarryMode.Instance.roomInfo.list)
		    {
			    if (mr.roomId == this.selectId)
			    {
				    room = mr;
				    break;
			    }
		    }
		    // Only an open room (state 0) can be booked; the player's own booked room carries
		    // state 8 locally and is refused.
		    if (room != null && room.state == 0)
		    {
			    string tmp1 = null, tmp2 = null;
			    var list = BaseDataMgr.instance.GetDataListByType<SysLoveChoic>();
			    var data = list[type - 1];
			    // monetype 1, and 10 or 11, choose different message keys and the unit word
			    // appended to the price.
			    switch (data.monetype)
			    {
				    case 1:
					    tmp1 = LanguageManager.GetWord("MarryOrderRoomView_200");
					    tmp2 = data.diam + LanguageManager.GetWord("MarryOrderRoomView_800");
					    break;
				    case 10:
				    case 11:
					    tmp1 = LanguageManager.GetWord("MarryOrderRoomView_100");
					    tmp2 = data.diam + LanguageManager.GetWord("MarryOrderRoomView_900");
					    break;
			    }

				// The message gets the coloured price as {0} and the slot time as {1}; the booking
				// is sent and the view closed only on OK.
				ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(tmp1, string.Format("[FED600]{0}[-]", tmp2), string.Format("[00cc2d]{0}[-]", extoTime(room.time))), "OK_CANCEL", () =>
			    {
				    Singleton<MarryControl>.Instance.Request_152_3(this.selectId, this.type);
				    this.CloseView();
			    });
		    }
	    }

	    private void SetItem(string path, uint goodsId)
	    {
		    var ic = FindChild(path).AddMissingComponent<ItemContainer>().initContainer();
		    ic.setGoods(goodsId);
		    ic.updateGoodsSprite();
		    var lbl = ic.gameObject.FindInChild<UILabel>("name");
		    string name;
		    UnityEngine.Color color;
		    GoodsConst.GetNameColor(goodsId, out name, out color);
	        lbl.text = name;
		    lbl.color = color;
	    }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler, which removes the same handler, so rebuilds only
            // happen while the view is registered.
            Singleton<MarryMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        }
        public override void DataUpdated(Object sender, int code)
        {
            // Rooms are matched to rows by name; the first room without a row takes the template
            // child "0", and later ones clone the last row used.
            if (code == MarryMode.UPDATE_ROOM || code == MarryMode.UPDATE_MYROOM)
            {
                bool b = true;
                UnityEngine.GameObject lastObj = null;
                foreach (var mr in MarryMode.Instance.roomInfo.list)
                {
	                // The local booking is shown as state 8, and a room left at 8 by an earlier
	                // pass that is no longer booked goes back to 0. b stays true only when no room
	                // is the player's own, open or state 8.
	                if (mr.roomId == MarryMode.Instance.MyRoomId)
	                {
		                mr.state = 8;
						b = false;
	                }
					else if (mr.state == 0)
					{
						b = false;
						if (this.selectId == 0) this.selectId = mr.roomId;
					}
					else if (mr.state == 8)
					{
						b = false;
						mr.state = 0;
						if (this.selectId == 0) this.selectId = mr.roomId;
					}
                    var obj = grid.gameObject.FindChild(mr.roomId.ToString());
                    if (obj == null)
                    {
                        if (lastObj == null)
                        {
                            lastObj = grid.gameObject.FindChild("0");
                            obj = lastObj;
                        }
                        else
                        {
                            obj = grid.gameObject.AddChild(lastObj);
                        }
                    }
                    else lastObj = obj;

                    SetRoom(obj, mr);
                }

				i = 1;
				h = 1;
                grid.Reposition();

                // Booking is offered only when something is listed, the player is in the Love
                // state and has no room yet; the "none" hint shows only when nothing is listed.
                btnOk.SetActive(!b && MeVo.instance.loveState == LoveState.Love && MarryMode.Instance.MyRoomId == 0);
                none.SetActive(b);

            }
        }

		private void OnRoomSelect(bool state)
		{
			if(state)
			{
				// Works because SetRoom renames each row to its room id.
				this.selectId = ushort.Parse(UIToggle.current.name);
			}	
		}

        private void SetRoom(UnityEngine.GameObject obj, PMarryRoom mr)
        {
            // The row tint flips every four rows: with h 1, rows 2 and 4 get L_suk1; from row 5 (h
            // 2), the odd rows do.
            if (i % 2 == 0 && h % 2 - 1 == 0 || i % 2 - 1 == 0 && h % 2 == 0)
            {
                obj.GetComponent<UISprite>().spriteName = "L_suk1";
            }
	        obj.SetActive(true);
			obj.name = mr.roomId.ToString ();
            var toggle = obj.GetComponent<UIToggle>();
			toggle.onStateChange = OnRoomSelect;
	        // Only open rooms can be toggled; the row matching selectId is checked.
	        toggle.enabled = mr.state == 0;
	        if (mr.roomId == this.selectId)
	        {
		        toggle.value = true;
	        }
            string str = string.Empty;
            if (mr.state == 0)
            {
                str = string.Format("[9d7354]{0}[-]", extoTime(mr.time)) + "[00cc2d]" + LanguageManager.GetWord("MarryOrderRoomView_300");
                obj.FindChild("input").SetActive(true);
                obj.FindChild("hight/gou").SetActive(true);
            }
			else if (mr.state == 8)
			{
				str = string.Format("[9d7354]{0}[-]", extoTime(mr.time)) + "[DB0606]" + LanguageManager.GetWord("MarryOrderRoomView_400");
				obj.FindChild("input").SetActive(false);
				obj.FindChild("hight/gou").SetActive(false);
			}
			else if (mr.state == 1)
			{
				str = "[aeaeae]" + extoTime(mr.time) + LanguageManager.GetWord("MarryOrderRoomView_500");
				obj.FindChild("input").SetActive(false);
				obj.FindChild("hight/gou").SetActive(false);
			}
            else
            {
                // Any other state hides the row, and below it does not advance the row counters.
                str = "[7c7c7c]" + extoTime(mr.time) + LanguageManager.GetWord("MarryOrderRoomView_600");
                obj.SetActive(false);
            }
            obj.FindInChild<UILabel>("time").text = str;
            if (mr.state == 0 || mr.state == 1 || mr.state == 8)
            {
                i++;
                // After row 4, i reaches 5 = h*4+1 and h moves to 2.
                if (h*4 + 1 == i) h++;
            }
        }

        private string extoTime(ushort time)
        {
            // Turns a minute count into HH:MM, e.g. 570 becomes 09:30.
            return string.Format("{0:D2}:{1:D2}", time/60, time%60);
        }
    }
}
