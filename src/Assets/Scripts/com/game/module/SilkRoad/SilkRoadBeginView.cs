/*
 * Dialog for a role's SilkRoad entry, showing five box rewards from SilkRoadMode and a confirm
 * button that closes the dialog and calls BeginLoad. Callers must open it with Open(roleId),
 * because the plain OpenView override does nothing. After opening, and on each code-0 update from
 * SilkRoadMode that carries a role id, the entry is re-read and the button is disabled while its
 * status is 3.
 */
using com.game.module.test;
using Proto;
using System.Collections.Generic;
using com.game.consts;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.game.Public.Rules;

namespace Assets.Scripts.com.game.module.SilkRoad
{
    class SilkRoadBeginView : BaseView<SilkRoadBeginView>
    {
        #region Override

        public override string url
        {
            get { return "UI/SilkRoad/SilkRoadBeginView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        #endregion

        #region Interface
        private PCustomDataType.PSilkRoads vo;
       
        private Button btn;
        private ulong roleId;
        private UILabel labelDesc;
        protected override void Init()
        {
            this.FindInChild<Button>("btnClose").onClick = o =>
            {
                CloseView();
            };
            btn = this.FindInChild<Button>("btnOK");
            btn.onClick = o =>
            {
                CloseView();
                Singleton<SilkRoadControl>.Instance.BeginLoad();
            };

            labelDesc = FindInChild<UILabel>("info1/Label");
            labelDesc.text = string.Empty;
            // Five fixed slots, items/0 to items/4, become item containers, and setItem fills them
            // in this order.
            for (int i = 0; i < 5; i++)
            {
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("items/" + i));
                item.initContainer();
                listItems.Add(item);
            }
            FindInChild<UIWidgetContainer>("rule").onClick = (o) => { RulesView.instance.ShowWindow(141); };//查看规则
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<SilkRoadMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SilkRoadMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<SilkRoadMode>.Instance && code == 0)
            {
                // The parameter of a code-0 update is a role id, unboxed here as ulong.
                updateInfo((ulong)param);
            }
        }
        List<ItemContainer> listItems = new List<ItemContainer>();

        public override void Clear()
        {
            base.Clear();
            listItems.Clear();
            this.vo = null;
        }
        /// <summary>
        /// Status 3 shows the first text and disables the button; any other status shows the second
        /// text and enables it.
        /// </summary>
        private void setCD(bool isCD = true)
        {
            labelDesc.text = isCD ? LanguageManager.GetWord("SilkRoadBeginView_100") : LanguageManager.GetWord("SilkRoadBeginView_200");
            btn.isEnabled = !isCD;
        }
        private void updateInfo(ulong roleId)
        {
            this.vo = Singleton<SilkRoadMode>.Instance.GetInfo(roleId);
            if (this.vo == null)
            {
                // Without an entry for the role, the current display stays as it was.
                return;
            }
            setCD(this.vo.status == 3);
            setItem();
        }
        private void setItem()
        {
            // Box i fills slot i, so the entry needs at least as many boxes as there are slots.
            for (int i = 0; i < listItems.Count; i++)
            {
                PCustomDataType.PSilkRoadsBox vo = this.vo.boxes[i];
                ItemContainer item = listItems[i];
                item.setGoods(vo.goodsId);
                item.setItemCount(vo.num);
                item.updateGoodsSprite();
            }
        }
        protected override void HandleAfterOpenView()
        {
            updateInfo(roleId);
        }

        #endregion

        #region Function

        /// <summary>
        /// Left empty so the view only opens through Open, which stores the role id first.
        /// </summary>
        public override void OpenView()
        {

        }
        /// <summary>
        /// The role id is stored before opening because HandleAfterOpenView reads it.
        /// </summary>
        public void Open(ulong roleId)
        {
            this.roleId = roleId;
            base.OpenView();
        }

        #endregion
    }
}
