using com.game.module.test;

namespace Assets.Scripts.com.game.module.Map
{
    /// <summary>
    /// The current-map tab of MapView. It has no prefab of its own: MapView gives it its "curMap"
    /// child before the tab can open.
    /// </summary>
    class SubCurMapView : BaseView<SubCurMapView>
    {
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
    }
}
