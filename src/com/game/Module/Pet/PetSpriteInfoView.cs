using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Pet
{
    /// <summary>
    /// Info card of one pet kind (SysPetBase), opened from the lotto exchange list: name, type mark,
    /// head icon and description.
    /// </summary>
    public class PetSpriteInfoView : BaseView<PetSpriteInfoView>
    {
        public override bool isDestroy
        {
            get { return true; }
        }
        public override string url
        {
            get { return "UI/Pet/PetSpriteInfoView.assetbundle"; }
        }
        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.NORMAL; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        private UILabel lab_name;
        private UILabel lab_desc;
        private UISprite spr_type;
        private UISprite spr_head;
        private SysPetBase petInfo;

        /// <summary>
        /// The pet row is looked up before OpenView because HandleAfterOpenView reads it.
        /// </summary>
        public void OpenTheView(uint petId)
        {
            petInfo = BaseDataMgr.instance.GetDataById<SysPetBase>(petId);
            base.OpenView();
        }

        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject e) { CloseView(); };
            lab_name = FindInChild<UILabel>("name");
            lab_desc = FindInChild<UILabel>("desc");
            spr_type = FindInChild<UISprite>("type");
            spr_head = FindInChild<UISprite>("head");
        }

        protected override void HandleAfterOpenView()
        {
            lab_name.text = petInfo.name;
            lab_desc.text = petInfo.doc;
            spr_type.spriteName = "dj_" + petInfo.type;
            spr_head.SetItemIcon(petInfo.head_icon);
        }
    }
}
