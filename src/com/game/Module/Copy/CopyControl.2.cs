using com.game.module.test;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// The copy screens CopyControl opens.
    /// </summary>
    public partial class CopyControl
    {
        /// <summary>
        /// Opens the copy screen on a stage (task "fb" and the last copy fought). isRun: the player
        /// goes there by the copy screen; showArrow points at the stage.
        /// </summary>
        public void RunAndOpenCopy(uint copyId, bool isRun = true, bool showArrow = true)
        {
            Singleton<CopyMode>.Instance.IsRunOpenCopy = isRun;
            Singleton<CopyPointMode>.Instance.selectedCopyPoint = copyId;
            Singleton<CopyView>.Instance.OpenCopyPointView(copyId, showArrow);
        }

        /// <summary>
        /// Opens the copy screen on a kind of copy; the difficulties open their own list, every
        /// other kind the normal one.
        /// </summary>
        public void RunAndOpenCopy(CopyType copyType)
        {
            Singleton<CopyMode>.Instance.IsRunOpenCopy = true;
            if (copyType == CopyType.Elite || copyType == CopyType.Hard)
            {
                Singleton<CopyView>.Instance.OpenCopyPointView(copyType);
            }
            else
            {
                Singleton<CopyView>.Instance.OpenCopyPointView(CopyType.Common);
            }
        }

        public void OpenCopyDetailsView(uint copyId)
        {
            Singleton<CopyView>.Instance.OpenCopyDetailsView(copyId);
        }

        /// <summary>
        /// 副本失败: type 1 guard copy lost, 2 the player died.
        /// </summary>
        public void OpenCopyFailView(int type, int param = 0)
        {
            Singleton<CopyFailView>.Instance.OpenView(type, param);
        }
    }
}
