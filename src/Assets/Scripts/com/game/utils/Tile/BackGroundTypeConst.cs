/*
 * Element ids; MapDataVo matches ids 10000 and 10001 as start and end points.
 */
namespace Assets.Scripts.com.game.utils.Tile{
	public class BackGroundTypeConst	{
		public const int START_POINT = 10000;
		public const int END_POINT = 10001;
		public const int ITME_20000 = 20000;
		public const int ITME_20001 = 20001;
		public BackGroundTypeConst(){
			
		}
	}
}
