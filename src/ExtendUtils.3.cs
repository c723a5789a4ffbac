using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grid extensions that hand on to GameUtils.
/// </summary>
public static partial class ExtendUtils
{
    /// <summary>
    /// Extension form of GameUtils.CreateItemrenders: fills the grid with one T per data row.
    /// </summary>
    public static void CreateItemrenders<T, K>(this UIGrid grid, List<K> dataList, Action<T, K, int> InitCallBack, GameObject itemTemplete = null, int asynCount = int.MaxValue,
        int minCount = 0, Action OnCreateComplete = null, int interval = 1, bool immediately = true) where T : ItemRender
    {
        Assets.Scripts.com.game.utils.GameUtils.CreateItemrenders<T, K>(grid, dataList, InitCallBack, itemTemplete, asynCount, minCount, OnCreateComplete, interval, immediately);
    }
}
