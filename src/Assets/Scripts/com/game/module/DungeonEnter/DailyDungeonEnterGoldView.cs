/*
 * Entry panel for one daily dungeon with three difficulties. Open(panelId) stores the id and then
 * opens the view. Init finds the widgets and builds parallel lists indexed 0, 1 and 2 for normal,
 * elite and hard. Each open resets the stars and buttons, hides difficulties above the player's
 * level, shows the ticket count and asks DailyDungeonControl for info. DailyDungeonMode then
 * raises code 2, and updateInfo fills stars, sweep buttons and which fight buttons are enabled.
 * Fight and sweep clicks store the chosen difficulty first, so the deferred callbacks read it
 * later.
 */
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.sound;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.module.map;
using Com.Game.Module.Copy;

namespace Assets.Scripts.com.game.module.DungeonEnter
{
    class DailyDungeonEnterGoldView: BaseView<DailyDungeonEnterGoldView>
    {
        #region - Controls -
        private UILabel labelTimes;
        private UILabel labelTitle;

        private UILabel lvlNormal;
        private UILabel lvlElite;
        private UILabel lvlHard;

        private UILabel lvlNormalName;
        private UILabel lvlEliteName;
        private UILabel lvlHardName;

        private UILabel goodsnum;// 当前拥有该活动门票数量

        private Button btnFightElite;           // fight
        private Button btnFightHard;
        private Button btnEntrustNormal;        // entrust
        private Button btnEntrustElite;
        private Button btnEntrustHard;

        public Button btnFightNormal;
        #endregion
        /// <summary>
        /// X positions for the fight buttons, indexed by difficulty. pos is used when the sweep
        /// button is shown beside the fight button, and pos2 when the fight button stands alone.
        /// For elite that is 59 versus 0.
        /// </summary>
        private int[] pos = new int[] { -193, 59, 312 };
        private int[] pos2 = new int[] { -251, 0, 251 };

        // lvl icon res
        private UISprite spNormal;
        private UISprite spElite;
        private UISprite spHard;

        /// <summary>
        /// Set by Open before the view opens. It keys SysGuideLimitVo, SysDailyActivityDungeonVo,
        /// the rules window and the DailyDungeonMode map lookups. The values 136 and 137 also pick
        /// the level-name text and the ticket item shown.
        /// </summary>
        private uint id;
        /// <summary>
        /// Kept in fields so the deferred lambda in onFight and the alert callback entrust read the
        /// difficulty that was clicked.
        /// </summary>
        private DailyDungeonMode.Difficulty curFightType;
        private DailyDungeonMode.Difficulty curEntrustType;

        private List<GameObject> listBtnFight;
        private List<GameObject> listBtnEntrust;

        private List<UISprite> listIcon;
        private List<UILabel> listLabelLv;
        private List<UILabel> listLabelNames;

        /// <summary>
        /// Star j of difficulty d is at index d * 3 + j, so the second hard star is 2 * 3 + 1 = 7.
        /// </summary>
        private List<UISprite> listStars;   // 3 * 3 stars

        /// <summary>
        /// HandleAfterOpenView appends "1" to these names for an unlocked difficulty and "2" for a
        /// locked one.
        /// </summary>
        private string[] iconUrl = { "fb_putong", "fb_jingying", "fb_kunnan" };

        /// <summary>
        /// Refilled on each open by splitting a language string at the full-width comma. It is read
        /// by difficulty index, so it needs at least as many entries as need_lvl.
        /// </summary>
        private string[] names = new string[] { };

        // 每日副本的扫荡使用门票数量
        private const int SD_USE_NUM = 5;

        public override int panelID
        {
            get
            {
                return (int)id;
            }
        }

        protected override void Init()
        {
            labelTitle = FindInChild<UILabel>("title");
            labelTimes = FindInChild<UILabel>("times");

            lvlNormal = FindInChild<UILabel>("lvlNormal");
            lvlElite = FindInChild<UILabel>("lvlElite");
            lvlHard = FindInChild<UILabel>("lvlHard");

            // Adding in normal, elite, hard order makes index i line up with need_lvl[i] and with
            // the byte difficulty from GetDifficulty.
            listLabelLv = new List<UILabel>();
            listLabelLv.Add(lvlNormal);
            listLabelLv.Add(lvlElite);
            listLabelLv.Add(lvlHard);

            lvlNormalName = FindInChild<UILabel>("bgs/normal/Label");
            lvlEliteName = FindInChild<UILabel>("bgs/elite/Label");
            lvlHardName = FindInChild<UILabel>("bgs/hard/Label");

            listLabelNames = new List<UILabel>();
            listLabelNames.Add(lvlNormalName);
            listLabelNames.Add(lvlEliteName);
            listLabelNames.Add(lvlHardName);

            spNormal = this.FindInChild<UISprite>("spNormal");
            spElite = this.FindInChild<UISprite>("spElite");
            spHard = this.FindInChild<UISprite>("spHard");

            listIcon = new List<UISprite>();
            listIcon.Add(spNormal);
            listIcon.Add(spElite);
            listIcon.Add(spHard);

            btnFightNormal = FindInChild<Button>("btnFightNormal");
            btnFightNormal.onClick = o =>
            {
                onFight(DailyDungeonMode.Difficulty.Normal);
            };
            btnEntrustNormal = FindInChild<Button>("btnEntrustNormal");
            btnEntrustNormal.onClick = o =>
            {
                onEntrust(DailyDungeonMode.Difficulty.Normal);
            };

            // 扫荡按钮统一使用相同门票替代
            SetBtnGoodsIcon(btnEntrustNormal);

            btnFightElite = FindInChild<Button>("btnFightElite");
            btnFightElite.onClick = o =>
            {
                onFight(DailyDungeonMode.Difficulty.Elite);
            };
            btnEntrustElite = FindInChild<Button>("btnEntrustElite");
            btnEntrustElite.onClick = o =>
            {
                onEntrust(DailyDungeonMode.Difficulty.Elite);
            };
            SetBtnGoodsIcon(btnEntrustElite);

            btnFightHard = FindInChild<Button>("btnFightHard");
            btnFightHard.onClick = o =>
            {
                onFight(DailyDungeonMode.Difficulty.Hard);
            };
            btnEntrustHard = FindInChild<Button>("btnEntrustHard");
            btnEntrustHard.onClick = o =>
            {
                onEntrust(DailyDungeonMode.Difficulty.Hard);
            };
            SetBtnGoodsIcon(btnEntrustHard);

            FindInChild<Button>("btnClose").onClick = o =>
            {
                CloseView();
            };

            listBtnFight = new List<GameObject>();
            listBtnFight.Add(btnFightNormal.gameObject);
            listBtnFight.Add(btnFightElite.gameObject);
            listBtnFight.Add(btnFightHard.gameObject);

            listBtnEntrust = new List<GameObject>();
            listBtnEntrust.Add(btnEntrustNormal.gameObject);
            listBtnEntrust.Add(btnEntrustElite.gameObject);
            listBtnEntrust.Add(btnEntrustHard.gameObject);

            listStars = new List<UISprite>();
            string[] diff = new string[] { "starNormal", "starElite", "starHard" };
            // Finds nine stars at child paths "starNormal/0" through "starHard/2", in the order
            // the d * 3 + j indexing expects.
            for (int i = 0; i < diff.Length; ++i)
            {
                for (int j = 0; j < 3; ++j)
                {
                    listStars.Add(FindInChild<UISprite>(diff[i] + "/" + j));
                }
            }

            // 规则
            FindInChild<UIWidgetContainer>("rule").onClick = o =>
            {
                RulesView.instance.ShowWindow(panelID, null);
            };
            goodsnum = FindInChild<UILabel>("goodsnum");
            // Starts empty; only ids 136 and 137 write a ticket count into it.
            goodsnum.text = string.Empty;
        } // - End for `Init`

        #region - Handle -

        /// <summary>
        /// Info is requested again on every open. Stars and sweep buttons are reset first; they
        /// and the remaining times are filled once the reply raises event code 2.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            ChongZhi();

            // 取关卡名字描述 - Begin -
            if (id == 136u)
            {
                // The name list depends on id: 136 uses one language entry and every other id uses
                // the other.
                names = LanguageManager.GetWord("DailyDungeonEnterView_800").Split('，');
            }
            else
            {
                names = LanguageManager.GetWord("DailyDungeonEnterView_900").Split('，');
            }
            // 取关卡名字描述 - End -

            SysGuideLimitVo limitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(id);
            labelTitle.text = limitVo.name;

            SysDailyActivityDungeonVo dungeonVo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
            // Only map_id[0] is read. Its subtype becomes the type sent in the 8-51 request.
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(dungeonVo.map_id[0]);
            Singleton<DailyDungeonControl>.Instance.GetInfo((uint)mapVo.subtype);

            // 按玩家等级显示各难度关卡
            for (int i = 0; i < dungeonVo.need_lvl.Length; ++i)
            {
                // Each difficulty is locked when the player's level is below its need_lvl entry.
                // With need_lvl {20, 30, 40} and level 35, normal and elite unlock and hard locks.
                // A locked difficulty hides both buttons, shows the required level, uses the "2"
                // icon and hides its star row.
                if (MeVo.instance.Level < dungeonVo.need_lvl[i])
                {
                    listBtnFight[i].SetActive(false);
                    listBtnEntrust[i].SetActive(false);

                    NGUITools.SetActive(listLabelLv[i], true);
                    listLabelLv[i].text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_100"), dungeonVo.need_lvl[i]);

                    listIcon[i].spriteName = iconUrl[i] + "2";

                    // The parent of the first star in each row is the row's star group, such as
                    // "starNormal", so hiding it hides all three stars.
                    listStars[i * 3].gameObject.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    // The sweep button is left as ChongZhi set it, inactive. Only updateInfo turns
                    // it on, and only once the reply arrives.
                    listBtnFight[i].SetActive(true);

                    NGUITools.SetActive(listLabelLv[i], false);

                    listIcon[i].spriteName = iconUrl[i] + "1";

                    listStars[i * 3].gameObject.transform.parent.gameObject.SetActive(true);
                }

                listLabelNames[i].text = names[i];
            }

            //刷新当前门票数量
            if (id == 136u)
            {
                // The count comes from the bag and is kept current afterwards by
                // DataUpdatedGoodsNum.
                goodsnum.text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_600"), Singleton<GoodsMode>.Instance.getGoodsCountInBag(100063u));
            }
            else if (id == 137u)
            {
                goodsnum.text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_700"), Singleton<GoodsMode>.Instance.getGoodsCountInBag(100064u));
            }
        }

        // 全部重置为默认状态
        private void ChongZhi()
        {
            for (int j = 0; j < listStars.Count; ++j)
            {
                // star03 is the sprite updateInfo uses for stars above the grade, so every row
                // starts unearned.
                listStars[j].spriteName = "star03";
            }

            for (int i = 0; i < listBtnEntrust.Count; ++i)
            {
                listBtnEntrust[i].SetActive(false);
                // Every fight button goes back to its lone position and is enabled, matching the
                // hidden sweep buttons.
                listBtnFight[i].transform.localPosition = new Vector3(pos2[i], -155);
                listBtnFight[i].GetComponent<Button>().isEnabled=true;
            }
        }

        public override void RegisterUpdateHandler()
        {
            // These subscriptions are removed in CancelUpdateHandler, so updates reach the panel
            // only between the two calls.
            Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdatedGoodsNum;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdatedGoodsNum;
        }

        private void DataUpdatedGoodsNum(object sender, int code)
        {
            // Goods updates from other senders or with other codes are ignored.
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                if (id == 136u)
                {
                    goodsnum.text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_600"), Singleton<GoodsMode>.Instance.getGoodsCountInBag(100063u));
                }
                else if (id == 137u)
                {
                    goodsnum.text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_700"), Singleton<GoodsMode>.Instance.getGoodsCountInBag(100064u));
                }
            }
        }

        // 更新数据
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Only code 2 from DailyDungeonMode carries a DailyDungeonInfoVo. Other codes from the
            // same mode are ignored.
            if (sender == Singleton<DailyDungeonMode>.Instance && code == 2)
            {
                updateInfo(param as DailyDungeonInfoVo);
            }
        }

        private void updateInfo(DailyDungeonInfoVo vo)
        {
            labelTimes.text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_500"), vo.remain);

            for (int i = 0; i < vo.list.Count; ++i)
            {
                PCustomDataType.PDungeonDailyInfo info = vo.list[i];
                // GetDifficulty turns the entry's map id into the 0 to 2 index used for every list
                // below. Entry order in vo.list is separate from this index.
                byte difficulty = (byte)Singleton<DailyDungeonMode>.Instance.GetDifficulty(id, info.mapid);

                // A grade of 3 or more shows the sweep button and moves the fight button to its
                // pos slot. A lower grade hides the sweep button and uses pos2.
                if (info.grade >= 3)
                {
                    listBtnEntrust[difficulty].SetActive(true);
                    listBtnFight[difficulty].transform.localPosition = new Vector3(pos[difficulty], -155);
                }
                else
                {
                    listBtnEntrust[difficulty].SetActive(false);
                    listBtnFight[difficulty].transform.localPosition = new Vector3(pos2[difficulty], -155);
                }

                // The first entry is always enabled. A later entry is enabled only when the
                // previous entry in vo.list has a grade above 0. With grades {2, 0, 1}, entries 0
                // and 1 are enabled and entry 2 is disabled.
                if (i > 0)
                {
                    //提前打标志着前面的等一定为评价较高的关卡  只要前面关卡有评价  则显示打
                    if (vo.list[i - 1].grade > 0)
                    {
                        listBtnFight[difficulty].GetComponent<Button>().isEnabled = true;
                    }
                    else
                    {
                        listBtnFight[difficulty].GetComponent<Button>().isEnabled = false;
                    }
                }
                else
                {
                    listBtnFight[difficulty].GetComponent<Button>().isEnabled = true;                
                }

                for (int j = 0; j < 3; ++j)
                {
                    int index = difficulty * 3 + j;
                    // With grade 2, stars j = 0 and 1 get star07 and star 2 gets star03.
                    if (j < info.grade)
                    {
                        listStars[index].spriteName = "star07";
                    }
                    else
                    {
                        listStars[index].spriteName = "star03";
                    }
                }
            }

            // This loop runs after the per-entry loop, so its result is what remains on screen.
            // Index i is enabled when i <= vo.list.Count. With one entry, indexes 0 and 1 are
            // enabled and 2 is disabled.
            for (int i = 0; i < listBtnFight.Count; i++)
            {
                if (i <= vo.list.Count)
                {
                    listBtnFight[i].GetComponent<Button>().isEnabled = true;
                }
                else
                {
                    listBtnFight[i].GetComponent<Button>().isEnabled = false;
                }
            }
        }
        #endregion

        #region - Callback -
        // 挑战
        private void onFight(DailyDungeonMode.Difficulty type)
        {
            curFightType = type;
            SysDailyActivityDungeonVo dungeonVo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
            // When CheckShowQuitTips returns true, the method stops here. The lambda repeats the
            // level check, scene change and counter decrement. When it returns false, the same
            // steps run directly below.
            if (!ExperienceMode.CheckShowQuitTips(() =>
                {
                    if (dungeonVo.need_lvl[(byte)type] > MeVo.instance.Level)
                    {
                        MessageManager.Show(LanguageManager.GetWord("DailyDungeonEnterView_200"));
                        return;
                    }

                    Singleton<MapMode>.Instance.changeScene(Singleton<DailyDungeonMode>.Instance.GetMapId(id, curFightType));

                    // The locally kept remainGold is decremented only while positive, so it never
                    // drops below zero here.
                    if (Singleton<DailyDungeonMode>.Instance.remainGold > 0)
                    {
                        Singleton<DailyDungeonMode>.Instance.remainGold--;
                    }
                }))
            {
                return;
            }

            if (dungeonVo.need_lvl[(byte)type] > MeVo.instance.Level)
            {
                MessageManager.Show(LanguageManager.GetWord("DailyDungeonEnterView_200"));
                return;
            }

            Singleton<MapMode>.Instance.changeScene(Singleton<DailyDungeonMode>.Instance.GetMapId(id, curFightType));

            if (Singleton<DailyDungeonMode>.Instance.remainGold > 0)
            {
                Singleton<DailyDungeonMode>.Instance.remainGold--;
            }
        }

        // 扫荡
        private void onEntrust(DailyDungeonMode.Difficulty type)
        {
            curEntrustType = type;
            uint count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238u);
            // Below five tickets, an alert shows how many are missing. entrust is handed to the
            // alert, so the sweep can still be requested from it.
            if (count < SD_USE_NUM)
            {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("DailyDungeonEnterView_300") + (SD_USE_NUM - count) + LanguageManager.GetWord("DailyDungeonEnterView_400"), string.Empty, entrust, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
                return;
            }

            entrust();
        }
        #endregion

        private void entrust()
        {
            // The map id comes from id and the difficulty stored in curEntrustType.
            Singleton<CopyPointMode>.Instance.ApplyFastFight(Singleton<DailyDungeonMode>.Instance.GetMapId(id, curEntrustType), 1, false);
        }

        public void Open(uint panelId)
        {
            // id must be set before base.OpenView, because HandleAfterOpenView and panelID read
            // it.
            id = panelId;
            base.OpenView();
        }

        private void SetBtnGoodsIcon(Button btn)
        {
            UISprite uISprite = btn.FindInChild<UISprite>("icon");
            uISprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // The sprite name is the item id as text, looked up in the CommonIcon atlas.
            uISprite.spriteName = 100238u.ToString();
        }

        public override void OpenView()
        {
            // do nothing
        }
    }
}
