/*
 * Creates chat value objects, each stamped with a sequential id and the current server timestamp.
 */
namespace Com.Game.Module.Chat {

	public class ChatVoFactory {
		public ChatVoFactory() {}

		private static uint chatVoId = 0;

		public static ChatVo GetChatVo() {
			ChatVo vo = new ChatVo();
			// Resets at uint.MaxValue, so ids run from 0 to MaxValue - 1 and then repeat.
			if((chatVoId == uint.MaxValue)) {
				chatVoId = 0;
			}
			vo.id = chatVoId++;
			vo.time = com.game.module.SystemData.ServerTime.Instance.Timestamp;
			return vo;
		}
	}
}
