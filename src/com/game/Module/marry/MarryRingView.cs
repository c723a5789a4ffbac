/*
 * Drives the wedding-ring upgrade panel, which shows the ring's attributes, skills, experience bar
 * and three upgrade materials. HandleAfterOpenView resolves the current ring row (ringNow) from
 * MarryMode's ring level, sets the default material (curItem) and calls RingNow, which fills every
 * section. RingNow runs RingAttr, UpdateSkill and ZfValue, and ZfValue ends by calling
 * UpdateGoodsNum. Selecting a material slot changes curItem and re-runs RingAttr, so the green
 * bonus figures preview that item. The advance buttons send curItem to the server, and MarryMode
 * code 10 or a GoodsMode goods update refreshes the view.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.game.module.map;
using com.game.module.effect;
using com.game.consts;
using com.game.utils;
using com.game.Public.UICommon;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Role.Goods;
using PCustomDataType;

namespace com.game.module.marry
{
	/// <summary>
	/// Only one instance exists, reached through BaseView&lt;MarryRingView&gt;; isDestroy returns
	/// false.
	/// </summary>
	internal class MarryRingView : BaseView<MarryRingView>
	{
		public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }

		public override int panelID { get { return 324; } }

		public override bool isDestroy { get { return false; } }

		/// <summary>
		/// Caches every widget once. Later methods assume these references and lists are already
		/// filled.
		/// </summary>
		protected override void Init()
		{   
            this.ringinfo = Singleton<MarryMode>.Instance.ringInfo;

            this.go_jinjie = this.FindChild("new/attr/advance/jinjie");
            this.ringListGo = this.FindChild("list");
            this.sp_ring = this.FindInChild<UISprite>("left/icon");
            this.go_skillBackground = this.FindChild("new/attr/Sprite");
            this.gridItemBase = this.FindChild("list/ScrollView/Grid/1");
            this.equipgrid = this.FindInChild<UIGrid>("left/equip/Grid");
            this.ringName = this.FindInChild<UILabel>("left/name/name");
            this.zhanlivalue = this.FindInChild<UILabel>("left/zhanlisprite/zhanli");
            this.zhanlivalue.text = string.Empty;

            this.attrgrid = this.FindInChild<UIGrid>("new/attr/advance/attr");
            this.valuetext = this.FindInChild<UILabel>("new/attr/advance/Label");
            this.valuetext.text = string.Empty;
            this.slider = this.FindInChild<UISlider>("new/attr/advance/zhi");
            this.lvl = this.FindInChild<UILabel>("new/attr/advance/zhi/lvl");
            this.txt = this.FindInChild<UILabel>("new/attr/advance/zhi/txt");
            this.up_hhhd = this.FindInChild<UISprite>("new/attr/advance/btn_up/tips");
            this.none = this.FindChild("new/none");
            // This assigns a fixed caption to the max-level panel's label.
            this.none.FindInChild<UILabel>("label").text = "骑术等级达到最高级";

            // btn_use and btn_oneKey send the same request with whichever material is currently
            // selected in curItem.
            this.FindInChild<Button>("new/attr/advance/jinjie/btn_use").onClick = delegate(GameObject o)
            {
                Singleton<MarryControl>.Instance.Request_152_27(curItem);
            };

            this.FindInChild<Button>("new/attr/advance/jinjie/btn_oneKey").onClick = delegate(GameObject o)
            {
                Singleton<MarryControl>.Instance.Request_152_27(curItem);
            };

            // attrgridsprites is created empty here and nothing in this class adds to it, so the
            // loops over it in RingNow and CloseView do nothing.
            this.attrnames = new List<UILabel>();
            this.attrgridattrs = new List<UILabel>();
            this.attrgridsprites = new List<UISprite>();
            this.attrgridadds = new List<UILabel>();

            // Each child row of the attribute grid supplies a name, num and add label. They are
            // stored in child order, so RingAttr's row index `length` addresses them and the child
            // count caps how many attribute rows can be shown.
            for (int i = 0; i < this.attrgrid.transform.childCount; i++)
            {
                Transform transform = this.attrgrid.transform.GetChild(i);
                this.attrnames.Add(transform.gameObject.FindInChild<UILabel>("name"));
                UILabel cmp = transform.gameObject.FindInChild<UILabel>("num");
                cmp.text = string.Empty;
                this.attrgridattrs.Add(cmp);

                UILabel cmp2 = transform.gameObject.FindInChild<UILabel>("add");
                cmp2.text = string.Empty;
                this.attrgridadds.Add(cmp2);

            }

            this.skillGrid = this.FindInChild<UIGrid>("skill");
            this.skillItem = this.FindChild("skill");

            // The three material slots are children named "0", "1" and "2". UpdateGoodsNum indexes
            // goods and ringNow.goods with the same slot number.
            for (int i = 0; i < 3; i++)
            {
                this.goods[i] = this.FindChild("new/attr/advance/jinjie/" + i);
            }

            this.go_get = this.FindChild("getSkill");
            this.go_get.SetActive(false);

            this.FindInChild<Button>("getSkill/btn_close").onClick = delegate(GameObject o)
            {
                this.go_get.SetActive(false);
            };

            this.gri_getSkill = this.FindInChild<UIGrid>("getSkill/grid");


            // Skill tip popup; UpdateSkill opens it and UpdateSkillTips fills it.
            this.go_tips = this.FindChild("tips");

            this.lab_skillLvl = this.FindInChild<UILabel>("tips/lvl");
            this.lab_skillNextLvl = this.FindInChild<UILabel>("tips/nextLvl");
            this.lab_skillName = this.FindInChild<UILabel>("tips/name");
            this.lab_desc = this.FindInChild<UILabel>("tips/tips");
            this.lab_nextDesc = this.FindInChild<UILabel>("tips/tipsNext");
            this.FindInChild<Button>("tips/close").onClick = delegate(GameObject o)
            {
                this.go_tips.SetActive(false);
            };

            this.icon_skillIcon = this.FindInChild<UISprite>("tips/icon");
        }

        /// <summary>
        /// Lists the skills gained by the latest level-up. It compares the current level's
        /// SysLoveRingVo skills with the previous level's skills and collects the IDs that are only
        /// in the current one.
        /// </summary>
        void ShowGetSkill()
        {
            SysLoveRingVo now = BaseDataMgr.instance.GetDataById<SysLoveRingVo>(Singleton<MarryMode>.Instance.ringInfo.level);
            SysLoveRingVo last = BaseDataMgr.instance.GetDataById<SysLoveRingVo>((uint)(Singleton<MarryMode>.Instance.ringInfo.level - 1));
            List<uint> skillID = new List<uint>();

            // Example: now.skill {5,6,7} and last.skill {5,6} give skillID {7}.
            for (int i = 0; i < now.skill.Length; i++)
            {
                bool isHas = false;
                for (int j = 0; j < last.skill.Length; j++)
                {
                    if (last.skill[j] == now.skill[i])
                    {
                        isHas = true;
                    }
                }
                if (!isHas)
                {
                    skillID.Add(now.skill[i]);
                }
            }

            // The popup opens only when at least one new skill exists. VoUtils.GetGameObjList
            // supplies one grid entry per new skill.
            if (skillID.Count > 0)
            {
                this.go_get.SetActive(true);

                List<GameObject> goList = VoUtils.GetGameObjList(this.gri_getSkill, skillID.Count);
                for (int i = 0; i < goList.Count; i++)
                {
                    SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillID[i]);
                    goList[i].FindInChild<UISprite>("icon").SetSkillIcon(vo.icon);
                    goList[i].FindInChild<UISprite>(null).SetBg(vo.color);
                    goList[i].FindInChild<UILabel>("name").text = vo.name;
                }
                this.gri_getSkill.Reposition();
            }
            
        }

        /// <summary>
        /// The existing comment covers the fallback: when the ring level matches no row, the
        /// level-1 row is shown.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            this.ringinfo = Singleton<MarryMode>.Instance.ringInfo;

            ringNow = Singleton<MarryMode>.Instance.ringDic.Find(o => o.lvl == this.ringinfo.level);
            //if never jinjie , open is no level
            if (ringNow == null)
            {
                ringNow = Singleton<MarryMode>.Instance.ringDic.Find(o => o.lvl == 1);
            }
            // The first material of the ring row is the default selection. RingAttr reads curItem,
            // so curItem must be set before RingNow runs.
            this.curItem = ringNow.goods[0][0];

            // SetEffect is guarded, so reopening the view reuses the effect that was already
            // created.
            SetEffect();

            this.RingNow();
        }

        void SetEffect()
        {
            // Because the effect is assigned in an asynchronous callback, a second call before
            // that callback runs would pass this check.
            if (this.effect)
            {
                return;
            }
            // Once loaded, the effect is set to loop, moved to the TopUI layer and parented at the
            // ring icon's origin with unit scale, so it follows the icon.
            EffectMgr.Instance.CreateMainEffect("10044", Vector3.zero, false, null,
             false, 0f, 0f, delegate(GameObject o)
             {
                 if (null != o)
                 {
                     effect = o;
                     effect.GetComponent<EffectControler>().SetLoop(true);
                     NGUITools.SetLayer(o, UnityEngine.LayerMask.NameToLayer("TopUI"));
                     o.transform.parent = sp_ring.transform;
                     o.transform.localPosition = new Vector3(0, 0, 0);
                     o.transform.localScale = Vector3.one;
                 }
             }, false, true, Priority.sceneEff);
        }

        /// <summary>
        /// Both models feed DataUpdated; CancelUpdateHandler removes the same two subscriptions.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated; //注册
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated; //取消
        }

        /// <summary>
        /// Fills the skill tip for one skill and, when skillVo.next resolves to a SysSkillBaseVo,
        /// for its next level. When it does not resolve, the next-level lines are cleared.
        /// </summary>
        void UpdateSkillTips(SysSkillBaseVo skillVo)
        {
            this.lab_skillLvl.text = "LV." + skillVo.skill_lvl;
            this.lab_desc.text = skillVo.desc;
            this.lab_skillName.text = ColorUtils.GetEquipColor(skillVo.color, skillVo.name);
            this.lab_skillNextLvl = this.FindInChild<UILabel>("tips/nextLvl");
            this.icon_skillIcon.SetSkillIcon(skillVo.icon);
            SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)skillVo.next);
            if (vo != null)
            {
                // Shows the next skill level and the unlock level taken from vo.lvl.
                this.lab_skillNextLvl.text = string.Format("LV.{0}（骑术{1}级解锁）", vo.skill_lvl, vo.lvl);
                this.lab_nextDesc.text = vo.desc;
            }
            else
            {
                this.lab_skillNextLvl.text = string.Empty;
                this.lab_nextDesc.text = string.Empty;
            }
        }

        /// <summary>
        /// MarryMode code 10 re-resolves ringNow from the new ring level and rebuilds the whole
        /// panel. curItem is not reset, so the selected material stays selected. A GoodsMode
        /// UPDATE_GOODS event only refreshes the material counts.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<MarryMode>.Instance)
            {
                if (code == 10)
                {
                    this.ringinfo = Singleton<MarryMode>.Instance.ringInfo;
                    ringNow = Singleton<MarryMode>.Instance.ringDic.Find(o => o.lvl == this.ringinfo.level);
                    if (ringNow == null)
                    {
                        ringNow = Singleton<MarryMode>.Instance.ringDic.Find(o => o.lvl == 1);
                    }
                    RingNow();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    UpdateGoodsNum();
                }
            }
        }

        void OnStateChange(bool b)
        {
            none.SetActive(ringinfo.level == 20);
        }

        /// <summary>
        /// Refreshes all three material slots from the current ringNow.
        /// </summary>
        void UpdateGoodsNum()
        {
            for (int i = 0; i < 3; i++)
            {
                SetGoods(goods[i], i);
            }
        }

        /// <summary>
        /// Binds slot i to the first item ID of ringNow.goods[i] and shows its bag count, icon and
        /// quality frame.
        /// </summary>
        void SetGoods(GameObject item, int i)
        {
            uint num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(ringNow.goods[i][0]);
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(ringNow.goods[i][0]);

            if (num <= 0)
            {
                item.FindInChild<UILabel>("num").text = ColorConst.WhiteText(num.ToString());
            }
            else
            {
                item.FindInChild<UILabel>("num").text = ColorConst.WhiteText(num.ToString());
            }
            int index = i;
            // The "jia" sprite shows only when the player has none of the item. Clicking it opens
            // the guide for getting that item.
            item.FindInChild<UISprite>("jia").SetActive(Singleton<GoodsMode>.Instance.getGoodsCountInBag(ringNow.goods[i][0]) == 0);
            item.FindInChild<UISprite>("icon").SetItemIcon(vo.icon);
            item.FindInChild<UISprite>("bg").spriteName = UIUtils.getItemFrameBorder(vo.color);
            // The hhhd marker needs at least one item in the bag and a ring below max level, where
            // max level equals ringDic.Count.
            item.FindChild("hhhd").SetActive(num > 0 && ringinfo.level != Singleton<MarryMode>.Instance.ringDic.Count);
            // The click and toggle delegates read ringNow when they fire, so after a level change
            // they use the new ring's materials.
            item.FindInChild<UIWidgetContainer>("jia").onClick = delegate(GameObject o) {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(ringNow.goods[index][0]);
            };
            // RingAttr runs on every toggle change, but curItem changes only when a slot becomes
            // selected.
            item.FindInChild<UIToggle>(null).onStateChange = delegate(bool o)
            {
                if (o)
                {
                    this.curItem = ringNow.goods[index][0];
                }
                RingAttr();
            };
        }

        /// <summary>
        /// Draws the skill row with ringDic treated as ordered by level, so entry lvl-1 is the
        /// current ring's row.
        /// </summary>
        void UpdateSkill()
        {
            SysLoveRingVo vo = Singleton<MarryMode>.Instance.ringDic[(int)ringNow.lvl - 1];
            // When that row lists fewer than four skills, the row at index 4 is displayed instead,
            // so skills not yet unlocked still appear.
            if (vo.skill.Length < 4)
            {
                vo = Singleton<MarryMode>.Instance.ringDic[4];
            }
            List<GameObject> goList = VoUtils.GetGameObjList(this.skillGrid, vo.skill.Length);
            for (int i = 0; i < goList.Count; i++)
            {
                SysSkillBaseVo skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(vo.skill[i]);
                goList[i].FindInChild<UISprite>("bg").spriteName = UIUtils.getItemFrameBorder(skill.color);
                goList[i].FindInChild<UISprite>("icon").SetSkillIcon(skill.icon);

                // A skill counts as owned only if the current ring row lists its ID. Owned skills
                // hide the level text and show a colored icon. Locked skills show their required
                // level and a gray icon.
                bool isHas = false;
                for (int j = 0; j < ringNow.skill.Length; j++)
                {
                    if (ringNow.skill[j] == (uint)skill.id)
                    {
                        isHas = true;
                        break;
                    }
                }
                if(isHas)
                {
                    goList[i].FindInChild<UILabel>("lvl").text = string.Empty;
                }
                else
                {
                    goList[i].FindInChild<UILabel>("lvl").text = skill.lvl + "级";
                }
                goList[i].FindInChild<UISprite>("icon").IsGray = !isHas;
                // Each entry captures its own skill, so clicking it opens the tip popup for that
                // skill.
                goList[i].FindInChild<UIWidgetContainer>(null).onClick = delegate(GameObject o)
                {
                    this.go_tips.SetActive(true);
                    UpdateSkillTips(skill);
                };
            }
        }

		/// <summary>
		/// Rebuilds the panel for ringNow. At max level (ringinfo.level == ringDic.Count) the
		/// advance section is hidden and the "none" panel is shown instead.
		/// </summary>
		void RingNow()
		{
            ringinfo = Singleton<MarryMode>.Instance.ringInfo;

            this.ringName.text = ringNow.name;

            this.sp_ring.SetItemIcon(ringNow.icon);

            this.go_jinjie.SetActive(!(ringinfo.level == Singleton<MarryMode>.Instance.ringDic.Count));
            this.none.SetActive(ringinfo.level == Singleton<MarryMode>.Instance.ringDic.Count);

            // RingAttr must run before ZfValue, because ZfValue ends in UpdateGoodsNum, which
            // rebinds the material toggles that call RingAttr again.
            this.RingAttr();
            foreach (var sprite in attrgridsprites)
            {
                sprite.SetActive(false);
            }
            this.jinjiechenggong = ringinfo.level;
            UpdateSkill();
            ZfValue();
		}


		/// <summary>
		/// Fills the attribute rows. listPre holds the totals from MarryMode.AllAttr, and listNow
		/// holds the key/value pairs parsed from the selected material's attr string. Each total
		/// gets a green "(+x)" when the material also gives that key.
		/// </summary>
		void RingAttr()
		{
            Dictionary<PropertyConst, int> dic = Singleton<MarryMode>.Instance.AllAttr();
		    List<PKeyValue> listPre = new List<PKeyValue>();

			int length = 0;
            foreach (var pair in dic)
            {
                PKeyValue pvalue = new PKeyValue();
                pvalue.key = (uint)pair.Key;
                pvalue.val = (uint)pair.Value;
                listPre.Add(pvalue);
                length++;
            }

            // The attr string is parsed into [key, value] pairs. listNow is built in the same
            // order, so arrAttr[j] and listNow[j] describe the same pair.
            int[][] arrAttr = StringUtils.GetArrayStringToInt2(BaseDataMgr.instance.GetDataById<SysItemVo>(curItem).attr);
            List<PKeyValue> listNow = new List<PKeyValue>();

            for (int i = 0; i < arrAttr.Length; i++)
            {
                PKeyValue vo = new PKeyValue();
                vo.key = (uint)arrAttr[i][0];
                vo.val = (uint)arrAttr[i][1];
                listNow.Add(vo);
            }

            // At max level listNow is emptied, so no bonus column is shown.
            if (ringinfo.level == Singleton<MarryMode>.Instance.ringDic.Count)
            {
                listNow.Clear();
            }
            length = 0;
			bool isPre = false;
			for (int i = 0; i < listPre.Count; i++)
			{
				if (i >= listPre.Count)
				{
					break;
				}
                // A special property takes up two consecutive listPre entries but fills one row,
                // which is why i is advanced an extra step. Without a material match, the row
                // reads as a range, e.g. values 100 and 150 give "100-150".
                if (PlayerConst.IsSpecialPro(listPre[i].key))
				{
					this.attrnames[length].text = PlayerConst.getPropertyNameById((PropertyConst)listPre[i].key, true) + "：";
                    // When a match is found, i and length both advance, so the paired entry is
                    // skipped and the next row is used.
                    for (int j = 0; j < listNow.Count; j++)
					{
						if ((uint)arrAttr[j][0] == listPre[i].key)
						{
                            attrgridattrs[length].text = PlayerConst.GetSpecialPropertyByList(listPre[i], listPre);
                            attrgridadds[length].text = ColorConst.Green1Text("(+" + PlayerConst.GetSpecialPropertyByList(listNow[j], listNow) + ")");
							i++;
							length++;
							isPre = true;
							break;
						}
					}
					if (isPre)
					{
						isPre = false;
						continue;
					}
					else
					{
                        attrgridattrs[length].text = listPre[i].val + "-" + listPre[i + 1].val;
                        attrgridadds[length].text = string.Empty;
						i++;
						length++;
					}
				}
				else
				{
                    // A normal property fills one row. Percent-type keys are formatted by
                    // VoUtils.GetAttr, other keys as plain integers. Example: total 500 with
                    // material pair [key,20] shows "500" and "[129F31](+20)".
                    this.attrnames[length].text = PlayerConst.getPropertyNameById((PropertyConst)listPre[i].key, false) + "：";
                    for (int j = 0; j < listNow.Count; j++)
					{
						if ((uint)arrAttr[j][0] == listPre[i].key)
						{
							if (VoUtils.IsPercent((PropertyConst)listPre[i].key))
							{
                                attrgridattrs[length].text = VoUtils.GetAttr(listPre[i].val);
                                attrgridadds[length].text = "[129F31](+" + VoUtils.GetAttr((ulong)arrAttr[j][1]) + ")";
							}
							else
							{
                                attrgridattrs[length].text = listPre[i].val.ToString();
                                attrgridadds[length].text = "[129F31](+" + arrAttr[j][1] + ")";
							}
							length++;
							isPre = true;
							break;
						}
					}
					if (isPre)
					{
						isPre = false;
						continue;
					}
					if (VoUtils.IsPercent((PropertyConst)listPre[i].key))
					{
                        attrgridattrs[length].text = VoUtils.GetAttr(listPre[i].val);
                        attrgridadds[length].text = string.Empty;
					}
					else
					{
                        attrgridattrs[length].text = listPre[i].val.ToString();
                        attrgridadds[length].text = string.Empty;
					}
					length++;
				}
			}
			// Rows past the last filled index get their name label cleared. Their num and add
			// labels keep whatever text they already had.
			for (int i = 0; i < this.attrnames.Count; i++)
			{
                if (i >= length)
                {
                    attrnames[i].text = string.Empty;
                    continue;
                }
			}

            // Combat power is computed from the totals only, using the player's job attack type
            // and level, and then truncated to an int.
            double value = GoodsConst.CalcFightPoint(dic, VoUtils.getAttType(MeVo.instance.job), MeVo.instance.Level, true);
            this.zhanlivalue.text = ((int)value).ToString();

		}

		/// <summary>
		/// Sets the experience bar relative to the current level's threshold. Example: ringNow.exp
		/// 100, next level exp 300 and ring exp 160 give a fill of 60/200 = 0.3 and the text
		/// "60/200".
		/// </summary>
		void ZfValue()
		{
            // When there is no SysLoveRingVo for the next level, the bar is shown full and marked
            // MAX.
            SysLoveRingVo vo = BaseDataMgr.instance.GetDataById<SysLoveRingVo>(ringNow.lvl + 1);
            if (vo != null)
            {
                this.slider.value = (this.ringinfo.exp - ringNow.exp) / (float)(vo.exp - ringNow.exp);
                this.lvl.text = "LV." + ringNow.lvl;
                this.txt.text = (this.ringinfo.exp - ringNow.exp) + "/" + (vo.exp - ringNow.exp);
            }
            else
            {
                this.slider.value = 1;
                this.lvl.text = "MAX";
                this.txt.text = string.Empty;
            }

            // Material slots are refreshed at the end of every full rebuild.
            UpdateGoodsNum();
            
        }

        /// <summary>
        /// Hides the entries of attrgridsprites before the base class closes the view.
        /// </summary>
        public override void CloseView()
        {
            if (attrgridsprites != null)
            foreach (var sprite in attrgridsprites)
            {
                sprite.SetActive(false);
            }
            base.CloseView();
        }

        public uint curSeclectGoodsId;

        private int ringindex;

        private UIGrid equipgrid;
        private GameObject gridItemBase;
        private GameObject ringListGo;
        private GameObject noneObj;

        UILabel ringName;
        UILabel zhanlivalue;
        UILabel valuetext;
        UILabel txt;
        UILabel lvl;
        UIGrid attrgrid;
        UISlider slider;
        /// <summary>
        /// Server-side ring state: level and exp. It is re-read from MarryMode on open, on update
        /// and in RingNow.
        /// </summary>
        PWeddingRing ringinfo = new PWeddingRing();
        GameObject none;

        UILabel[] useLabel = new UILabel[3];

        /// <summary>
        /// The three material slot objects, filled in Init.
        /// </summary>
        GameObject[] goods = new GameObject[3];

        GameObject go_get;
        UISprite up_hhhd;

        UISprite sp_ring;
        UIGrid skillGrid;
        UIGrid gri_getSkill;
        GameObject skillItem;

        GameObject go_skillBackground;

        /// <summary>
        /// Item ID sent by the advance buttons and used by RingAttr for the bonus preview.
        /// </summary>
        uint curItem;

        GameObject go_jinjie;

        GameObject m_hhhd_0;
        GameObject m_hhhd_1;
        GameObject m_hhhd_2;

        GameObject go_tips;
        Button btn_closeTips;

        uint clickSkill;

        UILabel lab_skillLvl;
        UILabel lab_skillNextLvl;
        UILabel lab_desc;
        UILabel lab_nextDesc;
        UILabel lab_skillName;
        UISprite icon_skillIcon;
        UISprite icon_skillBg;

        /// <summary>
        /// These parallel lists hold one entry per attribute grid row, indexed by the same row
        /// number.
        /// </summary>
        List<UILabel> attrnames;
        List<UILabel> attrgridattrs;
        List<UISprite> attrgridsprites;
        List<UILabel> attrgridadds;

        /// <summary>
        /// The ring effect instance. It is kept across openings because the view is not destroyed.
        /// </summary>
        GameObject effect;

		private int jinjiechenggong;

        private int oldStar;

        /// <summary>
        /// Ring row for the current level, or the level-1 row when none matches.
        /// </summary>
        private SysLoveRingVo ringNow;
	}
}
