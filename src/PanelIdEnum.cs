/// <summary>
/// Panel (function) ids as an enum, like PanelConst: Copy is the dungeon hub, the same id as
/// CopyView and CopyPointView (UIGuideConst.UI_JUQINGFUBEN).
/// </summary>
public enum PanelIdEnum
{
    Copy = 280,
}
