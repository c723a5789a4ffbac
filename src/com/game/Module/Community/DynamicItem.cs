/*
 * Renders community moments as cards in a vertical list. DynamicItem binds its child widgets once
 * in the constructor and wires taps to like, reply, forward, share, report and delete actions.
 * SetData fills the card and stacks its parts from top to bottom. It tracks a running offset
 * (curHeight) and a background height (bgHeight), then reports the card height to the caller
 * through a ref float. When the moment quotes another, the nested QuoteItem is filled and placed
 * with that same offset. Both classes rebuild text and pictures only when handed a different
 * object reference; layout is recomputed on every call.
 */
using System;
using Com.Game.Module.Chat;
using com.game.Public.Confirm;
using com.game.data;
using com.game.module.main;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.utils;
using UnityEngine;
using com.game.sound;
namespace com.game.module.Community
{
	class DynamicItem
	{
		UILabel labName;
		UILabel labAge;
		UILabel labSex;
		UILabel labDesc;
		UILabel labTime;
		UILabel labComment;
		UILabel labNames;
		UILabel labXinCount;
		UILabel labLiuyanCount;
		UILabel labZhuanCount;
		GameObject labCommonParent;
		UISprite spSex;
		UISprite commentBg;
		UISprite nameBg;
		UISprite descBg;
		UISprite Bg;
		UITexture[] items;
		UIWidgetContainer[] wcItems;
	    private GameObject labNamesParent;

		public GameObject gameObject;
		public GameObject objItem;
		public GameObject bodys;
		UIWidgetContainer btnXin;
		UIWidgetContainer btnLiuyan;
		UIWidgetContainer btnZhuan;
		public PCustomDataType.PZoneMoment zoneMoment;
		UIWidgetContainer btnReport;
		UIWidgetContainer btnDel;
	    private HeadSpriteIcon headSprite;
		QuoteItem quoteItem;
		private Button btn_share;

		/// <summary>
		/// Widgets are found by fixed child paths and the card starts hidden. There is one picture
		/// slot per child of "item", and items[i] and wcItems[i] both belong to child i.
		/// </summary>
		public DynamicItem(GameObject obj, UIVerticalLayout.OnReposition onReposition)
		{
			gameObject = obj;
			obj.SetActive(false);

			Bg = obj.FindInChild<UISprite>("bg");
			labName = obj.FindInChild<UILabel>("base/name/name");
			labAge = obj.FindInChild<UILabel>("base/age/age");
			labSex = obj.FindInChild<UILabel>("base/age/sex");
			spSex = obj.FindInChild<UISprite>("base/age/Sprite");
			labDesc = obj.FindInChild<UILabel>("base/desc/desc");
			descBg = obj.FindInChild<UISprite>("base/desc/Sprite");
			labTime = obj.FindInChild<UILabel>("bodys/time");
            btn_share = obj.FindInChild<Button>("bodys/btn_share");
            btn_share.onClick = OnShare;
            headSprite = obj.FindChild("base/head").AddMissingComponent<HeadSpriteIcon>();
			obj.FindInChild<Button>("base/head/bg").onClick = OnShowInteractive;
			obj.FindInChild<UIWidgetContainer>("base/name/name").onClick = OnShowInteractive;

			// 评论.
			labComment = obj.FindInChild<UILabel>("comment/comment");
			labCommonParent = obj.FindChild("comment");
			commentBg = obj.FindInChild<UISprite>("comment/bg");
			labComment.text = null;
            // 赞
            labNames = obj.FindInChild<UILabel>("names/names");
            labNamesParent = obj.FindChild("names");
            nameBg = obj.FindInChild<UISprite>("names/Sprite");

            labXinCount = obj.FindInChild<UILabel>("bodys/xin/count");
			labLiuyanCount = obj.FindInChild<UILabel>("bodys/liuyan/count");
			labZhuanCount = obj.FindInChild<UILabel>("bodys/zhuan/count");

			btnXin = obj.FindInChild<UIWidgetContainer>("bodys/xin");
			btnXin.onClick = OnXin;
			btnLiuyan = obj.FindInChild<UIWidgetContainer>("bodys/liuyan");
			btnLiuyan.onClick = OnLiuYan;
			btnZhuan = obj.FindInChild<UIWidgetContainer>("bodys/zhuan");
			btnZhuan.onClick = OnZhuan;
			bodys = obj.FindChild("bodys");

			// Tapping the likes list or the comment background opens the reply view, just as the
			// reply button does.
			obj.FindInChild<UIWidgetContainer>("names/Sprite").onClick = OnLiuYan;
			obj.FindInChild<UIWidgetContainer>("comment/bg").onClick = OnLiuYan;

			btnReport = obj.FindInChild<UIWidgetContainer>("bodys/report");
			btnReport.onClick = OnReport;
			btnDel = obj.FindInChild<UIWidgetContainer>("bodys/del");
			btnDel.onClick = OnDel;

			quoteItem = new QuoteItem(obj.FindChild("quote"));

			objItem = obj.FindChild("item");
			items = new UITexture[objItem.transform.childCount];
			wcItems = new UIWidgetContainer[objItem.transform.childCount];
			for(int i = 0; i < items.Length; ++i)
			{
				items[i] = objItem.transform.GetChild(i).gameObject.GetComponent<UITexture>();
				wcItems[i] = objItem.transform.GetChild(i).gameObject.GetComponent<UIWidgetContainer>();
			}
		}
        private void OnShare(GameObject go)
        {
            string question = "你要在哪个聊天频道分享?";
            // The first choice shares to world chat and the second to the guild channel.
            // zoneMoment is read when the button is pressed, not when the dialog opens.
            ConfirmMgr.Instance.ShowCommonAlert(question, ConfirmCommands.SELECT_ONE,
                    () =>
                    {
                        Singleton<CommunityControl>.Instance.Share(ChatType.World, zoneMoment.id);
                    }, "世界",
                    () =>
                    {
                        Singleton<CommunityControl>.Instance.Share(ChatType.Guild, zoneMoment.id);
                    }, "家族");
            return;
        }
        private void OnZhuan(GameObject go)
		{
			// A true result means forwarding is still on cooldown, so the forward view is not
			// opened.
			if (CommunityDynamicsView.CheckCd())
			{
				return;
			}

			Singleton<CommunityForwardView>.Instance.OpenView(zoneMoment);
		}

		private void OnShowInteractive(GameObject go)
		{
			// Taps on your own moments and on moments with roleId 0 do nothing.
			if (zoneMoment.roleId == 0 || zoneMoment.roleId == MeVo.instance.Id)
			{
				return;
			}

			Singleton<CommunityInteractiveView>.Instance.SetData(zoneMoment.roleId, zoneMoment.name, zoneMoment.servId, zoneMoment.content);
			Singleton<CommunityInteractiveView>.Instance.gameObject.SetActive(true);
		}

		private void OnShowTexture(string fileName)
		{
			Singleton<CommunityShowTextureView>.Instance.OpenView(Singleton<RoleMode>.Instance.GetAvatarImageFilePath(fileName));
		}

		private void OnReport(GameObject go)
		{
			Singleton<CommunityReportView>.Instance.OpenView(zoneMoment);
		}
        private void OnDel(GameObject go)
        {
            string text = "要删除该动态吗？";
            ConfirmMgr.Instance.ShowCommonAlert(text, ConfirmCommands.OK_CANCEL,
                () =>
                {
                    Singleton<CommunityControl>.Instance.DelMoments(zoneMoment.id);
                });
        }
		private void OnLiuYan(GameObject go)
		{
            // The moment list is hidden and passed to the reply view along with the moment.
            Singleton<CommunityDynamicsView>.Instance.gameObject.SetActive(false);
			Singleton<CommunityReplyView>.Instance.SetPZoneMoment(zoneMoment,Singleton<CommunityDynamicsView>.Instance);
		}

		private void OnXin(GameObject go)
		{
			Singleton<CommunityControl>.Instance.Like(zoneMoment.id);
		}


		/// <summary>
		/// These fields are reused across SetData calls and reset at its start.
		/// </summary>
		bool isPass;
		float bgHeight = 0;
		float curHeight = 54;
        public void SetData(PCustomDataType.PZoneMoment zone, ref float cur)
        {
            bgHeight = 0;
            curHeight = 54;

            // This is reference equality. Handing in the same object again skips the static part,
            // but counts, likes, comments and layout are still refreshed below.
            bool isSame = zoneMoment != null && zoneMoment == zone;
            zoneMoment = zone;
            if (!isSame)
			{
				// Report shows only on other real players' moments; delete and share show only on
				// the player's own.
				btnReport.SetActive(zoneMoment.roleId != 0 && zoneMoment.roleId != MeVo.instance.Id);

				btnDel.SetActive(zoneMoment.roleId == MeVo.instance.Id);

				btn_share.SetActive(zoneMoment.roleId == MeVo.instance.Id);

				if (zone.roleId == 0)
				{
					labName.text = LanguageManager.GetWord("CommunityDynamicsView_300");
				}
				else
				{
                    labName.text = "[FFFFFF]" + Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(zone.name, zone.servId);
				}


				labAge.SetActive(zone.roleId != 0);

				CommunityView.SetBirthday(labAge, zone.birthday);

				spSex.spriteName = zone.sex == 1 ? "image_male_1" : "image_female_1";

				labDesc.text = "[FFFFFF]" + zone.content;
				Singleton<ChatView>.Instance.ShowEmotion(labDesc, labDesc.processedText);

				labTime.text = TimeUtil.GetTimeYyyymmddHhmmss(zone.time);

	            headSprite.SetInfo(zone.roleId, zone.job, 0, zone.customIcon, true);

				objItem.SetActive(zone.pictures.Count > 0);
				for (int i = 0; i < items.Length; ++i)
				{
					if (i < zone.pictures.Count)
					{
						// An empty result from HeadIconCheck means the picture is not shown. The
						// slot gets the placeholder loaded from Resources instead and keeps
						// whatever click handler it had.
						isPass = Singleton<RoleMode>.Instance.HeadIconCheck(zone.pictures[i]) != string.Empty;
						if (isPass)
						{
							// The file name is copied into a local so each click handler keeps its
							// own picture rather than the loop's last value.
							String fileName = zone.pictures[i];
					        AliyunDownImageHelper.LoadImage(fileName, items[i]);
						    wcItems[i].onClick = (GameObject o) => { OnShowTexture(fileName); };
						}
						else
						{
							string url = "sq/sq";
							Texture2D texture2D = Resources.Load(url) as Texture2D;
							items[i].mainTexture = texture2D;

						}
					}
					else
					{
						items[i].mainTexture = null;
					}
				}

				// The forward chain is appended to the description, one "//" entry per forward.
				// For example, forwards A "hi" and B "yo" add "//[32e1d3]A[-]hi//[32e1d3]B[-]yo",
				// using the names GetPZoneMomentRoleName returns.
				if (zone.forwards.Count > 0)
				{
                    var content = string.Empty;
				    for (var i = 0; i < zone.forwards.Count; ++i)
				    {
				        var forward = zone.forwards[i];
                        var roleInfo = new PCustomDataType.PZoneMomentRole();
				        roleInfo.id = forward.id;
				        roleInfo.name = forward.name;
				        roleInfo.servId = forward.servId;
                        content += "//" + string.Format("[32e1d3]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(roleInfo)) + forward.content;
				    }
					labDesc.text += content;
				}

				quoteItem.gameObject.SetActive(zone.forwardMoment.Count > 0);
			}

			labXinCount.text = zone.likeNum.ToString();
			labLiuyanCount.text = zone.commentNum.ToString();
			labZhuanCount.text = zone.forwardNum.ToString();

			// Starts with a white colour tag, then each liker's coloured name is wrapped in square
			// brackets.
			labNames.text = "[FFFFFF]";
			foreach (var l in zone.@like)
			{
				labNames.text += string.Format("[{0}]", string.Format("[32e1d3]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(l)));
			}
            labNamesParent.SetActive(zone.@like.Count > 0);

			// The first comment opens with the white tag and each later one starts on a new line.
			// Comments with two or more role names use the CommunityDynamicsView_400 format, which
			// takes two names and the content; others use one bracketed name.
			labComment.text = null;
			foreach (var comment in zone.comments)
			{
				if (string.IsNullOrEmpty(labComment.text))
				{
					labComment.text = "[FFFFFF]";
				}
				else
				{
					labComment.text += "\n";
				}

				if (comment.roleName.Count > 1)
				{
					labComment.text += string.Format(LanguageManager.GetWord("CommunityDynamicsView_400"), string.Format("[32e1d3]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(comment.roleName[0])), string.Format("[32e1d3]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(comment.roleName[1])), comment.content);
				}
				else
				{
					labComment.text += string.Format("[{0}]{1}", string.Format("[32e1d3]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(comment.roleName[0])), comment.content);
				}
			}

			// curHeight starts at 54 for the header, and bgHeight counts content only. A
			// description 30 high gives bgHeight 30 and curHeight 99.
			bgHeight += labDesc.GetWH().y;
			curHeight += labDesc.GetWH().y + 15;

			descBg.SetDimensions((int)(labDesc.GetWH().y) + 25, 465);

			bool flgImg = false;
			bool flgQuoto = false;
			if (zone.pictures.Count > 0)
			{
				// The picture row sits 40 below the offset and takes 94 of height.
				objItem.transform.localPosition = new Vector3(323, -curHeight - 40, 0);
				curHeight += 94;
				bgHeight += 94;
			}

			if (zone.forwardMoment.Count > 0)
			{
			    flgQuoto = true;
				quoteItem.gameObject.transform.localPosition = new Vector3(210, -curHeight - 15, 0);
				// QuoteItem adds 80% of its own content height to curHeight here.
				quoteItem.SetData(zone.forwardMoment[0], ref curHeight);

			    // bgHeight is replaced, not added to, because curHeight already covers everything
			    // above. Example: description 30 with no pictures, and a quote with description 20
			    // and no pictures. curHeight is 99, the quote adds 16 to make 115, bgHeight
			    // becomes 120 and curHeight 200.
			    bgHeight = curHeight + 5;
			    curHeight += 85;
				bodys.transform.localPosition = new Vector3(162.5f, -curHeight + 24, 0);
			}
			else
			{
				bodys.transform.localPosition = new Vector3(162.5f, -curHeight + 10, 0);
			}

			// Gap below the action row.
			curHeight += 10;
		
			if (zone.@like.Count > 0)
			{
				// flgImg is set only when likes exist, and it decides where the comment block
				// goes.
				flgImg = true;
				bgHeight += labNames.GetWH().y + 10;

				nameBg.SetDimensions(460, (int)labNames.GetWH().y + 5);
			    if (flgQuoto)
			    {
                    labNamesParent.transform.localPosition = new Vector3(128.6f, -curHeight + 8, 0);
			    }
			    else
			    {
                    labNamesParent.transform.localPosition = new Vector3(128.6f, -curHeight - 6, 0);
			    }
                
			    curHeight += labNames.GetWH().y + 8;
			}
			// Comment y offsets relative to -curHeight are 14 with likes and quote, -5.5 with
			// likes only, 9 with quote only and -5 with neither.
			if (zone.comments.Count > 0)
			{
				// Emoji are applied before measuring, so the height read next includes them.
				Singleton<ChatView>.Instance.ShowEmotion(labComment, labComment.processedText, false, 20, true);
				bgHeight += labComment.GetWH().y + 10;

				commentBg.SetDimensions(460, (int)labComment.GetWH().y + 5);

				if (flgImg)
				{
					float y = 14.5f;
					if (flgQuoto)
					{
						y -= 0.5f;
					}
					else
					{
						y -= 20;
					}
					labCommonParent.transform.localPosition = new Vector3(99, -curHeight + y, 0);
				}
				else
				{
					float y = 9;
					if (flgQuoto)
					{
					}
					else
					{
						y -= 14;
					}
					labCommonParent.transform.localPosition = new Vector3(99, -curHeight + y, 0);
				}
				curHeight += labComment.GetWH().y + 10;
			}

			// The background adds 102 for the header and action row. The caller's offset drops by
			// bgHeight + 107; for bgHeight 120 the sprite is 222 high and cur falls by 227.
			Bg.SetDimensions(560, (int)bgHeight + 102);
            cur -= bgHeight+5 + 102;
			labCommonParent.SetActive(zone.comments.Count > 0);


		}
	}


	/// <summary>
	/// A smaller card for a quoted moment. It fills the same way as DynamicItem but has no action
	/// buttons; only the avatar and pictures respond to taps.
	/// </summary>
	public class QuoteItem
	{
		UILabel labName;
		UILabel labAge;
		UILabel labSex;
		UILabel labDesc;
		UILabel labTime;
		UISprite spSex;
		UISprite descBg;
		UISprite Bg;
		UITexture[] items;
		UIWidgetContainer[] wcItems;
		GameObject labAgeParent;
		

		public GameObject gameObject;
		public GameObject objItem;
		public PCustomDataType.PZoneMomentForwardInfo zoneMoment;
        private HeadSpriteIcon headSprite;

		public QuoteItem(GameObject obj)
		{
			gameObject = obj;
			obj.SetActive(false);

			labName = obj.FindInChild<UILabel>("base/name/name");
			labAge = obj.FindInChild<UILabel>("base/age/age");
			labSex = obj.FindInChild<UILabel>("base/age/sex");
			spSex = obj.FindInChild<UISprite>("base/age/Sprite");
			labDesc = obj.FindInChild<UILabel>("base/desc/desc");
			descBg = obj.FindInChild<UISprite>("base/desc/bg");
			Bg = obj.FindInChild<UISprite>("bg");
			labTime = obj.FindInChild<UILabel>("base/time");

		    headSprite = obj.FindChild("base/head").AddMissingComponent<HeadSpriteIcon>();
			obj.FindInChild<Button>("base/head/bg").onClick = OnShowInteractive;

			objItem = obj.FindChild("item");
		    items = new UITexture[objItem.transform.childCount];
		    wcItems = new UIWidgetContainer[objItem.transform.childCount];
			for(int i = 0; i < items.Length; ++i)
			{
				items[i] = objItem.transform.GetChild(i).gameObject.GetComponent<UITexture>();
				wcItems[i] = objItem.transform.GetChild(i).gameObject.GetComponent<UIWidgetContainer>();
			}
		}

		private void OnShowInteractive(GameObject go)
		{
			// Tapping the player's own avatar does nothing.
			if (zoneMoment.roleId == MeVo.instance.Id)
			{
				return;
			}

			Singleton<CommunityInteractiveView>.Instance.SetData(zoneMoment.roleId, zoneMoment.name, zoneMoment.servId, zoneMoment.content);
			Singleton<CommunityInteractiveView>.Instance.gameObject.SetActive(true);
		}

		private void OnShowTexture(string fileName)
		{
			Singleton<CommunityShowTextureView>.Instance.OpenView(Singleton<RoleMode>.Instance.GetAvatarImageFilePath(fileName));
		}

		bool isPass;
		float bgHeight = 0;
		float curHeight = 54;
		public void SetData(PCustomDataType.PZoneMomentForwardInfo zone, ref float cur)
		{
			// Only curHeight is reset here; bgHeight is reset inside the layout block below.
			curHeight = 54;

			bool isSame = zoneMoment != null && zoneMoment == zone;
			zoneMoment = zone;
			if (!isSame)
			{
				if (zone.roleId == 0)
				{
					labName.text = LanguageManager.GetWord("CommunityDynamicsView_300");
				}
				else
				{
				    // A missing or destroyed label reference tests as false in Unity, so it is
				    // looked up again before use.
				    if (!labName)
				    {
                        labName = gameObject.FindInChild<UILabel>("base/name/name");
				    }
                    labName.text = "[FFFFFF]" + Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(zone.name, zone.servId);
				}
			
				labAge.SetActive(zone.roleId != 0);

				CommunityView.SetBirthday(labAge, zone.birthday);

				spSex.spriteName = zone.sex == 1 ? "image_male_1" : "image_female_1";

				labDesc.text = "[FFFFFF]" + zone.content;
				Singleton<ChatView>.Instance.ShowEmotion(labDesc, labDesc.processedText);

				labTime.text = TimeUtil.GetTimeYyyymmddHhmmss(zone.time);

			    headSprite.SetInfo(zone.roleId, zone.job, 0, zone.customIcon, true);

				objItem.SetActive(zone.pictures.Count > 0);
				for (int i = 0; i < items.Length; ++i)
				{
					if (i < zone.pictures.Count)
					{
						isPass = Singleton<RoleMode>.Instance.HeadIconCheck(zone.pictures[i]) != string.Empty;
						if (isPass)
						{
							String fileName = zone.pictures[i];
							AliyunDownImageHelper.LoadImage(fileName, items[i]);
							wcItems[i].onClick = (GameObject o) => { OnShowTexture(fileName); };
						}
						else
						{
							string url = "sq/sq";
							Texture2D texture2D = Resources.Load(url) as Texture2D;
							items[i].mainTexture = texture2D;

						}
						
					}
					else
					{
						items[i].mainTexture = null;
					}
				}

			}
		    // Layout runs only when the background sprite was found. Example: description 20 with
		    // pictures gives curHeight 74, the picture row at y -124, bgHeight 84 and a 184-high
		    // background. The caller's offset then grows by 67.2.
		    if (Bg != null)
		    {
		        bgHeight = 0;
		        bgHeight += labDesc.GetWH().y;
		        curHeight += labDesc.GetWH().y;

		        descBg.SetDimensions((int) (labDesc.GetWH().y) + 25, 465);

		        if (zone.pictures.Count > 0)
		        {
		            objItem.transform.localPosition = new Vector3(175, -curHeight - 50, 0);
		            curHeight += 64;
		            bgHeight += 64;
		        }
		        Bg.SetDimensions(577, (int) bgHeight + 100);

		        cur += bgHeight* 0.8f;	
		    }
            
		    // The constructor hid the card, so it is shown only once it is filled.
		    gameObject.SetActive(true);
		}
	}
}
