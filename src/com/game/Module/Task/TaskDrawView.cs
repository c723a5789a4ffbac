/*
 * Runs a three-card reward draw for a task reward message. OpenView stores the message and opens
 * the view. After a short delay the cards slide in face up, each showing one reward in a random
 * order. The turn-over button then flips and shuffles them face down. Once the shuffle tweens end,
 * clicking a card reveals the next reward in message order, whichever card was picked. The first
 * reveal is free and later ones cost diamonds. Each reveal is reported to TaskModel with its
 * 1-based draw ordinal.
 */
using com.game;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using com.game.sound;
using com.game.vo;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.Task
{
    class TaskDrawView : BaseView<TaskDrawView>
    {
        public override string url
        {
            get
            {
                return "UI/Task/TaskDrawView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        GameObject cardsObj;
        public Button btn_ok;
        Button btn_turnover;
        /// <summary>
        /// Card roots "cards/1".."cards/3" in slot order, so slot i here is the card named i+1.
        /// </summary>
        List<Transform> cards = new List<Transform>();
        public List<Button> cardButtons = new List<Button>();
        /// <summary>
        /// Zero-based slots of revealed cards, in reveal order. Its Count is both the next index
        /// into awards.list and the ordinal sent to the server.
        /// </summary>
        List<int> openCardList;
        /// <summary>
        /// Reveals allowed before a diamond price applies. With 1, the first pick is free and the
        /// second and third are paid.
        /// </summary>
        int canDrawCount = 1;
        bool hadDraw = false;
        /// <summary>
        /// Set by the shuffle timers. Until then CardsOnClick ignores clicks, so a card cannot be
        /// revealed while the cards are still moving.
        /// </summary>
        bool hadShuffle = false;
        const byte cardsCount = 3;

        bool isTest=false;

        /// <summary>
        /// Reward list for this draw. showDrawItem and openOneCards both index it by position.
        /// </summary>
        Proto.TaskDrawRewardMsg_6_20 awards;

        protected override void Init()
        {
            openCardList = new List<int>();
            cards = new List<Transform>();

            btn_ok = FindInChild<Button>("win/bottom/btn_close");
            btn_ok.onClick = CloseOnClick;
            btn_turnover = FindInChild<Button>("win/bottom/btn_turnover");
            btn_turnover.onClick = TurnOverOnClick;

            cardsObj = FindChild("cards");
            for (int i = 1; i <= cardsCount; i++)
            {
                cards.Add(FindInChild<Transform>("cards/" + i));
                // The clickable part is each card's "Beimian" child. CardsOnClick therefore gets
                // that child and walks up to the card root, whose name is its 1-based slot number.
                Button card = NGUITools.FindChild(cards[i - 1].gameObject, "Beimian").GetComponent<Button>();
                card.onClick = CardsOnClick;
                cardButtons.Add(card);
            }
        }

        public void OpenView(Proto.TaskDrawRewardMsg_6_20 msg,bool _isTest = false)
        {
            // Other views are closed before this one opens, so the draw runs with no other view
            // open.
            ViewManager.CloseAllView();
            awards = msg; 
            isTest = _isTest;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // The close button stays hidden until after the first reveal; showCardsPrice turns it
            // back on.
            btn_ok.SetActive(false);
            // The card slide-in starts half a second after the view opens.
            vp_Timer.In(0.5f, playCardsAnim);
        }

        void CardsOnClick(GameObject go)
        {
            if (!hadShuffle || hadDraw) return;

            Transform paret = go.transform.parent;
            // The free reveals are used up, so this pick costs diamonds. The balance is checked
            // before confirming, so a player who lacks diamonds gets a message and no dialog.
            if (openCardList.Count >= canDrawCount)
            {//需要花钱翻开
                uint needMoney = GetPrice();
                if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond) < needMoney)
                {
                    MessageManager.Show(LanguageManager.GetWord("TaskDrawView_100"), MessageManager.ShowType.NORMAL);
                    return;
                }
                // The card is revealed only when OK is confirmed; Cancel leaves everything
                // unchanged.
                ConfirmMgr.Instance.ShowSelectOneAlert2(string.Format(LanguageManager.GetWord("TaskDrawView_200"), needMoney), "OK_CANCEL", delegate ()
                {//opencard
                    openOneCards(paret.gameObject, true);
                    // Price labels are refreshed only while some card is still face down. After
                    // the third reveal no price is shown.
                    if (openCardList.Count >= canDrawCount && openCardList.Count < cardsCount)
                    {
                        showCardsPrice();//开支付完之后的
                    }
                }, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
            else
            {
                openOneCards(paret.gameObject, true);
                if (openCardList.Count >= canDrawCount && openCardList.Count < cardsCount)
                {
                    showCardsPrice();//开支付完之后的
                }
            }

        }

        void showCardsPrice()
        {
            // GetPrice depends only on the reveal count, so every unopened card shows the same
            // price.
            uint needMoney = GetPrice();
            for (int i = 0; i < cards.Count; i++)
            {
                if (openCardList.IndexOf(i) == -1)
                {
                    NGUITools.FindChild(cards[i].gameObject, "price").SetActive(true);
                    NGUITools.FindInChild<UILabel>(cards[i].gameObject, "price/txt").text = needMoney.ToString();//需花费
                }
            }
            btn_ok.SetActive(true);
        }

        uint GetPrice()
        {
            // The price row's diam array is indexed by reveals made minus one. The second card (1
            // opened) costs diam[0] and the third (2 opened) costs diam[1]. If the array is
            // shorter, the index is clamped to its last entry.
            SysPriceVo price = BaseDataMgr.instance.GetDataById<SysPriceVo>(4801u);
            int index = Mathf.Max(0, openCardList.Count - 1);
            index = Mathf.Min(index, price.diam.Length - 1);
            return price.diam[index];
        }

        void openOneCards(GameObject card, bool playEffect = false)
        {
            // Card roots are named "1".."3", so "2" becomes slot 1. Clicking an already revealed
            // card returns here without a charge or a request.
            int paretIndex = int.Parse(card.name) - 1;
            if (openCardList.IndexOf(paretIndex) != -1) return;

            // A revealed card is lifted 20 units so it stands out from the face-down ones.
            card.transform.localPosition = new Vector3(card.transform.localPosition.x, card.transform.localPosition.y + 20);


            // The reward comes from reveal order, not slot order. The first card picked always
            // shows awards.list[0], whichever card it is.
            uint id = awards.list[openCardList.Count].id;
            uint count = awards.list[openCardList.Count].count;
            FindChild("cards/" + card.name + "/price").SetActive(false);
            GameObject item = FindChild("cards/" + card.name + "/kapai/item");
            // The ItemContainer was added by showDrawItem during the slide-in, so GetComponent
            // finds it here.
            ItemContainer ItemBg = item.GetComponent<ItemContainer>();
            ItemBg.setGoods(id, 0, true);
            ItemBg.SetBind(awards.list[openCardList.Count].bind);
            ItemBg.setItemCount(count, true);
            ItemBg.updateGoodsSprite();
            UILabel itemName = FindInChild<UILabel>("cards/" + card.name + "/kapai/itemName");
            string name;
            Color color;
            GoodsConst.GetNameColor(id, out name, out color);
            itemName.text = name;
            itemName.color = color;

            // The slot is recorded only after the reward is read, because the reward read above is
            // indexed by the count before this pick.
            openCardList.Add(paretIndex);
            playCardOpenOrCloseAnim(cards[paretIndex].gameObject, true, playEffect);
            SoundMgr.Instance.PlayUIAudio("3014");//翻牌

            // Sends the draw type and the new count (1 for the first reveal, 2 for the second, and
            // so on), so the server sees reveals in order.
            Singleton<TaskModel>.Instance.RequestGetDrawAward(awards.type, (byte)openCardList.Count);//按顺序

        }

        void playCardsAnim()
        {
            // Fills the card fronts with the rewards in shuffled order. This preview is only for
            // display; later reveals use message order.
            showDrawItem();
            btn_turnover.SetActive(false);
            EventDelegate.Callback showTurnOverBtn = delegate ()
            {
                btn_turnover.SetActive(true);
            };
            for (int i = 0; i < 3; i++)
            {
                // Each card shows effect 30043 and hides 30044 before sliding in. A reveal hides
                // 30043 and shows 30044.
                NGUITools.FindChild(cardsObj, (i + 1) + "/effect/30044").SetActive(false);
                NGUITools.FindChild(cardsObj, (i + 1) + "/effect/30043").SetActive(true);
            }
            cardsObj.SetActive(true);
            TweenPosition tp = cardsObj.GetComponent<TweenPosition>();
            // The callback runs once, when the slide-in finishes, and only then can the player
            // start the shuffle.
            tp.AddOnFinished(new EventDelegate(showTurnOverBtn), true);
            tp.PlayForward();
        }

        void playShuffleCard()
        {
            for (int i = 0; i < 3; i++)
            {
                TweenPosition tp = cards[i].GetComponent<TweenPosition>();
                // Each card moves out, waits duration + 0.2 s, moves back, and after one more
                // duration sets hadShuffle. Clicks are accepted about 2×duration + 0.2 s after the
                // turn-over button is pressed.
                vp_Timer.In(tp.duration + 0.2f, delegate () {
                    tp.PlayReverse();
                    vp_Timer.In(tp.duration, delegate () {
                        hadShuffle = true;
                    });                    
                });
                // All three cards flip face down at the start of the shuffle, hiding the preview.
                playCardOpenOrCloseAnim(cards[i].gameObject, false);
                tp.PlayForward();
            }
            SoundMgr.Instance.PlayUIAudio("3014");//翻牌

        }

        void playCardOpenOrCloseAnim(GameObject card, bool isOpen,bool playEffect=false)//打开关闭卡牌动画
        {
            GameObject backObj = NGUITools.FindChild(card, "Beimian");
            GameObject frontObj = NGUITools.FindChild(card, "kapai");
            TweenScale backTS = backObj.GetComponent<TweenScale>();
            TweenScale frontTS = frontObj.GetComponent<TweenScale>();
            TweenScale effectTS = NGUITools.FindInChild<TweenScale>(card, "effect");
            // Not the zero vector: it collapses only the x scale, so shrinking to it looks like
            // the card turning edge-on.
            Vector3 zero = new Vector3(0, 1, 1);
            backTS.ResetToBeginning();
            frontTS.ResetToBeginning();
            effectTS.ResetToBeginning();

            if (isOpen)
            {
                backObj.transform.localScale = backTS.from=Vector3.one;
                backTS.to=zero;
                frontObj.transform.localScale = frontTS.from = zero;
                frontTS.to = Vector3.one;
                // The back collapses first, and this one-shot handler then grows the front. The
                // two faces are never both visible at full width.
                EventDelegate.Add(backTS.onFinished, delegate ()//反面先缩小，再露出正面
                {
                    frontTS.PlayForward();
                    effectTS.PlayReverse();
                    if (playEffect)//翻出来光效
                    {
                        // Only reveals made by a click turn off the idle glow on the opened card.
                        NGUITools.FindChild(card, "effect/30043").SetActive(false);
                    }
                    NGUITools.FindChild(card, "effect/30044").SetActive(true);
                }, true);

                backTS.PlayForward();
                effectTS.PlayForward();

            }
            else
            {
                // Face-down flip: the front collapses first, then the back grows. This is the
                // reverse of the open branch.
                backObj.transform.localScale = backTS.from = zero;//反面后放大
                backTS.to = Vector3.one;
                frontObj.transform.localScale = frontTS.from = Vector3.one;
                frontTS.to = zero;//正面先缩小
                EventDelegate.Add(frontTS.onFinished, delegate ()
                {
                    backTS.PlayForward();
                    effectTS.PlayReverse();
                }, true);

                frontTS.PlayForward();
                effectTS.PlayForward();


            }
        }

        void showDrawItem()
        {
            GameObject item;
            uint itemId,itemCount;
            // rdm always holds 0, 1 and 2 in some order, one index for each of the three card
            // slots.
            int[] rdm = getRandomArr();
            for (int i = 0; i < awards.list.Count; i++)
            {
                itemId = awards.list[rdm[i]].id;
                itemCount = awards.list[rdm[i]].count;
                item = FindChild("cards/" + (i + 1) + "/kapai/item");
                FindChild("cards/" + (i + 1) + "/price").SetActive(false);
                // The container is added here if missing, which is what openOneCards later depends
                // on.
                ItemContainer ItemBg = item.AddMissingComponent<ItemContainer>().initContainer();
                ItemBg.setGoods(itemId, 0, true);
                ItemBg.setItemCount(itemCount, true);
                ItemBg.updateGoodsSprite();
                UILabel itemName = FindInChild<UILabel>("cards/" + (i + 1) + "/kapai/itemName");
                if (GoodsConst.IsBaseGoods(itemId))
                {
                    SysItemVo baseItem = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId);
                    itemName.text = baseItem.name;
                }
                else
                {
                    SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(itemId);
                    itemName.text = equip.name;
                }
                string name;
                Color color;
                // The name and colour from GoodsConst replace the label text set just above.
                GoodsConst.GetNameColor(itemId, out name, out color);
                itemName.text = name;
                itemName.color = color;

            }

        }


        public int[] getRandomArr()
        {
            // Returns a permutation of 0,1,2. Each step swaps arr[i] with a random position among
            // all three. For example, i=2 picking 0 gives {2,1,0}, then i=1 picking 1 leaves it
            // unchanged.
            int[] arr = { 0, 1, 2 };
            int randomIndex,temp;
            for (int i = arr.Length - 1; i > 0; i--)
            {
                randomIndex = UnityEngine.Random.Range(0, arr.Length);
                 temp = arr[i];
                arr[i] = arr[randomIndex];
                arr[randomIndex] = temp;
            }
            return arr;

        }

        void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        void TurnOverOnClick(GameObject go)
        {
            btn_turnover.SetActive(false);
            playShuffleCard();
        }
 
    }
}
