using Assets.Scripts.com.game;
using Assets.Scripts.com.game.manager;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.utils;
using com.u3d.bases.debug;
using UnityEngine;
using com.u3d.bases.otherEffects;
using Assets.Scripts.com.game.Effects;
using Assets.Scripts.com.game.data;
using Assets.Scripts.com.game.module.core;
using Assets.Scripts.com.u3d.bases.display;
using Assets.Scripts.com.game.Effects.Shadow;

namespace com.u3d.bases.display.character
{
	/// <summary>
	/// Adds no members; it behaves as MonsterDisplay but is a separate type.
	/// </summary>
	public class BossDisplay : MonsterDisplay
	{

	}
}
