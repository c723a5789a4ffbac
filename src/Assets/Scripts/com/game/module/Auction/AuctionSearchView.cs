/*
 * A search popup that wires its close button, job toggle and search box, and subscribes to auction
 * data events while open. The job toggle and every edit of the search box both call update. Each
 * result entry is set up by setInfo, which shows the goods name and makes a click on the entry
 * close the popup.
 */
using com.game.Public.Message;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionSearchView : BaseView<AuctionSearchView>
    {
        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }

        public override string url { get { return "UI/Auction/AuctionSearchView.assetbundle"; } }

        public override bool isDestroy { get { return true; } }
        private UIGrid grid;
        private UIScrollView scrollView;
        private UIInput input;
        private GameObject item;
        private UIToggle toggleJob;
        private byte curTag = 1;

        protected override void Init()
        {
            FindInChild<Button>("btnClose").onClick = delegate(GameObject o) { CloseView(); };
            grid = FindInChild<UIGrid>("items");
            scrollView = FindInChild<UIScrollView>("items");
            toggleJob = FindInChild<UIToggle>("toggles/job");
            toggleJob.onStateChange = delegate(bool o) { update(); };
            input = FindInChild<UIInput>("searchInput");
            EventDelegate.Add(input.onChange, update);
            // The first child of the grid, looked up by its path.
            item = FindChild("items/0");
        }

        public override void RegisterUpdateHandler()
        {
            // This pairs with the removal in CancelUpdateHandler, so the handler is attached only
            // while the view is registered.
            Singleton<AuctionMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only events raised by the auction mode singleton are handled here.
            if (Singleton<AuctionMode>.Instance == sender)
            {
                
            }
        }

        private void update()
        {
        }

        private void setInfo(GameObject go, uint id)
        {
            go.SetActive(true);
            // The object is renamed to the goods id, so each entry in the grid carries its id in
            // its name.
            go.name = id.ToString();
            string name, color;
            // GetNameColor returns both a name and a colour, but only the name is shown on the
            // entry.
            GoodsConst.GetNameColor(id, out name, out color);
            NGUITools.FindInChild<UILabel>(go, "name").text = name;
            go.GetComponent<UIWidgetContainer>().onClick = onSearch;
        }

        private void onSearch(GameObject go)
        {
            CloseView();

        }

        
    }
}
