using com.game.cfg;
using com.game.cfg.bean.q;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Floatr;
using com.game.Public.Message;
using com.game.vo;
using com.u3d.auancy.data;
using com.u3d.auancy.manager;
using com.u3d.bases.callback;
using Com.Game.Message;
using Com.Game.Module.Closet;
using Com.Game.Module.Goods;
using Com.Game.Module.Role;
using Com.Game.Module.UI;
using Com.Game.Utils.Uitls;
using UnityEngine;

namespace Com.Game.Module.Closet
{
	/// <summary>
	/// Declares no members of its own, so its behaviour is whatever SimpleView provides.
	/// </summary>
	class ClosetStrenView : SimpleView
	{
		
	}
}
