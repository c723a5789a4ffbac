/*
 * Adds a comparer that orders transforms by names read as integers, so "9" sorts before "10";
 * non-numeric names make Convert.ToInt32 throw.
 */
using UnityEngine;

namespace com.game.ui
{
    public class Table : UITable
    {
        public static int SortByName(Transform a, Transform b)
        {
            int aIndex = System.Convert.ToInt32(a.name);
            int bIndex = System.Convert.ToInt32(b.name);
            return aIndex.CompareTo(bIndex);
        }
    }
}
