namespace Com.Game.Module.Pet
{
    /// <summary>
    /// A pet aptitude (资质): life, attack or defence, as PetLogic names them.
    /// </summary>
    public enum petApt
    {
        hp,
        att,
        def,
    }
}
