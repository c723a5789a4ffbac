/*
 * Controller manager for trap displays: it adds a TrapAIController after the base controllers,
 * updates it after them, and passes enable changes on so it can restore changed map tiles.
 */
using Assets.Scripts.com.u3d.bases.display.controler;
using Assets.Scripts.com.game.module.Collect;
using com.game;
using com.game.data;
using com.game.vo;
using com.u3d.bases.display;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class TrapControlerMgr : BaseControlerMgr
{
	protected TrapAIController trapAI;

	public override void AddContorlers(ActionDisplay display)
	{
		base.AddContorlers(display);

		trapAI = new TrapAIController(display);
	}

	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);

		trapAI.Update(deltaTime);
	}

	public override void CtrIsEnable(bool enabled)
	{
		base.CtrIsEnable(enabled);

		if (trapAI != null)
		{
			trapAI.IsEnabled = enabled;
		}
	}
}
