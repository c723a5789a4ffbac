/*
 * Holds the latest campfire data received from the server and notifies listeners: each Update
 * method stores fields from one message and then calls DataUpdate with the code matching the
 * constant of the same number, so views read the public fields after that notification.
 */
using Com.Game.Module.Guild;
using com.game.module.test;
using Proto;
using System.Collections.Generic;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class CampfireMode : BaseMode<CampfireMode>
{
	public const int UPDATE_TIME = 1;

	public const int UPDATE_BUY = 2;

	public const int UPDATE_INFO = 3;

	public const int UPDATE_QUIZ_INFO = 4;

	public const int UPDATE_QUIZANSWER_INFO = 5;

	public const int UPDATE_JOIN_INFO = 6;

	public const int UPDATE_ROLL_INFO = 7;

	public const int UPDATE_FIREROLL_INFO = 8;

	public const int UPDATE_ROLLRANK_INFO = 9;

	public const int UPDATE_DICE_STATE = 10;

	public bool havClick;

	public CampfireStateMsg_142_1 taskInfo = new CampfireStateMsg_142_1();

	public byte count;

	public uint addRate;

	public List<PCustomDataType.PKeyValue> rewardList = new List<PCustomDataType.PKeyValue>();

	public CampfireQuizMsg_142_4 QuizInfo = new CampfireQuizMsg_142_4();

	public bool IsQuizOver;

	public bool IsChangQuiz;

	public uint quizNo;

	public byte answer;

	public bool isSelect;

	public byte roleNum;

	public byte roleNeed;

	public byte canRoll;

	public List<byte> rollNum = new List<byte>();

	public List<PCustomDataType.PRollRank> list = new List<PCustomDataType.PRollRank>();

	public uint EndTime;

	public byte DiceState;

	/// <summary>
	/// True only when havClick is set and either the stored state message has a nonzero expire or
	/// the dice state is nonzero.
	/// </summary>
	public override bool ShowTips
	{
		get
		{
			return havClick && (taskInfo.expire != 0 || DiceState != 0);
		}
	}

	public void UpdateTime(CampfireStateMsg_142_1 msg)
	{
		taskInfo = msg;
		Singleton<GuildMode>.Instance.NeedReCheckTips = true;
		base.DataUpdate(1);
	}

	public void UpdateInfo(CampfireAddInfoMsg_142_3 msg)
	{
		count = msg.count;
		// Integer division drops the remainder, so a raw rate of 250 is stored as 2.
		addRate = msg.addRate / 100;
		rewardList = msg.rewardList;
		base.DataUpdate(3);
	}

	public void UpdateQuizInfo(CampfireQuizMsg_142_4 msg)
	{
		// A null stored quiz or a new quiz number counts as a change, which clears the previous
		// selection so the new question starts unanswered.
		IsChangQuiz = (QuizInfo == null || QuizInfo.quizNo != msg.quizNo);
		if (IsChangQuiz)
		{
			isSelect = false;
			answer = 0;
		}
		// For example 5 of 5 questions asked marks the quiz over, as does any count above the
		// total.
		IsQuizOver = (msg.quizNum >= msg.quizSum);
		QuizInfo = msg;
		base.DataUpdate(4);
	}

	public void UpdateQuizAnswerInfo(CampfireQuizAnswerMsg_142_5 msg)
	{
		isSelect = true;
		quizNo = msg.quizNo;
		answer = msg.answer;
		base.DataUpdate(5);
	}

	public void UpdateJoinInfo(CampfireJoinInfoMsg_142_6 msg)
	{
		roleNum = msg.roleNum;
		roleNeed = msg.roleNeed;
		base.DataUpdate(6);
	}

	public void UpdateRollInfo(CampfireRollInfoMsg_142_7 msg)
	{
		canRoll = msg.canRoll;
		EndTime = msg.time;
		base.DataUpdate(7);
	}

	public void UpdateFireRollInfo(CampfireRollMsg_142_8 msg)
	{
		rollNum = msg.rollNum;
		base.DataUpdate(8);
	}

	public void UpdateRollRankInfo(CampfireRollRankMsg_142_9 msg)
	{
		list = msg.list;
		base.DataUpdate(9);
	}

	public void UpdateDiceStage(CampfireQuizStateMsg_142_10 msg)
	{
		DiceState = msg.state;
		base.DataUpdate(10);
	}
}
