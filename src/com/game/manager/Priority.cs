/// <summary>
/// Load priority of an asset request (AssetManager.LoadAsset); views and effects pass the kind of
/// object being loaded.
/// </summary>
public enum Priority
{
    defalt,
    fastUI,
    UIObj,
    View,
    res,
    scene,
    sceneEff,
    role,
    owner,
    pet,
    npc,
    mon,
    mp,
    trap,
    mode
}
