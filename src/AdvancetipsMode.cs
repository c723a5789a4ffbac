using System;
using com.u3d.bases.display;

/// <summary>
/// What AdvancetipsView shows after an advance: the new grade's name and fight value, the reward
/// goods ({goods id, count} each), the model, and the claim of the reward.
/// </summary>
public abstract class AdvancetipsMode
{
    public abstract string AdvanceName();

    public abstract int GetZhanli();

    public abstract int[][] Rewards();

    public abstract void LoadMode(Action<BaseDisplay> modelLoadCallBack);

    public abstract void GetReward();
}
