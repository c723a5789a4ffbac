/*
 * Avatar choice panel whose buttons start the native photo capture through AppNet.main with the
 * stored callback and file name, delete the player's avatar through RoleMode, or just close. Each
 * button closes the panel after acting.
 */
using static com.game.AppNet;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.vo;
using com.game.module;

namespace com.game.module.takePhoto
{
    /// <summary>
    /// AvatarSelectView.cs文件描述: 头像选择页面
    /// </summary>
    public class AvatarSelectView : BaseView<AvatarSelectView>
    {
        private Button btn_close;

        private Button btn_photo;

        private Button btn_camera;
		
		private Button btn_delete;
		
        private Main.PhotoCallBackDelegate pcbCallback;

        private string fileName;

        public override string url
        {
            get { return "UI/Love/AvatarSelectPanel.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        /// <summary>
        /// fileName falls back to the player's id when none was supplied, so passing null to
        /// OpenView also ends up using the id.
        /// </summary>
        protected override void Init()
        {
            if (fileName == null)
            {
                fileName = MeVo.instance.Id.ToString();
            }

            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = (go) =>
            {
                CloseView();
            };

            btn_photo = FindInChild<Button>("grid/btn_photo");
            btn_photo.onClick = (go) =>
            {
                AppNet.main.OpenCamera(pcbCallback, fileName, "TakePhoto");
                CloseView();
            };

            btn_camera = FindInChild<Button>("grid/btn_camera");
            btn_camera.onClick = (go) =>
            {
                AppNet.main.OpenCamera(pcbCallback, fileName,"takeCamera");
                CloseView();
            };

			btn_delete = FindInChild<Button>("grid/btn_delete");
            btn_delete.onClick = (go) =>
            {
                Singleton<RoleMode>.Instance.DeleteMyAvatar();
                CloseView();
            };
			
			// Delete is offered only when no callback was given. The camera button is always
			// hidden, leaving the photo button as the only capture path.
			btn_delete.SetActive(pcbCallback == null);
			btn_camera.SetActive(false);
        }

        /// <summary>
        /// Stores the callback and file name before opening so Init reads them; calling the base
        /// OpenView instead keeps the previously stored values.
        /// </summary>
        public void OpenView(Main.PhotoCallBackDelegate pcbCallback, string fileName)
        {
            this.pcbCallback = pcbCallback;
            this.fileName = fileName;
            OpenView();
        }
    }
}
