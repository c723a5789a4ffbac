/*
 * Shows a short text banner for a copy's goal. showTargetView stores the text, opens the view and
 * starts a UI effect with copyTargetDescPlayedCallback as its callback. That callback fades the
 * panel to alpha 0 over 0.3 seconds and then closes the view. Opening the view sets alpha back to
 * 1, so a fade from an earlier showing does not leave the panel invisible.
 */
using System;
using UnityEngine;
using com.game.module.effect;
using com.u3d.bases.display.character;
using com.game.module.test; 
using Com.Game.Module.FiveRefine;
using com.net;
using com.game.module.battle;
using Com.Game.Module.TeamCopy;
namespace Assets.Scripts.com.game.module.CopyTarget
{
    public class CopyTargetView : BaseView<CopyTargetView>
    {
        private string _description;
        private UILabel lblCopyTargetDescription;
        
        public override string url
        {
            get
            {
                return "UI/CopyTarget/CopyTargetDescView.assetbundle";
            }
        }

        protected override void Init()
        {
			lblCopyTargetDescription = FindInChild<UILabel>("copy_target_description");
            // Moves the view 50 units down; the two-argument Vector3 constructor sets z to 0.
            transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y - 50);
        }

        public void setDescription(string description)
        {
            this._description = description; 
        }

        protected override void HandleAfterOpenView()
        {
            lblCopyTargetDescription.text = _description;
            
			gameObject.GetComponent<UIPanel>().alpha = 1; 
        }

        /// <summary>
        /// 副本达成条件，显示文字提示
        /// </summary>
        public void showTargetView(String type, String desc)
        {
            // The text must be stored before OpenView, because HandleAfterOpenView copies it into
            // the label.
            setDescription(desc);
            OpenView();
            EffectMgr.Instance.CreateUIEffect(type, Vector3.zero, this.copyTargetDescPlayedCallback, true, null, false, false, false, Priority.UIObj); 
        }

        public void copyTargetDescPlayedCallback()
        {
            TweenAlpha tweenAlpha = TweenAlpha.Begin(this.gameObject, 0.3f, 0f);
            EventDelegate.Add(tweenAlpha.onFinished, () =>
            {
                Singleton<CopyTargetView>.Instance.CloseView(); 
            });
        }
    }
}
