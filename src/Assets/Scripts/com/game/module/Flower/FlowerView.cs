/*
 * Drives the flower-gifting window. Opening it for another role stores that role's id and sends a
 * request, and the view then fills the target's name, level, flower count and charm, a bottom row
 * of four flower types with their charm effects and bag counts, and a global gift history filtered
 * by tabs. Clicking a flower slot stores the type, item id and bag count in shared fields. With
 * none of that flower in the bag, a diamond-price confirm sends one flower. Otherwise the alert
 * window opens, where the +, - buttons and the slider set FloNum and the send button filters the
 * typed message and calls FlowerControl.request3 with the stored fields.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.VIP;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.Bag;
using Com.Game.Module.Chat;
using com.game.module.core;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Flower
{
    /// <summary>
    /// 请求 52_5
    ///  发送给Ta
    ///  点击鲜花->选择Ta发送
    ///  点击左下角按钮发送-》之前点击按钮保存好发送类型 (发送富可敌国类型的需要开提醒窗口输入文字)
    /// 
    ///  btnClick （打开提醒窗口） 
    ///  onPresentClick (判断是否需要打开提醒窗口，如果不需要直接请求)
    ///  onAlertSendClick (发送提醒窗口的请求)
    /// </summary>
    internal class FlowerView : BaseView<FlowerView>
    {
        #region --------------定义变量-----------
        private GameObject noneOgj;
        private List<FlowerLogItem> listFlowerItem = new List<FlowerLogItem>();//显示个人鲜花列表
        private GameObject obj; //全服鲜花历史

        private UIGrid grid;
        private UIGrid gridAll;
        private UIScrollView All;

        private UILabel txtName;//角色昵称
        private UILabel txtFlowerNum;//鲜花数量
        private UILabel txtNumSelect;//数量选择
        private UILabel flowerNum;// 
        private UILabel labLv;//等级        

        private UIInput txtSay;
        private UISprite spHead;//头像
      
        private Button btn_rank_week;
        private UIWidgetContainer btn_gotoRank;
        private GameObject SendAlertGo; //发送的警示界面

        private UISlider slider;//数量拖动条

        /// <summary>
        /// Target of each send. OpenView sets it before its request, and sendFlower reads it.
        /// </summary>
        public ulong roleId ;
        private uint flowerId;
        /// <summary>
        /// Flower type taken from the clicked slot's parent name, 1 to 4. It is the key for
        /// FlowerMode.FlowerDic and for the diamond price lookup.
        /// </summary>
        private byte sendFlowerType;
        /// <summary>
        /// Passed to request3. The diamond-confirm paths set it to false, and the alert path sets
        /// it to true when the bag holds the flower.
        /// </summary>
        private bool useGoods = false;//是否使用背包中的鲜花
        private Vector2 Initpos = Vector2.zero;
        private Vector3 InitScrollPos = Vector3.zero;
        private string say = string.Empty;
        /// <summary>
        /// Count chosen in the alert. The +, - and slider handlers keep it between 1 and
        /// FloCountInBag, and at 0 when the bag is empty. The diamond paths reset it to 1. It keeps
        /// its value between clicks, and btnClick reads that earlier value.
        /// </summary>
        private uint FloNum = 1;
        /// <summary>
        /// Bag count of the selected flower, captured in btnClick. It is the upper bound for FloNum
        /// and the divisor for the slider position.
        /// </summary>
        private uint FloCountInBag = 0;
        #endregion-----------------------

        #region --------------View基类-----------
        public override string url
        {
            get { return "UI/Flower/FlowerView.assetbundle"; }
        }

        public override ViewType viewType
        {
            get { return ViewType.NormalView; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }
        #endregion

        protected override void Init()
        {
            // The first personal-history row serves as the FlowerLogItem template and is hidden,
            // so only the copies made from it are shown.
            FlowerLogItem.templateGo = FindChild("history/Scroll View/Grid/0");
            FlowerLogItem.templateGo.SetActive(false);
            grid = FindInChild<UIGrid>("history/Scroll View/Grid");
            gridAll = FindInChild<UIGrid>("history/All/Grid");
            // Hidden template row named "0" for the global history. updateList clones it under
            // gridAll and names the clones "1", "2", … so it can find them by name.
            obj = FindChild("history/All/Grid/0");
            obj.SetActive(false);
            All = FindInChild<UIScrollView>("history/All");
            noneOgj = FindChild("none");
            // Toggles function/1 to function/5 are the history tabs. Each reports its state
            // changes to showGlobalHistory, which reads the toggle's name to choose a filter.
            for (int i = 1; i <= 5; i++)
            {
                UIToggle tg = FindInChild<UIToggle>("function/" + i);

                tg.onStateChange += showGlobalHistory;
            }
            txtName = FindInChild<UILabel>("left/name");

            txtFlowerNum = FindInChild<UILabel>("left/num");
            flowerNum = FindInChild<UILabel>("left/num2");
            btn_gotoRank = FindInChild<UIWidgetContainer>("left/rank");
            btn_rank_week = FindInChild<Button>("left/btn_rank_week");
            spHead = FindInChild<UISprite>("left/headicon");
            labLv = FindInChild<UILabel>("left/lvl");

            txtNumSelect = FindInChild<UILabel>("alert/flowerNum/label");
            
            btn_gotoRank.onClick = onRankClick;                                  
            btn_rank_week.onClick = onRankWeekClick;
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go) { CloseView(); };
            
            SendAlertGo = FindChild("alert");
            SendAlertGo.SetActive(false);
            // The placeholder set here is overwritten per flower type in btnClick.
            txtSay = NGUITools.FindInChild<UIInput>(SendAlertGo, "inp_msg");
            txtSay.defaultText = LanguageManager.GetWord("FlowerView_100");
            NGUITools.FindInChild<Button>(SendAlertGo, "btn_close").onClick = delegate (GameObject go) { SendAlertGo.SetActive(false); };
            NGUITools.FindInChild<Button>(SendAlertGo, "btn_send").onClick = onAlertSendClick;//发送提醒窗口
            NGUITools.FindInChild<Button>(SendAlertGo, "btn_add").onClick = addFlowerNum;
            NGUITools.FindInChild<Button>(SendAlertGo, "btn_cut").onClick = cutFlowerNum;
            slider = FindInChild<UISlider>("alert/slider");
            // onSliderChange turns the slider position into FloNum.
            slider.onChange.Add(new EventDelegate(onSliderChange));

        }

       //打开送花界面 4
        public bool OpenView(ulong roleId)
        {
            // Gifting to oneself is refused. An error is shown and false is returned, roleId stays
            // unchanged and no request is sent.
            if(MeVo.instance.Id==roleId)
            {
                MessageManager.ShowError(LanguageManager.GetWord("FlowerView_200"));
                return false;
            }
            this.roleId = roleId;
            Singleton<FlowerControl>.Instance.request4(roleId);
            return true;
        }

        protected override void HandleAfterOpenView()
        {
            // A FlowerLogView that is still open, detected by its non-null gameObject, is closed
            // first.
            if (Singleton<FlowerLogView>.Instance.gameObject != null)
            {
                Singleton<FlowerLogView>.Instance.CloseView();
            }
            Singleton<FlowerControl>.Instance.request8();         //显示个人鲜花历史    
            showRoleInfo();
            showBottom();
            Singleton<FlowerControl>.Instance.request8(); //添加全服鲜花请求8
            // After 0.2 seconds defuaTal turns on tab 4. That tab reaches the default branch of
            // showGlobalHistory, so the window opens on the unfiltered list.
            vp_Timer.In(0.2f, defuaTal);
        }

        private void defuaTal()
        {
            FindInChild<UIToggle>("function/" + 4).value = true;
        }
        protected override void HandleBeforeCloseView()
        {
        }

        /// <summary>
        /// 数据更新监听
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            // Both modes report to the same DataUpdated, which tells them apart by sender.
            // CancelUpdateHandler must remove the same pair.
            Singleton<FlowerMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FlowerMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }
        /// <summary>
        /// 数据更新
        /// 通知：FlowerMode.UPDATE_CODE_1、UPDATE_CODE_4 被送方的鲜花数据更新
        ///  GoodsMode.UPDATE_GOODS 背包中物品更新
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            // FlowerMode codes 1 and 4 redraw the role panel, and code 11 changes nothing. A
            // GoodsMode UPDATE_GOODS redraws the bag counts in the bottom row.
            if (sender == Singleton<FlowerMode>.Instance)
            {
                if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_11)
                {
                }
                else if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_1)
                {
                    showRoleInfo();
                }
                else if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_4)
                {
                    showRoleInfo();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    showBottom();
                }
            }
        }

        private void onRankClick(GameObject go)
        {
        }

        private void onRankWeekClick(GameObject go)
        {
            CloseView();
        }






        //展示送花人信息
        private void showRoleInfo()
        {
            // Reads FlowerMode.TargetFlowerInfo. The flower count goes to the num label and charm
            // to num2, and only the first string returned by GetLevelString is shown as the level.
            FlowerRoleFlowerInfoMsg_52_4 flowerInfo = Singleton<FlowerMode>.Instance.TargetFlowerInfo;
            txtName.text = flowerInfo.name;
            txtFlowerNum.text = Singleton<FlowerMode>.Instance.TargetFlowerInfo.flower.ToString();
            flowerNum.text = Singleton<FlowerMode>.Instance.TargetFlowerInfo.charm.ToString();
            labLv.text = VoUtils.GetLevelString(flowerInfo.lvl)[0];
            setHeadIcon(spHead, flowerInfo.job);
        }

        /// <summary>
        /// 图标
        /// </summary>
        private void setHeadIcon(UISprite spHead, byte job)
        {
            spHead.SetHeadIcon(string.Empty, job, 1, 0, true);
        }

        //全服鲜花历史显示
        private void showGlobalHistory(bool state)
        {
            
            // Only a toggle turning on rebuilds the list. A tab turning off does nothing.
            if (state)
            {
                All.gameObject.SetActive(true);
                // The full global list is passed every time, and updateList filters it by type.
                List<PFlowerGlobal> time_data = Singleton<FlowerMode>.Instance.GlobalFlowerHistory.list;
                string name = UIToggle.current.name;
                // The tab's name is stored as FlowerMode.logType, so every toggle name must parse
                // as a byte.
                Singleton<FlowerMode>.Instance.logType = byte.Parse(name);
                // Tabs 1 to 3 filter on the same type number, tab 5 filters on type 4, and any
                // other tab shows every entry. Example: tab "5" calls updateList(4, false, list).
                switch (int.Parse(name))
                {
                    case 1:
                        updateList(1, false, time_data);
                        break;
                    case 2:                 
                        updateList(2, false, time_data);
                        break;
                    case 3:                  
                        updateList(3, false, time_data);
                        break;
                    case 5:
                        updateList(4, false, time_data);
                        break;
                    default:
                        updateList(0, true, time_data);
                        break;
                }
                
            }

        }

        //更新各类历史消息列表
        private void updateList(int type, bool isAll, List<PFlowerGlobal> data)
        {
            GameObject item = null;
            List<GameObject> listObj = new List<GameObject>();
            List<PFlowerGlobal> listData = new List<PFlowerGlobal>();
            int count = 1;
            // Grows the grid so that rows named "1" to data.Count exist, adding a clone whenever
            // childCount is at most i + 1. With only the template "0" present and 3 entries,
            // clones "1", "2" and "3" are added.
            for (int i = 0; i < data.Count; i++)//显示数据
            {
                if (gridAll.transform.childCount <= i + 1)//不足数据长度
                {
                    item = NGUITools.AddChild(gridAll.gameObject, obj.gameObject);
                    item.name = (i + 1).ToString();
                }
            }
            // Hides rows 1 to data.Count and collects the rows whose entry passes the filter, so
            // row i + 1 stays paired with entry i. Example: types [1, 2, 1] on tab 1 show rows "1"
            // and "3" filled from entries 0 and 2, and row "2" stays hidden.
            for (int i = 0; i < data.Count; i++)
            {
                gridAll.FindChild(count.ToString()).SetActive(false);
                if (isAll)
                {
                    item = gridAll.FindChild(count.ToString());
                    listObj.Add(item);
                    listData.Add(data[i]);
                }
                else if (data[i].type == type)
                {
                    item = gridAll.FindChild(count.ToString());
                    listObj.Add(item);
                    listData.Add(data[i]);
                }
                count++;
            }
            // Each kept row shows the sender and receiver names in gold markup, the flower name
            // with " Xn" added only when num is above 1, the elapsed time in green, and a head
            // icon chosen by the sender's job.
            for (int i = 0; i < listObj.Count; i++)
            {
                listObj[i].SetActive(true);
                UILabel labName = NGUITools.FindInChild<UILabel>(listObj[i], "name");
                UILabel labTarget = NGUITools.FindInChild<UILabel>(listObj[i], "target");
                UILabel labDesc = NGUITools.FindInChild<UILabel>(listObj[i], "desc");
                UILabel labTime = NGUITools.FindInChild<UILabel>(listObj[i], "time");
                UILabel labNum = NGUITools.FindInChild<UILabel>(listObj[i], "num");
                UISprite SpHead = NGUITools.FindInChild<UISprite>(listObj[i], "headicon");
                labName.text = string.Format("[FED600]{0}[-]", listData[i].sender.name);
                labTarget.text = string.Format("[FED600]{0}[-]", listData[i].receiver.name);
                SysItemVo fsInfoList = Singleton<FlowerMode>.Instance.getSysFlowerByType((FlowerType)listData[i].type);
                // Type 4 entries use a different description word from the other types.
                if (listData[i].type == 4)
                {
                    labDesc.text = LanguageManager.GetWord("FlowerView_1300");
                }
                else
                {
                    labDesc.text = LanguageManager.GetWord("FlowerView_300");
                }
                labNum.text = ColorUtils.GetEquipColor(fsInfoList.color, fsInfoList.name + (listData[i].num > 1 ? " X" + listData[i].num : string.Empty));
                labTime.text = string.Format("[00cc2d]{0}[-]", TimeUtil.GetElapesdTimeDesc(listData[i].presentTime));
                setHeadIcon(SpHead, listData[i].sender.job);
            }
            gridAll.Reposition();
            All.ResetPosition();
            // After repositioning and resetting the scroll, scrolling is turned off when fewer
            // than four rows are visible.
            if (listObj.Count < 4)
            {                
                All.enabled = false;
            }
            else{
                All.enabled = true;
            }
            
        }

        //展示底框内的内容区域
        private void showBottom()
        {            
            // Fills slots bottom/1 to bottom/4, and the slot index is also the FlowerType key into
            // FlowerDic. Each slot's button goes to btnClick, which reads the slot name back as
            // the type.
            for (int i = 1; i <= 4; i++)
            {
                GameObject ogj = FindChild("bottom/" + i);
                UILabel title = NGUITools.FindInChild<UILabel>(ogj, "txt/title");
                UILabel youValue = NGUITools.FindInChild<UILabel>(ogj, "txt/you_value");
                UILabel targetValue = NGUITools.FindInChild<UILabel>(ogj, "txt/target_value");
                UILabel left = NGUITools.FindInChild<UILabel>(ogj, "txt/left");
                Button btn_ok = NGUITools.FindInChild<Button>(ogj, "btn_ok");
                uint flowerId = FlowerMode.FlowerDic[(FlowerType)i];
                SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(flowerId);
                title.text = item.name;
                // Item 100097 shows its charm value on the target side through getFlowerCharmValue
                // with true. Every other flower shows it on the sender side.
                if(flowerId!=100097)
                {
                    //目标+，己方-
                    
                    youValue.text = string.Format(LanguageManager.GetWord("FlowerView_400"), Singleton<FlowerMode>.Instance.getFlowerCharmValue((uint)i));
                }
                else
                {
                    targetValue.text = string.Format(LanguageManager.GetWord("FlowerView_1200"), Singleton<FlowerMode>.Instance.getFlowerCharmValue((uint)i,true));
                }
                
                // Bag count for the slot. It is refreshed whenever GoodsMode reports UPDATE_GOODS.
                uint num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(flowerId);
                left.text = num.ToString();
                btn_ok.onClick = btnClick;
            }
            
        }


        //点击鲜花按钮-》将此鲜花类型的数据保存好-》决定要不要打开提醒窗口-》在发送时分别判断要说啥

        private void btnClick(GameObject go)
        {

            // The parent of the clicked button is the slot, so its name (1 to 4) is the flower
            // type. The matching item id and bag count are stored for the later send.
            sendFlowerType = byte.Parse(go.transform.parent.name);
            flowerId = FlowerMode.FlowerDic[(FlowerType)sendFlowerType];

            FloCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(flowerId);
            SysItemVo sysFlower = BaseDataMgr.instance.GetDataById<SysItemVo>(flowerId);
            say = string.Empty;

            bool hasNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(flowerId)!=0;

            // With none in the bag, a confirm shows the diamond price. Accepting sends a single
            // flower with no message and useGoods false, and the alert does not open.
            if (!hasNum)//背包中没有找到拥有此类型的道具，则直接申请钻石花
            {
                uint diamondNum = Singleton<FlowerMode>.Instance.getFlowerPrice((FlowerType)sendFlowerType);
                string str = string.Empty;
                str = string.Format(LanguageManager.GetWord("FlowerView_1100"), diamondNum);

                ConfirmMgr.Instance.ShowSelectOneAlert2(str, "Flower_send_by_diam", () =>
                {
                    useGoods = false;
                    say = string.Empty;
                    FloNum = 1;
                    sendFlower();
                });

            }
            else
            {
                NGUITools.FindInChild<UILabel>(SendAlertGo, "title").text = string.Format(LanguageManager.GetWord("FlowerView_800"), sysFlower.name, Singleton<FlowerMode>.Instance.TargetFlowerInfo.name);
                // Type 4 gets a fixed placeholder text, and the other types get the localized
                // default.
                if(sendFlowerType == 4)
                {
                    txtSay.defaultText = "让你遗臭万年";
                }
                else
                {
                    txtSay.defaultText = LanguageManager.GetWord("FlowerView_100");
                }
                
                SendAlertGo.SetActive(true);

                //保存好变量
                if(FloCountInBag >= 1 && FloNum != 1)
                {
                    FloNum = FloCountInBag;
                }
                else if(FloCountInBag <= 0)
                {
                    FloNum = 0;
                }
                txtNumSelect.text = FloNum + "/" + FloCountInBag;

                // The slider is placed at 1/count, which is 0.25 for four flowers. With an empty
                // bag it sits at 0 and its collider is disabled so it cannot be dragged.
                if (FloCountInBag == 0)
                {
                    slider.value = 0f;
                    slider.GetComponent<BoxCollider>().enabled=false;
                }
                else {
                    slider.value = 1f / FloCountInBag;
                    slider.GetComponent<BoxCollider>().enabled=true;
                }
            }
        }
        //点击送花队列发送按钮，自己背包没有才发送请求
        private void onPresentClick(GameObject go)
        {
            sendFlowerType = byte.Parse(go.transform.parent.name);
            uint flowerId = FlowerMode.FlowerDic[(FlowerType)sendFlowerType];
            SysItemVo sysFlower = BaseDataMgr.instance.GetDataById<SysItemVo>(flowerId);
            Action func= () =>
            {
                say = string.Empty;
                if (sendFlowerType > 1)
                {
                    NGUITools.FindInChild<UILabel>(SendAlertGo, "title").text = string.Format(LanguageManager.GetWord("FlowerView_800"), sysFlower.name, Singleton<FlowerMode>.Instance.TargetFlowerInfo.name);
                    SendAlertGo.SetActive(true);
                }
                else
                {
                    sendFlower();
                }
            };

            bool hasNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(flowerId) != 0;
            if (!hasNum)//背包中没有找到拥有此类型的道具，则直接申请钻石花
            {
                uint diamondNum = Singleton<FlowerMode>.Instance.getFlowerPrice((FlowerType)sendFlowerType);
                string str = string.Empty;
                str = string.Format(LanguageManager.GetWord("FlowerView_1100"), diamondNum);

                ConfirmMgr.Instance.ShowSelectOneAlert2(str, "Flower_send_by_diam", () =>
                {
                    useGoods = false;
                    func.Invoke();
                });
            }
            else
            {
                useGoods = true;
                func.Invoke();
            }
         
        }
        private void sendFlower()
        {

            // Sends using the stored roleId, useGoods, sendFlowerType, FloNum and say, so callers
            // must set those fields first.
            Singleton<FlowerControl>.Instance.request3(roleId, useGoods, sendFlowerType, FloNum, say);
           
        }

        private void goToVip()
        {
            // Opens the VIP view and then closes this one.
            Singleton<VIPView>.Instance.OpenView();
            CloseView();
        }

        //送花并发送信息
        private void onAlertSendClick(GameObject go)
        {
            // Checks the bag again for the flowerId that btnClick stored, not for anything the
            // alert itself holds.
            bool hasNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(flowerId) != 0;
            if (!hasNum)//背包中没有找到拥有此类型的道具，则直接申请钻石花，先判断是否是在vip等级

            {
                uint diamondNum = Singleton<FlowerMode>.Instance.getFlowerPrice((FlowerType)sendFlowerType);
                string str = string.Empty;
                
                // Below VIP 4 a diamond send is not offered. The confirm instead offers to open
                // the VIP view, with the price and 4 put into the message.
                if (MeVo.instance.vip < 4)
                {
                    str = string.Format(LanguageManager.GetWord("FlowerView_900"), diamondNum, 4);
                    ConfirmMgr.Instance.ShowSelectOneAlert(str, "SELECT_ONE", () =>
                    {
                        goToVip();
                    }, LanguageManager.GetWord("FlowerView_1000"));
                }
                else
                {
                    
                    str = string.Format(LanguageManager.GetWord("FlowerView_1100"), diamondNum);

                    // At VIP 4 or above, accepting buys exactly one flower with diamonds and sends
                    // it with the typed message.
                    ConfirmMgr.Instance.ShowSelectOneAlert2(str, "Flower_send_by_diam", () =>
                    {
                        useGoods = false;
                        FloNum = 1;
                        onSendFlower();
                    });
                }
            }
            else
            {
                // With flowers in the bag, the send uses the FloNum chosen in the alert.
                useGoods = true;
                onSendFlower();
            }
        }
        //点击鲜花-》发送鲜花
        private void onSendFlower()
        {
            
            // The typed text has its line breaks removed and passes through ChatView.FilterContent
            // before sending. The alert closes after the request goes out.
            say = txtSay.value;
            say = say.Replace("\n", "");
            say = Singleton<ChatView>.Instance.FilterContent(say);
            sendFlower();
            SendAlertGo.SetActive(false);
        }
        //点击送花并发送信息窗口的“+”按钮
        private void addFlowerNum(GameObject go)
        {
            // Clamped to the bag count. Example: bag 3 with FloNum 3 goes to 4 and back to 3. With
            // an empty bag it ends at 0.
            FloNum++;
            if (FloNum >= FloCountInBag)
            {
                FloNum=FloCountInBag;
            }
            txtNumSelect.text = FloNum + "/" + FloCountInBag;
            // The slider is set to FloNum/count. This is skipped when count is 0, which keeps it
            // from dividing by zero.
            if(FloCountInBag != 0)
            {
                slider.value = (float)FloNum / FloCountInBag;
            }
        }
        //点击送花并发送信息窗口的“-”按钮
        private void cutFlowerNum(GameObject go)
        {
            // The lower bound is 1, but the value is 0 whenever the bag is empty. That check also
            // resets a uint 0 that wrapped around on the decrement.
            FloNum--;
            if (FloNum < 1)
            {
                FloNum = 1;
            }
            if(FloCountInBag <= 0)
            {
                FloNum = 0;
            }
            txtNumSelect.text = FloNum + "/" + FloCountInBag;
            if(FloCountInBag != 0)
            {
                slider.value = (float)FloNum / FloCountInBag;
            }
        }

        private void onSliderChange()
        {
            // Ignored when the bag is empty, since the mapping below divides by the count.
            if (FloCountInBag == 0)
                return;
            // A position below one flower's share snaps back to 1/count with FloNum 1. Otherwise
            // FloNum is the product rounded to the nearest whole number. Example: bag 4 at 0.6
            // gives 2.4, which rounds to 2.
            if (slider.value < 1f / FloCountInBag)
            {
                FloNum = 1;
                slider.value = 1f / FloCountInBag;
            }
            else
            {
                FloNum = (uint)Mathf.RoundToInt(slider.value * FloCountInBag);
            }

            txtNumSelect.text = FloNum + "/" + FloCountInBag;
        }


    }
}
