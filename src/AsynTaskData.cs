/*
 * Plain data holder for a parent object, an item template, a completion callback taking a
 * GameObject, and an item object.
 */
using System;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class AsynTaskData
{
    //父节点
    public GameObject parent;
    //模板
    public GameObject itemTemplate;
    //完成后回调函数
    public Action<GameObject> createComplete;
    //UI对象
    public GameObject itemObj;
}
