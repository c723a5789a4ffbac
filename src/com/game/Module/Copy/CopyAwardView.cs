/*
 * Runs the reward screen shown after a dungeon ends: it animates the star grade, lists the drop
 * and first-clear rewards, then lets the player flip face-down reward cards and claim.
 * HandleAfterOpenView drives the sequence: InitAwardUI loads the award data into the shared awards
 * field, showDrawItem fills the cards face up, and ShowStars starts a chain of timers that runs
 * ShowDrogItem and then playCardsAnim. After playCardsAnim, CardsOnClick reveals picks. The flags
 * hadShuffle and hadDraw stop clicks before the cards are shuffled and after the allowed picks are
 * used. Every auto-countdown shares autoStepHandler, so one Cancel stops whichever countdown is
 * pending. When a countdown ends, CloseOnClick claims the reward.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.sound;
using com.game.consts;
using com.game.vo;
using com.game.Public.Message;
using com.game.module.effect;
using com.game.module.Guide;
using com.game;
using com.net.debug;
using Proto;

using Com.Game.Module.TeamCopy;

namespace Com.Game.Module.Copy
{
	public class CopyAwardView : BaseView<CopyAwardView>
	{
		/// <summary>
		/// Number of card slots in the prefab, named "cards/1" to "cards/5"; all card loops and
		/// getRandomArr depend on it.
		/// </summary>
		private const byte cardsCount = 5;
		private GameObject topMask;
		private GameObject star1;
		private GameObject star2;
		private GameObject star3;
		private GameObject baseItemObj;
		private GameObject cardsObj;
		private GameObject topGo;
		private GameObject bottomGo;
		private GameObject bottomLabelsGo1;
		private GameObject bottomLabelsGo2;
		public int curGuideIndex;
		public int curGuideMax;
		private UILabel ok_autoLabel;
		private UILabel fan_autoLabel;
		private UILabel quitLabel;
		private UILabel noneLabel;
		public Button btn_ok;
		public Button btnDouble;
		private UIScrollView scrollView;
		private UIGrid grid;
		private UILabel txtTile;
		private UILabel txtTime;
		private UILabel txtShuchupinji;
		private GameObject teamCopyRate;
		private GameObject firstPassItem1;
		private GameObject firstPassItem2;
		private GameObject firstPassTag1;
		private GameObject firstPassTag2;


		private TweenPlay tweenStar1;
		private TweenPlay tweenStar2;
		private TweenPlay tweenStar3;

		private TweenScale tweenScaleTop;

		/// <summary>
		/// Card roots in slot order: index 0 is child "1". Card names parse to these indexes.
		/// </summary>
		private List<Transform> cards = new List<Transform>();
		/// <summary>
		/// Back-face ("Beimian") buttons in the same order as cards, so cardButtons[i] belongs to
		/// cards[i].
		/// </summary>
		public List<Button> cardButtons = new List<Button>();

		/// <summary>
		/// Zero-based indexes of the cards opened so far, in click order; its Count also picks
		/// which cardList entry the next opened card reveals.
		/// </summary>
		private List<int> openCardList;

		/// <summary>
		/// Set once the player has opened canDrawCount cards; after that, card clicks and the first
		/// branch of onDoubleGet do nothing.
		/// </summary>
		private bool hadDraw;
		/// <summary>
		/// Set only after the shuffle tweens in playCardsAnim have run forward and back;
		/// CardsOnClick ignores clicks until then.
		/// </summary>
		private bool hadShuffle;
		private AwardVo awards;

		/// <summary>
		/// One handle shared by every countdown timer in this view, so a single Cancel stops
		/// whichever auto-step or quit countdown is running.
		/// </summary>
		private vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();
		private UILabel exp;
		private UILabel gold;
		private UILabel labelDoubleCost;

		public override string url { get { return "UI/Copy/CopyAwardView.assetbundle"; } }

		public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }
		public override bool IsFullUI { get { return false; } }
		public override bool isDestroy { get { return true; } }
		public override bool waiting { get { return false; } }

		/// <summary>
		/// Looks up every widget under the loaded prefab and wires the buttons. The card loop adds
		/// child "cards/i" for i = 1..5 and hooks its "Beimian" button to CardsOnClick. The lists
		/// are rebuilt first so they hold exactly five entries in slot order.
		/// </summary>
		protected override void Init()
		{
			ModelEffectManager.ReloadShader(FindChild("win/top/stars"));

			exp = FindInChild<UILabel>("win/awardItems/exp/Label");
			gold = FindInChild<UILabel>("win/awardItems/gold/Label");

			openCardList = new List<int>();
			cards = new List<Transform>();
			cardButtons.Clear();

			topMask = FindChild("toppanel");

			topGo = FindChild("win/top");

			bottomGo = FindChild("win/bottom");

			cardsObj = FindChild("cards");
			bottomLabelsGo1 = FindChild("win/bottom/labels1");
			bottomLabelsGo2 = FindChild("win/bottom/labels2");
			ok_autoLabel = FindInChild<UILabel>("win/bottom/btn_close/autolabel");
			fan_autoLabel = FindInChild<UILabel>("win/autolabel");
			quitLabel = FindInChild<UILabel>("win/quit");
			noneLabel = FindInChild<UILabel>("win/awardItems/none");
			btn_ok = FindInChild<Button>("win/bottom/btn_close");
			btn_ok.onClick = CloseOnClick;
			// The confirm button stays hidden until the reward flow reaches a point where closing
			// is allowed.
			btn_ok.SetActive(false);

			btnDouble = FindInChild<Button>("win/bottom/btn_double");
			btnDouble.onClick = onDoubleGet;
			labelDoubleCost = FindInChild<UILabel>("win/bottom/btn_double/diamond");

			tweenScaleTop = FindInChild<TweenScale>("win/top");
			star1 = FindChild("win/top/stars/1");
			star2 = FindChild("win/top/stars/2");
			star3 = FindChild("win/top/stars/3");

			tweenStar1 = star1.GetComponent<TweenPlay>();
			tweenStar2 = star2.GetComponent<TweenPlay>();
			tweenStar3 = star3.GetComponent<TweenPlay>();

			txtTile = FindInChild<UILabel>("win/top/title");
			txtTime = FindInChild<UILabel>("win/top/time");

			scrollView = FindInChild<UIScrollView>("win/awardItems/drogScrollView");
			grid = FindInChild<UIGrid>("win/awardItems/drogScrollView/grid");
			baseItemObj = FindChild("win/awardItems/drogScrollView/1");

			firstPassItem1 = FindChild("win/awardItems/firstPass/item1");
			firstPassItem2 = FindChild("win/awardItems/firstPass/item2");
			firstPassTag1 = FindChild("win/awardItems/firstPass/item1/tag");
			firstPassTag2 = FindChild("win/awardItems/firstPass/item2/tag");

			txtShuchupinji = FindInChild<UILabel>("teamCopyRate/teamCopyTxt");
			teamCopyRate = FindChild("teamCopyRate");

			Button btn;
			for (int i = 1; i <= cardsCount; i++)
			{
				cards.Add(FindInChild<Transform>("cards/" + i));
				btn = NGUITools.FindChild(cards[i - 1].gameObject, "Beimian").GetComponent<Button>();
				btn.onClick = CardsOnClick;
				cardButtons.Add(btn);
			}
		}

		/// <summary>
		/// One button with two roles. If the award still allows a card draw and none was made, it
		/// hides both buttons and starts the card shuffle. Otherwise it buys the doubled reward
		/// with diamonds and ends the award flow. In test mode, the second branch just closes the
		/// view.
		/// </summary>
		private void onDoubleGet(GameObject go)
		{
			if (awards.canDraw && !hadDraw)
			{
				btn_ok.SetActive(false);
				btnDouble.SetActive(false);
				txtTile.text = LanguageManager.GetWord("CopyAwardView_700");
				playCardsAnim();
				playShowRateCard();//翻的时候展示 
			}
			else
			{
				if(AwardMode.Instance.isTestMode)
				{
					CloseView();
					return;
				}

				// Stops early when the player's diamonds are below the price from
				// GetExpDoubleGetCostByMap, so no double-reward request is sent without enough
				// funds.
				if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond) < GetExpDoubleGetCostByMap())
				{
					MessageManager.Show(LanguageManager.GetWord("CopyAwardView_1600"), MessageManager.ShowType.NORMAL);
					return;
				}

				AwardMode.Instance.GetDoubleReward();
				
				AwardControl.Instance.AwardEnd();
			}
		}

        /// <summary>
        /// Price of doubling the reward. For the exp dungeon it is based on awards.exp, for the
        /// gold dungeon on awards.gold. Any other map gets 0. It reads awards, so call it only
        /// after InitAwardUI has set that field.
        /// </summary>
        public uint GetExpDoubleGetCostByMap()
        {
            if (Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonMode.Instance.IsExpDungeon())
            {
                return Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonMode.Instance.GetExpDoublePrice(4701, awards.exp);
            }
            else if (Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonMode.Instance.IsGoldDungeon())
            {
                return Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonMode.Instance.GetExpDoublePrice(4702, awards.gold);
            }

            return 0;
        }

		/// <summary>
		/// Closes all other views before opening this one, so the reward screen is the only view
		/// showing.
		/// </summary>
		public override void OpenView()
		{
			ViewManager.CloseAllView();
			base.OpenView();
		}

		/// <summary>
		/// Starts the whole reward sequence. It preloads the star sound "3013" before ShowStars
		/// plays it. It builds the labels and cards and lays out the panel for whether cards exist.
		/// Then it starts the star animation, which goes on to the item and card stages by timer.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			string path = SoundMgr.Instance.GetUISoundAssetPath("3013");
			AssetManager.Instance.LoadAsset<AudioClip>(path, null, "3013");
			InitAwardUI();
			showTeamCopyRateView();
			bool[] result = showDrawItem();
			// With no cards, the top and bottom blocks move up (to y 150 and 80) to fill the space
			// the card row would take.
			if (awards.cardList.Count <= 0)
			{
				topGo.gameObject.transform.localPosition = new Vector3(0, 150, 0);
				bottomGo.gameObject.transform.localPosition = new Vector3(0, 80, 0);
			}
			else
			{
				txtTime.gameObject.transform.localPosition = new Vector3(3, -45.8f, 0);
			}

			// result has one entry per card reward, so only that many slots are touched; the loop
			// turns off the 30044 effect and turns on 30043 only for cards showing a
			// quality-5-or-higher item.
			for (int i = 0; i < cardsCount; i++)
			{
				if(i < awards.cardList.Count)
				{
					NGUITools.FindChild(cardsObj, i + 1 + "/effect/30044").SetActive(false);
					NGUITools.FindChild(cardsObj, i + 1 + "/effect/30043").SetActive(result[i]);
				}
			}
			exp.text = awards.exp.ToString();
			gold.text = awards.gold.ToString();

			ShowTxtAward();

			ShowStars();

			// Stops any sounds that are playing when the screen opens.
			SoundMgr.Instance.StopAll();
		}

		/// <summary>
		/// Clears state on close. awards and grid are set to null, so a delayed ShowDrogItem that
		/// fires after closing returns at its null check. For gold and exp copies it also queues
		/// which panel opens after leaving the copy.
		/// </summary>
		protected override void HandleBeforeCloseView()
		{
			EffectMgr.Instance.RemoveAllUIEffect();
			openCardList.Clear();
			cards.Clear();
			awards = null;
			grid = null;

			if (MapParser.Instance.IsGoldCopy)
			{
				CopyMode.Instance.SetAfterExitCopyOpenPanel(137, null);
			}
			else if (MapParser.Instance.IsExpCopy)
			{
				CopyMode.Instance.SetAfterExitCopyOpenPanel(136, null);
			}
		}

		/// <summary>
		/// Caches the current award and sets the bottom text from the dungeon type, in order: exp,
		/// gold, survive, team copy (map type 5, subtype 2), then any other map. It also resets
		/// both draw flags and shows only the first star. The double button appears only in daily
		/// dungeons.
		/// </summary>
		private void InitAwardUI()
		{
			awards = AwardMode.Instance.award;
			SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(awards.copyId);
			bottomLabelsGo1.SetActive(true);
			bottomLabelsGo2.SetActive(false);

			// grade 
			int time = StringUtils.GetArrayStringToInt(mapVo.evaluation)[0];

			if (Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonMode.Instance.IsExpDungeon())
			{
				NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "time").text = LanguageManager.GetWord("CopyAwardView_1200");
				NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_1300"), string.Format("[00cc2d]{0}[-]", 3));
			}
			else if (Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonMode.Instance.IsGoldDungeon())
			{
				NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "time").text = LanguageManager.GetWord("CopyAwardView_1400");
				NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_1500"), string.Format("[00cc2d]{0}[-]", 3));
			}
			else if (com.game.module.SurviveDungeon.SurviveDungeonMode.Instance.IsInDungeon())
			{
				NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "time").text = LanguageManager.GetWord("CopyAwardView_1700");
				NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_400"), string.Format("[00cc2d]{0}[-]", 3));
			}
			else
			{
				if (mapVo.type == 5 && mapVo.subtype == 2)
				{
					string tstr = string.Format("[18c30f]{0}[-]", TimeUtil.GetTimeMmss(time));
					NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "time").text = string.Format(LanguageManager.GetWord("CopyAwardView_300"), tstr);
					NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "label").text = LanguageManager.GetWord("CopyAwardView_1800");
				}
				else
				{
					string tstr = string.Format("[18c30f]{0}[-]", TimeUtil.GetTimeMmss(time));
					NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "time").text = string.Format(LanguageManager.GetWord("CopyAwardView_300"), tstr);
					NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_400"), string.Format("[18c30f]{0}[-]", 3));
				}
			}


			hadDraw = false;
			hadShuffle = false;
			txtTile.text = LanguageManager.GetWord("CopyAwardView_500");
			star2.SetActive(false);
			star3.SetActive(false);


			// In a daily dungeon the confirm button is shown at once only when there are no cards
			// to draw; otherwise the double button leads into the card draw first.
			if (Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonMode.Instance.IsDailyDungeon())//每日副本
			{
				btn_ok.SetActive(awards.cardList.Count == 0);
				btnDouble.SetActive(true);

				uint expLimit = GetExpDoubleGetCostByMap();

				labelDoubleCost.text = expLimit.ToString();
			}
			else
			{
				btnDouble.SetActive(false);
			}
		}
		/// <summary>
		/// 展现星星
		/// </summary>
		private void ShowStars()
		{
			tweenScaleTop.PlayForward();

			if (awards.grade >= 1)
			{
						EventDelegate.Add(tweenStar1.onFinished,
						                  () => { FindChild("win/top/stars/gray1/30042").SetActive(true); });

						star1.SetActive(true);
						tweenStar1.PlayForward();
						SoundMgr.Instance.PlayUIAudio("3013");
			}
			if (awards.grade >= 2)
			{
				vp_Timer.In(0.3f, () =>
				{
					// The view can be destroyed while the timer waits, so the callback stops if
					// the GameObject is gone.
					if (this.gameObject == null)
						return;

					EventDelegate.Add(tweenStar2.onFinished,
									  () => { FindChild("win/top/stars/gray2/30042").SetActive(true); });

					star2.SetActive(true);
					tweenStar2.PlayForward();
					SoundMgr.Instance.PlayUIAudio("3013", 0f, true, false);
				});
			}

			if (awards.grade >= 3)
			{
				vp_Timer.In(0.6f, () =>
               {
                   if (this.gameObject == null)
                       return;
                   
					EventDelegate.Add(tweenStar3.onFinished,
                                  () => { FindChild("win/top/stars/gray3/30042").SetActive(true); });

                   star3.SetActive(true);
                   tweenStar3.PlayForward();
                   SoundMgr.Instance.PlayUIAudio("3013", 0f, true, false);
               });
			}

			// Item reveal starts after grade × 0.2 s: 0.6 s for three stars, and at once for grade
			// 0.
			vp_Timer.In(awards.grade * 0.2f, ShowDrogItem);
		}
		/// <summary>
		/// 检查引导
		/// </summary>
		private void CheckGuide()
		{
			if (MeVo.instance.mapId == 20011 && !GuideModel.Instance.IsShowGuide && this.gameObject.activeInHierarchy)
			{
			}
		}
		/// <summary>
		/// 展现文本奖励
		/// </summary>
		private void ShowTxtAward()
		{
			txtTime.text = LanguageManager.GetWord("CopyAwardView_600") + TimeUtil.GetTimeMmss((int)awards.time);
		}

		/// <summary>
		/// 是否可以自动下一步
		/// </summary>
		private bool canAutoStep()
		{
			if (MapParser.Instance.IsGoldCopy || MapParser.Instance.IsExpCopy)
				return false;

			return true;
		}

		private delegate void AutoStepDelegate();

		/// <summary>
		/// Shows a five-second countdown and then calls callback. Steps 1 and 3 use the confirm
		/// button's label; step 2 uses the flip label. In step 2, the end of the countdown starts a
		/// further three-second quit countdown that closes the view. Any earlier countdown is
		/// cancelled first.
		/// </summary>
		private void doAutoStep(int step, AutoStepDelegate callback)
		{
			if (!canAutoStep())
				return;

			autoStepHandler.Cancel();
			if (step == 1 || step == 3)
			{
				ok_autoLabel.gameObject.SetActive(true);
				int iterator = 4;
				// Trace of the countdown: the label shows 5 at once. Each of the 5 ticks shows 4,
				// 3, 2, 1, 0 and decrements iterator. After the fifth tick iterator is -1, and
				// callback runs.
				okAutoHandler(ok_autoLabel, iterator + 1);
				vp_Timer.In(1.0f, () =>
					{
						okAutoHandler(ok_autoLabel, iterator);
						iterator--;
						if (iterator < 0)
						{
							callback();
						}
					}, 5, autoStepHandler);
			}
			else if (step == 2)
			{
				bottomLabelsGo1.SetActive(false);
				fan_autoLabel.gameObject.SetActive(true);
				int iterator = 4;
				okAutoHandler(fan_autoLabel, iterator + 1);
				vp_Timer.In(1.0f, () =>
				{
					okAutoHandler(fan_autoLabel, iterator);
					iterator--;
					if (iterator < 0)
					{
						callback();
						NGUITools.SetActive(quitLabel, true);

						// The closure reuses the same captured iterator, now set to 2. The label
						// shows 3, then 2, 1 and 0 over three ticks. At -1 the view closes.
						iterator = 2;
						quitLabel.text = string.Format(LanguageManager.GetWord("CopyAwardView_1900"), (iterator + 1));
						vp_Timer.In(1.0f, () =>
						{
							quitLabel.text = string.Format(LanguageManager.GetWord("CopyAwardView_2000"), iterator);
							iterator--;
							if (iterator < 0)
							{
								CloseOnClick(null);
							}
						}, 3, autoStepHandler);

					}
				}, iterator + 1, autoStepHandler);
			}

		}

		/// <summary>
		/// Fills the given label's countdown format with the number. The confirm label and the flip
		/// label each use their own localized format.
		/// </summary>
		private void okAutoHandler(UILabel label, int iterator)
		{
			string temp_format = (label == ok_autoLabel ? LanguageManager.GetWord("CopyAwardView_810") : LanguageManager.GetWord("CopyAwardView_820"));
			label.text = string.Format(temp_format, iterator);
		}

		/// <summary>
		/// 展现物品
		/// </summary>
		private void ShowDrogItem()
		{
			// Set to null by HandleBeforeCloseView, so this returns when the view closed before
			// the delayed call fired.
			if (awards == null)
				return;

			TweenPlay twp1 = null;
			TweenPlay twp2 = null;
			if (awards.isFirstPass && awards.firstRewardList.Count > 0)//首次通关
			{
				// The pre-placed first-pass slots are moved into the grid so Reposition lays them
				// out with the drops.
				firstPassItem1.transform.parent = grid.gameObject.transform;
				ItemContainer bagItem = NGUITools.AddMissingComponent<ItemContainer>(firstPassItem1).initContainer();
				bagItem.setGoods(awards.firstRewardList[0].id, 0, true);
				bagItem.setItemCount(awards.firstRewardList[0].count, true, false, false, 1);
				bagItem.SetBind(awards.firstRewardList[0].bind);
				bagItem.updateGoodsSprite();

				firstPassTag1.GetComponent<UISprite>().spriteName = "copy_first";
				twp1 = NGUITools.AddMissingComponent<TweenPlay>(firstPassTag1);
				// twp1 and twp2 stay null unless their reward applies; later they decide whether a
				// tag pop-up is scheduled and how much delay it adds.
				firstPassTag1.SetActive(false);
			}

			if (awards.isFirstThreeStarPass && awards.soul > 0)
			{
				firstPassItem2.transform.parent = grid.gameObject.transform;
				ItemContainer bagItem = NGUITools.AddMissingComponent<ItemContainer>(firstPassItem2).initContainer();
				bagItem.setGoods(900005, 0, true);
				bagItem.setItemCount((uint)awards.soul, true, false, false, 1);
				bagItem.updateGoodsSprite();

				firstPassTag2.GetComponent<UISprite>().spriteName = "copy_first3";
				twp2 = NGUITools.AddMissingComponent<TweenPlay>(firstPassTag2);
				firstPassTag2.SetActive(false);
			}


			if (awards.dropList.Count > 0)
			{
				addDropGoods();
			}

			UIPanel scrollViewPanel = FindInChild<UIPanel>("win/awardItems/drogScrollView");
			grid.Reposition();

			//无道具时，出现无道具提示
			if (grid.transform.GetChildCount() == 0)
			{
				NGUITools.SetActive(noneLabel, true);
			}

			TweenPosition tweenPositionAwardItems = FindInChild<TweenPosition>("win/awardItems");
			//根据是否有卡牌，调动奖励的位置
			if (awards.cardList.Count <= 0)
			{
				tweenPositionAwardItems.from = new Vector3(-900, -20, 0);
				tweenPositionAwardItems.to = new Vector3(0, 10, 0);
			}
			else
			{
				tweenPositionAwardItems.from = new Vector3(-900, 70);
				tweenPositionAwardItems.to = new Vector3(0, 70);
			}

			// One second after the slide ends, either the card row moves in and playCardsAnim
			// runs, or, when there are no cards, the confirm button appears.
			EventDelegate.Add(tweenPositionAwardItems.onFinished, () =>
			{
				vp_Timer.In(1f, () =>
			   {
				   if (this.gameObject == null)
					   return;
				   if (awards.cardList.Count > 0)
				   {
					   TweenPosition tweenPosition2 = cardsObj.GetComponent<TweenPosition>();
					   EventDelegate.Add(tweenPosition2.onFinished, () =>
					   {
						   playCardsAnim();
					   });
					   tweenPosition2.PlayForward();
				   }
				   else
				   {
					   btn_ok.SetActive(true);
				   }
			   });
			});
			tweenPositionAwardItems.PlayForward();


			// Tag pop-ups are spaced out from the slide's duration. Example with a 0.5 s slide and
			// both tags: tag 1 at 0.5 s, tag 2 at 0.7 s, and the cleanup at 0.95 s.
			float totalDelay = tweenPositionAwardItems.duration;

			//首次通关提示
			if (twp1)
			{
				vp_Timer.In(totalDelay, () =>
				{
					if (this.gameObject == null)
						return;

					topMask.SetActive(true);
					// The tag is moved under topMask so it can animate above the rest of the panel
					// while the mask is shown.
					firstPassTag1.transform.parent = topMask.transform;
					firstPassTag1.SetActive(true);
					twp1.PlayForward();
				});

				totalDelay += 0.2f;
			}

			
			if (twp2)
			{
				firstPassTag2.SetActive(true);
				vp_Timer.In(totalDelay, () =>
				{
					if (this.gameObject == null)
						return;

					topMask.SetActive(true);
					firstPassTag2.transform.parent = topMask.transform;
					firstPassTag2.SetActive(true);
					twp2.PlayForward();
				});

				totalDelay += 0.25f;
			}

			// Cleanup: each tag goes back under its item, and SetActive(false) then true restarts
			// its enable cycle. Then the mask hides and the bottom bar appears.
			vp_Timer.In(totalDelay, () =>
			   {
				   if (this.gameObject == null)
					   return;

				   firstPassTag1.transform.parent = firstPassItem1.transform;
				   firstPassTag1.SetActive(false);
				   firstPassTag1.SetActive(true);

				   firstPassTag2.transform.parent = firstPassItem2.transform;
				   firstPassTag2.SetActive(false);
				   firstPassTag2.SetActive(true);

				   topMask.SetActive(false);
				   bottomGo.SetActive(true);
			   });
		}
		/// <summary>
		/// 再次挑战点击事件
		/// </summary>
		/// <param name="go"></param>
		private void FightAgainOnClick(GameObject go)
		{
			SysMapVo map = BaseDataMgr.instance.GetMapVo(awards.copyId);
			int panelId;

			panelId = 67;

			CopyMode.Instance.SetAfterExitCopyOpenPanel(panelId, awards.copyId);


			CloseOnClick(null);
		}

		/// <summary>
		/// 退出按钮监听
		/// </summary>
		/// <param name="go"></param>
		private void CloseOnClick(GameObject go)
		{
			autoStepHandler.Cancel();
			vp_Timer.CancelAll("ShowDrogItem");

			StatisLog.SendNewbieStep(10160);

			if(AwardMode.Instance.isTestMode)
			{
				CloseView();
				return;
			}

			AwardMode.Instance.getReward();

			AwardControl.Instance.AwardEnd();
			CopyMode.Instance.UpdateCopyTypeTips();
		}

		/// <summary>
		/// 卡片点击事件
		/// </summary>
		/// <param name="go"></param>
		private void CardsOnClick(GameObject go)
		{
			// Any click stops the pending countdown; a new one is started below for the new state.
			autoStepHandler.Cancel();
			if (!hadShuffle || hadDraw)
			{
				return;
			}

			NGUITools.SetActive(quitLabel, false);

			if (openCardList.Count < awards.canDrawCount)
			{
				// go is the card's back-face button; its parent is the card root named "1".."5"
				// that openOneCards expects.
				Transform tran = go.transform.parent;
				openOneCards(tran.gameObject, true, true);
				StatisLog.SendNewbieStep( 10170 );

				//wait auto step
				SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(awards.copyId);
				// On maps other than type 5, once the picks reach the grade, the unopened cards
				// get a hint. It uses one text when picks equal the grade and another when there
				// is one extra pick.
				if (mapVo.type != 5 && openCardList.Count >= awards.grade)
				{
					switch (openCardList.Count - awards.grade)
					{
						case 0:
							for (int i = 0; i < cardButtons.Count; i++)
							{
								// A card counts as unopened when its zero-based index, its name
								// minus one, is not in openCardList.
								if (openCardList.IndexOf(int.Parse(cardButtons[i].transform.parent.name) - 1) == -1)
								{
									UILabel label = NGUITools.FindInChild<UILabel>(cardButtons[i].gameObject, "Label");
									NGUITools.SetActive(label, true);
									label.text = LanguageManager.GetWord("CopyAwardView_2100");
								}
							}
							break;
						case 1:
							for (int i = 0; i < cardButtons.Count; i++)
							{
								if (openCardList.IndexOf(int.Parse(cardButtons[i].transform.parent.name) - 1) == -1)
								{
									UILabel label = NGUITools.FindInChild<UILabel>(cardButtons[i].gameObject, "Label");
									NGUITools.SetActive(label, true);
									label.text = LanguageManager.GetWord("CopyAwardView_2200");
								}
							}
							break;
					}
				}

				// All picks used: the click handlers are removed and hadDraw is set, so no more
				// cards open. The quit label then counts 5, 4 … 0 and closes the view.
				if (openCardList.Count >= awards.canDrawCount)
				{
					for (int i = 0; i < cardButtons.Count; i++)
					{
						cardButtons[i].onClick = null;
					}
					hadDraw = true;
					autoStepHandler.Cancel();
					btn_ok.SetActive(true);
					NGUITools.SetActive(quitLabel, true);

					int iterator = 4;
					quitLabel.text = string.Format(LanguageManager.GetWord("CopyAwardView_2300"), (iterator + 1));
					vp_Timer.In(1.0f, () =>
					{
						quitLabel.text = string.Format(LanguageManager.GetWord("CopyAwardView_2400"), iterator);
						iterator--;
						if (iterator < 0)
						{
							CloseOnClick(null);
						}
					}, iterator + 1, autoStepHandler);
				}
				else
				{
					// Picks remain: after 31 one-second ticks with no click, iterator reaches -1.
					// AutoCardOnClick then makes the picks, and a 4-second quit countdown closes
					// the view. Any later click cancels this through the Cancel at the top.
					int iterator = 30;
					vp_Timer.In(1.0f, () =>
					{
						iterator--;
						if (iterator < 0)
						{
							AutoCardOnClick();
							iterator = 3;
							quitLabel.text = string.Format(LanguageManager.GetWord("CopyAwardView_2700"), (iterator + 1));
							vp_Timer.In(1.0f, () =>
							{
								quitLabel.text = string.Format(LanguageManager.GetWord("CopyAwardView_2800"), iterator);
								iterator--;
								if (iterator < 0)
								{
									CloseOnClick(null);
								}
							}, iterator + 1, autoStepHandler);
						}
					}, iterator + 1, autoStepHandler);
				}
			}
		}

		/// <summary>
		/// Turns one card face up. Returns at once if that card is already open, so it is not
		/// counted twice. The k-th card opened always shows cardList[k], whatever slot was clicked,
		/// and its item replaces the one showDrawItem placed there.
		/// </summary>
		private void openOneCards(GameObject card, bool playEffect43 = false, bool playEffect44 = true)
		{
			int index = int.Parse(card.name) - 1;
			if (openCardList.IndexOf(index) != -1)
			{
				return;
			}

			// Counts each new card opened.
			curGuideIndex++;

			uint id = awards.cardList[openCardList.Count].id;
			uint count = awards.cardList[openCardList.Count].count;


			GameObject itemObj = FindChild("cards/" + card.name + "/kapai/item");
            ItemContainer container = itemObj.GetComponent<ItemContainer>();
            container.setGoods(id, 0, true);
            container.setItemCount(count, true, false, false, 1);
            container.SetBind(awards.cardList[openCardList.Count].bind);
            container.updateGoodsSprite();

			UILabel itemName = FindInChild<UILabel>("cards/" + card.name + "/kapai/itemName");
			string name;
			Color color;
            GoodsConst.GetNameColor(id, out name, out color);
			itemName.text = name;
			itemName.color = color;

			openCardList.Add(index);


			//获取物品品质
			int itemQuality = 0;
            if (GoodsConst.IsEquip(id))
			{
				itemQuality = BaseDataMgr.instance.getEquipVo(id).color;
			}
			else
			{
				itemQuality = BaseDataMgr.instance.GetDataById<SysItemVo>(id).color;
				if (id == 900003)
				{
					itemQuality = 0;
				}
			}

			//物品品质大于等于5播放特效30043
			playEffect43 = (itemQuality >= 5);

			playCardOpenOrCloseAnim(cards[index].gameObject, true, playEffect43, playEffect44);
			SoundMgr.Instance.PlayUIAudio("3014");
		}

		/// <summary>
		/// 添加下方掉落物品
		/// </summary>
		private void addDropGoods()
		{
			for (int i = 0; i < awards.dropList.Count; i++)
			{
				uint id = awards.dropList[i].id;
				uint count = awards.dropList[i].count;

				GameObject itemObj = GameObject.Instantiate(baseItemObj);
				itemObj.SetActive(true);
				itemObj.transform.parent = grid.gameObject.transform;
				itemObj.transform.localPosition = Vector3.zero;
				itemObj.transform.localScale = Vector3.one;
				itemObj.name = id.ToString();
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(itemObj).initContainer();
                container.setGoods(id, 0, true);
                container.setItemCount(count, true, false, false, 1);
                container.SetBind(awards.dropList[i].bind);
                container.updateGoodsSprite();
			}
        }

		/// <summary>
		/// 卡片自动选择
		/// </summary>
		private void AutoCardOnClick()
		{
			for (int i = 0; i < awards.canDrawCount; i++)
			{
				CardsOnClick(cardButtons[i].gameObject);
			}
		}

		/// <summary>
		/// 播放卡牌摆动合上
		/// </summary>
		private void playCardsAnim()
		{
			vp_Timer.In(1f, () =>
			{
				if (this.gameObject == null)
					return;

				doAutoStep(2, AutoCardOnClick);

				for (int i = 0; i < cardsCount; i++)
				{
					TweenPosition twPosition = cards[i].GetComponent<TweenPosition>();

					// Each lambda captures its own twPosition, since the variable is declared
					// inside the loop body.
					vp_Timer.In(twPosition.duration + 0.2f, () =>
					{
						if (this.gameObject == null)
							return;
						twPosition.PlayReverse();

						vp_Timer.In(twPosition.duration, () =>
						{
							if (this.gameObject == null)
								return;
							hadShuffle = true;
						});

					});

					playCardOpenOrCloseAnim(cards[i].gameObject, false);

					twPosition.PlayForward();
				}

				SoundMgr.Instance.PlayUIAudio("3014");
			});
		}

		/// <summary>
		/// 卡片翻转动画
		/// </summary>
		/// <param name="card">播放动画的对象</param>
		/// <param name="isOpen">卡牌翻转 正或者反标识</param>
		/// <param name="playEffect43">播放特效标识 开</param>
		/// <param name="playEffect44">播放特效标识 关</param>
		private void playCardOpenOrCloseAnim(GameObject card, bool isOpen, bool playEffect43 = false, bool playEffect44 = false)
		{
			GameObject cardBack = NGUITools.FindChild(card, "Beimian");
			GameObject cardFront = NGUITools.FindChild(card, "kapai");
			TweenScale tws1 = cardBack.GetComponent<TweenScale>();
			TweenScale tws2 = cardFront.GetComponent<TweenScale>();
			TweenScale tws3 = NGUITools.FindInChild<TweenScale>(card, "effect");
			Vector3 small = new Vector3(0, 1, 1);
			// Resets all three tweens first, so a flip restarts cleanly even if a previous one was
			// mid-way.
			tws1.ResetToBeginning();
			tws2.ResetToBeginning();
			tws3.ResetToBeginning();
			if (isOpen)
			{
				NGUITools.SetActive(fan_autoLabel, false);

				cardBack.transform.localScale = tws1.from = Vector3.one;
				tws1.to = small;
				cardFront.transform.localScale = tws2.from = small;
				tws2.to = Vector3.one;

				// The true argument makes the callback one-shot; it removes itself after the back
				// face finishes shrinking.
				EventDelegate.Add(tws1.onFinished,
				   () =>
				   {
					   tws2.PlayForward();
					   tws3.PlayReverse();
					   NGUITools.FindChild(card, "effect/30043").SetActive(playEffect43);
					   NGUITools.FindChild(card, "effect/30044").SetActive(playEffect44);
				   }, true);
				tws1.PlayForward();
				tws3.PlayForward();
			}
			else
			{
				// Closing runs in the opposite order: the front shrinks first, then the back
				// grows, and both effects are turned off.
				cardBack.transform.localScale = tws1.from = small;
				tws1.to = Vector3.one;
				cardFront.transform.localScale = tws2.from = Vector3.one;
				tws2.to = small;

				EventDelegate.Add(tws2.onFinished,
					() =>
					{
						tws1.PlayForward();
						tws3.PlayReverse();
						NGUITools.FindChild(card, "effect/30043").SetActive(false);
						NGUITools.FindChild(card, "effect/30044").SetActive(false);
					}, true);


				tws2.PlayForward();
				tws3.PlayForward();
			}
		}

		/// <summary>
		/// 展现卡片的物品
		/// </summary>
		private bool[] showDrawItem()
		{
			GameObject itemObj;
			uint id, count;

			int[] idxs = getRandomArr();

			bool[] result = new bool[awards.cardList.Count];
			for (int i = 0; i < awards.cardList.Count; i++)
			{
				id = awards.cardList[idxs[i]].id;
				count = awards.cardList[idxs[i]].count;

				itemObj = FindChild("cards/" + (i + 1) + "/kapai/item");
				ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(itemObj).initContainer();
				container.setGoods(id, 0, true);
				container.setItemCount(count, true, false, false, 1);
				container.SetBind(awards.cardList[idxs[i]].bind);
				container.updateGoodsSprite();

				//物品名称
				UILabel itemName = FindInChild<UILabel>("cards/" + (i + 1) + "/kapai/itemName");

				bool isEffect;
                if (GoodsConst.IsBaseGoods(id))
				{
					SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
					itemName.text = itemVo.name;
					isEffect = itemVo.color >= 5;
					if (id == 900003)
					{
						isEffect = false;
					}
				}
				else
				{
					SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(id);
					itemName.text = equipVo.name;
					isEffect = equipVo.color >= 5;
				}
				result[i] = isEffect;

				string name;
				Color color;
                // Overwrites the name set in the branch above with the colored display name from
                // GoodsConst.
                GoodsConst.GetNameColor(id, out name, out color);
				itemName.text = name;
				itemName.color = color;
			}
			return result;
		}

		/// <summary>
		/// Returns an order of 0..4 for the five slots. Going down from i = 4 to 1, each position
		/// swaps with a random index in 0..4; Random.Range with int bounds excludes the upper
		/// bound.
		/// </summary>
		public int[] getRandomArr()
		{
			int[] arr = new int[] { 0, 1, 2, 3, 4 };
			int ranIndex;
			int temp;
			for (int i = arr.Length - 1; i > 0; i--)
			{
				ranIndex = UnityEngine.Random.Range(0, arr.Length);
				temp = arr[i];
				arr[i] = arr[ranIndex];
				arr[ranIndex] = temp;
			}
			return arr;
		}

		/// <summary>
		/// For team copies (map type 5, subtype 2) with rating data, fills up to three rows with
		/// grade letter, name and damage, and hides unused rows. Every member except the player
		/// gets a like button named with that member's id. On other maps the rating block is
		/// hidden.
		/// </summary>
		private void showTeamCopyRateView()
		{
			SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(awards.copyId);
			if (mapVo.type == 5 && mapVo.subtype == 2)
			{
				List<PCustomDataType.PMemberGrade> tempList = TeamCopyMode.Instance.teamCopyRateList;
				if(tempList.Count>0)
				{
					teamCopyRate.SetActive(true);
					uint serlfMv = 0;

					for (int i = 0; i < 3; i++)
					{
						if (i < tempList.Count)//进入3个角色
						{
							NGUITools.FindChild(teamCopyRate, i.ToString()).SetActive(true);
							NGUITools.FindInChild<UILabel>(teamCopyRate, i + "/pinji").text = getRateColor(tempList[i].grade);
							NGUITools.FindInChild<UILabel>(teamCopyRate, i + "/name").text = tempList[i].name;
							NGUITools.FindInChild<UILabel>(teamCopyRate, i + "/shuchu").text = LanguageManager.GetWord("CopyAwardView_900") + tempList[i].damage.ToString();
							if (tempList[i].name != MeVo.instance.Name)
							{
								Button dianzan = NGUITools.FindInChild<Button>(teamCopyRate, i + "/zan");
								dianzan.name = tempList[i].id.ToString();
								dianzan.SetActive( true );
								dianzan.onClick = dianZan;
							}
							else
							{
								serlfMv = tempList[i].grade;  //自己的评价
							}
						}
						else
						{
							NGUITools.FindChild(teamCopyRate, i.ToString()).SetActive(false);
						}
					}
				}
				
			}
			else
			{
				teamCopyRate.SetActive(false);
			}
		}
		private void showRateCard(uint type, UILabel txtShuchupinji)
		{
			if (type >= 4)
			{
				txtShuchupinji.text = string.Format("[FED600]{0}[-]", ((Assets.Scripts.com.game.module.copy.CopyDamageRateEnum)type) + LanguageManager.GetWord("CopyAwardView_1000"));
			}
			else if (type >= 3)
			{
				txtShuchupinji.text = string.Format("[FED600]{0}[-]", ((Assets.Scripts.com.game.module.copy.CopyDamageRateEnum)type) + LanguageManager.GetWord("CopyAwardView_1100"));
			}
			else
			{
				NGUITools.SetActive(txtShuchupinji, false);
			}
		}
		/// <summary>
		/// 产出等级
		/// </summary>
		/// <param name="rateNum"></param>
		/// <returns></returns>
		private string getRateColor(byte rateNum)
		{
			switch (rateNum)
			{
				case 4: return "[FED600]S[-]";
				case 3: return "[d248fa]A[-]";
				case 2: return "[00aeee]B[-]";
				default: return "[00cc2d]C[-]";
			}
		}

		/// <summary>
		/// Parses the member id that showTeamCopyRateView stored in the button name, sends the like
		/// request, and hides the button so it can be pressed only once.
		/// </summary>
		private void dianZan(GameObject go)
		{
			//点赞
			TeamCopyMode.Instance.Request49_15(ulong.Parse(go.name));
			go.SetActive( false );
		}

		//评级按钮动画
		private void playShowRateCard()
		{

			if (txtShuchupinji.gameObject.activeSelf)
			{
				TweenPosition tweenPositionAwardItems = FindInChild<TweenPosition>("teamCopyRate/teamCopyTxt");
				tweenPositionAwardItems.PlayForward();
			}

		}
	}
}
