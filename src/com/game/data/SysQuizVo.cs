/*
 * One question with four answer strings and a signed bingo value.
 */
namespace com.game.data
{
	public class SysQuizVo
	{
		public uint unikey;

		public int id;

		public string question;

		public string answer_1;

		public string answer_2;

		public string answer_3;

		public string answer_4;

		public int bingo;
	}
}
