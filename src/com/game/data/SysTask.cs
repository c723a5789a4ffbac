/*
 * One task row held as plain public fields: ids, type and order, requirements, rewards, and the
 * dialogue and trace texts for accept, uncom and com. level, req, npcMid, kill_monster and
 * item_reward stay as strings, while ins_req and task_effect arrive as arrays.
 */
namespace com.game.data
{
	public class SysTask
	{
		public uint unikey;

		public int taskId;

		public string name;

		public int type;

		public int subType;

		public int order;

		public string level;

		public string req;

		public uint[] ins_req;

		public string npcMid;

		public string kill_monster;

		public string item_reward;

		public int exp;

		public int gold;

		public int guild_con;

		public int is_visible;

		public bool auto_com;

		public string change;

		public uint dailyact_id;

		public ushort[] task_effect;

		public string accept_text;

		public string uncom_text;

		public string com_text;

		public string lvlup_text;

		public string trace_accept;

		public string trace_uncom;

		public string trace_com;

		public string talk_accept_1;

		public string talk_accept_2;

		public string talk_accept_3;

		public string talk_mid;

		public string talk_com_1;

		public string talk_com_2;

		public string talk_com_3;
	}
}
