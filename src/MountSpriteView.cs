/**********************************
 *旧界面已废弃  UI见 MountAdvanceView
 *
 **********************************/
using UnityEngine;
using Proto;
using com.game.utils;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using XLua;

/// <summary>
/// Declares no members, so it only has what BaseView&lt;MountSpriteView&gt; provides.
/// </summary>
[Hotfix]
public class MountSpriteView : BaseView<MountSpriteView>
{

}
