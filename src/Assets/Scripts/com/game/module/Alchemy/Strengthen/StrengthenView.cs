/*
 * Runs the equipment strengthening panel. It builds ten slot items, selects one, and shows that
 * slot's current and next SysEnhance rows, material costs and attribute gains, then sends a
 * strengthen request when the player clicks. Control runs HandleAfterOpenView → UpdateItemInfo →
 * AutoSelectItem → UpdateEquipInfo, and the last of these sets nextEnhance, which
 * OnStrengthenClick and UpdateBagInfo both read. Server results arrive through DataUpdateStreng,
 * which rewrites the slot, replays UpdateEquipInfo, plays a one-second effect and lets
 * UpdateRedPoint move the selection. curSellect, nextEnhance, m_equipInfo and strenSum are shared
 * by all of these paths.
 */
using System.Collections.Generic;
using Com.Game.Module.Role;
using Proto;
using PCustomDataType;
using UnityEngine;
using System.Linq;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.Mall;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.game.module.effect;
using Assets.Scripts.com.game.module.effect;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.Role.Equip;
using com.game.Public.Rules;
using Assets.Scripts.com.game.consts;

namespace Assets.Scripts.com.game.module.Alchemy.Strengthen
{
	/// <summary>
	/// Panel with ID 2, loaded lazily. It is used as a singleton through
	/// BaseView&lt;StrengthenView&gt;.
	/// </summary>
	class StrengthenView : BaseView<StrengthenView>
	{
		/// <summary>
		/// Shows the player level required by the next row, filled from a localized format string.
		/// </summary>
		UILabel lab_PlayerLvDesc;

        UILabel m_curLvl;
        UILabel m_nextLvl;
        GameObject[] m_prefabs;
        PEquipPos m_equipInfo;
        UILabel m_item1Name;
        UILabel m_item2Name;
        UILabel m_item1Num;
        UILabel m_item2Num;

        UISprite m_itemIcon;

        GameObject m_normalObj;
        GameObject m_maxlevelObj;
        UILabel m_maxCurLevel;
        /// <summary>
        /// Fixed at three value labels. Init fills one entry per child of maxLevel/attribute.
        /// </summary>
        UILabel[] m_maxLevelLabels = new UILabel[3];
        /// <summary>
        /// The SysEnhance row the next click would reach. UpdateEquipInfo sets it outside the
        /// max-level branch, and the click checks and cost labels read it.
        /// </summary>
        public SysEnhance nextEnhance;
		GameObject m_redpoint;

		public override bool IsLazyUI { get { return true; } }
		public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
		public override int panelID { get { return 2; } }
		
		/// <summary>
		/// All ten slot items in creation order. The same objects are also held in
		/// m_equipPartListDic.
		/// </summary>
		private List<AlchemyEquipItem> m_equipPartList = new List<AlchemyEquipItem>();
		/// <summary>
		/// Maps keys 1..10 to slot items. Equipment positions and list indexes plus one are both
		/// used as keys.
		/// </summary>
		private Dictionary<uint, AlchemyEquipItem> m_equipPartListDic = new Dictionary<uint, AlchemyEquipItem>();
        /// <summary>
        /// The two cost slots. Only slot 0 is moved by SetCostItemInfo, depending on whether a cost
        /// is present.
        /// </summary>
        private GameObject[] m_costItems = new GameObject[2];

        /// <summary>
        /// Rebuilt by each CreateAttributeItem call, so SetAddInfo only sees rows for the selected
        /// slot.
        /// </summary>
        private List<StrengthenAttrItem> m_attrItems = new List<StrengthenAttrItem>();
        /// <summary>
        /// Sum of stren over all equipment positions. It picks the tier shown on the JinJie button
        /// and is passed to JinJieView when that view opens.
        /// </summary>
        public int strenSum;

		UIScrollView sc_equip;
		JinJieView jinJieView;
		UIGrid m_equipGrid;

		UILabel lab_level;
		UILabel lab_name;
		UILabel sp_num;

		GameObject m_prefab;
		//战力变化加了特效
		GameObject PowerEffect;
		/// <summary>
		/// Latest strengthen result effect. Each instance is destroyed one second after it is
		/// created.
		/// </summary>
		GameObject m_effect;

		/// <summary>
		/// Caches every label, button and template node once. Attribute templates, the slot prefab
		/// and the red point start hidden so that later updates only switch on what they fill.
		/// </summary>
		protected override void Init()
		{
			// The tier popup is built from its own child node and kept hidden until ClickJinJie.
			jinJieView = new JinJieView();
			jinJieView.buildView(FindChild("equipList/JinJieView"));
            jinJieView.Hide();
			base.Init();
			m_costItems[0] = FindChild("normal/cost/obj1/item");
            m_costItems[1] = FindChild("normal/cost/obj2/item");
            m_curLvl = FindInChild<UILabel>("normal/lvl_tip/curlvl");
            sc_equip = FindInChild<UIScrollView>( "equipList/scrollview/left" );
            //按钮点击事件
			FindInChild<Button>( "equipList/btn_jinjie" ).onClick = ClickJinJie;
            //名称节点
			lab_name = FindInChild<UILabel>( "equipList/btn_jinjie/name" );
            //等级相关
			lab_level = FindInChild<UILabel>( "equipList/btn_jinjie/lvl" );
            //界面几个数字提示节点
			sp_num = FindInChild<UILabel>( "equipList/btn_jinjie/num" );
            m_item1Name = NGUITools.FindInChild<UILabel>(m_costItems[0], "name");
            m_item1Num = NGUITools.FindInChild<UILabel>(m_costItems[0], "num");
            m_item2Name = NGUITools.FindInChild<UILabel>(m_costItems[1], "name");
            m_item2Num = NGUITools.FindInChild<UILabel>(m_costItems[1], "num");
            m_nextLvl = FindInChild<UILabel>("normal/lvl_tip/nextlvl");
            m_maxCurLevel = FindInChild<UILabel>("maxLevel/lvl_tip/curlvl");
            m_prefabs = new GameObject[3];
            m_itemIcon = FindInChild<UISprite>("item_icon");
            m_prefabs[0] = this.FindChild("attribute/0");
            for (int i = 0; i < 3; i++)
            {
                // Every attribute template is looked up under normal/attribute, which replaces the
                // entry just taken from attribute/0.
                m_prefabs[i] = FindChild(string.Format("normal/attribute/{0}", i));
                m_prefabs[i].SetActive(false);
            }
            m_equipGrid = FindInChild<UIGrid>("equipList/scrollview/left/grid");
			// Template for slot items. InitEquipItem clones it ten times, and the original stays
			// inactive.
			m_prefab = NGUITools.FindChild( m_equipGrid.gameObject, "0" );
			m_prefab.SetActive(false);
			m_equipPartList.Clear();
            FindInChild<Button>("normal/btn_qianghua").onClick = OnStrengthenClick;
            m_normalObj = FindChild("normal");
            m_maxlevelObj = FindChild("maxLevel");
            GameObject maxLevelAttr = NGUITools.FindChild(m_maxlevelObj, "attribute");
            // One value label per child of maxLevel/attribute, read from each child's "value"
            // node.
            for (int i = 0; i < maxLevelAttr.transform.childCount; i++)
            {
                m_maxLevelLabels[i] = NGUITools.FindInChild<UILabel>(maxLevelAttr.transform.GetChild(i).gameObject, "value");
            }
            m_redpoint = FindChild("normal/btn_qianghua/hhhd");
			m_redpoint.SetActive(false);

            lab_PlayerLvDesc = this.FindInChild<UILabel>("normal/lab_PlayLv");

            FindInChild<Button>("btn_wen").onClick = OnWenBtnClick;
		}

        /// <summary>
        /// Sets the large icon from the position number, for example pos 3 gives sprite "pos3". A
        /// null position clears the sprite.
        /// </summary>
        public void ChangeIcon(PEquipPos goods)
        {
            if (goods != null)
            {
                m_itemIcon.spriteName = "pos" + goods.pos;
            }
            else
            {
                m_itemIcon.spriteName = string.Empty;
            }
        }

		/// <summary>
		/// Opens the tier popup with the current strengthen total.
		/// </summary>
		private void ClickJinJie(GameObject go)
		{
			// 弹框时 更新
			jinJieView.Show(strenSum);
		}
		/// <summary>
		/// Adds the combat-power effect under the power label only once, because PowerEffect stays
		/// set after the first load.
		/// </summary>
		private void LoadEffect()
		{
			if( !PowerEffect )
				AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/10457.assetbundle", (obj) =>
			{
				// The callback is asynchronous, so the label may no longer exist when it runs. In
				// that case the effect is not attached.
				if( obj != null && lab_name != null )
				{
					obj.name = "effect";
					PowerEffect = NGUITools.AddChild( lab_name.gameObject, obj );
					var depth = NGUITools.AddMissingComponent<EffectDepth>( PowerEffect );
					// Registers the label with EffectDepth so the effect draws at a depth tied to
					// that label.
					depth.AddLayer( lab_name, "NGUI", false, 1, false );
				}
			}, null );
		}
        /// <summary>
        /// Shows exactly one of the normal panel and the max-level panel: whichever object is
        /// passed in.
        /// </summary>
        private void SetStrengthenState(GameObject obj)
        {
            //根据状态显示和隐藏界面
            m_normalObj.SetActive(m_normalObj == obj);
            m_maxlevelObj.SetActive(m_maxlevelObj == obj);
        }
        /// <summary>
        /// Refreshes only the cost labels after bag or mall changes. It does nothing until
        /// UpdateEquipInfo has set nextEnhance.
        /// </summary>
        private void UpdateBagInfo()
        {
            if (nextEnhance == null)
            {
                return;
            }
            SetCostItemInfo(nextEnhance.goods1, nextEnhance.goodsnum1, m_costItems[0], m_item1Name, m_item1Num);
            SetCostItemInfo(nextEnhance.goods2, nextEnhance.goodsnum2, m_costItems[1], m_item2Name, m_item2Num);
        }

        public void UpdateEquipInfo(PEquipPos equipInfo)
        {
            m_equipInfo = equipInfo;
            // m_equipPartListDic is keyed by pos here, so the position must be one of the keys
            // 1..10 created in InitEquipItem.
            curSellect = m_equipPartListDic[equipInfo.pos];
			m_redpoint.SetActive( Singleton<AlchemyMode>.Instance.CheckEquiptStengethenShowTip( equipInfo ) );
            //已强化等级和下一级
            uint curEquipLvl = equipInfo.stren;
            uint nextEquipLvl = 0;
            // Only the unstrengthened case is set here. The normal branch below always
            // recalculates nextEquipLvl.
            if (curEquipLvl == 0)
            {
                // 0为没强化
                nextEquipLvl = curEquipLvl + 1;
            }
            // GetDataByPosAndLevel clamps a level above the row count back by one. At max level
            // both lookups therefore return the same row, and the level-requirement label still
            // has a row to read.
            SysEnhance curEnhance = GetDataByPosAndLevel(equipInfo.pos, curEquipLvl);
            SysEnhance followEnhance = GetDataByPosAndLevel(equipInfo.pos, curEquipLvl + 1);

            //玩家等级描述
            lab_PlayerLvDesc.text = string.Format(LanguageManager.GetWord("Equip.Strengthen.Condition.PlayerLv.Desc"), followEnhance != null ? followEnhance.lvl :  curEnhance.lvl);

            List<SysEnhance> enhanceList = BaseDataMgr.instance.GetDataListByType<SysEnhance>();
            // Max level means no row exists for level stren+1. For example, with 50 rows for this
            // position, stren 50 gives 51 > 50 and the max-level panel is shown.
            if (curEquipLvl + 1 > enhanceList.FindAll(p => p.pos == equipInfo.pos).Count)
            {
                //最高等级

                SetStrengthenState(m_maxlevelObj);
                // The max panel shows the table's star value, such as "+50", and lists the full
                // attributes of the current row.
                m_maxCurLevel.text = "+" + curEnhance.star.ToString();
                Dictionary<string, string> curAttri = new Dictionary<string, string>();
                curAttri = PlayerConst.GetAttrByPKeyValue(PlayerConst.GetPKeyValueBySysVo(curEnhance.attribute), true);
                for (int i = 0; i < m_maxLevelLabels.Length; i++)
                {
                    // Hides attribute rows beyond the number of attributes the row has.
                    m_maxLevelLabels[i].gameObject.transform.parent.gameObject.SetActive(i < curAttri.Count);
                }
                int k = 0;
                GameObject maxLevelAttr = NGUITools.FindChild(m_maxlevelObj, "attribute");
                foreach (KeyValuePair<string, string> pair in curAttri)
				{
					m_maxLevelLabels[k].text = pair.Value;
                    // The "shengming" child of each row receives the attribute name, and the value
                    // label receives its amount.
                    NGUITools.FindInChild<UILabel>(maxLevelAttr.transform.GetChild(k).gameObject, "shengming").text = pair.Key;
                    k++;
                }
            }
            else
            {
                SetStrengthenState(m_normalObj);

                // A blessing value at or above the next row's pro_exp jumps the target to that
                // row's pro_full level. For example, stren 5, bless 100, pro_exp 80 and pro_full 8
                // make the target 8. Otherwise the target is stren+1.
                nextEquipLvl = equipInfo.strenBless >= GetDataByPosAndLevel(equipInfo.pos, (curEquipLvl + 1)).pro_exp ? GetDataByPosAndLevel(equipInfo.pos, (curEquipLvl + 1)).pro_full : (curEquipLvl + 1);
                // The target row may be clamped by GetDataByPosAndLevel, as in the max-level
                // check.
                nextEnhance = GetDataByPosAndLevel(equipInfo.pos, nextEquipLvl);

                //道具
                SetCostItemInfo(nextEnhance.goods1, nextEnhance.goodsnum1, m_costItems[0], m_item1Name, m_item1Num);
                SetCostItemInfo(nextEnhance.goods2, nextEnhance.goodsnum2, m_costItems[1], m_item2Name, m_item2Num);
                //增加属性
                SetLevelInfo(curEquipLvl, m_curLvl);
                // Level labels show the current level and the target level, such as "5级" and "6级".
                SetLevelInfo(nextEquipLvl, m_nextLvl);
                uint[][] addAttr = new uint[2][];
                List<PKeyValue> attrKeyValueNow = PlayerConst.GetPKeyValueBySysVo(nextEnhance.attribute);

                List<PKeyValue> attrKeyValueCur = null;

                Dictionary<string, string> curAttri = null;

                Dictionary<string, string> totalAttri = new Dictionary<string, string>();
                Dictionary<string, string> attrDic = new Dictionary<string, string>();
                Dictionary<string, List<string>> fullAttrDic = new Dictionary<string, List<string>>();

                // From level 1 upward the gain is the per-attribute difference between the current
                // and target rows. At level 0 the whole target row counts as the gain.
                if (curEquipLvl != 0)
                {
                    addAttr = GetAttritubeAddInfo(curEnhance.attribute, nextEnhance.attribute);
                    attrKeyValueCur = PlayerConst.GetPKeyValueBySysVo(curEnhance.attribute);
                    curAttri = PlayerConst.GetAttrByPKeyValue(attrKeyValueCur, true);
                }
                else
                {
                    addAttr = nextEnhance.attribute;
                }
                // totalAttri holds the gains, which decide how many attribute rows appear. attrDic
                // holds the target row's full values.
                List<PKeyValue> attrKeyValue = PlayerConst.GetPKeyValueBySysVo(addAttr);
                totalAttri = PlayerConst.GetAttrByPKeyValue(attrKeyValue, true);
                attrDic = PlayerConst.GetAttrByPKeyValue(attrKeyValueNow, true);
                // Each attribute name gets a two-item list: the target value, then the current
                // value, or "0" when the slot is unstrengthened or the current row lacks that
                // attribute.
                foreach (KeyValuePair<string, string> pair in attrDic)
                {
                    if (!fullAttrDic.Keys.Contains(pair.Key))
                    {
                        fullAttrDic[pair.Key] = new List<string>();
                        fullAttrDic[pair.Key].Add(pair.Value);
                    }
                    else
                        fullAttrDic[pair.Key].Add(pair.Value);

                    if (curEquipLvl != 0
                        &&
                        curAttri.Keys.Contains(pair.Key))
                    {
                        fullAttrDic[pair.Key].Add(curAttri[pair.Key]);
                    }
                    else
                    {
                        fullAttrDic[pair.Key].Add("0");
                    }
                }
                //属性加成显示
                CreateAttributeItem(fullAttrDic, totalAttri);
            }
        }

        /// <summary>
        /// Runs its checks in order, and the first failing one stops the click: tier gate, player
        /// level, first material, second material. Only when all pass is the request sent.
        /// </summary>
        private void OnStrengthenClick(GameObject go)
        {
			// At each multiple of 10, stren/10 must not exceed allLvl/100 under integer division.
			// For example, stren 20 with allLvl 150 gives 2 > 1, so the player is blocked with a
			// message.
			if( curSellect.m_info.stren % 10 == 0 && curSellect.m_info.stren > 0 && curSellect.m_info.stren/10 > RoleMode.Instance.allLvl/100 )
			{
				MessageManager.Show( "全身装备强化等级达到" + curSellect.m_info.stren + "级才能继续强化当前部位", MessageManager.ShowType.NORMAL );
				return;
			}
            // A player level below the target row opens the get-guide with 900000u instead of an
            // item ID.
            if (MeVo.instance.Level < nextEnhance.lvl)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(900000u);
                return;
            }
            // A material shortage opens the get-guide for the missing item.
            if (GoodsMode.Instance.getGoodsCountInBag(nextEnhance.goods1) < nextEnhance.goodsnum1)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(nextEnhance.goods1);
                return;
            }

            if (GoodsMode.Instance.getGoodsCountInBag(nextEnhance.goods2) < nextEnhance.goodsnum2)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(nextEnhance.goods2);
                return;
            }
            // Sends the request for the selected position together with the chosen lucky items.
            // The result comes back through DataUpdateStreng.
            Singleton<StrengthenControl>.Instance.startStren(m_equipInfo.pos, Singleton<StrengthenMode>.Instance.luckyGoodsList);
            // Clears the lucky-item selection after it is handed to the request, so the next
            // attempt starts without any.
            Singleton<StrengthenMode>.Instance.luckyGoodsList.Clear();
	        
        }
        /// <summary>
        /// Passes each attribute's value list to the row whose name matches. Names with no matching
        /// row are skipped, and only the first match is used.
        /// </summary>
        private void SetAddInfo(Dictionary<string, List<string>> attribute)
        {
            if (attribute != null)
            {
                foreach (var pair in attribute)
                {
                    for (int i = 0; i < m_attrItems.Count; i++)
                    {
                        if (m_attrItems[i].GetName() == pair.Key)
                        {
                            m_attrItems[i].SetData(pair.Value);
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// ID 0 means no effect. Otherwise the effect is loaded asynchronously, shown on the TopUI
        /// layer under this view, and removed after one second.
        /// </summary>
        private void CreateEffect( ulong effectId )
        {
			if( effectId == 0 )
			{
				return;
			}
			string url = UrlUtils.GetUIEffectUrl(effectId.ToString());
            AssetManager.Instance.LoadAsset<GameObject>(url, delegate(GameObject prefab)
            {
                // The view may have closed while the asset loaded, so nothing is created in that
                // case.
                if (!fdh || gameObject == null )
                {
                    return;
                }
                if (prefab != null)
                {
					GameObject effect = GameObject.Instantiate( prefab );
					CommonEffectControler.DoGameObject( effect,  url );
					NGUITools.SetLayer( effect, LayerMask.NameToLayer("TopUI") );
					// The clone is kept inactive while it is set up and parented, then switched on
					// at the local origin.
					effect.SetActive( false );
					m_effect = effect;
					effect.transform.parent = gameObject.transform;
					effect.transform.localPosition = Vector3.zero;
					effect.transform.localEulerAngles = Vector3.zero;
					effect.SetActive( true );
					vp_Timer.In( 1, delegate ()
					{
						if( effect.gameObject != null )
						{
							MonoBehaviour.Destroy( effect.gameObject );
						}
					} );
                }
            }, null);
        }
        /// <summary>
        /// Returns one entry per attribute of nextAttribute, laid out as [id, amount]. If the id
        /// exists in attribute the amount is the difference, otherwise it is the next amount. For
        /// example, current [[1,100]] and next [[1,150],[2,20]] give [[1,50],[2,20]].
        /// </summary>
        public uint[][] GetAttritubeAddInfo(uint[][] attribute, uint[][] nextAttribute)
        {
            // The array length is the larger of the two inputs. Indexes past nextAttribute.Length
            // are left null.
            int count = attribute.Length >= nextAttribute.Length ? attribute.Length : nextAttribute.Length;
            uint[][] temp = new uint[count][];
            Dictionary<uint, uint> tempDic = new Dictionary<uint,uint>();
            for (int i = 0; i < nextAttribute.Length; i++)
            {
                bool isAdd = true;
                for (int j = 0; j < attribute.Length; j++)
                {
                    if (attribute[j][0] == nextAttribute[i][0])
                    {
                        isAdd = false;
                        temp[i] = new uint[2];
                        temp[i][0] = attribute[j][0];
                        temp[i][1] = nextAttribute[i][1] - attribute[j][1];
                        break;
                    }
                }
                if (isAdd)
                {
                    temp[i] = new uint[2];
                    temp[i][0] = nextAttribute[i][0];
                    temp[i][1] = nextAttribute[i][1];
                }
            }
            return temp;
        }

        /// <summary>
        /// attribute holds the gains and controls which templates are shown and named. Attr then
        /// supplies the target/current values to matching rows through SetAddInfo.
        /// </summary>
        private void CreateAttributeItem(Dictionary<string,List<string>> Attr,Dictionary<string, string> attribute)
        {
            ClearItems();
            for (int i = 0; i < m_prefabs.Length; i++)
            {
                // Shows the first attribute.Count templates and hides the others.
                m_prefabs[i].SetActive(i < attribute.Count);
            }
            uint j = 0;
            foreach (var pair in attribute)
            {
                StrengthenAttrItem item = new StrengthenAttrItem(m_prefabs[j]);
                item.SetData(pair.Key, pair.Value);
                m_attrItems.Add(item);
                j++;
            }
            SetAddInfo(Attr);
        }
        private void ClearItems()
        {
            m_attrItems.Clear();
        }

        /// <summary>
        /// Finds the row for a position and star. A star above the position's row count is reduced
        /// by exactly one, and if no row matches the result is null.
        /// </summary>
        private SysEnhance GetDataByPosAndLevel(uint pos,uint star)
        {
            List<SysEnhance> enhanceList = BaseDataMgr.instance.GetDataListByType<SysEnhance>();

            // For example, with 50 rows for this position, star 51 becomes 50 and star 50 stays
            // 50.
            star = star > enhanceList.FindAll(p => p.pos == pos).Count  ? star - 1 : star;

            SysEnhance temp = new SysEnhance();
            temp = enhanceList.Find(p => p.star == star && p.pos == pos);
            return temp;
        }
        /// <summary>
        /// Fills one cost slot with its icon, name, owned/needed text and a get-guide shortcut. A
        /// zero ID or count hides the slot.
        /// </summary>
        private void SetCostItemInfo(uint goodsId, uint count, GameObject obj,UILabel itemName,UILabel itemNum)
        {
            
            // Slot 0 is moved according to whichever call runs last. UpdateEquipInfo and
            // UpdateBagInfo both fill goods2 last, so a missing second cost leaves slot 0 at x
            // 103.5 (69 × 1.5) and a present one puts it at x -49.5.
            if (goodsId == 0 || count == 0)
            {
                obj.SetActive(false);
                m_costItems[0].transform.localPosition = new Vector3(69,61.4f,0)*1.5f;
                
                return;
            }
            m_costItems[0].transform.localPosition = new Vector3(-33,61.4f,0)*1.5f;
            ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(obj).initContainer();
            container.setGoods(goodsId);
            container.setItemCount(count,true);
            container.updateGoodsSprite();
            itemName.text = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId).name;
            uint growCount = GoodsMode.Instance.getGoodsCountInBag(goodsId);
            // Owned counts from 10000 upward are shown in units of 万 using integer division. For
            // example, 25000 owned against 300 needed shows "2万/300".
            itemNum.text = (growCount >= 10000 ? growCount / 10000 + "万/" + count : growCount + "/" + count);
            // The Sprite marker appears only when the bag holds fewer than needed. Its click
            // handler is set only in that case and opens the get-guide for the item.
            NGUITools.FindChild(itemName.transform.parent.gameObject, "Sprite").SetActive(count > GoodsMode.Instance.getGoodsCountInBag(goodsId));
            if (count > GoodsMode.Instance.getGoodsCountInBag(goodsId))
            {
                NGUITools.FindInChild<Button>(itemName.transform.parent.gameObject, "Sprite").onClick = (GameObject o) =>
                {
                    GoodsGuideToGetView.Instance.OpenTheView(goodsId);
                };
            }

        }
        /// <summary>
        /// Formats a level as the number followed by 级, such as 7 → "7级".
        /// </summary>
        private void SetLevelInfo(uint level, UILabel uilabel)
        {
            uilabel.text = level.ToString() + "级";

        }

        /// <summary>
        /// Opens the rules window for this panel's ID.
        /// </summary>
        private void OnWenBtnClick( GameObject go )
        {
            RulesView.instance.ShowWindow( this.panelID, null );
        }

        /// <summary>
        /// Handles strengthen-module events. Code 10000 refreshes the upgrade tips, and code 10002
        /// carries a SmeltStrenMsg_14_1 strengthen result.
        /// </summary>
        private void DataUpdateStreng(object sender, int code, object param)
        {
            if (code == 10000)
            {
                SimpleEquipList.Instance.UpdateUpTip();
            }
            else if (code == 10002)
            {
                // The total is recalculated before the slot refresh, so the JinJie button updated
                // inside UpdateOneEquipInfo shows the new sum.
                SmeltStrenMsg_14_1 info = (SmeltStrenMsg_14_1)param;
                strenSum = StrenSum(RoleMode.Instance.equipPos, RoleMode.Instance.GetCurEquipSetList(2, false));
                // Result 1 updates the slot with the returned star and blessing and plays effect
                // 10015. Any other result also writes back the returned values, shows a failure
                // message and plays effect 10016.
                if (info.result == 1)
                {
                    PEquipPos temp = new PEquipPos();
                    temp.pos = info.pos;
                    temp.stren = info.star;
                    temp.strenBless = info.strenBless;
                    UpdateOneEquipInfo(temp, AlchemyType.Strengthen);
                    UpdateEquipInfo(temp);
                    CreateEffect( 10015 );
					Singleton<AlchemyView>.Instance.CheckHhhd();

                }
                else
                {
					UpdateRedPoint();
					Singleton<AlchemyView>.Instance.CheckHhhd();
					MessageManager.Show( "强化失败", MessageManager.ShowType.FAST );
                    PEquipPos temp = new PEquipPos();
                    temp.pos = info.pos;
                    temp.stren = info.star;
                    temp.strenBless = info.strenBless;
                    UpdateOneEquipInfo(temp, AlchemyType.Strengthen);
                    UpdateEquipInfo(temp);
                    CreateEffect( 10016 );
                }
                // Runs after both branches so the selection can move to a slot that still has a
                // red tip.
                UpdateRedPoint();
            }
        }

        /// <summary>
        /// Selected slot, and the one held while UpdateRedPoint looks for a new choice.
        /// AutoSelectItem acts only while curSellect is null.
        /// </summary>
        AlchemyEquipItem curSellect = null;
		AlchemyEquipItem lastSellect = null;
		/// <summary>
		/// i is a zero-based index, and the slot key is i+1. The slot qualifies by showTips or by
		/// CanAlchemy, depending on the flag. Calling this over all slots in order selects the
		/// first slot that qualifies.
		/// </summary>
		private void AutoSelectItem( uint i, bool showTips )
		{
			bool canShow = showTips ? m_equipPartListDic[i + 1].showTips : m_equipPartListDic[i + 1].CanAlchemy;
			if( curSellect == null && canShow )
			{
				// Scrolls so the chosen slot is visible. Slots 9–10 move the list 675 up, slots
				// 5–8 move it 478.5 up, and slots 1–4 reset it.
				uint index = i + 1;
				if( index > 8 )
					ExtendUtils._MoveTo( sc_equip, Vector2.up * 450f * 1.5f, 8 );
				else if( index > 4 )
					ExtendUtils._MoveTo( sc_equip, Vector2.up * 319f * 1.5f, 8 );
				else
					ExtendUtils._MoveTo( sc_equip, Vector3.zero, 8 );
				curSellect = m_equipPartListDic [index];
				ChangeIcon(m_equipPartListDic[index].m_info);
				UpdateEquipInfo( m_equipPartListDic [index].m_info );
				// The toggle is forced on through a zero-delay timer rather than immediately. The
				// callback checks that the slot object still exists.
				vp_Timer.In( 0, () =>
				{
					if( m_equipPartListDic[index] != null && m_equipPartListDic[index].m_thisObj != null )
						NGUITools.FindInChild<UIToggle>( m_equipPartListDic[index].m_thisObj, null ).ForceSetValueTrue();
				} );
			}
		}

        /// <summary>
        /// Rebuilds the list from the equipment positions. The first slot with a red tip is
        /// selected, then the first slot that can be strengthened, and otherwise slot 1. info must
        /// hold at most ten entries, because slot keys stop at 10.
        /// </summary>
        public void UpdateItemInfo(List<PEquipPos> info, AlchemyType type)
        {
			curSellect = null;
			InitEquipItem();
            strenSum = 0;
            // The first pass also sums stren into strenSum for the JinJie button.
            for (uint i = 0; i < info.Count; i++)
            {
                PGoods icon = null;
                strenSum += info[(int)i].stren;
                m_equipPartListDic[i + 1].SetInfo(info[(int)i], type, icon);
				AutoSelectItem( i, true );
            }
			// The second pass runs only when no slot had a red tip, and uses CanAlchemy instead.
			if( curSellect == null )
			{
				for( uint i = 0; i < info.Count; i++ )
				{
					PGoods icon = null;
					m_equipPartListDic [i + 1].SetInfo( info [(int)i], type, icon );
					AutoSelectItem( i, false );
				}
				if( curSellect == null )
				{
					// When both passes fail, slot 1 is selected so that the panel always shows one
					// slot.
					curSellect = m_equipPartListDic[1];
					ChangeIcon( m_equipPartListDic [1].m_info );
					UpdateEquipInfo( m_equipPartListDic [1].m_info );
					vp_Timer.In( 0, () =>
					{
						if( m_equipPartListDic[1] != null && m_equipPartListDic[1].m_thisObj != null )
							NGUITools.FindInChild<UIToggle>( m_equipPartListDic[1].m_thisObj, null ).ForceSetValueTrue();
					} );
				}
			}
            UpdateJinJieBtn();
            m_equipGrid.Reposition();
        }
        private void InitEquipItem()
        {
            // Slots are created only once. Later opens reuse the ten existing items.
            if (m_equipPartList.Count >= 10)
            {
                return;
            }
            // Ten clones start inactive with keys 1..10. SetInfo later fills them with equipment
            // data.
            for (uint i = 1; i < 11; i++)
            {
                GameObject tempObj = NGUITools.AddChild(m_equipGrid.gameObject, m_prefab);
                tempObj.SetActive(false);
                AlchemyEquipItem temp = new AlchemyEquipItem(tempObj, i);
                m_equipPartList.Add(temp);
                m_equipPartListDic[i] = temp;
            }
        }
        /// <summary>
        /// Keeps the selection while it still shows a red tip. Otherwise it looks for the first
        /// slot with a tip, then the first that can be strengthened, and falls back to the previous
        /// selection.
        /// </summary>
        public void UpdateRedPoint()
        {
			if( curSellect != null && !curSellect.showTips )
			{
				lastSellect = curSellect;
				curSellect = null;
			}
			uint i = 0;
            // The counter i matches the keys 1..10 only while the dictionary is enumerated in the
            // order InitEquipItem added them.
            foreach (var pair in m_equipPartListDic)
            {
                pair.Value.UpdateRedPoint();
				AutoSelectItem( i++, true );
            }
			if( curSellect == null )
			{
				i = 0;
				foreach( var pair in m_equipPartListDic )
				{
					pair.Value.UpdateRedPoint();
					AutoSelectItem( i++, false );
				}
				// When no slot qualifies, the previous selection is restored rather than leaving
				// none.
				if( curSellect == null )
					curSellect = lastSellect;
			}
        }

        /// <summary>
        /// Adds the stren of every position, stores the sum in strenSum and returns it. The
        /// equipment list argument is not read.
        /// </summary>
        public int StrenSum(List<PEquipPos> info, List<PGoods> equipIcon)
        {
            strenSum = 0;
            for (uint i = 0; i < info.Count; i++)
            {
                strenSum += info[(int)i].stren;
            }
            return strenSum;
        }

        /// <summary>
        /// Walks EnhanceSuitList in its stored order. The current tier is the entry before the
        /// first one whose lvl exceeds strenSum. For example, thresholds 10, 30, 60 with a sum of
        /// 35 give the tier at 30 and the text "35/60".
        /// </summary>
        private void UpdateJinJieBtn()
        {
            // 个人强化总和
            SysEnhanceSuit ses;

            // 根据强化级别查询当前阶数
            int index = StrengthenMode.Instance.EnhanceSuitList.FindIndex(o => o.lvl > strenSum);

            // 最后一个
            if (index == -1)
            {
                // No threshold exceeds the sum, so the last entry is the current tier and no next
                // target is shown.
                ses = StrengthenMode.Instance.EnhanceSuitList[StrengthenMode.Instance.EnhanceSuitList.Count - 1];
            }
            // 刚创建角色 第一个
            else if (index == 0)
            {
                ses = null;
            }
            else
            {
                ses = StrengthenMode.Instance.EnhanceSuitList[(index - 1)];
            }

            // With no tier reached, grade 0 is shown, using the "jj_" number sprites.
            uint grade = ses != null ? ses.grade : 0;
            UpdatePowerInfo();
            sp_num.text = VoUtils.ConvertToColorStr((grade).ToString(), "jj_") ;
            

            // 下个阶数
            ses = StrengthenMode.Instance.EnhanceSuitList.Find(o => o.lvl > strenSum);
            // A next tier shows "sum/next threshold". Without one, only the sum is shown.
            if (ses != null )
            {
                lab_level.text = "[eccb9e]强化总等级: " + strenSum+"/" + ses.lvl ;
            }
            else
                lab_level.text = "[eccb9e]强化总等级: " + strenSum;
        }

        /// <summary>
        /// Shows the combat power value from StrengthenMode.
        /// </summary>
        private void UpdatePowerInfo()
        {
			lab_name.text = StrengthenMode.Instance.GetZhanLi().ToString();
        }

        /// <summary>
        /// Refreshes the JinJie button and rewrites one slot, found by its position key.
        /// </summary>
        public void UpdateOneEquipInfo(PEquipPos info, AlchemyType type)
        {
            UpdateJinJieBtn();
            PGoods icon = null;
            m_equipPartListDic[info.pos].SetInfo(info, type, icon);
        }
		/// <summary>
		/// Fills the slots from the role's current equipment on open, then refreshes tips and
		/// power, and adds the power effect.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
            UpdateItemInfo(Singleton<RoleMode>.Instance.equipPos, AlchemyType.Strengthen);
            SimpleEquipList.Instance.UpdateUpTip();
            AlchemyView.Instance.canAdd = true;
            UpdatePowerInfo();
            LoadEffect();
		}

        /// <summary>
        /// Bag and mall changes both go to updateItem. Strengthen results go to DataUpdateStreng.
        /// CancelUpdateHandler removes the same three handlers.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
			GoodsMode.Instance.dataUpdated += updateItem;
            StrengthenMode.Instance.dataUpdatedWithParam += DataUpdateStreng;
			Singleton<MallMode>.Instance.dataUpdated += updateItem;
        }

        public override void CancelUpdateHandler()
        {
			GoodsMode.Instance.dataUpdated -= updateItem;
            StrengthenMode.Instance.dataUpdatedWithParam -= DataUpdateStreng;
			Singleton<MallMode>.Instance.dataUpdated -= updateItem;
        }
        /// <summary>
        /// Acts only on the goods-info code, and then only the cost labels are refreshed.
        /// </summary>
        private void updateItem(object sender, int code)
        {
            if (code == MallMode.Instance.UPDATE_GOODSINFO)
            {
                UpdateBagInfo();
            }
        }
        /// <summary>
        /// Closes SimpleEquipList before the base cleanup.
        /// </summary>
        public override void Clear()
        {
            SimpleEquipList.Instance.CloseView();
            base.Clear();
        }
        public override void OpenView()
        {
            base.OpenView();
        }
    }
}
