namespace com.game.module.copy
{
    /// <summary>
    /// One condition for clearing a copy, read from the map's through_data: num of id (a monster,
    /// an item, ...); id 0 when the entry gives only a number. currentValue: how many are done.
    /// </summary>
    public class CopyClearData
    {
        public int id;
        public int num;
        public int currentValue;
    }
}
