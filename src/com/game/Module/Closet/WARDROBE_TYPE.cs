namespace Com.Game.Module.Closet
{
    /// <summary>
    /// Wardrobe row types (SysWardrobe.type) as the goods image view switches on them: the same
    /// numbers as the closet's parts (ClosetPartType body, weapon, glasses, facepiece, bubble).
    /// </summary>
    public static class WARDROBE_TYPE
    {
        public const uint FASHION = (uint)ClosetPartType.body;
        public const uint WEAPON = (uint)ClosetPartType.weapon;
        public const uint GLASSES = (uint)ClosetPartType.glasses;
        public const uint COSMETICS = (uint)ClosetPartType.facepiece;
        public const uint BUBBLE = (uint)ClosetPartType.bubble;
    }
}
