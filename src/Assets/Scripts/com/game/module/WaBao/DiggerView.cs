/*
 * Shows the dig result as a highlight that spins over 18 slots, slows down and stops on the slot
 * holding the real reward. Init clones one template into the 18 slots. updateItemIcon fills them
 * from DiggerModle.listDiggerResult when the view opens and whenever the model reports new
 * results. Update advances the highlight each time the timer passes the current step interval.
 * After 1.3 seconds, checkCurPos measures the distance to the model's pos, and setSpeed lengthens
 * the interval as that distance shrinks. Closing the view by button, close button or the timer
 * after the stop sends the claim request.
 */
using com.game.data;
using com.game.module.test;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using System.Linq;
using com.game.consts;

namespace Assets.Scripts.com.game.module.WaBao
{
    class DiggerView : BaseView<DiggerView>
    {
        private UIGrid grid;
        private UIScrollView scrollView;
        private GameObject item;
        private bool isPlaying;
        private Button btn_OK;    
        private List<PDiggerTreasure> listReward;
        private List<ItemContainer> goodsList = new List<ItemContainer>();
        
        /// <summary>
        /// Seconds between highlight steps. A smaller value is faster, and Update keeps it within
        /// 0.01 to 0.3.
        /// </summary>
        private float speed = 0.12f;
        /// <summary>
        /// Interval produced by setSpeed while the remaining distance is 5 to 13.
        /// </summary>
        private float tempSpeed = 0.2f;
        private UIToggle tog_skip;
        /// <summary>
        /// timer accumulates frame time toward the next step; timeSum holds the time the spin
        /// started.
        /// </summary>
        private float timer;
        private float timeSum;
        /// <summary>
        /// Slot to highlight next; it wraps to 0 after the last slot.
        /// </summary>
        private int index;
        /// <summary>
        /// isStop means decelerating toward the target on this lap. isStop2 means an extra lap was
        /// added, and the spin decelerates until it passes the target once.
        /// </summary>
        private bool isStop;
        private bool isStop2;
        private bool isAuto;
        /// <summary>
        /// Remaining steps to the target, computed by checkCurPos and counted down by setSpeed.
        /// </summary>
        private int L;
        public override string url
        {
            get
            {
                return "UI/Wabao/DiggerView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject go) =>
            {
                CloseView();
            };
            grid = FindInChild<UIGrid>("content/grid");
            scrollView = FindInChild<UIScrollView>("content");
            item = FindChild("content/grid/item1");
            // The template is renamed and hidden; only its clones below are shown and filled.
            item.name = "0000";
            ItemContainer container1 = NGUITools.AddMissingComponent<ItemContainer>(item);
            container1.initContainer();
            item.SetActive(false);
            tog_skip = FindInChild<UIToggle>("toggle/toggle");
            tog_skip.onStateChange = delegate (bool o)
            {
                Singleton<DiggerModle>.Instance.isSkip = o;
            };
            // Exactly 18 slots are created. checkCurPos uses 18 as the lap length, and
            // updateItemIcon reads one result per slot.
            for (int i = 0; i < 18; i++)
            {
                GameObject itemTmp = NGUITools.AddChild(grid.gameObject, item);
                itemTmp.transform.localScale = new Vector3(1f, 1f, 1f);
                // Each name is the slot's index padded to four digits, for example 0007.
                itemTmp.name = string.Format("{0:D4}", goodsList.Count);
                container1 = NGUITools.AddMissingComponent<ItemContainer>(itemTmp);
                container1 = itemTmp.GetComponent<ItemContainer>();
                goodsList.Add(container1);
                itemTmp.SetActive(true);
            }
            grid.Reposition();
            scrollView.ResetPosition();
            btn_OK = FindInChild<Button>("btn_get");
            btn_OK.onClick = btnOkclick;
        }
        protected override void HandleAfterOpenView()
        {
            isPlaying = true;
            updateItemIcon();
        }
        public override void RegisterUpdateHandler()
        {
            Singleton<DiggerModle>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<DiggerModle>.Instance.dataUpdated -= DataUpdated;
        }
        public override void DataUpdated(object sender, int code)
        {
            if (code == DiggerModle.UPDATE_DIGGEREWARD)
            {
                updateItemIcon();
            }
        }
        public override void Update()
        {
            if (isPlaying)
            {
                // The start time is taken on the first frame that sees timeSum at 0.
                if (timeSum == 0)
                {
                    timeSum = Time.time;
                }
                // Runs once after 1.3 s. A target more than 10 steps ahead starts decelerating
                // now; a closer one gets an extra lap first.
                if (Time.time - timeSum > 1.3f && !isAuto)
                {
                    
                    if (checkCurPos())
                    {
                        isStop = true;
                    }
                    else
                    {
                        isStop2 = true;
                    }
                    isAuto = true;
                }
                if (timer > speed)
                {
                    timer = 0;
                    if(isStop)
                    {
                        speed = setSpeed(speed);
                        // Stops when the slot about to be lit is the target. This tick still
                        // lights that slot, so it ends highlighted, and the view closes 0.8 s
                        // later after any pending CloseView timer is cancelled.
                        if(index == Singleton<DiggerModle>.Instance.pos)
                        {
                            isPlaying = false;
                            vp_Timer.CancelAll("CloseView");
                            vp_Timer.In(0.8f, CloseView);
                        }
                    }
                    else if (isStop2)
                    {
                        speed = setSpeed(speed);
                        // Reaching the target during the extra lap switches to the final lap.
                        if (index == Singleton<DiggerModle>.Instance.pos)
                        {
                            isStop = true;
                        }
                    }
                    else
                    {
                        // Before the 1.3 s check, the spin speeds up by 0.025 per step until it
                        // reaches the 0.01 floor.
                        speed -= 0.025f;
                    }
                    if(speed <= 0.01f)
                    {
                        speed = 0.01f;
                    }
                    if(speed >= 0.3f)
                    {
                        speed = 0.3f;
                    }
                    // Turns off the previously lit slot, wrapping to the last slot when index is
                    // 0.
                    if (index == 0)
                    {
                        NGUITools.SetActive(goodsList[goodsList.Count - 1].highLight, false);
                    }
                    else
                    {
                        NGUITools.SetActive(goodsList[index - 1].highLight, false);
                    }
                   
                    NGUITools.SetActive(goodsList[index].highLight, true);
                    index++;
                    if (index == goodsList.Count)
                    {
                        index = 0;
                    }
                }
                timer += Time.deltaTime;
            }
        }

        private void btnOkclick(GameObject go)
        {
            // Disabled so the close, and with it the claim request, is not repeated from this
            // button.
            btn_OK.isEnabled = false;
            CloseView();
        }
        /// <summary>
        /// The distance counts forward around the 18 slots: pos 14 with index 10 gives 4, and pos 5
        /// with index 12 gives 18-12+5 = 11. More than 10 returns true. Otherwise 18 is added for
        /// one more lap and false is returned. When pos equals index, L is left unchanged and false
        /// is returned.
        /// </summary>
        private bool checkCurPos()
        {
            int pos = Singleton<DiggerModle>.Instance.pos;
            if (pos > index)
            {
                L = pos - index;
                if (L > 10)
                {
                    return true;
                }
                else
                {
                    L += 18;
                    return false;
                }
                
            }
            else if (pos < index)
            {
                L = 18 - index + pos;
                if (L > 10)
                {
                    return true;
                }
                else
                {
                    L += 18;
                    return false;
                }

            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Counts L down by one per step, never below 1, then maps it to an interval. 14 or more
        /// gives 0.01. 5 to 13 adds 0.01 at or below 0.02, adds 0.02 up to 0.15, and otherwise sets
        /// 0.15. 2 to 4 gives 0.18, and 1 or 0 gives 0.2. For example, L 7 with speed 0.12 becomes
        /// L 6 and 0.14.
        /// </summary>
        private float setSpeed(float curSpeed)
        {
            if (L > 1)
            {
                L--;              
            }
            if(L >= 14)
            {
                return 0.01f;
            }
            if(L > 4)
            {
                if(curSpeed <= 0.02f)
                {
                    tempSpeed = curSpeed + 0.01f;
                }
                else if(curSpeed <= 0.15f)
                {
                    tempSpeed = curSpeed + 0.02f;
                }
                else
                {
                    tempSpeed = 0.15f;
                }              
            }
            else
            {
                switch(L)
                {
                    case 2:
                    case 3:
                    case 4:
                       return 0.18f;
                    case 1:
                    case 0:
                        return 0.2f;
                }
            }
            return tempSpeed;
        }
        /// <summary>
        /// Reads one result per slot by index, so the result list needs at least 18 entries. Types
        /// 4 to 6 show the module's constant goods ids, types 2 and 3 keep the id set by InitItem,
        /// and other types show their own id. The name colour always comes from the result id.
        /// </summary>
        private void updateItemIcon()
        {
            listReward = Singleton<DiggerModle>.Instance.listDiggerResult;
            for (int i = 0; i < goodsList.Count; ++i)
            {
                ItemContainer container = goodsList[i];
                Singleton<Com.Game.Module.Manager.ItemManager>.Instance.InitItem(container, listReward[i].id, GoodsConst.IsEquip(listReward[i].id) ? ItemType.EQUIP : ItemType.GOODS_UI);
                switch(listReward[i].type)
                {
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        container.GoodsId = DiggerModle.GOLDTREE_ID;
                        break;
                    case 5:
                        container.GoodsId = DiggerModle.BOX_ID;
                        break;
                    case 6:
                        container.GoodsId = DiggerModle.MysticalFB_ID;
                        break;
                    default:
                        container.GoodsId = listReward[i].id;
                        break;
                }
                
                // Equipment names come from SysEquipVo; other names are shown only when an item
                // record exists for the shown id.
                if (GoodsConst.IsEquip(listReward[i].id))
                {
                    SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(container.GoodsId);
                    UILabel label = NGUITools.FindInChild<UILabel>(container.gameObject, "name");
                    label.color = GoodsConst.GetColorById(listReward[i].id);
                    label.text = vo.name;
                }
                else
                {
                    SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(container.GoodsId);
                    if (vo != null)
                    {
                        UILabel label = NGUITools.FindInChild<UILabel>(container.gameObject, "name");
                        label.color = GoodsConst.GetColorById(listReward[i].id);
                        label.text = vo.name;
                    }
                }
                container.setTipsActive(true);
                container.setGoods(container.GoodsId);
                container.updateGoodsSprite();
                container.setItemCount(listReward[i].num, true, false, false, 1);
            }

        }
        /// <summary>
        /// Every way of closing the view, including the timer after the spin stops, claims the
        /// reward here.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<DiggerModle>.Instance.Request67_4();
        }
    }
}
