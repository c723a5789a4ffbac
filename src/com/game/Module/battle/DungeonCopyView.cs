/*
 * Shows one label row per child of the view. Init caches every child's UILabel, hides it, and
 * makes a matching array of last values. SetInfo writes "type x value" into a row, shows it, and
 * replays that row's scale tween only when the value changed. Hide blanks every row and zeroes the
 * stored values, so the next SetInfo with any nonzero value tweens again.
 */
using UnityEngine;
using com.game.module.test;

namespace com.game.module.battle
{
    /// <summary>
    /// 副本上传伤害界面
    /// </summary>
    public class DungeonCopyView : SimpleView
    {
        UILabel[] lab_values;
        protected override void Init()
        {
            lab_values = new UILabel[view.transform.childCount];
            values = new uint[lab_values.Length];
            int index = 0;
            // Rows are filled in child order, so index n in SetInfo is the nth child.
            foreach (Transform child in view.transform)
            {
                lab_values[index] = child.GetComponent<UILabel>( );
                NGUITools.SetActive(lab_values[index], false);
                index++;
            }
        }

        uint[] values;
        public void SetInfo(StringPlus type, uint value ,int index)
        {
            lab_values[index].text = type + " x " + value;
            NGUITools.SetActive(lab_values[index], true);
            // A repeated value, such as 7 and then 7 again, updates the text but does not replay
            // the tween.
            if (values[index] == value)
            {
                return;
            }
            values[index] = value;
            // Each row's object must carry a TweenScale, since it is used with no null check.
            TweenScale ts = lab_values[index].gameObject.GetComponent<TweenScale>( );
            ts.enabled = true;
            ts.ResetToBeginning( );
            ts.from = Vector3.one;
        }

        public void Hide()
        {
            for (int i = 0; i < lab_values.Length; i++) {
                lab_values[i].text = string.Empty;
                values[i] = 0;
            }
            base.Hide( );
        }
    }
}
