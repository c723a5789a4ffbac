namespace Com.Game.Module.Closet
{
    /// <summary>
    /// 衣橱部位: the wardrobe part (the closet view's tab number and the wardrobe row's type).
    /// </summary>
    public enum ClosetPartType
    {
        hair = 1,
        head = 2,
        body = 3,
        weapon = 4,
        glasses = 5,
        facepiece = 6,
        bubble = 7
    }
}
