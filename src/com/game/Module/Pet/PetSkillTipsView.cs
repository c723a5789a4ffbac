using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Pet
{
    /// <summary>
    /// Tip for one pet skill: name, level, description, icon and quality frame. type says where the
    /// skill comes from (1 awaken, 2 leader, 3 star-up); a star-up skill shows grey until the pet's
    /// star reaches the skill's level.
    /// </summary>
    public class PetSkillTipsView : BaseView<PetSkillTipsView>
    {
        public override bool isDestroy
        {
            get { return true; }
        }
        public override string url
        {
            get { return "UI/Pet/PetSkillTipsView.assetbundle"; }
        }
        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.NORMAL; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        private UILabel skillname;
        private UILabel grade;
        private UILabel desc;
        private UISprite icon;
        private UISprite quality;
        private PetVo petVo;
        private int type;
        private SysSkillBaseVo skillbase;

        /// <summary>
        /// The skill row is looked up before OpenView because HandleAfterOpenView reads it.
        /// </summary>
        public void OpenTheView(PetVo petVo, int type, uint skillId)
        {
            this.petVo = petVo;
            this.type = type;
            skillbase = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillId);
            base.OpenView();
        }

        protected override void Init()
        {
            // Tapping the mask outside the tip closes it.
            FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject e) { CloseView(); };
            skillname = FindInChild<UILabel>("icon/skillname");
            grade = FindInChild<UILabel>("icon/grade");
            icon = FindInChild<UISprite>("icon");
            desc = FindInChild<UILabel>("desc");
            quality = FindInChild<UISprite>("icon/bg");
        }

        protected override void HandleAfterOpenView()
        {
            skillname.text = skillbase.name;
            grade.text = skillbase.lvl.ToString();
            desc.text = skillbase.desc;
            icon.SetSkillIcon(skillbase.icon);
            icon.IsGray = type == 3 && petVo != null && petVo.pPet.star < skillbase.lvl;
            quality.SetCommon(com.game.Public.UICommon.UIUtils.getItemFrameBorder(skillbase.color));
        }
    }
}
