namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 副本类型. Common, Elite and Hard are the difficulty index inside a chapter's group list
    /// (CopyPointView1 casts the index to CopyType); the others name a kind of copy to open.
    /// </summary>
    public enum CopyType
    {
        Common = 0,     //普通
        Elite = 1,      //精英
        Hard = 2,       //困难
        Single,         //单人副本
        Group,          //组队副本
        TeamEntry,      //团队副本入口
        TYPE_LILIAN,    //历练
        GuardShengZong, //守护圣宗
    }

    /// <summary>
    /// 章节星级宝箱状态
    /// </summary>
    public enum CopyBoxAwardStatus
    {
        NotEnough,  //星数不足
        Enough,     //可领取
        Get,        //已领取
    }
}
