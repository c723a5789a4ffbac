namespace com.game.module.map
{
    /// <summary>
    /// Called by MapParser.LoadMap once the map mapId is loaded.
    /// </summary>
    public delegate void MapCallback(uint mapId);
}
