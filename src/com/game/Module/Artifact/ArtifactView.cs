/*
 * Shows one talent type at a time, picked from the toggle list that BloodMode supplies. The left
 * node lists that talent's level, attributes, cost materials and exp bar and offers a level-up
 * button; a second node slides in over it to activate or learn one BloodSkillVo. Opening the view
 * asks BloodControl for talent info. The BloodMode, GoodsMode and RoleSkillModel events registered
 * here then drive every refresh: BloodMode code 6 builds the toggles and picks one, and that
 * toggle's OnChange sets selectedType and runs UpdateDetailedInfo. Shared state ties the steps
 * together: selectedType, lastTalentVo (the snapshot from the previous refresh, used to spot type
 * switches and level gains), and CurGoodsId/curType, which the cost grid sets and which OnLevelUp
 * and PreShowProgress read. A level-up request comes back as code 7 with isLevelUp true, which
 * animates the bar; OnPlayOver then plays an effect and redraws the preview bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.module.effect;
using Assets.Scripts.com.game.module.Blood;
using Assets.Scripts.com.game.Public;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.effect;
using com.game.utils;
using Assets.Scripts.com.game.utils;
using com.game.sound;
using com.game.Public.Message;
using com.game.vo;
using Assets.Scripts.com.game;
using com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.data;
namespace com.game.module.Artifact
{
    /// <summary>
    /// Exposed through Singleton&lt;ArtifactView&gt;.Instance, which OnClose uses to reach itself
    /// again.
    /// </summary>
    public class ArtifactView : BaseView<ArtifactView>
    {
        #region node1 中的属性
        UILabel lab_curLvl;
        UILabel lab_nextLvl;
        UILabel lab_tip;
        UILabel lab_name;
        UILabel lab_exp;
        UILabel lab_zhanli;
        UISprite sliderBg;
        UISprite sliderFor;
        SliderMove sliderMove;
        GameObject talentList;
        /// <summary>
        /// Filled by UpdateTalentInfo by list position, but UpdateTalentHhhd reads it as type/100 -
        /// 1. The two agree only while the talent types come back as 100, 200, 300… in that order.
        /// </summary>
        UIToggle[] tog_prop;
        UITexture frame;
        Button btn_levelUp;
        /// <summary>
        /// Child of the level-up button, shown when CanUpgradeTalent is true for selectedType; each
        /// toggle has its own child of the same name.
        /// </summary>
        GameObject hhhd;
        public override bool IsLazyUI
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 434;
            }
        }

        UIGrid grid1;
        UIGrid grid2;
        UIGrid skillGrid;
        UIGrid costGrid;
        GameObject go_skillTips;
        GameObject go_skill;
        GameObject costItemMode;
        GameObject FullTips;
        GameObject arrtsjiantou;



        #endregion
        /// <summary>
        /// Goods id of the material picked in the cost grid; 0 means none, and PreShowProgress then
        /// empties the preview bar. OnLevelUp sends this id with the upgrade request.
        /// </summary>
        uint CurGoodsId = 0;

        /// <summary>
        /// Instance of effect bundle 10457 under the zhanli node. It is loaded once per view and
        /// hidden while node2 animates in.
        /// </summary>
        GameObject Effect;
       
        /// <summary>
        /// Model for the selected talent, loaded from resource_id[0] under frame; it is destroyed
        /// and replaced when the selected talent's resource changes.
        /// </summary>
        GameObject EffectMode;
        Transform effectNode;
        /// <summary>
        /// Cached instances of effects 10490–10492, stored by SetEffect and reused by ShowEffect so
        /// each plays from one object.
        /// </summary>
        GameObject eff10490;
        GameObject eff10491;
        GameObject eff10492;

        /// <summary>
        /// Starts at 100; OnChange sets it to (toggle index + 1) * 100, so toggle "0" gives 100 and
        /// toggle "2" gives 300.
        /// </summary>
        uint selectedType = 100;

        GameObject node1;
        GameObject node2;
        TweenPosition tween;
        /// <summary>
        /// Node last shown, 1 or 2; it starts at 0, so the first animated OpenNode call always runs
        /// its tweens.
        /// </summary>
        int curShowType;
        protected override void Init()
        {
            
            node1 = FindChild("node1");
            node2 = FindChild("node2");
            lab_zhanli = NGUITools.FindInChild<UILabel>(node1, "zhanli/zhanli");
            effectNode = this.FindChild("effctNode").transform;
            skillGrid = this.FindInChild<UIGrid>("skillGrid");
            skillGrid.SetActive(false);
            frame = this.FindInChild<UITexture>("frame");
            tween = this.FindInChild<TweenPosition>("frame");
            tween.enabled = false;
            lab_name = this.FindInChild<UILabel>("name");
            // Sized once from the current talent type count, so a later growth in types would
            // overflow this array.
            tog_prop = new UIToggle[Singleton<BloodMode>.Instance.GetTalentTypes().Count];
            talentList = this.FindChild("prop/grid");
            grid1 = NGUITools.FindInChild<UIGrid>(node1, "arrs/grid1");
            grid2 = NGUITools.FindInChild<UIGrid>(node1, "arrs/grid2");
            arrtsjiantou = NGUITools.FindChild(node1, "arrs/jiantou");
            lab_curLvl = NGUITools.FindInChild<UILabel>(node1, "lvl/curlvl");
            lab_nextLvl = NGUITools.FindInChild<UILabel>(node1, "lvl/nextlvl");
            lab_tip = NGUITools.FindInChild<UILabel>(node1 , "tip");
            lab_exp = NGUITools.FindInChild<UILabel>(node1, "lvl/expSli/desc");
            sliderBg = NGUITools.FindInChild<UISprite>(node1, "lvl/expSli/forbg");
            sliderFor = NGUITools.FindInChild<UISprite>(node1, "lvl/expSli/for");
            // SliderMove is added at runtime to the foreground sprite; PlaySlider drives the
            // animated fill through it.
            sliderMove = sliderFor.gameObject.AddComponent<SliderMove>();
            btn_levelUp = NGUITools.FindInChild<Button>(node1, "levelUp");
            btn_levelUp.onClick = OnLevelUp;
            hhhd = btn_levelUp.FindChild("hhhd");
            hhhd.SetActive(false);
            go_skillTips = this.FindChild("tips");
            this.FindInChild<Button>("tips/close").onClick = (go) =>
            {
                go_skillTips.SetActive(false);
            };
            go_skill = this.FindChild("skill");
            go_skill.SetActive(false);

            costGrid = NGUITools.FindInChild<UIGrid>(node1, "cost");
            // Child "0" of the cost grid is both the first slot and the template UpdateCostInfo
            // clones for missing indices.
            costItemMode = NGUITools.FindChild(node1, "cost/0");

            FullTips = this.FindChild("Full");

            // Needs node2, so it must run after the FindChild calls above.
            InitNode2();
        }

        /// <summary>
        /// Skill shown in node2. It is null until OpenNode(2, …, data) and reset to null by
        /// OnClose; UpdateBloodSkill swaps it for the learned follow-up.
        /// </summary>
        private BloodSkillVo data;
        /// <param name="type">1,默认   2,详情</param>
        public void OpenNode(int type,bool isQuick = true,BloodSkillVo data = null)
        {
            // A panel alpha strictly between 0 and 1 means node2's fade is still running, so the
            // call is dropped instead of restarting the tween midway.
            float alpha = node2.GetComponent<UIPanel>().alpha;
            if (alpha != 1 && alpha != 0)
            {
                return;
            }
            // Assigned before the branch, so closing with null also stops UpdateBloodSkill from
            // refreshing node2.
            this.data = data;
            TweenPosition tween = node2.GetComponent<TweenPosition>();
            TweenAlpha alp = node2.GetComponent<TweenAlpha>();
            // Both tweens are stopped first, so the quick path leaves node2 in the plain active
            // state it is given, without a half-played animation.
            tween.enabled = alp.enabled = false;
            if (isQuick)
            {
                // Quick path: node2 is simply active for type 2 and hidden for type 1, and the
                // label effect is restored.
                ExtendUtils.SetActive_EX(node2, type == 2);
                curShowType = type;
                if (Effect != null)
                    Effect.SetActive(true);
            }
            else if(curShowType != type)
            {
                curShowType = type;
                bool isToOne = type == 1;
                ExtendUtils.SetActive_EX(node2, true);
                tween.Replay(isToOne);
                alp.Replay(isToOne);
                if (Effect != null)
                    Effect.SetActive(false);
            }

            // Only the detail node with a skill needs its widgets filled.
            if (type == 2 && data != null)
            {
                UpdateData();
            }

            
        }

        private GameObject activeGo;
        private GameObject studyGo;
        private GameObject way2;
        private GameObject propGo;
        private GameObject jiantou2;

        private UILabel skillName;
        private UILabel desc;
        private UILabel zhanli;
        private UISprite skillIcon;
        private Button btn;
        private Button btnClose;
        private UIGrid propGrid;
        private ItemContainer studyItem2;

        /// <summary>
        /// Caches node2 widgets once. studyItem2 is set up here so UpdateData reuses one container
        /// per refresh.
        /// </summary>
        private void InitNode2()
        {
            activeGo = node2.FindChild("active");
            studyGo = node2.FindChild("study");
            zhanli = node2.FindInChild<UILabel>("zhanli/value");
            skillName = node2.FindInChild<UILabel>("skillName");
            desc = node2.FindInChild<UILabel>("desc");
            way2 = studyGo.FindChild("way2");
            skillIcon = node2.FindInChild<UISprite>("icon");
            studyItem2 = way2.FindChild("item").AddMissingComponent<ItemContainer>().initContainer();
            propGo = node2.FindChild("prop");
            propGrid = propGo.FindInChild<UIGrid>("grid");
            jiantou2 = propGo.FindChild("jiantou");
            btn = node2.FindInChild<Button>("btn_use");
            btnClose = node2.FindInChild<Button>("btn_close");
            btn.onClick = OnStudy;
            btnClose.onClick = OnClose;

        }

        /// <summary>
        /// Animated return to node 1; passing null clears the shown skill.
        /// </summary>
        void OnClose(GameObject go)
        {
            Singleton<ArtifactView>.Instance.OpenNode(1, false, null);
        }

        /// <summary>
        /// Does nothing when the skill has no next id. Otherwise the talent level must reach the
        /// skill's lvl (skill lvl 3 with talent level 2 shows an error). Then the first consume
        /// entry [goodsId, count] must be in the bag, or the get-guide opens for that goods. An
        /// active skill learns its next id; an inactive one learns its own id, which activates it.
        /// </summary>
        void OnStudy(GameObject go)
        {
            if (data.skill.next != 0)
            {
                TalentVo curTalentVo = Singleton<BloodMode>.Instance.GetCurTalentVo(data.type);
                int lvl = data.skill.lvl;
                bool isEnough = lvl <= curTalentVo.talent.level;
                if (!isEnough)
                {
                    MessageManager.ShowError("神器等级不足");
                    return;
                }
                uint goodsId = data.skill.consume[0][0];
                uint have = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
                uint need = data.skill.consume[0][1];
                if (have < need)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
                    return;
                }
                if (data.isActive)
                    Singleton<RoleSkillViewControl>.Instance.LearnSkill((uint)data.skill.next, 0);
                else
                    Singleton<RoleSkillViewControl>.Instance.LearnSkill((uint)data.skill.id, 0);

            }
        }
        /// <summary>
        /// Fills node2 from data: the activate panel for an inactive skill and the study panel for
        /// an active one, then the attribute rows through UpdateProp.
        /// </summary>
        void UpdateData()
        {
            activeGo.SetActive(!data.isActive);
            studyGo.SetActive(data.isActive);
            SysSkillBaseVo vo = data.skill;
            skillIcon.SetSkillIcon(vo.icon);
            if (!data.isActive)//没激活
            {

                UILabel label1 = NGUITools.FindInChild<UILabel>(activeGo, "item1/label");
                UISprite sprite1 = NGUITools.FindInChild<UISprite>(activeGo, "item1/bg/background");
                int _lvl = data.skill.lvl;
                TalentVo cueVo = Singleton<BloodMode>.Instance.GetCurTalentVo(data.type);
                sprite1.spriteName = cueVo.talent.icon;
                sprite1.MakePixelPerfect();
                label1.text = string.Format("{0}\n{1}阶", cueVo.talent.name, data.skill.lvl);
                bool isActive1 = _lvl <= cueVo.talent.level;
                // Counts how many of the two activation conditions are met. For example, talent
                // level 4 against skill lvl 3 with 5 of 10 goods owned gives 1, so the name stays
                // marked red.
                int need = 0;
                label1.color = isActive1 ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;
                if (isActive1)
                {
                    need++;
                }

                ItemContainer item2 = activeGo.FindChild("item2").AddMissingComponent<ItemContainer>().initContainer();
                uint goodsId = data.skill.consume[0][0];
                uint count = data.skill.consume[0][1];
                item2.setGoods(goodsId);
                item2.updateGoodsSprite();
                uint ownCnt = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
                UILabel numLabel = item2.FindInChild<UILabel>("num");
                numLabel.text = string.Format("{0}/{1}", ownCnt, count);
                // Reuses isActive1 for the second condition: the owned count must reach the
                // consume count.
                isActive1 = count <= ownCnt;
                numLabel.color = isActive1 ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;
                if (isActive1)
                {
                    need++;
                }
                NGUITools.FindInChild<UILabel>(activeGo, "label").text = "激活要求";

                // Both conditions met, the talent level and the goods count, so the name is marked
                // as ready to activate.
                if(need ==2)
                {
                    skillName.text = string.Format("[FFE400]{0}  {1}", vo.name, ColorConst.GreenText("(可激活)"));
                }
                else
                    skillName.text = string.Format("[FFE400]{0}  {1}", vo.name, ColorConst.RedText("(未激活)"));
                btn.label.text = "激活";
                desc.text = vo.desc1;
            }
            else
            {
                UILabel label1 = NGUITools.FindInChild<UILabel>(activeGo, "item1/label");
                UISprite sprite1 = NGUITools.FindInChild<UISprite>(activeGo, "item1/bg/background");
                skillName.text = string.Format("[FFE400]{0}", vo.name);
                btn.label.text = "学习";
                way2.SetActive(true);
                int _lvl = data.skill.lvl;
                TalentVo cueVo = Singleton<BloodMode>.Instance.GetCurTalentVo(data.type);
                sprite1.spriteName = cueVo.talent.icon;           
                // talent.pos holds at least two values, used as the x and y of the sprite.
                sprite1.transform.localPosition = new Vector3(cueVo.talent.pos[0],cueVo.talent.pos[1]);
                sprite1.MakePixelPerfect();
                label1.text = string.Format("{0}\n{1}阶", cueVo.talent.name, data.skill.lvl);
               
                uint goodsId = data.skill.consume[0][0];
                uint count = data.skill.consume[0][1];
                studyItem2.setGoods(goodsId);
                studyItem2.updateGoodsSprite();
                uint ownCnt = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
                UILabel numLabel = studyItem2.FindInChild<UILabel>("num");
                numLabel.text = string.Format("{0}/{1}", ownCnt, count);
                // The counter turns green once the owned count reaches the required count,
                // matching the stock check OnStudy makes before learning.
                numLabel.color = ownCnt >= count ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;
                desc.text = vo.desc;
            }
            UpdateProp();
            
        }

        /// <summary>
        /// One row per [attrId, amount] entry of the skill's value table. The button is disabled
        /// when no next skill exists, whether or not the skill is active.
        /// </summary>
        void UpdateProp()
        {
            uint[][] val = data.skill.value;
            SysSkillBaseVo nextvo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)data.skill.next);
            int len = val.Length;
            List<GameObject> gos = propGrid.GetGameObjList(len);
            if (nextvo == null)
                btn.isEnabled = false;
            else
                btn.isEnabled = true;
            for (int i = 0; i < len; i++)
            {
                GameObject go = gos[i];
                // An inactive skill shows 0 as current and its own amount as the value to gain.
                if (!data.isActive)
                {
                    UpdateAttr(go,val[i][0], 0,val[i][1]);
                }
                else if (nextvo == null)
                {
                    // Maximum level: value2 gets fixed text, and passing 0 as val2 keeps
                    // UpdateAttr from overwriting it.
                    go.FindInChild<UILabel>("value2").text = "已最大";
                    UpdateAttr(go,val[i][0],val[i][1],0);
                }
                else
                {
                    // Upgrade preview: the attribute id comes from the next skill, with the
                    // current and next amounts side by side. This needs nextvo.value to have at
                    // least as many rows as val.
                    UpdateAttr(go, nextvo.value[i][0],val[i][1], nextvo.value[i][1]);
                }

            }
            // The figure is computed from the current skill's values even while it is inactive.
            zhanli.text = GoodsConst.CalcFightPointByArr(val).ToString();

            propGrid.Reposition();
        }

        /// <summary>
        /// Writes one attribute row. A val2 of 0 leaves the value2 label as it was, which is what
        /// lets the text set in UpdateProp survive.
        /// </summary>
        void UpdateAttr(GameObject item,uint prop,uint val,uint val2)
        {
            item.FindInChild<UILabel>("name").text = VoUtils.GetRoleAttr((int)prop) + "：";
            item.FindInChild<UILabel>("value").text = VoUtils.GetAttr(val, prop);
            if (val2 != 0)
                item.FindInChild<UILabel>("value2").text = VoUtils.GetAttr(val2, prop);
        }

        /// <summary>
        /// Goods id passed to OpenView(uint). On the first toggle setup it preselects the talent
        /// whose materials include it; it is cleared once matched and again on close.
        /// </summary>
        uint goodsid;

        public void OpenView(uint goodsid)
        {
            this.goodsid = goodsid;
            this.OpenView();
        }

        /// <summary>
        /// Runs on every open: hides leftover effects, shows node 1 at once, and loads the label
        /// effect only if none exists yet.
        /// </summary>
        protected override void HandleAfterOpenView()
        {

            HideAllEffect();
            OpenNode(1, true);
            if (!Effect)
            {
                 AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/10457.assetbundle",
                       (obj) =>
                       {
                        if (obj != null)
                        {
                            obj.name = "effect";
                            Effect = NGUITools.AddChild(NGUITools.FindChild(node1, "zhanli"), obj);
                            EffectDepth effectDepth = NGUITools.AddMissingComponent<EffectDepth>(Effect);
                            effectDepth.AddLayer(lab_zhanli, "NGUI");
                        }
                 
                     });
             
            }

            // Talent data arrives later as BloodMode events (codes 6–8, 12) handled in DataUpdate.
            Singleton<BloodControl>.Instance.SendTalentInfo();
        
            // On a reopen the previous snapshot is drawn right away, before the server reply
            // replaces it.
            if (lastTalentVo != null)
            {
                UpdateCostInfo(lastTalentVo);
                UpdateDetailedInfo();
            }
            // Delayed so the preview runs after the cost grid has picked CurGoodsId.
            vp_Timer.In(0.2f, PreShowProgress);
        }

        protected override void HandleBeforeCloseView()
        {
            goodsid = 0;
            base.HandleBeforeCloseView();
        }

        /// <summary>
        /// Must be paired with CancelUpdateHandler, which removes the same three handlers.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<BloodMode>.Instance.dataUpdated += DataUpdate;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdate;
            Singleton<RoleSkillModel>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BloodMode>.Instance.dataUpdated -= DataUpdate;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdate;
            Singleton<RoleSkillModel>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// Any skill-model change can alter skill state and upgrade markers, so all three are
        /// refreshed.
        /// </summary>
        void DataUpdatedWithParam(object sender, int code, object pram)
        {
            UpdateSkillGrid();
            UpdateTalentHhhd();
            UpdateBloodSkill();
        }

        /// <summary>
        /// Looks the shown skill up again by subtype. When it was active, the learned next id
        /// becomes the new data; otherwise its own id is reread with its new state. A null result
        /// leaves node2 as it was.
        /// </summary>
        void UpdateBloodSkill()
        {
            if(data != null)
            {
                BloodSkillVo vo = Singleton<BloodMode>.Instance.GetBloodSkillVo((uint)data.skill.subtype,(uint)(data.isActive ? data.skill.next : data.skill.id));
                if(vo != null)
                {
                    this.data = vo;
                    UpdateData();
                }
            }
        }
        /// <summary>
        /// Only BloodMode codes 6, 7, 8 and 12 and GoodsMode's UPDATE_GOODS are acted on; any other
        /// code is ignored.
        /// </summary>
        void DataUpdate(object sender, int code)
        {
            if (sender == Singleton<BloodMode>.Instance)
            {
                switch (code)
                {
                    case 6:
                        // Code 6 builds the toggle list, then UpdateTalentHhhd(0, true) turns one
                        // toggle on, which fires OnChange and the first detail refresh.
                        UpdateTalentInfo();
                        hhhd.SetActive(Singleton<BloodMode>.Instance.CanUpgradeTalent((int)selectedType));
                        UpdateTalentHhhd(0, true);
                        break;
                    case 7:
                        UpdateTalentInfo();
                        // Code 7 refreshes with isLevelUp true, so the grade text is delayed, the
                        // bar animates and the effects for a level gain may play.
                        UpdateDetailedInfo(true);
                        UpdateTip();
                        UpdateTalentHhhd(selectedType, false);
                        hhhd.SetActive(Singleton<BloodMode>.Instance.CanUpgradeTalent((int)selectedType));
                        break;
                    case 8:
                        // Code 8 redraws only the cost grid, for the selected type's next level.
                        TalentVo nextTalentVo = Singleton<BloodMode>.Instance.GetNextTalentVo(selectedType);
                        UpdateCostInfo(nextTalentVo);
                        UpdateTalentHhhd();
                        break;
                    case 12:
                        UpdateSkillGrid();
                        UpdateTalentHhhd();
                        break;
                }
            
            }
            else if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                // A bag change only updates counts and the selection in the cost grid, using the
                // last drawn talent.
                UpdateCostInfo(lastTalentVo);

            }

        }

        /// <summary>
        /// Plays the model's opening clip, then queues its idle clip; clip names are built from
        /// curEffectMode plus a suffix.
        /// </summary>
        void PlayOpenEffect(Animation ani)
        {
            if (EffectMode)
            { 
                ani.Play(curEffectMode + "_backup02");
                ani.PlayQueued(curEffectMode + "_backup03");
            }
        }

        /// <summary>
        /// Three states: a locked talent shows the blood level needed to unlock it; a full one
        /// shows no text; one whose next level needs a higher blood level shows that level;
        /// otherwise the tip is hidden.
        /// </summary>
        void UpdateTip()
        {
            TalentVo curTalentVo = Singleton<BloodMode>.Instance.GetCurTalentVo(selectedType);

            lab_tip.gameObject.SetActive(true);
            if (!curTalentVo.isActive)
            {
                SysBlood lastblood = Singleton<BloodMode>.Instance.GetUnlockTalentBlood(selectedType);
                lab_tip.text = ColorConst.Color2Text(
                    string.Format("血脉等级达到{0}可解锁", ColorConst.RedText(string.Format("{0}.{1}级", lastblood.name, lastblood.s_level))));
                lab_tip.gameObject.SetActive(true);
            }
            else
            {
                curTalentVo = Singleton<BloodMode>.Instance.GetNextTalentVo(selectedType);
                if (curTalentVo.isFull)
                {
                    lab_tip.text = string.Empty;
                }
                else if (Singleton<BloodMode>.Instance.curBlood.level < curTalentVo.talent.update)
                {
                    SysBlood blood = BaseDataMgr.instance.GetDataById<SysBlood>(curTalentVo.talent.update);
                    lab_tip.text = ColorConst.Color2Text(
                        string.Format(LanguageManager.GetWord("BloodView_200"), ColorConst.RedText(string.Format("{0}.{1}级", blood.name, blood.s_level))));

                }
                else
                {
                    lab_tip.gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Reacts only to the toggle being turned on. The toggle's name is its index, so "1" gives
        /// 200; the skill node shows only for type 300. It ends with an animated return to node 1.
        /// </summary>
        void OnChange(bool state)
        {
            if (state)
            {
                selectedType = (uint.Parse(UIToggle.current.name) + 1) * 100;
                go_skill.SetActive(selectedType == 300);
                UpdateDetailedInfo();
                hhhd.SetActive(Singleton<BloodMode>.Instance.CanUpgradeTalent((int)selectedType));
                OpenNode(1, false);
            }
        }

        /// <summary>
        /// Walks every child of the grid, not just the attribute count, so rows beyond the talent's
        /// attributes, or entries with fewer than two values, are hidden. Values show as zero
        /// unless the talent is active with curLvl above 0.
        /// </summary>
        void UpdateAttr(UIGrid grid,TalentVo vo,bool SetPower = true)
        {
            uint[][] attributeArray = vo.talent.attribute;
            bool fullPower = vo.isActive && vo.curLvl > 0;

            int itemCnt1 = grid.transform.childCount;
            int itemCnt2 = attributeArray.Length;
            int itemCnt = Mathf.Min(itemCnt1, itemCnt2);
            for (int i = 0; i < itemCnt1; i++)
            {
                GameObject go = grid.transform.GetChild(i).gameObject;
                if (i < attributeArray.Length && attributeArray[i].Length > 1)
                {
                    uint[] arry = attributeArray[i];
                    string prop, val;
                    VoUtils.GetAttr3(arry,out prop,out val);
                    go.FindInChild<UILabel>("prefix").text = string.Format("{0}:{1}", prop, fullPower ? val : VoUtils.GetAttr5((int)arry[0], 0));
                    go.SetActive(true);
                }
                else
                {
                    go.SetActive(false);
                }
            } 
            grid.Reposition();
            if (SetPower)
            {
                // Attribute ids within one talent must be unique, since Dictionary.Add throws on a
                // duplicate key.
                Dictionary<uint, uint> attrs = new Dictionary<uint, uint>();
                for (int i = 0; i < attributeArray.Length; i++)
                {
                    if (attributeArray[i].Length < 2)
                        continue;
                    attrs.Add(attributeArray[i][0], fullPower ? attributeArray[i][1] : 0);
                }

                uint power = GoodsConst.CalcFightPoint(VoUtils.RevertFormatAttr(attrs), true);
                lab_zhanli.text = power.ToString();
            }
        }

        
        /// <summary>
        /// A null list is treated as empty, and the grid is hidden when there are no skills.
        /// </summary>
        void UpdateSkillGrid()
        {
            List<BloodSkillVo> list = Singleton<BloodMode>.Instance.GetBloodSkillList((int)selectedType);

            List<GameObject> getGameObjList = skillGrid.GetGameObjList(list == null ? 0 : list.Count);
            skillGrid.SetActive(list != null && list.Count > 0);

            for (int i = 0; i < getGameObjList.Count; i++)
            {
                BloodSkillItem item = getGameObjList[i].AddMissingComponent<BloodSkillItem>();
                item.UpdateData(list[i]);
            }
        }
        /// <summary>
        /// Resource id of the loaded model, compared in UpdateDetailedInfo to decide on a reload,
        /// and used as the clip name prefix.
        /// </summary>
        uint curEffectMode;
        /// <summary>
        /// Snapshot from the previous UpdateDetailedInfo call; it is set at that method's end so
        /// every comparison inside sees the old state.
        /// </summary>
        TalentVo lastTalentVo;
        /// <summary>
        /// Picks the model clip. Level 0 plays the sealed clip with the frame parked at (-200, 37)
        /// and its tween off. The first level gained on the same type (last 0, now above 0,
        /// levelUp) plays the opening sequence and re-enables the frame tween 3 s later. Every
        /// other case plays the idle clip with the tween on.
        /// </summary>
        void PlayEffect(TalentVo curTalentVo,bool levelUp = false)
        {
            Animation ani = EffectMode.GetComponent<Animation>();
            if (ani == null)
                return;
            if(curTalentVo.curLvl == 0)
            {
                ani.Play(curEffectMode + "_backup01");
                tween.gameObject.transform.localPosition = new Vector3(-200f, 37f, 0f);
                tween.enabled = false;
               
            }
            else if(curTalentVo.curLvl > 0 && levelUp && lastTalentVo != null && curTalentVo.talent.type == lastTalentVo.talent.type && lastTalentVo.curLvl == 0)
            {
                PlayOpenEffect( ani);
                tween.gameObject.transform.localPosition = new Vector3(-200f, 37f, 0f);
                vp_Timer.In(3f, () =>
                {
                    // The view may be destroyed within the 3 s, so the tween is checked before
                    // use.
                    if(tween)
                        tween.enabled = true;
                });
            }
            else
            {
                ani.Play(curEffectMode + "_backup03");
                tween.enabled = true;
            }
        }

        /// <summary>
        /// A cached instance is switched off, given a new path, and switched on so it restarts.
        /// Otherwise the effect is created asynchronously, placed at (x, y) under effectNode,
        /// scaled 1.5, looped, cached and moved to the TopUI layer. x and y are applied only on
        /// creation.
        /// </summary>
        void ShowEffect(string effId,float x,float y,int type = 0)
        {
            GameObject go = GetEffect(effId);
            if(go != null)
            {
                ExtendUtils.SetActive_EX(go, false);
                AddTween(go,type);
                ExtendUtils.SetActive_EX(go, true);
            }
            else
            {
                EffectMgr.Instance.CreateUIEffect(effId, Vector3.zero, null, false, delegate(GameObject obj){
                    if (obj == null)
                    {
                        return;
                    }
                    obj.transform.parent = effectNode;                   
                    obj.transform.localPosition = new Vector2(x,y);
                    obj.transform.localScale = Vector3.one * 1.5f;
                    obj.GetComponent<EffectControler>().SetLoop(true);
                    SetEffect(effId, obj);
                    NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                    if (type != 0)
                    {
                        AddTween(obj, type);
                    }
                    
                    return;
                }, false, false, false, Priority.UIObj);
                

            }
            
        }

        /// <summary>
        /// Hides the level-up effect when its Bezier path ends, since that effect loops.
        /// </summary>
        void OnTweenFinish()
        {
            if (eff10492 != null)
            {
                ExtendUtils.SetActive_EX(eff10492, false);
            }
        }

        /// <summary>
        /// Flies the effect from cost slot 1, 2 or 3 (any other nonzero type uses the third path)
        /// to a common end point of (219, -54) * 1.5 = (328.5, -81) in 0.5. For example, type 1
        /// starts at (216, -213). The finish handler is added only when the component is first
        /// created, so repeated runs don't stack handlers.
        /// </summary>
        void AddTween(GameObject go,int type)
        {
            if (type != 0)
            {
                BezierMono bezier = go.GetComponent<BezierMono>();
                if (bezier == null)
                {
                    bezier = go.AddComponent<BezierMono>();
                    bezier.onFinished.Add(new EventDelegate(OnTweenFinish));
                    
                }
                if (type == 1)
                {
                    go.transform.localPosition = new Vector2(144f, -142)*1.5f;
                    bezier.SetBezier(new Bezier(new List<Vector3> { 
                        new Vector2(144,-142) *1.5f, 
                        new Vector2(100,-98) * 1.5f,
                        new Vector2(129,2) *1.5f,
                        new Vector2(219, -54) *1.5f
                    }), 0.5f, 0.05f);
                }
                else if (type == 2)
                {
                     go.transform.localPosition = new Vector2(219f, -142) * 1.5f;
                     bezier.SetBezier(new Bezier(new List<Vector3> { 
                        new Vector2(219,-142) *1.5f, 
                        new Vector2(175,-98) * 1.5f,
                        new Vector2(200,10) *1.5f,
                        new Vector2(219, -54)* 1.5f
                    }), 0.5f, 0.05f);
                }
                else
                {
                    go.transform.localPosition = new Vector2(294,-142) * 1.5f;
                    bezier.SetBezier(new Bezier(new List<Vector3> { 
                        new Vector2(294,-142) *1.5f, 
                        new Vector2(338,-98) * 1.5f,
                        new Vector2(309,2) *1.5f,
                        new Vector2(219, -54)* 1.5f
                    }), 0.5f, 0.05f);
                }
                bezier.Run();
            }
        }

        /// <summary>
        /// Caches only these three ids; any other id is never cached, so ShowEffect creates a fresh
        /// instance for it on each call.
        /// </summary>
        void SetEffect(string effId,GameObject go)
        {
            switch (effId)
            {
                case "10490":
                    eff10490 = go;
                    break;
                case "10491":
                    eff10491 = go;
                    break;
                case "10492":
                    eff10492 = go;
                    break;
            }
        }
        void HideAllEffect()
        {
            if (eff10490 != null)
                ExtendUtils.SetActive_EX(eff10490, false);
            if (eff10491 != null)
                ExtendUtils.SetActive_EX(eff10491, false);
            if (eff10492 != null)
                ExtendUtils.SetActive_EX(eff10492, false);
        }
        GameObject GetEffect(string effId)
        {
            switch (effId)
            {
                case "10490":
                    return eff10490;
                case "10491":
                    return eff10491;
                case "10492":
                    return eff10492;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Timer id of a pending grade-text update; 0 means none.
        /// </summary>
        int delayId;
        /// <summary>
        /// Cancels any pending update first, so an older timer cannot overwrite a newer grade. A
        /// level-up defers the text by 0.5 s to match the bar animation.
        /// </summary>
        void UpdateGrade(bool delay,TalentVo curTalentVo)
        {
            if (delayId != 0)
            {
                vp_Timer.CancelById(delayId);
                delayId = 0;
            }
            if (delay)
            {
                delayId = vp_Timer.In(0.5f, () =>
                    {
                        // The label may be gone by the time the timer fires.
                        if (lab_curLvl != null)
                        {
                            lab_curLvl.text = curTalentVo.curLvl.ToString() + "阶";
                        }
                        delayId = 0;
                    });
            }
            else
            {
                lab_curLvl.text = curTalentVo.curLvl.ToString() + "阶";                
            }
        }
        /// <summary>
        /// Main refresh for the selected type: skill grid, model, name, grade, attributes, tip,
        /// cost grid and exp bar. isLevelUp animates the changes instead of jumping.
        /// </summary>
        void UpdateDetailedInfo(bool isLevelUp = false)
        {
            UpdateSkillGrid();
            TalentVo curTalentVo = Singleton<BloodMode>.Instance.GetCurTalentVo(selectedType);

            // The model is reloaded when the resource id changes or no model exists. The callback
            // runs later and plays with levelUp false, so the opening sequence only plays when the
            // model is already loaded.
            if (curEffectMode != curTalentVo.talent.resource_id[0] || !EffectMode)
            {
                curEffectMode = curTalentVo.talent.resource_id[0];
                AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/" + curTalentVo.talent.resource_id[0] + ".assetbundle", (obj) =>
                    {
                        if (obj != null)
                        {
                            if (EffectMode)
                            {
                                Destroy(EffectMode);
                            }
                            EffectMode = NGUITools.AddChild(frame.gameObject, obj);
                            // resource_id[1] is a percent scale, so 150 gives 1.5 on each axis;
                            // type 300 shifts the model 20 to the right.
                            uint scale = curTalentVo.talent.resource_id[1];
                            curEffectMode = curTalentVo.talent.resource_id[0];
                            EffectMode.gameObject.transform.localScale = new Vector3(scale / 100f, scale / 100f, scale / 100f);
                            EffectMode.gameObject.transform.localPosition = new Vector3(selectedType == 300 ? 20 : 0, 0, 0);
                            EffectDepth ef = NGUITools.AddMissingComponent<EffectDepth>(EffectMode);
                            ef.AddLayer(frame, "Mode", true);

                            PlayEffect(curTalentVo);
                        }
                      
                    });
            }
            else
                PlayEffect(curTalentVo,isLevelUp);

           

            lab_name.text = curTalentVo.talent.name;
            if (curTalentVo.curLvl == 0)
            {
                btn_levelUp.label.text = "解封锤炼";
                lab_curLvl.text = "未解封";
            }
            else
            {
                btn_levelUp.label.text = "升阶锤炼";
                UpdateGrade(isLevelUp,curTalentVo);
            }
            // Plays effect 10491 only when an animated refresh sees the grade actually change.
            if(isLevelUp && lastTalentVo != null && lastTalentVo.curLvl != curTalentVo.curLvl)
            {
                ShowEffect("10491", 322.5f, 159, 0);
            }
            UpdateAttr(grid1,curTalentVo);
            lab_curLvl.gameObject.SetActive(true);

            UpdateTip();

            TalentVo nextTalentVo = Singleton<BloodMode>.Instance.GetNextTalentVo(selectedType);

            // When the next level is full, the button, next-level grid and arrow are hidden.
            UpdateGameObjectHide(!nextTalentVo.isFull);
            UpdateCostInfo(curTalentVo);
            if (!nextTalentVo.isFull)
            {
                UpdateAttr(grid2, nextTalentVo,false);
                grid1.gameObject.transform.localPosition = new Vector3(240, 0, 0);
                lab_nextLvl.text = nextTalentVo.curLvl.ToString() + "阶";
                if (curTalentVo.curLvl == 0)
                {
                    // Unlock progress in whole percent, capped at 100: exp 30 of 120 gives 25. At
                    // 100 the button text changes for the unlock request OnLevelUp will send.
                    int per = (int)((curTalentVo.exp * 100.0f) / nextTalentVo.talent.exp);
                    if (per >= 100)
                    {
                        per = 100;
                        btn_levelUp.label.text = "解封";
                    }
                    lab_exp.text = string.Format("解封进度：{0}%",per);
                }
                else
                    lab_exp.text = curTalentVo.exp + " / " + nextTalentVo.talent.exp;

                // Bar target is the exp fraction, so 30 of 120 gives 0.25.
                PlaySlider(lastTalentVo, curTalentVo, curTalentVo.exp * 1.0f / nextTalentVo.talent.exp,isLevelUp,lab_exp);

                FullTips.SetActive(false);
                
            }
            else
            {
                grid1.gameObject.transform.localPosition = new Vector3(225, 0, 0) * 1.5f;
                lab_exp.text = "MAX";
                PlaySlider(lastTalentVo, curTalentVo, 1,isLevelUp, lab_exp);
                
                // The tip for a full talent shows only when its next entry is active.
                FullTips.SetActive(nextTalentVo.isActive);
            }
            lastTalentVo = curTalentVo;
        }

        /// <summary>
        /// fromIndex is the number of levels gained since the last refresh, capped at 10, and 0
        /// after a type switch or on the first draw; for example last 2, now 4 gives 2. A level-up
        /// animates over 0.8 and then fills the preview bar; otherwise the bar is set with zero
        /// duration.
        /// </summary>
        void PlaySlider(TalentVo last,TalentVo cur,float toValue,bool isLevelUp,UILabel lab)
        {
            int fromIndex = 0;
            if(last != null && last.talent.type == cur.talent.type)
            {
                fromIndex = Mathf.Min(10, cur.curLvl - last.curLvl);
            }
            
            if (isLevelUp)
            {
                sliderMove.SetSlider(toValue, fromIndex, 0.8f, lab, OnPlayOver, () =>
                {
                    sliderBg.fillAmount = toValue;
                }, 0.5f);
            }
            else
            {
                sliderMove.SetSlider(toValue, fromIndex, 0f, lab);
            }

        }


        /// <summary>
        /// After the bar finishes: effect 10490 at 0.1 s, then the preview bar 0.5 s later.
        /// </summary>
        void OnPlayOver()
        {
            vp_Timer.In(0.1f, () =>
            {
                ShowEffect("10490", 327, -87, 0);
                vp_Timer.In(0.5f,PreShowProgress);
                
            });
            
            
        }

        void UpdateGameObjectHide(bool state)
        {
            btn_levelUp.SetActive(state);
            grid2.SetActive(state);
            arrtsjiantou.SetActive(state);
        }

        /// <summary>
        /// Timers can fire after the view is gone, hence the null check. The preview is the fill
        /// after using one selected item: (exp + item value) / needed exp, capped at 1; exp 30,
        /// value 50, need 120 gives about 0.667. The item's value string must parse as a number.
        /// </summary>
        void PreShowProgress()
        {
            if (gameObject == null)
            {
                return;
            }
            TalentVo curTalentVo = Singleton<BloodMode>.Instance.GetCurTalentVo(selectedType);
            TalentVo nextTalentVo = Singleton<BloodMode>.Instance.GetNextTalentVo(selectedType);
            if (CurGoodsId != 0 && curTalentVo != null && nextTalentVo != null && nextTalentVo.talent != null)
            {
                float exp = float.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(CurGoodsId).value);
                float toValue = (curTalentVo.exp + exp) / nextTalentVo.talent.exp;
                if (toValue > 1)
                {
                    toValue = 1;
                }
                sliderBg.fillAmount = toValue;
            }
            else
            {
                sliderBg.fillAmount = 0;
            }
        }

        /// <summary>
        /// Material chosen in an earlier refresh, so the same item stays selected while it is still
        /// in the bag.
        /// </summary>
        uint lastSelectId;

        /// <summary>
        /// Draws one slot per material and hides any extra children; slots are found by their index
        /// name and cloned from the template when missing.
        /// </summary>
        void UpdateCostInfo(TalentVo nextTalentVo)
        {
            bool autoSelectItem = false;
            UIToggle lastToggle = null;
            uint lastItem = 0;
            UIToggle item0Toggle = new UIToggle();
            int itemCnt1 = nextTalentVo.talent.material.Length;
            int itemCnt2 = costGrid.transform.childCount;
            int itemCnt = itemCnt1 > itemCnt2 ? itemCnt1 : itemCnt2;
            for (int di = 0; di < itemCnt; di++)
            {
                if (di < nextTalentVo.talent.material.Length)
                {
                    GameObject costGo = costGrid.FindChild(di.ToString());
                    if (costGo == null)
                    {
                        costGo = NGUITools.AddChild(costGrid.gameObject, costItemMode);
                        costGo.name = di.ToString();
                    }
                    costGo.SetActive(true);
                    uint goodsId = nextTalentVo.talent.material[di];
                    uint count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
                    ItemContainer cont = costGo.AddMissingComponent<ItemContainer>().initContainer();
                    cont.setGoods(goodsId);
                    cont.setItemCount(count);
                    cont.updateGoodsSprite();
                    Button btn = costGo.FindInChild<Button>("add");
                    // The add button shows only when none of the item is owned and opens the
                    // get-guide for it.
                    btn.SetActive(count == 0);
                    btn.onClick = (go) =>
                        {
                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
                        };

                    UIToggle toggle = costGo.GetComponent<UIToggle>();
                    // The lambda captures autoSelectItem itself, so it reads the value at the
                    // moment it fires. Selecting a slot records the goods and its 1-based slot as
                    // curType; the preview updates if a stocked item was auto-picked or the talent
                    // type changed.
                    toggle.onStateChange = (s) =>
                        {
                            if (s)
                            {
                                CurGoodsId = goodsId;
                                lastSelectId = goodsId;
                                curType = int.Parse(costGo.name) + 1;
                                if (autoSelectItem || (lastTalentVo != null && lastTalentVo.talent.type != nextTalentVo.talent.type))
                                {
                                    PreShowProgress();
                                }
                            }

                        };
                    // The first stocked material is picked; a later one replaces it only if it
                    // matches lastSelectId. With materials A and B both stocked and lastSelectId
                    // B, B ends up selected. Each candidate is forced off first, so setting it on
                    // later fires onStateChange.
                    if (count > 0)
                    {
                        if (!autoSelectItem || lastSelectId == goodsId)
                        {
                            toggle.optionCanBeNone = true;
                            toggle.value = false;
                            toggle.optionCanBeNone = false;
                            lastToggle = toggle;
                            lastItem = goodsId;
                            autoSelectItem = true;
                        }
                    }
                    if (di == 0)
                    {
                        item0Toggle = toggle;
                    }
                }
                else
                {
                    costGrid.FindChild(di.ToString()).SetActive(false);
                }
            }
            // With no stocked material, the first slot is cycled off and on so its handler still
            // runs and sets CurGoodsId.
            if (!autoSelectItem)
            {

                if(item0Toggle != null)
                {
                     item0Toggle.optionCanBeNone = true;
                     item0Toggle.value = false;
                     item0Toggle.optionCanBeNone = false;
                     item0Toggle.value = true;
                }

            }
            else
            {
                lastToggle.value = true;
                lastSelectId = lastItem;
            }
            costGrid.Reposition();
        }

        void UpdateSkillTips(SysSkillBaseVo vo)
        {
            go_skillTips.SetActive(true);
            go_skillTips.FindInChild<UILabel>("name").text = vo.name + " LV." + vo.skill_lvl;
            go_skillTips.FindInChild<UILabel>("tips").text = vo.desc;
            go_skillTips.FindInChild<UISprite>("icon").SetSkillIcon(vo.icon);
            SysSkillBaseVo nextvo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)vo.next);
            if (nextvo != null)
            {
                go_skillTips.FindInChild<UILabel>("tipsNext").text = nextvo.desc;
                go_skillTips.FindInChild<UILabel>("nextLvl").text = "下一级：狂暴纹章" + nextvo.other[0] + "级";
            }
            else
            {
                go_skillTips.FindInChild<UILabel>("tipsNext").text = string.Empty;
                go_skillTips.FindInChild<UILabel>("nextLvl").text = "已满级";
            }

        }
        public override void Update()
        {
            base.Update();
            
        }

        /// <summary>
        /// Checks in order: talent unlocked, not full, blood level high enough. A sealed talent
        /// with enough exp sends the unlock request. Otherwise the selected material must be in the
        /// bag, else the get-guide opens. With an empty material list no stock check happens. Then
        /// the upgrade is sent and the effect flies from slot curType.
        /// </summary>
        void OnLevelUp(GameObject go)
        {
            TalentVo curTalentVo = Singleton<BloodMode>.Instance.GetCurTalentVo(selectedType);

            if (!curTalentVo.isActive)
            {
                MessageManager.Show("该纹章尚未解锁", MessageManager.ShowType.NORMAL);
                return;
            }

            TalentVo nextTalentVo = Singleton<BloodMode>.Instance.GetNextTalentVo(selectedType);
            if (nextTalentVo.isFull)
            {
                MessageManager.Show(LanguageManager.GetWord("BloodTalentView_300"), MessageManager.ShowType.NORMAL);
                return;
            }

            if (Singleton<BloodMode>.Instance.curBlood.level < nextTalentVo.talent.update)
            {
                MessageManager.Show(LanguageManager.GetWord("BloodTalentView_400"), MessageManager.ShowType.NORMAL);
                return;
            }
            if (curTalentVo.curLvl == 0 && curTalentVo.exp >= nextTalentVo.talent.exp )
            {
                Singleton<BloodControl>.Instance.RequestBloodTalentUnblock(selectedType);
                return;
            }

            for (int i = 0; i < nextTalentVo.talent.material.Length; i++)
            {
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(CurGoodsId) <= 0)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(CurGoodsId);
                    return;
                }
            }
            Singleton<BloodControl>.Instance.SendTalentUpLevel(selectedType, CurGoodsId);
            ShowEffect("10492", 0, 0, curType);
        }
        /// <summary>
        /// 1-based index of the selected cost slot, used as the effect path in AddTween.
        /// </summary>
        int curType = 1;
        /// <summary>
        /// With type 0, every toggle's marker is refreshed. On init one toggle is also turned on:
        /// the talent whose materials include goodsid, else the first upgradeable one, else the
        /// first type. Turning a toggle on fires OnChange. A nonzero type refreshes only the
        /// selected toggle's marker.
        /// </summary>
        private void UpdateTalentHhhd(uint type = 0, bool isInit = false)
        {
            if (type == 0)
            {
                List<uint> types = Singleton<BloodMode>.Instance.GetTalentTypes();
                bool isChoosed = false;
                for (int ti = 0; ti < types.Count; ti++)
                {
                    uint talentType = types[ti];
                    TalentVo curTalentVo = Singleton<BloodMode>.Instance.GetCurTalentVo(talentType);
                    UIToggle tog = tog_prop[types[ti]/100 - 1];
                    tog.FindChild("hhhd").SetActive(Singleton<BloodMode>.Instance.ShowTalentHHHD((int)types[ti]));
                    if (isInit)
                    {
                        for (int i = 0; i < curTalentVo.talent.material.Length; i++)
                        {
                            if (goodsid == curTalentVo.talent.material[i])
                            {
                                isChoosed = true;
                                tog.value = true;
                                // Cleared after the first match, so later types cannot also claim
                                // the goods.
                                goodsid = 0;
                            }
                        }
                        if (!isChoosed && goodsid == 0 && Singleton<BloodMode>.Instance.CanUpgradeTalent((int)types[ti]))
                        {
                            isChoosed = true;
                            tog.value = true;
                        }
                    }
                }

                if (isInit && !isChoosed)
                {
                    tog_prop[types[0]/100 - 1].value = true;
                }
            }
            else
            {
                tog_prop[selectedType / 100 - 1].FindChild("hhhd").SetActive(Singleton<BloodMode>.Instance.CanUpgradeTalent((int)selectedType));
            }

           
        }

        /// <summary>
        /// Builds one toggle per talent type by cloning child "0" and naming each clone by its
        /// index, which OnChange later parses. It fills the normal and highlighted name, icon (the
        /// highlighted one with "_1" appended) and grade, or the unlock level when the talent is
        /// locked.
        /// </summary>
        void UpdateTalentInfo()
        {
            GameObject template = NGUITools.FindChild(talentList, "0");
            List<uint> types = Singleton<BloodMode>.Instance.GetTalentTypes();
            for (int ti = 0; ti < types.Count; ti++)
            {
                uint type = types[ti];
                TalentVo curTalentVo = Singleton<BloodMode>.Instance.GetCurTalentVo(type);
                bool isUnlock = Singleton<BloodMode>.Instance.IsUnlockTalent(type);
                GameObject go = NGUITools.FindChild(talentList, ti.ToString());
                if (go == null)
                {
                    go = NGUITools.AddChild(talentList, template);
                    go.name = ti.ToString();
                }
                tog_prop[ti] = NGUITools.FindInChild<UIToggle>(go);
                tog_prop[ti].onStateChange = OnChange;

                NGUITools.FindInChild<UILabel>(go, "background/name").text = curTalentVo.talent.name;
                NGUITools.FindInChild<UILabel>(go, "hightlight/name").text = curTalentVo.talent.name;
                UISprite sprite = NGUITools.FindInChild<UISprite>(go, "background/icon");
                sprite.spriteName = curTalentVo.talent.icon;
                sprite.MakePixelPerfect();
                sprite = NGUITools.FindInChild<UISprite>(go, "hightlight/icon");
                sprite.spriteName = curTalentVo.talent.icon + "_1";
                sprite.MakePixelPerfect();
                if (curTalentVo.isActive)
                {
                    NGUITools.FindInChild<UILabel>(go, "background/level").text = curTalentVo.curLvl.ToString() + "阶";
                    NGUITools.FindInChild<UILabel>(go, "hightlight/level").text = curTalentVo.curLvl.ToString() + "阶";
                }
                else
                {
                    int lvlLimit = Singleton<BloodMode>.Instance.GetUnlockTalentLvl(type);
                    NGUITools.FindInChild<UILabel>(go, "background/level").text = ColorConst.Red2Text(string.Format(LanguageManager.GetWord("BloodTalentView_100"), lvlLimit));
                    NGUITools.FindInChild<UILabel>(go, "hightlight/level").text = ColorConst.Red2Text(string.Format(LanguageManager.GetWord("BloodTalentView_100"), lvlLimit));
                }
            }
            NGUITools.FindInChild<UIGrid>(talentList).Reposition();
        }

    }
}
