using com.game.module.test;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 副本关卡详情. CopyPointView1 hides the star box effect while it is open.
    /// </summary>
    public class CopyDetailView : BaseView<CopyDetailView>
    {
        public override string url
        {
            get { return "UI/Copy/CopyDetailView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
    }
}
