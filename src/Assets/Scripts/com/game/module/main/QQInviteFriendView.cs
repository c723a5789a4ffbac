/*
 * Shows a reward invitation popup. ShowInfo stores the server message and opens the view, and
 * HandleAfterOpenView fills in the text and one item cell per reward. Both buttons first check
 * that the package named by YYBPackageName is installed. If it is not, they show a localized error
 * and keep the popup open; otherwise they close it and hand a deep link to AppNet.main.GoQQInvite.
 * The invite button also updates a local value through MainTopRightView before launching.
 */
using System.Collections.Generic; 
using Proto;
using UnityEngine;
using static com.game.AppNet;
using com.game.manager;
using com.game.module.test;
using com.game.module.main;
using Com.Game.Module.Waiting;
using PCustomDataType;
using com.game.Public.Message; 

namespace Assets.Scripts.com.game.module.main
{
    internal class QQInviteFriendView : BaseView<QQInviteFriendView>
    {
        public override string url
        {
            get
            {
                return "UI/Main/QQInviteAlert.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }

        private UILabel content;
        private UIGrid grid;
        private GameObject rewardTemp;

        private Button goBtn;
        private Button btnProgress;


        /// <summary>
        /// Read in HandleAfterOpenView, so it must be set before the view opens to decide whether
        /// the progress button shows.
        /// </summary>
        public bool bShowProgress = false;


        public string YYBPackageName = "com.tencent.android.qqdownloader";

        private GiftQqInviteFriendMsg_29_39 _showData;

        public override bool isDestroy
        {
            get
            {
                return true;

            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => { this.CloseView(); };

            content = FindInChild<UILabel>("name");
            content.text = string.Empty;

            grid = FindInChild<UIGrid>("grid");
            // The template stays hidden and is only cloned; each reward gets its own active copy.
            rewardTemp = FindChild("grid/item");
            rewardTemp.SetActive(false);

            goBtn = FindInChild<Button>("btn_invite");
            btnProgress = FindInChild<Button>("btn_progress");


            goBtn.onClick = inviteOnClick;
            btnProgress.onClick = progressOnClick;
        }

        private void inviteOnClick(GameObject temp)
        {
            //判断是否安装应用宝
            bool isHaveApk = false;
            List<string> packages = global::com.game.AppNet.main.GetInstalledPackages();
            // Linear scan for an exact package-name match that stops at the first hit.
            for (int i = 0; i < packages.Count; i++)
            {
                if (packages[i] == YYBPackageName)
                {
                    isHaveApk = true;
                    break;
                }
            }

            // Returns with the popup still open so the player can see the error.
            if (!isHaveApk)
            {
                MessageManager.ShowError(LanguageManager.GetWord("QQInviteFriendView_100"));
                return;
            }


            CloseView();

            //设置界面入口不再弹出
            Singleton<MainTopRightView>.Instance.SetQQInviteLocalValue();

            global::com.game.AppNet.main.GoQQInvite("tmast://webview?url=http%3a%2f%2fgameopt.qq.com%2fGetMyappInviteForApp%3faction%3dgetInviteList%26pkgname%3dcom.tencent.tmgp.dz");
        }

        private void progressOnClick(GameObject temp)
        {
            //判断是否安装应用宝
            bool isHaveApk = false;
            List<string> packages = global::com.game.AppNet.main.GetInstalledPackages();
            for (int i = 0; i < packages.Count; i++)
            {
                if (packages[i] == YYBPackageName)
                {
                    isHaveApk = true;
                    break;
                }
            }
            if (!isHaveApk)
            {
                // Uses a different language key from the invite button's error.
                MessageManager.ShowError(LanguageManager.GetWord("QQInviteFriendView_200"));
                return;
            }

            CloseView();

            global::com.game.AppNet.main.GoQQInvite("tmast://webview?url=http%3a%2f%2fappicsh.qq.com%2fcgi-bin%2fappstage%2fmyapp_welfare_center%3ftpl%3d1%26cmd%3dinvite%26pkgname%3dcom.tencent.tmgp.dz%26entr%3dyybgameinvite");
        }

        /// <summary>
        /// Must run before the view opens, because HandleAfterOpenView reads _showData without
        /// checking it.
        /// </summary>
        public void ShowInfo(GiftQqInviteFriendMsg_29_39 msg)
        {
            _showData = msg;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {

            // Closes the WaitingView as soon as the popup content is being filled.
            Singleton<WaitingView>.Instance.CloseView();

            content.text = _showData.content;

            btnProgress.SetActive(bShowProgress);

            foreach (PGoodsSimple goods in _showData.goodsList)
            {
                // Each goods entry is cloned from rewardTemp under the grid and set up as an
                // ItemContainer with its id, count and bind flag.
                GameObject clone = NGUITools.AddChild(grid.gameObject, rewardTemp);
                clone.SetActive(true);

                ItemContainer container = clone.AddMissingComponent<ItemContainer>();
                container.initContainer();
                container.setGoods(goods.id, 0, true);
                container.setItemCount(goods.count, true, false, false, 1);
                container.SetBind(goods.bind);
                container.updateGoodsSprite();
            }

            // Repositions once after all clones are added, so the grid lays them out together.
            grid.Reposition();
        }

    }
}
