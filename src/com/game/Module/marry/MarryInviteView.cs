/*
 * Shows a wedding guest the couple's names from MarryMode's wedding state and, on the go button,
 * asks MapMode for the wedding map, then closes.
 */
using com.game.module.map;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.marry
{
    /// <summary>
    /// The invitation a guest gets when a wedding starts: the couple's names and a button that
    /// takes the guest to the wedding map.
    /// </summary>
    public class MarryInviteView : BaseView<MarryInviteView>
    {
        public override string url
        {
            get { return "UI/Marry/MarryInviteView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        private UILabel labNames;

        protected override void Init()
        {
            labNames = FindInChild<UILabel>("names");
            FindInChild<Button>("btn_go").onClick = OnGo;
            FindInChild<Button>("btn_close").onClick = OnClickClose;
        }

        /// <summary>
        /// Runs on every open, a repeat open included, so the names follow the latest wedding
        /// state.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Proto.MarryUpWeddingStateMsg_152_10 msg = Singleton<MarryMode>.Instance.MarryWeddingStateMsg;
            labNames.text = string.Format(LanguageManager.GetWord("MarryInviteView_100"), msg.aName, msg.bName);
        }

        private void OnGo(GameObject go)
        {
            // Asks for tile (0, 0) rather than the born point, with the enter effect. changeScene
            // sends nothing while another change is pending or the player is already on that map,
            // yet the view closes regardless.
            Singleton<MapMode>.Instance.changeScene(Singleton<MarryMode>.Instance.MarryWeddingStateMsg.mapId, false, 0f, 0f, 0u, null, false, false, true);
            CloseView();
        }
    }
}
