using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;

namespace com.game.Public.Revive
{
    /// <summary>
    /// 死亡复活. Opened when the player dies on a battle map: it names the killer and the revives
    /// left, and offers an in-place revive and, when isShowBtnSafe, a safe revive (at the revive
    /// point, or back to the city when isReviveInTheMainCity, which leaves the copy).
    /// </summary>
    public class ReviveView : BaseView<ReviveView>
    {
        private int reviveNum;
        private bool isShowBtnSafe;
        private bool isReviveInTheMainCity;
        private string killer;

        private UILabel lab;
        private UILabel lab_num;
        private Button btnRevive;
        private Button btnSafeRevive;

        public override string url
        {
            get { return "UI/Revive/ReviveView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.BattleView; }
        }

        protected override void Init()
        {
            lab = FindInChild<UILabel>("lab");
            lab_num = FindInChild<UILabel>("lab_num");
            btnRevive = FindInChild<Button>("btn_queding");
            btnSafeRevive = FindInChild<Button>("btn_safe");
            btnRevive.onClick = OnReviveClick;
            btnSafeRevive.onClick = OnSafeReviveClick;
        }

        /// <summary>
        /// reviveNum: revives left (0 when the map does not count them); killer may be null.
        /// </summary>
        public void OpenView(int reviveNum, bool isShowBtnSafe = true, bool isReviveInTheMainCity = false, string killer = null)
        {
            this.reviveNum = reviveNum;
            this.isShowBtnSafe = isShowBtnSafe;
            this.isReviveInTheMainCity = isReviveInTheMainCity;
            this.killer = killer;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            lab.text = string.IsNullOrEmpty(killer) ? "您已死亡" : string.Format("您被{0}{1}[-]击杀了!", "[F4CC24]", killer);
            lab_num.text = reviveNum > 0 ? reviveNum.ToString() : string.Empty;
            btnSafeRevive.SetActive(isShowBtnSafe);
        }

        //原地复活
        private void OnReviveClick(GameObject go)
        {
            Singleton<RoleMode>.Instance.ReLife(1);
            CloseView();
        }

        //安全复活
        private void OnSafeReviveClick(GameObject go)
        {
            if (isReviveInTheMainCity)
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy(false);
            }
            else
            {
                Singleton<RoleMode>.Instance.ReLife(4);
            }
            CloseView();
        }
    }
}
