/*
 * Binds one cell of the 3×3 task board to its config row, shows progress against the first
 * condition value, and works out which row reward and which column reward the cell feeds.
 */
using UnityEngine;
using com.game.data;
using com.game.module.test;

namespace Com.Game.Module.KingWar
{
    public class KingWarTaskItem
    {
        public GameObject go;
        SysKingTask vo;
        public uint pos;
        public uint awardpos1, awardpos2;
        UILabel lab_desc, Progress;
        GameObject ok;

        public KingWarTaskItem()
        {

        }

        bool _isFinish;
        public bool IsFinish
        {
            get
            {
                return _isFinish;
            }
            set
            {
                _isFinish = value;
                ok.SetActive(_isFinish);
            }
        }
        public void Init(GameObject g, SysKingTask v, uint p)
        {
            go = g;
            vo = v;
            pos = p;
            // Row reward: positions 1 to 3 give 1, positions 4 to 6 give 2, and positions 7 to 9
            // give 3.
            awardpos1 = (pos - 1) / 3 + 1;
            // Column reward, 4 to 6: pos 5 gives 5 - 0*3 = 5 and pos 9 gives 9 - 1*3 = 6; for row
            // 1 the unsigned awardpos1 - 2 wraps, and the product wraps back, so pos 1 gives 4.
            awardpos2 = pos - (awardpos1 - 2) * 3;

            lab_desc = go.FindInChild<UILabel>("lab_desc");
            Progress = go.FindInChild<UILabel>("lab_num");
            ok = go.FindChild("Ok");
        }

        public void UpdateTaskItemInfo(uint val)
        {
            lab_desc.text = vo.desc;
            // Finished once val reaches condition[0]: 3 of 3 shows green and finished, while 2 of
            // 3 shows red.
            string tmpColor = val < vo.condition[0] ? "[DB0606]" : "[00cc2d]";
            Progress.text = string.Format(tmpColor + "{0}[-][62432b]/{1}[-]", val, vo.condition[0]);
            IsFinish = (val >= vo.condition[0]);
        }

    }
}
