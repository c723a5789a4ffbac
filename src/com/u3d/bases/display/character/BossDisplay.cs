using Assets.Scripts.com.game;
using Assets.Scripts.com.game.manager;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.utils;
using com.u3d.bases.debug;
using UnityEngine;
using Assets.Scripts.com.u3d.bases.display;

namespace com.u3d.bases.display.character
{
	/// <summary>
	/// Adds no members; it behaves as MonsterDisplay but is a separate type.
	/// </summary>
	public class BossDisplay : MonsterDisplay
	{

	}
}
