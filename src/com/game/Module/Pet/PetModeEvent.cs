namespace Com.Game.Module.Pet
{
    /// <summary>
    /// PetMode update codes under the names some views test them by: the pet list changed (21_1,
    /// UPDATE_INFO) and the lineup changed (21_2, UPDATE_FORMATION).
    /// </summary>
    public enum PetModeEvent
    {
        Event_PetAdd = PetMode.UPDATE_INFO,
        Event_EmbattlePetsChange = PetMode.UPDATE_FORMATION,
    }
}
