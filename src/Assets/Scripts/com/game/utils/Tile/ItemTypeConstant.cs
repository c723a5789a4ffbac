/*
 * Codes for MapElementVo.itemType; MapDataVo compares against these and the literal values 1 and
 * 3.
 */
namespace Assets.Scripts.com.game.utils.Tile{
	public class ItemTypeConstant
	{
		public const int BACKGROUD = 0;
		public const int PLAYGROUND = 1;
		public const int TURN_POINT = 2;
		public const int BORN_POINT = 3;
		public const int NPC = 4;
		public const int MONSTER = 5;

		public ItemTypeConstant(){
			
		}
	}
}
