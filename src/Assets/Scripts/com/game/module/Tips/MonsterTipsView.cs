/*
 * Shows a monster tip. openViewByMonsterVo records the layer, popup rule, monster id and click
 * position before opening. HandleAfterOpenView then fills the name, level, element type,
 * description and head icon from the monster table. The close button shows only for the manual
 * popup rule. The size reported for placement comes from the background sprite.
 */
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using Com.Game.Module.Tips;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Manager;

namespace Assets.Scripts.com.game.module.Tips
{
    class MonsterTipsView : BaseView<MonsterTipsView>
    {
        override public string url
        {
            get { return "UI/Tips/MonsterTips/MonsterTipsView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get
            {
                return _layerType;
            }
        }

        private UILabel lblMosterName;
        private UILabel lblMosterLevel;
        private UILabel lblMosterProperty;
        private UILabel lblMosterDescription;
        private MonsterContainer monsterContainer;
        private Button btnClose;
        private UISprite spriteType;
        private uint currentMonsterId;
        private UISprite tipsbg;
        /// <summary>
        /// Layer returned by layerType; set before each open so the caller can choose it.
        /// </summary>
        private ViewLayer _layerType = ViewLayer.TopUILabyer;

        public virtual bool IsAdaptive
        {
            get
            {
                return true;
            }
        }

        override protected void Init()
        {
            tipsbg = FindInChild<UISprite>("background");
            lblMosterName = FindInChild<UILabel>("background/label_monster_name_value");
            lblMosterLevel = FindInChild<UILabel>("background/label_level_value");
            lblMosterProperty = FindInChild<UILabel>("background/label_monster_type_value");
            lblMosterDescription = FindInChild<UILabel>("background/label_monster_tip_value");
            btnClose = FindInChild<Button>("background/btn_close");
            spriteType = FindInChild<UISprite>("background/sprite_type");

            btnClose.onClick += (GameObject go) => { CloseView(); };

            GameObject monsterCell = FindInChild<Transform>("background/sprite_icon").gameObject;
            monsterContainer = monsterCell.AddMissingComponent<MonsterContainer>();
            monsterContainer.Init(true);
            // The icon is pointed at the monster head atlas once here, so setMonster only has to
            // set sprite names later.
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            UISprite icon = monsterContainer.FindInChild<UISprite>("icon");
            icon.atlas =  atlas;
        }

        protected override void HandleAfterOpenView()
        {
            // Only the manual popup rule gets a close button.
            btnClose.SetActive(popupRule == PopupRule.B_ManualRule);
            if (currentMonsterId != 0)
            {
                SysMonsterVo monsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(currentMonsterId);
                if (monsterVo != null)
                {
                    // The name is wrapped in an NGUI color tag, so it renders in that color.
                    lblMosterName.text = string.Format("[ff7e00]{0}[-]", monsterVo.name);
                    lblMosterLevel.text = "Lv." + monsterVo.lvl;
                    lblMosterProperty.text = MonsterConst.GetTypeName(monsterVo.element); ;
                    lblMosterDescription.text = monsterVo.desc;
                    monsterContainer.setMonster(currentMonsterId, ViewLayer.TopUILabyer, false);
                }
            }
        }

        public void openViewByMonsterVo(uint monsterId, PopupRule rule, float clickX = 0, float clickY = 0, ViewLayer layerType = ViewLayer.TopUILabyer)
        {
            // Stored before OpenView because the layerType getter reads this field when the view
            // opens.
            _layerType = layerType;
            popupRule = rule;
            currentMonsterId = monsterId;
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        public override float GetPanelWidth()
        {
            return tipsbg.width;
        }

        public override float GetPanelHeight()
        {
            return tipsbg.height;
        }
    }
}
