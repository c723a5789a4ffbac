/*
 * Connects the new-server activity screens to the game server. NetListener binds each incoming
 * command number to a handler. Each handler decodes its message from the packet's memory stream
 * and passes the result to the shared NewServerActivityMode instance. Each public Request method
 * encodes an outgoing message with Module_29 and sends it through AppNet.gameNet. For claim, spin
 * and purchase replies, a code of 0 applies the change to the mode's cache; any other code goes to
 * ErrorCodeManager and leaves the cache as it was.
 */
using Proto;
using com.game.module.test;
using System.IO;
using com.net.interfaces;
using com.game;
using XLua;
using com.game.Public.Message;

[Hotfix]
public class NewServerActivityControl : BaseControl<NewServerActivityControl> {
	public NewServerActivityControl(){
	}

	/// <summary>
	/// The base registrations run first, then each command number is bound to one handler, so a
	/// handler only fires for a number paired with it here.
	/// </summary>
	protected override void NetListener ()
	{
		base.NetListener ();
		AppNet.main.addCMD (7551, Fun_29_127);//BOSS活动信息
		AppNet.main.addCMD (7552, Fun_29_128);//BOSS领取奖励

		AppNet.main.addCMD (7553, Fun_29_129);//结婚活动信息
		AppNet.main.addCMD (7554, Fun_29_130);//结婚领取奖励

		AppNet.main.addCMD (7555, Fun_29_131);//热血江湖活动信息
		AppNet.main.addCMD (7556, Fun_29_132);//热血江湖领取奖励

		AppNet.main.addCMD (7561,Fun_29_137); //定时活动转盘活动信息
		AppNet.main.addCMD (7562,Fun_29_138); //转动转盘请求 除了一键和url

		AppNet.main.addCMD(7563, Fun_29_139); //新服大礼包信息
		AppNet.main.addCMD(7564, Fun_29_140); //购买新服大礼包

		AppNet.main.addCMD (7438, Fun_29_14); //重新计时活动posff
		AppNet.main.addCMD (7439, Func_29_15); //重新计时活动posff更新
		AppNet.main.addCMD (7440, Fun_29_16); //领取重新计时活动posff奖励
	}

	public void Init(){
	}

	void Fun_29_127(INetData receiveData){
		GiftActBossInfoMsg_29_127 msg = new GiftActBossInfoMsg_29_127 ();
		msg.read (receiveData.GetMemoryStream ());
		NewServerActivityMode.Instance.UpdateMsg_29_127 (msg);
	}

	/// <summary>
	/// The activity id comes from the boss info cached by the mode, so boss info must have been
	/// handled first; before that GetBossActId returns 0 and 0 is what gets sent.
	/// </summary>
	public void Request_29_128(uint id){
		MemoryStream msg = Module_29.write_29_128 (NewServerActivityMode.Instance.GetBossActId (), id);
		AppNet.gameNet.send (msg);
	}

	/// <summary>
	/// The whole message is read before the code is checked; on success only the reward id is
	/// passed on, and the mode sets that entry to state 2.
	/// </summary>
	void Fun_29_128(INetData receiveData){
		GiftActBossGetRewardMsg_29_128 msg = new GiftActBossGetRewardMsg_29_128 ();
		msg.read (receiveData.GetMemoryStream ());
		if (msg.code == 0) {
			NewServerActivityMode.Instance.UpdateMsg_29_128 (msg.id);
		} else {
			ErrorCodeManager.ShowError (msg.code);
		}
	}

	void Fun_29_129(INetData receiveData){
		GiftActMarryInfoMsg_29_129 msg = new GiftActMarryInfoMsg_29_129 ();
		msg.read (receiveData.GetMemoryStream ());
		NewServerActivityMode.Instance.UpdateMsg_29_129 (msg);
	}

	/// <summary>
	/// Takes no arguments; a successful reply flips the mode's single wedding reward state to 2.
	/// </summary>
	public void Request_29_130(){
		MemoryStream msg = Module_29.write_29_130(); 
		AppNet.gameNet.send (msg);
	}

	void Fun_29_130(INetData receiveData){
		GiftActMarryGetRewardMsg_29_130 msg = new GiftActMarryGetRewardMsg_29_130 ();
		msg.read (receiveData.GetMemoryStream ());
		if (msg.code == 0) {
			NewServerActivityMode.Instance.UpdateMsg_29_130 ();
		} else {
			ErrorCodeManager.ShowError (msg.code);
		}
	}

	void Fun_29_131(INetData receiveData){
		GiftActBloodInfoMsg_29_131 msg = new GiftActBloodInfoMsg_29_131 ();
		msg.read (receiveData.GetMemoryStream ());
		NewServerActivityMode.Instance.UpdateMsg_29_131 (msg);
	}

	/// <summary>
	/// id picks one entry of the blood list; the reply echoes it, so the mode marks that same
	/// entry.
	/// </summary>
	public void Request_29_132(uint id){
		MemoryStream msg = Module_29.write_29_132 (id); 
		AppNet.gameNet.send (msg);
	}

	void Fun_29_132(INetData receiveData){
		GiftActBloodGetRewardMsg_29_132 msg = new GiftActBloodGetRewardMsg_29_132 ();
		msg.read (receiveData.GetMemoryStream ());
		if (msg.code == 0) {
			NewServerActivityMode.Instance.UpdateMsg_29_132 (msg.id);
		} else {
			ErrorCodeManager.ShowError (msg.code);
		}
	}

	/// <summary>
	/// A push is forwarded only when at least one entry has showType 2. A push with none, or with a
	/// null info list, is dropped, and the mode keeps whatever it cached before rather than being
	/// emptied.
	/// </summary>
	void Fun_29_14(INetData receiveData){
		GiftPayActivityInfoMsg_29_14 msg = new GiftPayActivityInfoMsg_29_14 ();
		msg.read (receiveData.GetMemoryStream ());
		bool isBackData = false;
		if (msg.info != null) {
			foreach (PCustomDataType.PPayActivityInfo item in msg.info) {
				if (item.showType == 2) {
					isBackData = true;
					break;
				}
			}
		}

		if (isBackData) {
			NewServerActivityMode.Instance.UpdateMsg_29_14 (msg);
		}
	}

	/// <summary>
	/// This is an incremental update: the mode patches only entries it already holds from the 7438
	/// push, matching them by id.
	/// </summary>
	void Func_29_15(INetData receiveData){
		GiftUpdatePayActivityInfoMsg_29_15 msg = new GiftUpdatePayActivityInfoMsg_29_15 ();
		msg.read (receiveData.GetMemoryStream ());
		NewServerActivityMode.Instance.UpdateMsg_29_15 (msg);
	}

	/// <summary>
	/// id selects the pay activity and index selects the reward tier inside it; both come back in
	/// the reply so the mode can mark exactly that tier.
	/// </summary>
	public void Request_29_16(uint id, byte index){
		MemoryStream msg = Module_29.write_29_16 (id,index); 
		AppNet.gameNet.send (msg);
	}

	void Fun_29_16(INetData receiveData){
		GiftGetPayActivityRewardMsg_29_16 msg = new GiftGetPayActivityRewardMsg_29_16 ();
		msg.read (receiveData.GetMemoryStream ());
		if (msg.code == 0) {
			NewServerActivityMode.Instance.UpdateMsg_29_16 (msg.id, msg.index);
		} else {
			ErrorCodeManager.ShowError (msg.code);
		}
		
	}

	public void Request_29_137(){
		MemoryStream msg = Module_29.write_29_137 (); 
		AppNet.gameNet.send (msg);
	}

	void Fun_29_137(INetData receiveData){
		GiftActRouletteInfoMsg_29_137 msg = new GiftActRouletteInfoMsg_29_137 ();
		msg.read (receiveData.GetMemoryStream ());
		NewServerActivityMode.Instance.UpdateMsg_29_137 (msg);
	}

	/// <summary>
	/// type is handed to the encoder unchanged; the reply's lucky value is the only roulette field
	/// the mode changes afterwards.
	/// </summary>
	public void Request_29_138(byte type){
		MemoryStream msg = Module_29.write_29_138 (type); 
		AppNet.gameNet.send (msg);
	}

	void Fun_29_138(INetData receiveData){
		GiftActRouletteGetRewardMsg_29_138 msg = new GiftActRouletteGetRewardMsg_29_138 ();
		msg.read (receiveData.GetMemoryStream ());
		if (msg.code == 0) {
			NewServerActivityMode.Instance.UpdateMsg_29_138 (msg.lucky);
		} else {
			ErrorCodeManager.ShowError (msg.code);
		}
	}

	void Fun_29_139(INetData receiveData){
		GiftNewServGiftInfoMsg_29_139 msg = new GiftNewServGiftInfoMsg_29_139 ();
		msg.read (receiveData.GetMemoryStream ());
		NewServerActivityMode.Instance.UpdateMsg_29_139 (msg);
	}

	/// <summary>
	/// type names the gift being bought; on success the reply's type is added to the mode's bought
	/// list, which feeds ShowTips.
	/// </summary>
	public void Request_29_140(byte type){
		MemoryStream msg = Module_29.write_29_140(type);
		AppNet.gameNet.send (msg);
	}

	void Fun_29_140(INetData receiveData){
		GiftBuyNewServGiftMsg_29_140 msg = new GiftBuyNewServGiftMsg_29_140();
		msg.read (receiveData.GetMemoryStream ());
		if (msg.code == 0) {
			NewServerActivityMode.Instance.UpdateMsg_29_140 (msg.type);
		} else {
			ErrorCodeManager.ShowError (msg.code);
		}	
	}
}
