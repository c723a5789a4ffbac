namespace Com.Game.Module.Closet
{
    /// <summary>
    /// 衣橱部位: the wardrobe part (the closet view's tab number and the wardrobe row's type).
    /// </summary>
    public enum ClosetPartType
    {
        head = 1,
        body = 2,
        weapon = 3,
        hair = 4,
        glasses = 5,
        facepiece = 6,
        bubble = 7
    }
}
