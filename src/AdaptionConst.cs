/*
 * Returns the root UI object, read from ViewTree.go on every access.
 */
using com.game.consts;
using UnityEngine;
public class AdaptionConst
{
    static GameObject uiRoot;
    public static GameObject UIRoot
    {
        get { return com.game.module.ViewTree.go; }
    }
}
