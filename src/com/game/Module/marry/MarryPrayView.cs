/*
 * Runs the proposal dialog in three modes chosen by OpenTheView: proposing to the second member of
 * the player's team, answering a proposal from the first member, or entering ring vow text.
 * HandleAfterOpenView shows the marry or vow panel and fills in the other member's head and text
 * from the team list. OnSend sends the MarryControl request for the current mode.
 */
using com.game.Public.Message;
using com.game.module.test;
using com.game.module.Team;
using com.u3d.bases.debug;

namespace com.game.module.marry
{
	public class MarryPrayView : BaseView<MarryPrayView>
	{
		#region --Override--[Variable]

		override public string url
		{
			get { return "UI/Marry/MarryPrayView.assetbundle"; }
		}
		
		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}
		public override bool isDestroy
		{
			get { return true; }
		}

		#endregion

		#region --Method--

		protected override void Init()
		{
			this.FindInChild<Button>("btnclose").onClick = (obj) => 
            {
                // Closing sends Request_152_7 with false only for a receiver who has not yet
                // accepted; after acceptance isbarrage is set, so closing sends nothing more.
                if(!isSend && !isbarrage)
				{	
					Singleton<MarryControl>.Instance.Request_152_7(1, Singleton<TeamMode>.Instance.MyTeamInfo.list[0].id, false);
				}						
                CloseView(); 
            };
			head = FindChild("marry/head");
			icon = this.FindInChild<UISprite>("marry/head");
			btn_send = this.FindInChild<Button>("btn_send");
			btn_send.onClick = this.OnSend;
			lab_tips = this.FindInChild<UILabel>("marry/tips");

			lab_title = this.FindInChild<UILabel>("barrage/title");
			input = this.FindInChild<UIInput>("barrage/input");
			go_marry = FindChild("marry");
			go_barrage = FindChild("barrage");

		}

		public void OpenTheView(bool isSend,bool isbarrage)
		{
			this.isSend = isSend;	
			this.isbarrage = isbarrage;
			this.OpenView();
			
		}

		protected override void HandleAfterOpenView ()
		{
			go_barrage.SetActive(isbarrage);
			go_marry.SetActive(!isbarrage);
			// The label is one of three fixed strings: vow mode first, then proposing, then
			// answering.
			btn_send.label.text = isbarrage?"提交誓言":isSend?"求婚":"同意";
			if(isSend)
			{
				// Proposing reads list[1] and answering reads list[0], so the team list needs at
				// least two members.
				var member = Singleton<TeamMode>.Instance.MyTeamInfo.list[1];
				icon.SetHeadIcon(member.customIcon, member.job, member.sex, member.turnLvl, true);
				lab_tips.text = "你是否向" + member.name + "发起求婚呢？";
				lab_title.text = "请输入你的戒指誓言";
			}
			else
			{
				var member = Singleton<TeamMode>.Instance.MyTeamInfo.list[0];
				icon.SetHeadIcon(member.customIcon, member.job, member.sex, member.turnLvl, true);
				lab_tips.text = member.name + "向你求婚，并送上求婚戒指。";
				lab_title.text = "戒指誓言";
			}
		}

		private void OnSend(UnityEngine.GameObject obj)
		{
			if(this.isbarrage)
			{
				// An empty vow is refused with a notice and the view stays open.
				if(input.value == string.Empty)
				{
					MessageManager.Show("誓言不能为空");
					return;
				}
				Singleton<MarryControl>.Instance.Request_152_25(input.value);
				CloseView();

			}
			else if(isSend)
			{
				Singleton<MarryControl>.Instance.Request_152_5(Singleton<TeamMode>.Instance.MyTeamInfo.list[1].id);
				CloseView();
			}
			else
			{
				//同意求婚呢
				Singleton<MarryControl>.Instance.Request_152_7(1, Singleton<TeamMode>.Instance.MyTeamInfo.list[0].id,true);
				// After the accept request, the view switches in place to the vow panel and sets
				// isbarrage, so the next press submits a vow and closing sends no second reply.
				go_barrage.SetActive(true);
				go_marry.SetActive(false);
				this.isbarrage = true;
				
			}
		}

		#endregion

		#region --Var--
		private Button btn_send, btn_join;
        private UnityEngine.GameObject head;
        private UISprite icon;
        private UILabel lab_tips,lab_input,lab_title;
	    private UIInput input;
	    private bool isSend;
		private bool isbarrage;
		private UnityEngine.GameObject go_marry;
		private UnityEngine.GameObject go_barrage;
		#endregion
	}
}
