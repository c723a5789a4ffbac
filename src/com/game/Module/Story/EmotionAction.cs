/*
 * After the talk step runs, shows an emotion sprite from the chat atlas. Ids "-1" and "-2" use the
 * left sprite and all others the right, and the sprite name is built from the key, so key 5 gives
 * "bq5 (1)". The sprite is hidden again on Finish, on Clear (which calls Finish) and on
 * AfterPlayed.
 */
using com.game.module.test;
using Com.Game.Module.Manager;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// 表情action
	/// </summary>
	public class EmotionAction : TalkAction
	{
		private string key;
		
		private UISprite sprEmotion;

		public override void ParseNode (XMLNode node)
		{
			base.ParseNode (node);
			key = GetString(node.GetNode("key>0"));
		}

		public override void Run ()
		{
			base.Run ();
			if ("-1" == id || "-2" == id) {
				sprEmotion = Singleton<StoryView>.Instance.LeftEmotionSprite;
			} else {
				sprEmotion = Singleton<StoryView>.Instance.RightEmotionSprite;
			}
			sprEmotion.atlas = Singleton<AtlasManager>.Instance.GetAtlas("ChatAtlas");
			sprEmotion.spriteName = "bq" + key + " (1)";
			sprEmotion.gameObject.SetActive(true);
		}

		public override void Clear ()
		{
			Finish();
		}

		protected override void Finish ()
		{
			base.Finish ();
			sprEmotion.gameObject.SetActive(false);
		}

		public override void AfterPlayed ()
		{
			base.AfterPlayed ();
			sprEmotion.gameObject.SetActive(false);
		}
	}
}
