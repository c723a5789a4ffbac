/*
 * Holds seven generated message classes for module 29, each deriving from BaseProto with a static
 * getCode and a read that fills its public field from a MemoryStream. Six of them hand the stream
 * and their list to the element type's static readLoop. The weixin gift message instead calls read
 * on one preallocated object. Every field is initialised at construction, so read never meets a
 * null target.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;
	
	//代码生成器自动生成 抽奖输赢提示消息
	public class GiftLuckyRouletteInfoMsg_29_34 : BaseProto{
	
		public List<PCustomDataType.PLuckyRoulette> info = new List<PCustomDataType.PLuckyRoulette>();
		
		public GiftLuckyRouletteInfoMsg_29_34 (){
		}
		
		public static int getCode(){
		
			// Equals 29 * 256 + 34, the two numbers in the class name; every getCode here follows
			// that rule, for example 29_51 gives 7475.
			return 7458;
			
		}
		
		public void read(MemoryStream msdata){
			// The list is created once with the instance, so repeated calls to read pass the same
			// list object.
			PCustomDataType.PLuckyRoulette.readLoop(msdata, info);
		}
	}
	//代码生成器自动生成 抽奖信息
	public class GiftLuckyRouletteUpdateMsg_29_35 : BaseProto{
	
		public List<PCustomDataType.PLuckyRouletteUpdate> info = new List<PCustomDataType.PLuckyRouletteUpdate>();
		
		public GiftLuckyRouletteUpdateMsg_29_35 (){
		}
		
		public static int getCode(){
		
			return 7459;
			
		}
		
		public void read(MemoryStream msdata){
			PCustomDataType.PLuckyRouletteUpdate.readLoop(msdata, info);
		}
	}
	//代码生成器自动生成 付费活动信息
	public class GiftPayActivityInfoMsg_29_14 : BaseProto{
	
		public List<PCustomDataType.PPayActivityInfo> info = new List<PCustomDataType.PPayActivityInfo>();
		
		public GiftPayActivityInfoMsg_29_14 (){
		}
		
		public static int getCode(){
		
			return 7438;
			
		}
		
		public void read(MemoryStream msdata){
			PCustomDataType.PPayActivityInfo.readLoop(msdata, info);
		}
	}
	//代码生成器自动生成 付费排行活动信息
	public class GiftPayRankInfoMsg_29_51 : BaseProto{
	
		/// <summary>
		/// This one is named list, unlike the info field of its siblings.
		/// </summary>
		public List<PCustomDataType.PPayRankActivity> list = new List<PCustomDataType.PPayRankActivity>();
		
		public GiftPayRankInfoMsg_29_51 (){
		}
		
		public static int getCode(){
		
			return 7475;
			
		}
		
		public void read(MemoryStream msdata){
			PCustomDataType.PPayRankActivity.readLoop(msdata, list);
		}
	}
	//代码生成器自动生成 至尊礼包信息
	public class GiftSuperGiftInfoMsg_29_30 : BaseProto{
	
		public List<PCustomDataType.PSuperGift> info = new List<PCustomDataType.PSuperGift>();
		
		public GiftSuperGiftInfoMsg_29_30 (){
		}
		
		public static int getCode(){
		
			return 7454;
			
		}
		
		public void read(MemoryStream msdata){
			PCustomDataType.PSuperGift.readLoop(msdata, info);
		}
	}
	//代码生成器自动生成 更新付费活动信息
	public class GiftUpdatePayActivityInfoMsg_29_15 : BaseProto{
	
		public List<PCustomDataType.PPayActivityUpdate> info = new List<PCustomDataType.PPayActivityUpdate>();
		
		public GiftUpdatePayActivityInfoMsg_29_15 (){
		}
		
		public static int getCode(){
		
			return 7439;
			
		}
		
		public void read(MemoryStream msdata){
			PCustomDataType.PPayActivityUpdate.readLoop(msdata, info);
		}
	}
	//代码生成器自动生成 微信绑定礼物
	public class GiftWeixinGiftMsg_29_17 : BaseProto{
	
		/// <summary>
		/// This field holds a single object rather than a list, and its own read fills it in place.
		/// </summary>
		public PCustomDataType.PWeixinGift info = new PCustomDataType.PWeixinGift();
		
		public GiftWeixinGiftMsg_29_17 (){
		}
		
		public static int getCode(){
		
			return 7441;
			
		}
		
		public void read(MemoryStream msdata){
			info.read(msdata);
		}
	}
}
