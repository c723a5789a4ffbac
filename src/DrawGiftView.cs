/*
 * Runs a four-card reward draw. On open, the rewards in the DrawGiftVo singleton are laid out in a
 * shuffled order on the card faces. The cards then flip face-down and slide out and back, after
 * which the player, or a countdown, opens canDrawCount cards. hadShuffle keeps clicks out until
 * the slide-back tweens end, and hadDraw blocks them once enough cards are open. Every countdown
 * runs on autoStepHandler, so any click on a card cancels whichever countdown is running. Closing
 * requests the gift from GoodsControl, and map AI stays paused while the view is open.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.module.effect;
using Com.Game.Module.Role;
using com.game.sound;
using Random = UnityEngine.Random;
using com.game.Public.Message;
using com.net;
using com.net.debug;
using XLua;

[Hotfix]
public class DrawGiftView : BaseView<DrawGiftView>
{
    public override string url
    {
        get { return "UI/DrawGift/DrawGiftView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopLayer; }
    }

    public override bool isDestroy
    {
        get { return true; }
    }

    //没抽奖时的牌
    private List<Transform> cards = new List<Transform>();

    //是否已经抽过
    private bool hadDraw;

    //是否已洗牌
    private bool hadShuffle;

    //能抽牌数

    private const byte cardsCount = 4;
    /// <summary>
    /// Compared against openCardList.Count; when the count reaches it, the draw ends.
    /// </summary>
    private uint canDrawCount = 1;

    //显示的大内容
    private GameObject topMask;

    //牌的大容器
    private GameObject cardsObj;

    //点击标志
    public int curGuideIndex;

    //请点击牌自动
    private UILabel ok_autoLabel;

    //请翻牌自动
    private UILabel fan_autoLabel;

    //退出倒计时
    private UILabel quitLabel;

    //关闭按钮
    public Button btn_ok;

    //抽牌表
    private List<int> openCardList;

    //增加经验
    private UILabel exp;

    //增加金币
    private UILabel gold;

    /// <summary>
    /// Points at the shared DrawGiftVo singleton; set to null on close and fetched again in Init.
    /// </summary>
    DrawGiftVo awards;

    /// <summary>
    /// One handle shared by the auto-pick, quit and post-draw countdowns, so Cancel on it stops
    /// whichever one is running.
    /// </summary>
    private vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();

    /// <summary>
    /// The back-face buttons of cards 1 to 4 in order; their onClick is set to null once the draw
    /// finishes.
    /// </summary>
    public List<Button> cardButtons = new List<Button>();

    protected override void Init()
    {

        openCardList = new List<int>();
        cards = new List<Transform>();
        cardButtons.Clear();
        hadDraw = false;
        topMask = FindChild("toppanel");
        cardsObj = FindChild("cards");
        ok_autoLabel = FindInChild<UILabel>("win/bottom/btn_close/autolabel");
        fan_autoLabel = FindInChild<UILabel>("win/autolabel");
        quitLabel = FindInChild<UILabel>("win/quit");

        btn_ok = FindInChild<Button>("win/bottom/btn_close");
        btn_ok.onClick = CloseOnClick;
        btn_ok.SetActive(false);
        awards = Singleton<DrawGiftVo>.Instance;
        UnityEngine.GameObject temp;
        // Card objects are named "1" to "4", so cards[i - 1] and cardButtons[i - 1] belong to the
        // card named i.
        for (int i = 1; i <= cardsCount; i++)
        {
            cards.Add(FindInChild<Transform>("cards/" + i));
            temp = cards[i - 1].gameObject.FindChild("Beimian");
            var button = temp.GetComponent<Button>();
            button.onClick = CardsOnClick;
            cardButtons.Add(button);
        }
    }

    protected override void HandleAfterOpenView()
    {
        MapMode.AIPause = true;
        base.HandleAfterOpenView();
        // One flag per reward, telling whether its card gets the orange effect. This loop reads
        // four flags and getRandomArr yields four indices, so cardList is expected to hold exactly
        // four entries.
        bool[] lab4344HasShow = showDrawItem();
        for (int i = 0; i < cardsCount; i++)
        {
            cardsObj.FindChild((i + 1) + "/effect/30044").SetActive(false);
            cardsObj.FindChild((i + 1) + "/effect/30043").SetActive(lab4344HasShow[i]);
        }

        // The view may be destroyed during the delay, so each delayed step checks gameObject
        // first.
        vp_Timer.In(1.0f, () =>
        {
            if (gameObject == null)
            {
                return;
            }
            playCardsAnim();
        });
        SoundMgr.Instance.StopAll();
    }

    protected override void HandleBeforeCloseView()
    {
        EffectMgr.Instance.RemoveAllUIEffect();
        openCardList.Clear();
        cards.Clear();
        awards = null;
        // AIPause was set to true on open; this turns it back off.
        if (MapMode.AIPause)
        {
            MapMode.AIPause = false;
        }
    }

    private bool canAutoStep()
    {
        // In gold and exp copies no countdown runs, so the cards are only opened by clicking.
        if (MapParser.Instance.IsGoldCopy || MapParser.Instance.IsExpCopy)
        {
            return false;
        }
        return true;
    }

    private delegate void AutoStepDelegate();

    private void doAutoStep(int step, AutoStepDelegate callback)
    {
        if (!canAutoStep())
        {
            return;
        }
        // Stops any countdown already running before a new one starts.
        autoStepHandler.Cancel();
        // Shows 5 right away, then five ticks one second apart show 4, 3, 2, 1 and 0. On the fifth
        // tick iterator drops to -1 and the callback runs.
        if (step == 1 || step == 3)
        {
            ok_autoLabel.gameObject.SetActive(true);
            int iterator = 5 - 1;
            okAutoHandler(ok_autoLabel, iterator + 1);
            vp_Timer.In(1.0f, () =>
                                      {
                                          okAutoHandler(ok_autoLabel, iterator);
                                          iterator--;
                                          if (iterator < 0)
                                          {
                                              callback();
                                          }
                                      }
                        , 5, autoStepHandler);
        }
        else if (step == 2)
        {
            fan_autoLabel.gameObject.SetActive(true);
            int iterator = 5 - 1;
            okAutoHandler(fan_autoLabel, iterator + 1);
            vp_Timer.In(1.0f, () =>
                                      {
                                          okAutoHandler(fan_autoLabel, iterator);
                                          iterator--;
                                          if (iterator < 0)
                                          {
                                              // Runs the auto-pick, then reuses iterator for a
                                              // quit countdown: 3 now with DrawGiftView_100, then
                                              // 2, 1 and 0 with DrawGiftView_200, closing on the
                                              // third tick.
                                              callback();
                                              quitLabel.SetActive(true);
                                              iterator = 3 - 1;
                                              quitLabel.text = string.Format(LanguageManager.GetWord("DrawGiftView_100"), iterator + 1);
                                              vp_Timer.In(1.0f, () =>
                                                                          {
                                                                              quitLabel.text = string.Format(LanguageManager.GetWord("DrawGiftView_200"), iterator);
                                                                              iterator--;
                                                                              if (iterator < 0)
                                                                              {
                                                                                  CloseOnClick(null);
                                                                              }
                                                                          }
                                                            , 3, autoStepHandler);
                                          }
                                      }
                        , 5, autoStepHandler);
        }
    }

    private void okAutoHandler(UILabel label, int iterator)
    {
        // The format depends on which label is passed, so one method serves both countdowns.
        var context =
            label == ok_autoLabel
            ? LanguageManager.GetWord("CopyAwardView_810")
            : LanguageManager.GetWord("CopyAwardView_820");
        label.text = string.Format(context, iterator);
    }

    private void CloseOnClick(GameObject go)
    {
        // Also called with null by the countdowns. It stops the shared timer and any timers under
        // "ShowDrogItem", then requests the gift before closing.
        autoStepHandler.Cancel();
        vp_Timer.CancelAll("ShowDrogItem");
        Singleton<GoodsControl>.Instance.GetDrawGift();
        CloseView();
    }

    private void CardsOnClick(GameObject go)
    {
        // Runs before the guard, so even a click during the shuffle stops the auto-pick countdown.
        autoStepHandler.Cancel();
        if (!hadShuffle || hadDraw)
        {
            return;
        }
        quitLabel.SetActive(false);
        if (openCardList.Count < canDrawCount)
        {
            // go is the "Beimian" button, so its parent is the card object named by its number.
            Transform parent = go.transform.parent;
            openOneCards(parent.gameObject);
            StatisLog.SendNewbieStep(10170);
            // When the last allowed card opens, every card button is disabled. The close button
            // then appears and a quit countdown runs: 3 with DrawGiftView_300, then 2, 1 and 0
            // with DrawGiftView_400, closing on the third tick.
            if (openCardList.Count >= canDrawCount)
            {
                for (int i = 0; i < cardButtons.Count; i++)
                {
                    cardButtons[i].onClick = null;
                }
                hadDraw = true;
                autoStepHandler.Cancel();
                btn_ok.SetActive(true);
                quitLabel.SetActive(true);
                int citerator = 3 - 1;
                quitLabel.text = string.Format(LanguageManager.GetWord("DrawGiftView_300"), citerator + 1);
                vp_Timer.In(1.0f, () =>
                {
                    if (gameObject == null)
                    {
                        return;
                    }
                    quitLabel.text = string.Format(LanguageManager.GetWord("DrawGiftView_400"), citerator);
                    citerator--;
                    if (citerator < 0)
                    {
                        CloseOnClick(null);
                    }
                }
                , 3, autoStepHandler);
            }
        }
    }

    /// <summary>
    /// 点击牌翻开牌
    /// </summary>
    /// <param name="card"></param>
    /// <param name="playEffect43"> 播放橙色动画</param>
    /// <param name="playEffect44"> 播放蓝色动画</param>
    private void openOneCards(GameObject card, Boolean playEffect43 = false, Boolean playEffect44 = true)
    {
        // Card "3" gives index 2; clicking a card that is already open does nothing.
        int index = int.Parse(card.name) - 1;
        if (openCardList.IndexOf(index) != -1)
        {
            return;
        }
        curGuideIndex++;
        // The reward comes from cardList by opening order, not by card: the first card opened gets
        // cardList[0], whichever card it is.
        uint id1 = awards.cardList[openCardList.Count].id;
        uint count = awards.cardList[openCardList.Count].count;
        GameObject itemContainer = FindChild("cards/" + card.name + "/kapai/item");
        ItemContainer item = itemContainer.GetComponent<ItemContainer>();
        item.setGoods(id1, 0, true);
        item.setItemCount(count, color: 1);
        item.SetBind(awards.cardList[openCardList.Count].bind);
        item.updateGoodsSprite();

        UILabel name = FindInChild<UILabel>("cards/" + card.name + "/kapai/itemName");
        string cellName;
        Color cellColor;
        GoodsConst.GetNameColor(id1, out cellName, out cellColor);
        name.text = cellName;
        name.color = cellColor;

        openCardList.Add(index);
        int cellColorIndex = 0;
        if (GoodsConst.IsEquip(id1))
        {
            cellColorIndex = BaseDataMgr.instance.getEquipVo(id1).color;
        }
        else
        {
            cellColorIndex = BaseDataMgr.instance.GetDataById<SysItemVo>(id1).color;
            // Item 900003 is forced to color 0, so it never gets the orange effect.
            if (id1 == 900003)
            {
                cellColorIndex = 0;
            }
        }
        // Replaces whatever the caller passed. A color of 5 or higher shows effect 30043, so 5
        // plays it and 4 does not.
        playEffect43 = (cellColorIndex >= 5);
        playCardOpenOrCloseAnim(cards[index].gameObject, true, playEffect43, playEffect44);
        SoundMgr.Instance.PlayUIAudio("3014");
    }

    private void playCardsAnim()
    {
        // Starts one second after the delay in HandleAfterOpenView, so about two seconds after
        // opening.
        vp_Timer.In(1.0f, () =>
        {
            if (gameObject == null)
            {
                return;
            }
            // Starts the five-second flip countdown. When it ends, canDrawCount random card
            // buttons are clicked through CardsOnClick.
            doAutoStep(2, () =>
            {
                for (int i = 0; i < canDrawCount; i++)
                {
                    CardsOnClick(cardButtons[Random.Range(0, cardsCount)].gameObject);
                }
            });
            //播放显示的动画
            for (int i = 0; i < cardsCount; i++)
            {
                TweenPosition twPosition = cards[i].GetComponent<TweenPosition>();
                // Each card slides out now and back after duration + 0.2 s. Clicks are allowed
                // only when the back slide ends, about 2 × duration + 0.2 s from here.
                vp_Timer.In(twPosition.duration + 0.2f, () =>
                {
                    if (gameObject == null)
                    {
                        return;
                    }
                    twPosition.PlayReverse();
                    vp_Timer.In(twPosition.duration, () =>
                    {
                        if (gameObject == null)
                        {
                            return;
                        }
                        hadShuffle = true;
                    });
                });
                // Turns the card face-down during the slide out.
                playCardOpenOrCloseAnim(cards[i].gameObject, false);
                twPosition.PlayForward();
            }
            SoundMgr.Instance.PlayUIAudio("3014");
        });
    }

    /// <summary>
    /// 播放单张牌打开与关闭的动画
    /// </summary>
    /// <param name="card"></param>
    /// <param name="isOpen"></param>
    /// <param name="playEffect43"> 播放橙色动画</param>
    /// <param name="playEffect44"> 播放蓝色动画</param>
    private void playCardOpenOrCloseAnim(GameObject card, bool isOpen, Boolean playEffect43 = false, Boolean playEffect44 = false)
    {
        GameObject backView = NGUITools.FindChild(card, "Beimian");
        GameObject faceView = NGUITools.FindChild(card, "kapai");
        TweenScale ts1 = backView.GetComponent<TweenScale>();
        TweenScale ts2 = faceView.GetComponent<TweenScale>();
        TweenScale ts3 = NGUITools.FindInChild<TweenScale>(card, "effect");
        // A scale of zero on x shows the card edge-on; tweening between this and one gives the
        // flip.
        var v3 = new Vector3(0.0f, 1, 1);
        ts1.ResetToBeginning();
        ts2.ResetToBeginning();
        ts3.ResetToBeginning();
        if (isOpen)
        {
            fan_autoLabel.SetActive(false);
            // Opening: the back shrinks from 1 to 0 on x. Only when it finishes does the face grow
            // from 0 to 1 and the effects switch.
            backView.transform.localScale = ts1.from = Vector3.one;
            ts1.to = v3;
            faceView.transform.localScale = ts2.from = v3;
            ts2.to = Vector3.one;
            // The true argument makes the callback one-shot, so repeated flips don't stack
            // handlers on the same tween.
            EventDelegate.Add(ts1.onFinished, () =>
                              {
                                  ts2.PlayForward();
                                  ts3.PlayReverse();
                                  card.FindChild("effect/30043").SetActive(playEffect43);
                                  card.FindChild("effect/30044").SetActive(playEffect44);
                              }, true);
            ts1.PlayForward();
            ts3.PlayForward();
        }
        else
        {
            // Closing is the mirror: the face shrinks first, then the back grows and both effects
            // are hidden.
            backView.transform.localScale = ts1.from = v3;
            ts1.to = Vector3.one;
            faceView.transform.localScale = ts2.from = Vector3.one;
            ts2.to = v3;
            EventDelegate.Add(ts2.onFinished, () =>
                              {
                                  ts1.PlayForward();
                                  ts3.PlayReverse();
                                  card.FindChild("effect/30043").SetActive(false);
                                  card.FindChild("effect/30044").SetActive(false);
                              }, true);
            ts2.PlayForward();
            ts3.PlayForward();
        }
    }

    private bool[] showDrawItem()
    {
        GameObject temp;
        // Gives the preview order: card i + 1 shows cardList[randomArr[i]].
        var randomArr = getRandomArr();
        uint cellItemId;
        uint cardCount;
        bool[] result = new bool[awards.cardList.Count];
        for (int i = 0; i < awards.cardList.Count; i++)
        {
            cellItemId = awards.cardList[randomArr[i]].id;
            cardCount = awards.cardList[randomArr[i]].count;
            temp = FindChild("cards/" + (i + 1) + "/kapai/item");
            ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(temp).initContainer();
            item.setGoods(cellItemId, 0, true);
            item.setItemCount(cardCount, color: 1);
            item.SetBind(awards.cardList[randomArr[i]].bind);
            item.updateGoodsSprite();

            UILabel name = FindInChild<UILabel>("cards/" + (i + 1) + "/kapai/itemName");
            bool playEffect43;
            // The color comes from the item table for base goods and from the equip table
            // otherwise.
            if (GoodsConst.IsBaseGoods(cellItemId))
            {
                SysItemVo itemvo = BaseDataMgr.instance.GetDataById<SysItemVo>(cellItemId);
                name.text = itemvo.name;
                playEffect43 = itemvo.color >= 5;
                if (cellItemId == 900003)
                {
                    playEffect43 = false;
                }
            }
            else
            {
                SysEquipVo itemvo = BaseDataMgr.instance.GetDataById<SysEquipVo>(cellItemId);
                name.text = itemvo.name;
                playEffect43 = itemvo.color >= 5;
            }
            result[i] = playEffect43;

            string cellName;
            Color cellColor;
            GoodsConst.GetNameColor(cellItemId, out cellName, out cellColor);
            // Replaces the plain name set above with the name and color from GoodsConst.
            name.text = cellName;
            name.color = cellColor;
        }
        return result;
    }

    public int[] getRandomArr()
    {
        // For index 3 down to 1, swaps arr[index] with any of the four positions. Random.Range
        // with ints excludes the maximum, so the result is always some order of 0 to 3.
        int[] arr = { 0, 1, 2, 3 };
        //取倒序的最后一个数。
        for (int index = arr.Length - 1; index > 0; index--)
        {
            //获取一位随机数 并且随机数大于零 小于Arr的长度
            int random = Random.Range(0, arr.Length);
            //获得一个临时值 = （倒序的值，因为倒序每执行一次都会少一个数）
            int olddate = arr[index];
            //让倒序的值等于比配到的值
            arr[index] = arr[random];
            //把随机的值的数量 等于 暂时值。
            arr[random] = olddate;
        }

        return arr;
    }
}

/// <summary>
/// 抽牌系统
/// </summary>
[Hotfix]
public class DrawGiftVo
{
    /// <summary>
    /// The rewards for one draw. DrawGiftView reads them through the singleton, both for the
    /// preview and in order as cards open.
    /// </summary>
    public List<PCustomDataType.PGoodsSimple> cardList = new List<PCustomDataType.PGoodsSimple>();

    public DrawGiftVo()
    {
    }
}
