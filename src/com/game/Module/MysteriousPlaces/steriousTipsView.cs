/*
 * Popup shown after a mysterious-place floor is cleared, naming the floor number and the title it
 * unlocks. It must be opened through OpenView(SysMysteriousPlace), since HandleAfterOpenView reads
 * vo's id for the floor and its resource_id for the title icon. Close goes back to
 * MysteriousPlacesView. The OK button opens the role title view and sets RoleTitleMode.ShowGuide,
 * which decides whether a guide runs there.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using com.game.data;
using Assets.Scripts.com.game.module.RoleTitle;
using com.game.module.Guide;

namespace com.game.module.MysteriousPlaces
{
    public class steriousTipsView : BaseView<steriousTipsView>
    {
        private UILabel lab_desc;
        private UISprite titleIcon;

        private SysMysteriousPlace vo;

        public override string url
        {
            get { return "UI/MysteriousPlaces/steriousTipsView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            FindInChild<Button>("close").onClick = delegate(GameObject o)
            {
                Singleton<MysteriousPlacesView>.Instance.OpenView();
                CloseView();
            };
            FindInChild<Button>("btn_ok").onClick = delegate(GameObject o)
            {                
                // ShowGuide is true only when guide flag 331 is not yet set and this is the first
                // floor (index 0); while the guide shows, this popup is not closed.
                Singleton<RoleTitleMode>.Instance.ShowGuide = !GuideScriptManager.Instance.GetGuideFlag(331) && Singleton<MysteriousPlacesMode>.Instance.GetFloorIndex(vo.id) == 0;
                if (!Singleton<RoleTitleMode>.Instance.ShowGuide) CloseView();

                Singleton<RoleView>.Instance.OpenRoleTitleView();
            };

            lab_desc = FindInChild<UILabel>("desc/lab_desc");
            titleIcon = FindInChild<UISprite>("desc/titleIcon");
        }

        public void OpenView(SysMysteriousPlace MysteriousPlaceVo)
        {
            vo = MysteriousPlaceVo;
                        
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // The floor index is zero-based, so index 0 shows as floor 1; the bracketed codes are
            // NGUI color tags.
            lab_desc.text = string.Format("[96612d]恭喜您成功通过[60E263]第{0}层[-]，解锁新头衔：", Singleton<MysteriousPlacesMode>.Instance.GetFloorIndex(vo.id)+1);
            titleIcon.SetTitleIcon(vo.resource_id);

            base.HandleAfterOpenView();
        }
    }
}
