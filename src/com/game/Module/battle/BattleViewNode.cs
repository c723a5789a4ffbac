using com.game.module.battle;

/// <summary>
/// A screen that the battle view may show on the current map. BattleView asks every node in turn;
/// a node opens itself and returns true when the map is its own, otherwise it closes and returns
/// false.
/// </summary>
public interface BattleViewNode
{
    bool TryOpen(BattleView battle);
}
