namespace Com.Game.Module.Role
{
    /// <summary>
    /// The item store (repos) a goods message is about. Numbers shared with GoodsConst and
    /// GoodsMode keep their values (bag 1, carried warehouse 3, the bag's equipment column 6,
    /// wings 12, mounts 13, guard sprite 14); the others are free numbers the server side uses
    /// alike. The worn sets (2 and 24) are no bag store: RoleControl takes them, and GoodsMode
    /// deletes nothing of theirs.
    /// </summary>
    public enum GoodsPackage
    {
        REPOS_BODY = 1,
        REPOS_EQUIP = 6,
        REPOS_CHEST = 3,
        REPOS_REPOSITORY = 9,
        REPOS_WING_BODY = 12,
        REPOS_MOUNT_BODY = 13,
        REPOS_EQUIP_ELF = 14,
        REPOS_WING = 19,
        REPOS_EQUIP_RUNE = 20,
        REPOS_DEL = 25,
        REPOS_AUCTION = 26
    }
}
