/*
 * Sends the three card draw requests through Module_147 (start, draw at a position, finish) and
 * handles their replies: start and draw results go to CardRewardMode unless their code is nonzero,
 * in which case the error is shown, and the finish reply only closes the view through the mode.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;

namespace com.game.module.cardReward
{
public class CardRewardControl : BaseControl<CardRewardControl>
{
	protected override void NetListener()
	{
		AppNet.main.addCMD(37633u, Fun_147_1);
		AppNet.main.addCMD(37634u, Fun_147_2);
		AppNet.main.addCMD(37635u, Fun_147_3);
	}

	public void Request147_3(uint id)
	{
		AppNet.gameNet.send(Module_147.write_147_3(id));
	}

	public void Fun_147_3(INetData data)
	{
		DrawCardOverMsg_147_3 drawCardOverMsg_147_ = new DrawCardOverMsg_147_3();
		drawCardOverMsg_147_.read(data.GetMemoryStream());
		// The finish message is read but none of its fields are used; the reply only triggers the
		// close.
		Singleton<CardRewardMode>.Instance.Over();
	}

	/// <summary>
	/// pos is the card's 1-based slot, as sent from the view's card click handler.
	/// </summary>
	public void Request147_2(uint id, byte pos)
	{
		AppNet.gameNet.send(Module_147.write_147_2(id, pos));
	}

	public void Fun_147_2(INetData data)
	{
		DrawCardDrawMsg_147_2 drawCardDrawMsg_147_ = new DrawCardDrawMsg_147_2();
		drawCardDrawMsg_147_.read(data.GetMemoryStream());
		if (drawCardDrawMsg_147_.code != 0)
		{
			ErrorCodeManager.ShowError((int)drawCardDrawMsg_147_.code);
		}
		else
		{
			Singleton<CardRewardMode>.Instance.UpdageGetReward(drawCardDrawMsg_147_);
		}
	}

	public void Request147_1(uint id)
	{
		AppNet.gameNet.send(Module_147.write_147_1(id));
	}

	public void Fun_147_1(INetData data)
	{
		DrawCardStartMsg_147_1 drawCardStartMsg_147_ = new DrawCardStartMsg_147_1();
		drawCardStartMsg_147_.read(data.GetMemoryStream());
		if (drawCardStartMsg_147_.code != 0)
		{
			ErrorCodeManager.ShowError((int)drawCardStartMsg_147_.code);
		}
		else
		{
			Singleton<CardRewardMode>.Instance.UpdateInfo(drawCardStartMsg_147_);
		}
	}
}
}
