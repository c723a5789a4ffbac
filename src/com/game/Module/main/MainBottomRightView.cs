using com.game.module.test;
using Assets.Scripts.com.game.module.main;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.main
{
    /// <summary>
    /// Bottom-right panel of the main screen, on MainView's "bottomright" child: a row of function
    /// icons that the switch button folds away and brings back. The icons start folded; reset
    /// folds them again. Icons whose function is still closed stay hidden.
    /// </summary>
    public class MainBottomRightView : BaseView<MainBottomRightView>
    {
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public bool needCheckFunOpen = true;

        private GameObject icons;
        private UIGrid grid;
        private Button btn_switch;
        private bool isHideIcon = true;

        /// <summary>
        /// The icons are folded away.
        /// </summary>
        public bool IsHideIcon
        {
            get { return isHideIcon; }
        }

        protected override void Init()
        {
            icons = FindChild("icons");
            grid = FindInChild<UIGrid>("icons/grid");
            btn_switch = FindInChild<Button>("btn_switch");
            btn_switch.onClick = go => HideIcons(!isHideIcon);
            QuickSetIconsVisible(!isHideIcon);
        }

        protected override void HandleAfterOpenView()
        {
            needCheckFunOpen = true;
        }

        public void HideIcons(bool hide)
        {
            QuickSetIconsVisible(!hide);
        }

        public void QuickSetIconsVisible(bool visible)
        {
            isHideIcon = !visible;
            if (icons != null)
            {
                icons.SetActive(visible);
            }
        }

        /// <summary>
        /// Back to the starting state: icons folded.
        /// </summary>
        public void reset()
        {
            HideIcons(true);
        }

        /// <summary>
        /// An icon of this panel whose function just opened: it shows and the row is laid out again.
        /// </summary>
        public void AddFlyTargetButton(GameObject target)
        {
            if (target != null)
            {
                target.SetActive(true);
            }
            if (grid != null)
            {
                grid.Reposition();
            }
        }

        public override void Update()
        {
            if (gameObject == null || !IsOpened || !needCheckFunOpen || grid == null)
            {
                return;
            }
            needCheckFunOpen = false;
            List<Transform> children = new List<Transform>();
            foreach (Transform child in grid.transform)
            {
                children.Add(child);
            }
            foreach (Transform child in children)
            {
                child.gameObject.SetActive(FunOpenMgr.Instance.CheckNeedAddToOpenList(child.gameObject));
            }
            grid.Reposition();
        }
    }
}
