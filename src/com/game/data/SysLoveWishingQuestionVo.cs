/*
 * One question with two answers, each held as a uint (answer_a, answer_b) next to its text
 * (answer_1, answer_2).
 */
namespace com.game.data
{
	public class SysLoveWishingQuestionVo
	{
		public uint unikey;

		public uint id;

		public string question;

		public uint answer_a;

		public string answer_1;

		public uint answer_b;

		public string answer_2;
	}
}
