/*
 * Panel for consuming title medicine items. It lists every SysMagicMedicine row with its bag
 * count, shows the selected row's attributes and its use count against the cap set by the current
 * title, and offers a button that either sends a use request or points to title advancement.
 * Opening the view sends the 132_10 request, builds the item grid and loads the effects.
 * RoleTitleMode update codes 10 and 11 then refresh the details, the counts and the total fight
 * point, and code 11 also plays the upgrade effect. Turning a grid toggle on sets MagicMedicineVo,
 * whose setter redraws the detail area, and AutoSelectItem moves the selection to a usable item
 * when the current one runs out or reaches its cap.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using Assets.Scripts.com.game.module.effect;

namespace Assets.Scripts.com.game.module.RoleTitle
{
    public class MedicineView : BaseView<MedicineView>
    {
        #region 初始化相关
        /// <summary>
        /// Stays null until a toggle is chosen; until then the MagicMedicineVo getter falls back to
        /// the first table row.
        /// </summary>
        private SysMagicMedicine _MagicMedicineVo = null;
        /// <summary>
        /// Cap and uses so far for the selected medicine. UpdateItemUseInfo rewrites both, and
        /// OnUse and getBreakthroughMaxTitleId read them, so those two depend on a detail refresh
        /// having run for the current selection.
        /// </summary>
        public uint CurItemMaxCount = 0;
        public uint CurItemUseCount = 0;
        /// <summary>
        /// Grid containers keyed by goods id, rebuilt by UpdateItems and read by AutoSelectItem and
        /// UpdateItemCount.
        /// </summary>
        Dictionary<uint, ItemContainer> itemCountList = new Dictionary<uint, ItemContainer>();
        List<SysMagicMedicine> medicineVo = new List<SysMagicMedicine>();
        UIGrid ItemGrid;
        UIGrid arrtGrid;
        ItemContainer SelectItemContainer;
        UILabel lab_power, lab_useTimes, lab_name;
        UISprite powerBg;
        Button btn_use; 
        GameObject btn_use_hhhd;
        GameObject UseMaxDesc;
        UISprite order, SelectItem;
        UIToggle CurTog;
        /// <summary>
        /// True when the selected medicine's uses have reached its cap. This includes a cap of 0,
        /// which is what a title without an entry for the medicine gives.
        /// </summary>
        bool CurIsUseMax = false;
        /// <summary>
        /// 能力值的3D特效
        /// </summary>
        GameObject PowerEffect;
        //模型效果
        GameObject ModelEffect;
        //升级效果
        GameObject UpEffect = null;
        /// <summary>
        /// Set while the model effect is being created asynchronously, so a repeated LoadEffect
        /// does not start a second one; HandleBeforeCloseView resets it.
        /// </summary>
        bool IsCreateModeEffect = false;
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }
        public override int panelID
        {
            get
            {
                return 527;
            }
        }
        /// <summary>
        /// Reading needs medicineVo to hold at least one row, since the fallback indexes element 0.
        /// Assigning redraws the icon, the attribute rows and the use counts.
        /// </summary>
        public SysMagicMedicine MagicMedicineVo
        {
            get
            {
                return _MagicMedicineVo ?? medicineVo[0];
            }
            set
            {
                _MagicMedicineVo = value;
                UpdateDetailedInfo();
                UpdateItemInfo();
            }
        }
        #region 父类实现
        protected override void Init()
        {
            SelectItem = FindInChild<UISprite>("middle/Model/item");
            // The lambda reads MagicMedicineVo at click time, so the detail popup follows whatever
            // is selected then.
            FindInChild<UIWidgetContainer>("middle/Model/item").onClick = (o) => { Singleton<GoodsDetailView>.Instance.OpenView(Singleton<Com.Game.Module.Role.GoodsMode>.Instance.GetPGoodsByGoodsId1(MagicMedicineVo.id), false, true); };
            ItemGrid = FindInChild<UIGrid>("middle/grid");
            arrtGrid = FindInChild<UIGrid>("bottom/attr/grid");
            lab_power = FindInChild<UILabel>("bottom/power");
            powerBg = FindInChild<UISprite>("bottom/power/bg");
            // AddMissingComponent reuses an ItemContainer already on the node instead of adding a
            // second one.
            SelectItemContainer = NGUITools.AddMissingComponent<ItemContainer>(FindChild("bottom/item")).initContainer();
            lab_useTimes = FindInChild<UILabel>("bottom/useMaxTimes/label");
            lab_name = FindInChild<UILabel>("bottom/name");
            btn_use = FindInChild<Button>("bottom/btn_use");

            btn_use.onClick = OnUse;
            btn_use_hhhd = (btn_use).FindChild("hhhd");
            btn_use_hhhd.SetActive(false);

            UseMaxDesc = FindChild("bottom/desc");
            order = FindInChild<UISprite>("bottom/desc/order");

            // Loaded once here; UpdateItems, UpdateFightPoint and the getter fallback all index
            // into this list.
            medicineVo = BaseDataMgr.instance.GetDataListByType<SysMagicMedicine>();
        }
        /// <summary>
        /// There are three outcomes. At the cap it opens the role title view if a later title
        /// raises the cap, and otherwise shows a message. Below the cap with stock in the bag it
        /// sends a 132_11 request. With none in the bag it opens the where-to-get view for this
        /// item.
        /// </summary>
        private void OnUse(GameObject go)
        {
            if (CurItemUseCount >= CurItemMaxCount)
            {
                //提升头衔
                if(getBreakthroughMaxTitleId(Singleton<RoleTitleMode>.Instance.currentTitleVo) != 0)
                {
                    Singleton<Com.Game.Module.Role.RoleView>.Instance.OpenRoleTitleView();
                }
                else
                {
                    global::com.game.Public.Message.MessageManager.Show("头衔已到上限，不能继续提升");
                }
            }
            else if (Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(MagicMedicineVo.id) > 0)
            {
                uint intoNum = (Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(MagicMedicineVo.id) + CurItemUseCount > CurItemMaxCount)
                    ? CurItemMaxCount - CurItemUseCount : Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(MagicMedicineVo.id);
                // The request carries one key/value pair: the selected medicine's id with value 1.
                List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
                PCustomDataType.PKeyValue data = new PCustomDataType.PKeyValue();
                data.key = MagicMedicineVo.id;
                data.val = 1;
                list.Add(data);
                RoleTitleControl.Instance.Send_132_11(list);
            }
            else
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(MagicMedicineVo.id);
            }

        }
        /// <summary>
        /// Builds one grid entry per medicine row. The num label shows the bag count, and the hhhd
        /// child is shown only when the bag holds some and the recorded uses are under the title
        /// cap. For example, 2 in the bag, 3 used and cap 5 shows it, while 0 in the bag or 5 used
        /// hides it.
        /// </summary>
        private void UpdateItems()
        {
            // Cleared first because Dictionary.Add below throws on a goods id that is already
            // present, as every id would be on a second open.
            itemCountList.Clear();
            List<GameObject> items = VoUtils.GetGameObjList(ItemGrid, medicineVo.Count);
            for (int i = 0; i < items.Count; i++)
            {
                SysMagicMedicine vo = medicineVo[i];
                uint num = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(vo.id);
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(items[i]).initContainer();
                ic.setGoods(vo.id, 0, true);
                ic.onClick = null;
                ic.FindInChild<UILabel>("num").text = num.ToString();
                ic.updateGoodsSprite();
                uint hascount;
                uint maxCount = 0;
                SysFightPointTitleVo titleVo = Singleton<RoleTitleMode>.Instance.currentTitleVo;
                // MedicineList maps goods id to uses so far; a missing entry counts as 0 uses.
                PCustomDataType.PKeyValue data = Singleton<RoleTitleMode>.Instance.MedicineList.Find((o) => o.key == vo.id);
                hascount = data != null ? data.val : 0;
                // Each medicine pair of the title is a goods id followed by a cap. Without a title
                // or a matching pair, the cap stays 0.
                if (titleVo != null)
                {
                    for (int j = 0; j < titleVo.medicine.Length; j++)
                    {
                        if (titleVo.medicine[j][0] == vo.id)
                        {
                            maxCount = titleVo.medicine[j][1];
                            break;
                        }
                    }
                }
                ic.FindChild("hhhd").SetActive(num > 0 && hascount < maxCount);
                UIToggle tog = items[i].GetComponent<UIToggle>();
                // tog and vo are declared inside the loop body, so each handler captures its own
                // entry. Only the switch to on changes the selection.
                tog.onStateChange = (s) => { if (s) { CurTog = tog; MagicMedicineVo = vo; } };
                itemCountList.Add(vo.id, ic);
            }
        }
        /// <summary>
        /// Keeps the current toggle if its label count is above 0 and the selected medicine is
        /// under its cap. Otherwise it takes the first entry in dictionary order with a positive
        /// count and uses below cap. If none qualifies, CurTog stays null and no toggle is switched
        /// on.
        /// </summary>
        private void AutoSelectItem()
        {
            // The num labels are parsed back from text, so they must hold plain integers, as
            // UpdateItems and UpdateItemCount write them.
            if (CurTog != null && int.Parse(CurTog.FindInChild<UILabel>("num").text) > 0 && !CurIsUseMax) return;
            CurTog = null;
            foreach (var item in itemCountList)
            {
                // The CurTog == null test keeps a later entry from replacing a match found earlier
                // in the loop.
                if (CurTog == null && int.Parse(item.Value.FindInChild<UILabel>("num").text) > 0)
                {
                    SysFightPointTitleVo titleVo = Singleton<RoleTitleMode>.Instance.currentTitleVo;
                    PCustomDataType.PKeyValue data = Singleton<RoleTitleMode>.Instance.MedicineList.Find((o) => o.key == item.Value.GoodsId);
                    uint hascount = data != null ? data.val : 0;
                    uint maxCount = 0;
                    if (titleVo != null)
                    {
                        for (int j = 0; j < titleVo.medicine.Length; j++)
                        {
                            if (titleVo.medicine[j][0] == item.Value.GoodsId)
                            {
                                maxCount = titleVo.medicine[j][1];
                                break;
                            }
                        }
                    }
                    if (hascount < maxCount)
                    {
                        CurTog = item.Value.GetComponent<UIToggle>();
                        // Switching the toggle on is deferred through a zero-delay timer and fires
                        // onStateChange, which sets MagicMedicineVo. The callback re-checks CurTog
                        // because it may have been cleared or destroyed in the meantime.
                        vp_Timer.In(0, () => { if (CurTog) CurTog.value = true; });
                    }
                }
            }
        }
        /// <summary>
        /// After a server update this refreshes only the selected medicine's count and hhhd state.
        /// AutoSelectItem then moves the selection if this item is now out of stock or capped.
        /// </summary>
        private void UpdateItemCount()
        {
            if (itemCountList.ContainsKey(MagicMedicineVo.id))
            {
                uint num = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(MagicMedicineVo.id);
                itemCountList[MagicMedicineVo.id].FindInChild<UILabel>("num").text = num.ToString();
                uint hascount;
                uint maxCount = 0;
                SysFightPointTitleVo titleVo = Singleton<RoleTitleMode>.Instance.currentTitleVo;
                PCustomDataType.PKeyValue data = Singleton<RoleTitleMode>.Instance.MedicineList.Find((o) => o.key == MagicMedicineVo.id);
                hascount = data != null ? data.val : 0;
                if (titleVo != null)
                {
                    for (int j = 0; j < titleVo.medicine.Length; j++)
                    {
                        if (titleVo.medicine[j][0] == MagicMedicineVo.id)
                        {
                            maxCount = titleVo.medicine[j][1];
                            break;
                        }
                    }
                }
                itemCountList[MagicMedicineVo.id].FindChild("hhhd").SetActive(num > 0 && hascount < maxCount);
                AutoSelectItem();
            }
        }
        private void UpdateDetailedInfo()
        {
            ItemSpriteExt.SetItemIcon(SelectItem, MagicMedicineVo.id);
        }
        /// <summary>
        /// Totals the fight point across all medicines. Each row's attribute values are multiplied
        /// by its used count and passed through CalcFightPoint, and the per-row results are summed.
        /// For example, a row with attribute value 40 used 3 times contributes CalcFightPoint of
        /// 120. A row must list distinct attribute ids, since arrt.Add throws on a repeat.
        /// </summary>
        private void UpdateFightPoint()
        {
            uint fp = 0;
            for (int i = 0; i < medicineVo.Count; i++)
            {
                Dictionary<uint, uint> arrt = new Dictionary<uint, uint>();
                for (int j = 0; j < medicineVo[i].attribute.Length; j++)
                {
                    PCustomDataType.PKeyValue data = Singleton<RoleTitleMode>.Instance.MedicineList.Find((o) => o.key == medicineVo[i].id);
                    uint count = data != null ? data.val : 0;
                    arrt.Add(medicineVo[i].attribute[j][0], medicineVo[i].attribute[j][1] * count);
                }
                fp += global::com.game.consts.GoodsConst.CalcFightPoint(VoUtils.RevertFormatAttr(arrt));
            }
            lab_power.text = fp.ToString();
        }
        /// <summary>
        /// Fills one row per attribute of the selected medicine with its name, its current total
        /// (value times uses, left blank at 0) and its per-use gain. It then sets the item name,
        /// the item slot and the bag count, and passes that count to UpdateItemUseInfo.
        /// </summary>
        private void UpdateItemInfo()
        {
            List<GameObject> items = VoUtils.GetGameObjList(arrtGrid, MagicMedicineVo.attribute.Length);
            for (int i = 0; i < items.Count; i++)
            {
                PCustomDataType.PKeyValue data = Singleton<RoleTitleMode>.Instance.MedicineList.Find((o) => o.key == MagicMedicineVo.id);
                uint count = data != null ? data.val : 0;
                items[i].GetComponent<UILabel>().text = PlayerConst.getPropertyNameById((PropertyConst)(int)MagicMedicineVo.attribute[i][0]);
                NGUITools.FindInChild<UILabel>(items[i], "cur").text = (MagicMedicineVo.attribute[i][1] * count) == 0 ? string.Empty : (MagicMedicineVo.attribute[i][1] * count).ToString();
                NGUITools.FindInChild<UILabel>(items[i], "add").text = "+ " + VoUtils.GetAttr(MagicMedicineVo.attribute[i][1], (PropertyConst)(int)MagicMedicineVo.attribute[i][0]);
                // The background shows on odd rows only, which gives alternating stripes.
                NGUITools.FindChild(items[i], "bg").SetActive((i % 2) == 1);
            }
            uint num = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(MagicMedicineVo.id);
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(MagicMedicineVo.id);
            lab_name.text = vo.name;
            SelectItemContainer.setGoods(MagicMedicineVo.id);
            SelectItemContainer.updateGoodsSprite();
            SelectItemContainer.FindInChild<UILabel>("num").text = num.ToString();
            UpdateItemUseInfo(num);
        }
        /// <summary>
        /// count is the bag quantity and only decides whether the hhhd marker on the button is
        /// shown.
        /// </summary>
        private void UpdateItemUseInfo(uint count)
        {
            SysFightPointTitleVo titleVo = Singleton<RoleTitleMode>.Instance.currentTitleVo;
            PCustomDataType.PKeyValue data = Singleton<RoleTitleMode>.Instance.MedicineList.Find((o) => o.key == MagicMedicineVo.id);
            CurItemUseCount = data != null ? data.val : 0;
            CurItemMaxCount = 0;
            if (titleVo != null)
            {
                for (int j = 0; j < titleVo.medicine.Length; j++)
                {
                    if (titleVo.medicine[j][0] == MagicMedicineVo.id)
                    {
                        CurItemMaxCount = titleVo.medicine[j][1];
                        break;
                    }
                }
            }
            // For example, 5 used with cap 5 is capped. With no title pair the cap is 0, so 0 uses
            // already counts as capped.
            CurIsUseMax = CurItemUseCount >= CurItemMaxCount;
            // These are NGUI colour tags: one colour for the capped state and another otherwise.
            string color = CurIsUseMax ? "[DB0606]" : "[00cc2d]";
            lab_useTimes.text = color + CurItemUseCount + " / " + CurItemMaxCount;
            UseMaxDesc.SetActive(CurIsUseMax);
            btn_use_hhhd.SetActive(!CurIsUseMax && count!=0);
            if (CurIsUseMax)
            {
                // Without a current title, the icon comes from the SysFightPointTitleVo looked up
                // by keys 1 and 1. Otherwise it comes from the next title that raises this
                // medicine's cap. A result of 0 means there is no such title, and the hint is
                // hidden.
                uint curTitleId = titleVo == null ? BaseDataMgr.instance.GetDataById<SysFightPointTitleVo>(1, 1).title : getBreakthroughMaxTitleId(titleVo);
                if( curTitleId != 0)
                {
                    ItemSpriteExt.SetTitleIcon(order, curTitleId);
                }
                else
                {
                    UseMaxDesc.SetActive(false);
                }
                btn_use.label.text = "提升头衔";
            }
            else
            {
                btn_use.label.text = "使用";
            }
        }
        /// <summary>
        /// Walks the titles after curVo in table order and returns the title of the first one whose
        /// pair for the selected medicine has a cap above CurItemMaxCount, or 0 if none does. For
        /// example, with cap 5 now, a next title at 5 and the one after at 8, it returns the
        /// latter. If curVo is not in the list, IndexOf gives -1 and the scan starts at the first
        /// title.
        /// </summary>
        private uint getBreakthroughMaxTitleId(SysFightPointTitleVo curVo)
        {
            uint resultTitleId = 0;
            List<SysFightPointTitleVo> titleDataList = BaseDataMgr.instance.GetDataListByType<SysFightPointTitleVo>();
            for(int i = titleDataList.IndexOf(curVo) + 1; i < titleDataList.Count; i++)
            {
                for(int j = 0; j < titleDataList[i].medicine.Length; j++)
                {
                    uint[] medinc = titleDataList[i].medicine[j];
                    if(medinc[0] == MagicMedicineVo.id && medinc[1] > CurItemMaxCount)
                    {
                        resultTitleId = titleDataList[i].title;
                        break;
                    }
                }
                if(resultTitleId != 0)
                {
                    break;
                }
            }

            return resultTitleId;
        }
        /// <summary>
        /// Requests fresh medicine data, builds the grid from what the modes hold now, and starts
        /// loading effects. The detail area is refreshed when RoleTitleMode reports code 10 or 11.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            RoleTitleControl.Instance.Send_132_10();
            UpdateItems();
            LoadEffect();
        }

        protected override void HandleBeforeCloseView()
        {
            // Clearing the flag lets the next open create the model effect again if it is missing.
            IsCreateModeEffect = false;
            base.HandleBeforeCloseView();
        }



        //加载特效
        private void LoadEffect()
        {

            // Unity's overloaded null check also treats a destroyed effect as missing, so the
            // effect is loaded again.
            if (!PowerEffect)
            {
                AssetManager.Instance.LoadAsset("Effect/UI/10457.assetbundle", (UnityEngine.GameObject obj) =>
                {
                    // The load is asynchronous, so powerBg is checked in case the view was torn
                    // down before it finished.
                    if (obj != null && powerBg != null)
                    {
                        obj.name = "effect";
                        PowerEffect = NGUITools.AddChild(powerBg.gameObject, obj);
                        EffectDepth effectDepth = NGUITools.AddMissingComponent<EffectDepth>(PowerEffect);
                        effectDepth.AddLayer(powerBg, "NGUI");
                    }

                }, null, true);
            }
            if (ModelEffect == null && !IsCreateModeEffect)
            {
                IsCreateModeEffect = true;
                EffectMgr.Instance.CreateUIEffect("10475", Vector3.zero, null, false, (obj) => {
                    if (obj != null)
                    {
                        ModelEffect = obj;
                        EffectControler ec = obj.GetComponent<EffectControler>();
                        if(ec != null)
                        {
                            ec.Clear(true);
                        }
                        obj.SetActive(true);
                        // Parented under the selected item's sprite and reset to its origin and
                        // unit scale, so it sits on the icon.
                        obj.transform.parent = SelectItem.transform;
                        obj.transform.localPosition = Vector3.zero;
                        obj.transform.localScale = Vector3.one;
                        EffectDepth effectDepth = NGUITools.AddMissingComponent<EffectDepth>(obj.gameObject);
                        effectDepth.AddLayer(SelectItem, "NGUI");
                    }
                }, false, false, false, Priority.UIObj);
            }
        }

        /// <summary>
        /// Replays the upgrade effect. Any previous instance is destroyed first, so only the newest
        /// one remains under the item's parent.
        /// </summary>
        public void CreadeEffect()
        {
            if (UpEffect != null)
            {
                GameObject.Destroy(UpEffect);
                UpEffect = null;
            }
            if (UpEffect == null)
            {
                AssetManager.Instance.LoadAsset("Effect/UI/10472.assetbundle", (UnityEngine.GameObject obj) =>
                {
                    if (obj != null)
                    {
                        obj.name = "upEffect";
                        UpEffect = NGUITools.AddChild(SelectItem.transform.parent.gameObject, obj);
                        EffectDepth effectDepth = NGUITools.AddMissingComponent<EffectDepth>(UpEffect);
                        effectDepth.AddLayer(SelectItem, "NGUI");
                    }
                }, null, true);
            }

        }
        #endregion
        #endregion

        #region MVC相关
        /// <summary>
        /// Must be paired with CancelUpdateHandler so the handler is not left attached to
        /// RoleTitleMode after closing.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            RoleTitleMode.Instance.dataUpdated += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            RoleTitleMode.Instance.dataUpdated -= DataUpdatedWithParam;
        }

        //数据回掉
        private void DataUpdatedWithParam(object sender, int code)
        {
            // Code 10 refreshes details, counts and fight point; code 11 does the same and also
            // plays the upgrade effect. Other codes are ignored.
            switch (code)
            {
                case 10:
                    UpdateItemInfo();
                    UpdateItemCount();
                    UpdateFightPoint();
                    break;
                case 11:
                    UpdateItemInfo();
                    UpdateItemCount();
                    UpdateFightPoint();
                    CreadeEffect();
                    break;
            }

        }
        #endregion

        #region GC
        public override void Clear()
        {
            
            base.Clear();
            
        }
        #endregion
    }
}
