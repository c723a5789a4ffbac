/*
 * Drives one boss button in a boss betting panel. InitItemData fills in the icon and the name,
 * shows the guess_num badge when this boss is in the PRandomBoss betBoss list, and hooks the
 * click. A click toggles the "gou" tick and keeps the shared BossRandomMode state in step: this
 * monsterId is added to or removed from list_betBoss, selectBossNum moves by one, and
 * BossRandomNewView.SetMoney gets guessNum and the new count. UpdateBetInfo redraws the item from
 * randomBossInfo and rewrites the reward and state labels of that round's row in the left list.
 * InitItemData must run before any click, since Selected and ChangeButtonState use the icon and
 * gou it looks up.
 */
using PCustomDataType;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.utils;
using UnityEngine;
using com.game.Public.Message;
using com.game.module.test;
using Com.Game.Module.Manager;
using Com.Game.Module.SummonBoss;

namespace Com.Game.Module.BOSS
{
    public class BossRightItem
    {
        private UISprite icon ;
        private uint monsterId ;
        private GameObject[] items;
        /// <summary>
        /// 当前按钮对象
        /// </summary>
        public GameObject item ;
        /// <summary>
        /// 当前选中对象
        /// </summary>
        public GameObject gou ;
         private PRandomBoss randomBossInfo;
        /// <summary>
        /// 竞猜数
        /// </summary>
        public GameObject guessNum ;
        public string iconName;
        public string num;
        public string bossName;
        private RightInfo rightInfo;
        private byte bitNum ;
        private byte bossNum ;
        private bool isGouShow = false;
        /// <summary>
        /// items holds the item roots that ChangeButtonState searches for the clicked button's
        /// bossItem(Clone) child.
        /// </summary>
        public BossRightItem(GameObject item, GameObject[] items, uint monsterId, PRandomBoss randomBossInfo, RightInfo rightInfo)
        {
            this.item = item;
            this.items = items;
            this.monsterId = monsterId;
            this.randomBossInfo = randomBossInfo;
            this.rightInfo = rightInfo;
        }

        public void InitItemData()
        {
            SysMonsterVo vo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterId);

            guessNum = NGUITools.FindChild(item, "guess_num");
            guessNum.SetActive(false);

            icon = NGUITools.FindInChild<UISprite>(item, "boss_icon");
            // When the monster row's icon string is empty, a fixed default sprite id is written
            // back into vo before the sprite name is built.
            if (string.IsNullOrEmpty(vo.icon.ToString()))
            {
                vo.icon = 20001100;
            }
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            icon.spriteName = vo.icon.ToString();
            icon.SetDimensions(68, 68);
            icon.color = new Color(1f, 1f, 1f, 1f);

            gou = NGUITools.FindChild(item, "gou");
            gou.SetActive(false);

            // Every matching entry writes the same betRate value; the loop does not stop at the
            // first match.
            for(int i=0;i<randomBossInfo.betBoss.Count;i++)
            {
                if (randomBossInfo.betBoss[i] == monsterId)
                {
                    NGUITools.FindInChild<UILabel>(item, "guess_num/num").text = randomBossInfo.betRate.ToString();
                    guessNum.SetActive(true);
                }
            }

            NGUITools.FindInChild<UILabel>(item, "bossname").text = vo.name;
            // onClick is assigned, not added, so calling InitItemData again replaces the handler
            // instead of stacking a second one.
            item.GetComponent<Button>().onClick = Selected;
        }
        void Selected(GameObject go)
        {
            // Once betRate is 1 or more, a click only shows a message and leaves the selection
            // untouched.
            if (randomBossInfo.betRate >= 1)
            {
                MessageManager.Show(LanguageManager.GetWord("BossRightItem_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            bitNum = Singleton< BossRandomMode >.Instance.guessNum;
            bossNum = Singleton< BossRandomMode >.Instance.selectBossNum;
            // The icon is dimmed and the id added before ChangeButtonState runs; if that call
            // finds the item already ticked, it removes the id and restores full opacity, so a
            // second click undoes the first.
            icon.color = new Color(1f, 1f, 1f, 0.5f);
            if (Singleton< BossRandomMode >.Instance.list_betBoss != null && !Singleton< BossRandomMode >.Instance.list_betBoss.Contains(monsterId))
            {
                Singleton<BossRandomMode>.Instance.list_betBoss.Add(monsterId);
            }
            // Worked count: with selectBossNum at 2, clicking an unticked item gives 3, while
            // clicking a ticked one gives 2 + 1 - 2 = 1 inside ChangeButtonState, a net step of
            // -1.
            bossNum += 1;
            ChangeButtonState(go);
            Singleton< BossRandomNewView >.Instance.SetMoney(bitNum, bossNum);
            Singleton< BossRandomMode >.Instance.selectBossNum = bossNum;
        }

        void ChangeButtonState(GameObject go)
        {
            for (int i = 0; i < items.Length; i++)
            {
                // The clicked item is matched by Button component identity under each items entry,
                // and it only counts as a deselect when gou is currently visible.
                if (NGUITools.FindInChild<Button>(items[i], "bossItem(Clone)") == go.transform.GetComponent<Button>() && gou.activeSelf)
                {
                    if (Singleton< BossRandomMode >.Instance.list_betBoss.Contains(monsterId))
                    {
                        Singleton<BossRandomMode>.Instance.list_betBoss.Remove(monsterId);
                    }
                    NGUITools.FindInChild<UISprite>(items[i], "bossItem(Clone)/boss_icon").color = new Color(1f, 1f, 1f, 1);
                    bossNum -= 2;
                    break;
                }
            }
            // The toggle comes after the search, so the search above sees the tick state from
            // before this click.
            gou.SetActive(!gou.activeSelf);
        }

        public void UpdateBetInfo()
        {
            // Child objects are looked up again instead of reusing the fields set in InitItemData,
            // and the tick and the dimming are cleared.
            guessNum = NGUITools.FindChild(item, "guess_num");
            guessNum.SetActive(false);

            NGUITools.FindChild(item, "gou").SetActive(false);

            NGUITools.FindInChild<UISprite>(item, "boss_icon").color = new Color(1f, 1f, 1f, 1);

            for (int i = 0; i < randomBossInfo.betBoss.Count; i++)
            {
                if (randomBossInfo.betBoss[i] == monsterId)
                {
                    NGUITools.FindInChild<UILabel>(item, "guess_num/num").text = randomBossInfo.betRate.ToString();
                    guessNum.SetActive(true);
                }
            }
            // GameObject.Find searches the whole scene by path for the row named after
            // randomBossInfo.id; if that row is absent, Find returns null and GetComponent throws.
            GameObject.Find("left/ScrolView/grid/" + randomBossInfo.id + "/reward").GetComponent<UILabel>().text = ColorConst.GreenText(LanguageManager.GetWord("BossRightItem_200") + randomBossInfo.rewardInfo);
            GameObject.Find("left/ScrolView/grid/" + randomBossInfo.id + "/state").GetComponent<UILabel>().text = ColorConst.GreenText(LanguageManager.GetWord("BossRightItem_300"));
        }
    }
}
