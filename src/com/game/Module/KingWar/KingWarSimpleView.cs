/*
 * Container for the King War screen. It builds a phase one and a phase two sub-view on the
 * PhaseOne and PhaseTwo children and shows exactly one of them based on nobility. Below 7 the task
 * board appears, and at 7 and above phase two appears. The choice is made on Show and again when
 * the mode reports code 4. Clear and Update are passed down to the children.
 */
using UnityEngine;
using com.game.module.test;
using PCustomDataType;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game;
using com.game.module.fight;
using com.game.vo;
using Com.Game.Module.Role;

namespace Com.Game.Module.KingWar
{
    public class KingWarSimpleView : SimpleView
    {
        GameObject PhaseOne;
        GameObject PhaseTwo;

        KingWarOneSimpleView _KingWarOneSimpleView;
        KingWarTwoSimpleView _KingWarTwoSimpleView;
        public KingWarSimpleView()
            : base()
        {
        }

        protected override void Init()
        {
            PhaseOne = FindChild("PhaseOne");
            PhaseTwo = FindChild("PhaseTwo");

            _KingWarOneSimpleView = new KingWarOneSimpleView();
            // Both sub-views are built up front, so switching phase only toggles their visibility.
            _KingWarOneSimpleView.buildView(PhaseOne);

            _KingWarTwoSimpleView = new KingWarTwoSimpleView();
            _KingWarTwoSimpleView.buildView(PhaseTwo);
        }

        public override void Show()
        {
            base.Show();
            if (KingWarMode.Instance.nobility >= 7)
            {
                _KingWarOneSimpleView.Hide();
                _KingWarTwoSimpleView.Show();
            }
            else {
                _KingWarOneSimpleView.Show();
                _KingWarTwoSimpleView.Hide();
            }

        }

        public override void Clear()
        {
            // Both children are cleared before this view's own Clear runs.
            _KingWarOneSimpleView.Clear();
            _KingWarTwoSimpleView.Clear();
            base.Clear();
        }

        protected override void OnRegiest()
        {
            base.OnRegiest();
            // Paired with the removal in OnRemove; the phase one view subscribes on its own and
            // rebuilds itself on the same code.
            KingWarMode.Instance.dataUpdated += DataUpdate;
        }

        protected override void OnRemove()
        {
            base.OnRemove();
            KingWarMode.Instance.dataUpdated -= DataUpdate;
        }

        void DataUpdate(object send, int code)
        {
            if (send == KingWarMode.Instance)
            {
                if (code == 4)
                {
                    // Uses the same threshold as Show and as the phase one view's code 4 check, so
                    // the visible phase and the rebuild stay in agreement.
                    if (KingWarMode.Instance.nobility >= 7)
                    {
                        _KingWarOneSimpleView.Hide();
                        _KingWarTwoSimpleView.Show();
                    }
                    else
                    {
                        _KingWarOneSimpleView.Show();
                        _KingWarTwoSimpleView.Hide();
                    }
                }
            }
        }

        public void Update()
        {
                // Forwarded only to phase two, whether or not it is the visible one.
                _KingWarTwoSimpleView.Update();
        }

    }
}
