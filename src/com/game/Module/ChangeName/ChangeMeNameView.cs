using com.game.module.test;
using UnityEngine;

namespace com.game.module.ChangeName
{
    /// <summary>
    /// 修改角色名称: the hero's rename dialog (the attribute panel's name button, guide 88). The
    /// name typed is sent as it is; the server refuses an empty or taken one.
    /// </summary>
    public class ChangeMeNameView : BaseView<ChangeMeNameView>
    {
        private UIInput ipt_name;

        public override string url
        {
            get { return "UI/Role/ChangeMeNameView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        protected override void Init()
        {
            ipt_name = FindInChild<UIInput>("input");
            FindInChild<Button>("btn_close").onClick = delegate (GameObject o) { CloseView(); };
            FindInChild<Button>("btn_change").onClick = delegate (GameObject o)
            {
                Singleton<ChangeNameControl>.Instance.ChangeMeName(ipt_name.value);
            };
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            ipt_name.value = string.Empty;
        }
    }
}
