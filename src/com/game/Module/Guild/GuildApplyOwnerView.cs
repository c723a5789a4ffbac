/*
 * Confirmation popup on the top UI layer: its btn_queding button sends GuildControl.Request_31_80
 * and then closes the view. The popup scales in, loads from its own asset bundle, and returns true
 * for isDestroy.
 */
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.test;
using UnityEngine;
using Proto;

namespace Com.Game.Module.Guild
{
    public class GuildApplyOwnerView : BaseView<GuildApplyOwnerView>
    {
        public override string url
        {
            get
            {
                return "UI/Guild/GuildApplyOwnerView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.SCALE;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            // The handler is attached once in Init. The request is sent before CloseView, and no
            // reply is handled here.
            FindInChild<Button>("btn_queding").onClick = (GameObject o) => {

                Singleton<GuildControl>.Instance.Request_31_80();
                CloseView();

            };

        }
    }
}
