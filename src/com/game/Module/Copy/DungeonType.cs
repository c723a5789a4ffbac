namespace Com.Game.Copy
{
    /// <summary>
    /// 副本分页: the tabs of CopyMainView (daily material, exp and gold copies, five-refine, team
    /// copy), kept as byte keys in its tab order.
    /// </summary>
    public enum DungeonType : byte
    {
        materials,  //材料副本
        Exp,        //经验副本
        God,        //金币副本
        FiveRefine, //五行洗炼
        TeamCopy,   //多人副本
    }
}
