using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;

namespace com.game.module.Bingo
{
    /// <summary>
    /// The bingo card. Tasks are grouped by their type: group 1 holds the cells (an item to hand in
    /// each), laid out row by row; group 2 holds one reward per row, group 3 one per column, and
    /// group 4 the reward for the whole card. A cell's state is 1 once handed in. A line reward is 2
    /// (claimable) once every cell of its line is handed in and 1 once claimed; the card reward is 2
    /// once every line is complete. Which cells and rewards are done comes with the tasks.
    /// </summary>
    public class BingoModel : BaseMode<BingoModel>
    {
        /// <summary>
        /// The card's tasks or states changed.
        /// </summary>
        public const int UPDATE_BINGO_INFO = 1;

        private List<PBingoTask> tasks = new List<PBingoTask>();
        /// <summary>
        /// Ids of the cells handed in and of the rewards claimed.
        /// </summary>
        private List<uint> doneIds = new List<uint>();

        public void UpdateBingoInfo(List<PBingoTask> tasks, List<uint> doneIds)
        {
            this.tasks = tasks != null ? tasks : new List<PBingoTask>();
            this.doneIds = doneIds != null ? doneIds : new List<uint>();
            DataUpdate(UPDATE_BINGO_INFO);
        }

        /// <summary>
        /// The tasks of one group in card order, or null when the group has none.
        /// </summary>
        public List<PBingoTask> GetGroupBingoData(uint key)
        {
            List<PBingoTask> list = tasks.FindAll(x => x.type == key);
            return list.Count > 0 ? list : null;
        }

        public PBingoTask GetBingoInfo(uint id)
        {
            return tasks.Find(x => x.id == id);
        }

        /// <summary>
        /// The group of a task, 0 for an unknown id.
        /// </summary>
        public uint GetKey(uint id)
        {
            PBingoTask task = GetBingoInfo(id);
            return task != null ? task.type : 0;
        }

        /// <summary>
        /// State of a task: 0 not reached, 1 done (cell handed in / reward claimed), 2 reward
        /// claimable. index is the task's place in its group, which for groups 2 and 3 is the row or
        /// column it rewards.
        /// </summary>
        public int GetRest(uint key, uint id, int index)
        {
            if (doneIds.Contains(id))
            {
                return 1;
            }
            bool complete = false;
            switch (key)
            {
                case 2:
                    complete = IsRowComplete(index);
                    break;
                case 3:
                    complete = IsColumnComplete(index);
                    break;
                case 4:
                    complete = GetAwardCount_2_3() > 0 && GetAwardCanGetCount_2_3() == GetAwardCount_2_3();
                    break;
            }
            return complete ? 2 : 0;
        }

        /// <summary>
        /// Whether a task of the group is done (state 1).
        /// </summary>
        public bool GetBoolRest(uint key, uint id)
        {
            List<PBingoTask> list = GetGroupBingoData(key);
            int index = list != null ? list.FindIndex(x => x.id == id) : -1;
            return GetRest(key, id, index) == 1;
        }

        /// <summary>
        /// Number of row and column rewards.
        /// </summary>
        public int GetAwardCount_2_3()
        {
            return RowCount() + ColumnCount();
        }

        /// <summary>
        /// Number of rows and columns whose cells are all handed in.
        /// </summary>
        public int GetAwardCanGetCount_2_3()
        {
            int count = 0;
            for (int i = 0; i < RowCount(); i++)
            {
                if (IsRowComplete(i)) count++;
            }
            for (int i = 0; i < ColumnCount(); i++)
            {
                if (IsColumnComplete(i)) count++;
            }
            return count;
        }

        /// <summary>
        /// Red dot: a cell has enough items to hand in, or a reward can be claimed.
        /// </summary>
        public bool HHHDFlag
        {
            get
            {
                for (uint key = 1; key <= 4; key++)
                {
                    List<PBingoTask> list = GetGroupBingoData(key);
                    if (list == null) continue;
                    for (int i = 0; i < list.Count; i++)
                    {
                        int rest = GetRest(key, list[i].id, i);
                        if (key == 1 ? (rest == 0 && list[i].sum >= list[i].itemNum) : rest == 2)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        private int RowCount()
        {
            List<PBingoTask> list = GetGroupBingoData(2);
            return list != null ? list.Count : 0;
        }

        private int ColumnCount()
        {
            List<PBingoTask> list = GetGroupBingoData(3);
            return list != null ? list.Count : 0;
        }

        private bool IsCellDone(int index)
        {
            List<PBingoTask> cells = GetGroupBingoData(1);
            return cells != null && index >= 0 && index < cells.Count && doneIds.Contains(cells[index].id);
        }

        private bool IsRowComplete(int row)
        {
            int columns = ColumnCount();
            if (row < 0 || columns == 0) return false;
            for (int c = 0; c < columns; c++)
            {
                if (!IsCellDone(row * columns + c)) return false;
            }
            return true;
        }

        private bool IsColumnComplete(int column)
        {
            int rows = RowCount();
            int columns = ColumnCount();
            if (column < 0 || column >= columns || rows == 0) return false;
            for (int r = 0; r < rows; r++)
            {
                if (!IsCellDone(r * columns + column)) return false;
            }
            return true;
        }
    }
}
