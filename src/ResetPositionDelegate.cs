/// <summary>
/// Called to put a scrolled list back at its start (GoodsView.ResetPositionDelegate).
/// </summary>
public delegate void ResetPositionDelegate();
