/*
 * Shows the three-difficulty entry panel for one daily dungeon, identified by the panel id passed
 * to Open. Init looks up every widget once and fills parallel lists that are indexed by difficulty
 * byte (Normal 0, Elite 1, Hard 2). HandleAfterOpenView then gates each difficulty by player level
 * against the dungeon table and asks DailyDungeonControl for progress. Progress events from
 * DailyDungeonMode reach updateInfo, which places the buttons and lights the stars. The fight
 * buttons change scene, and the entrust buttons request a fast fight after checking the stock of
 * item 100238.
 */
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.DungeonEnter
{
    class DailyDungeonEnterView : BaseView<DailyDungeonEnterView>
    {
        /// <summary>
        /// Shows the count of remaining entries; updateInfo fills it from
        /// DailyDungeonInfoVo.remain.
        /// </summary>
        private UILabel labelTimes;
        private UILabel labelTitle;

        private UILabel lvlNormal;
        private UILabel lvlElite;
        private UILabel lvlHard;

        private UILabel lvlNormalName;
        private UILabel lvlEliteName;
        private UILabel lvlHardName;

        private Button btnFightElite;
        private Button btnFightHard;
        private Button btnEntrustNormal;
        private Button btnEntrustElite;
        private Button btnEntrustHard;

        /// <summary>
        /// This is the only public button field; the others are reached only through listBtnFight
        /// and listBtnEntrust.
        /// </summary>
        public Button btnFightNormal;

        /// <summary>
        /// Set by Open before the base open runs, and used as the row key for the SysGuideLimitVo
        /// and SysDailyActivityDungeonVo tables.
        /// </summary>
        private uint id;

        /// <summary>
        /// Stored so that the quit-tips delegate in onFight reads the difficulty that was clicked.
        /// </summary>
        private DailyDungeonMode.Difficulty curFightType;
        /// <summary>
        /// Kept in a field because entrust takes no arguments when the confirm dialog calls it
        /// back.
        /// </summary>
        private DailyDungeonMode.Difficulty curEntrustType;

        private List<GameObject> listBtnFight;
        private List<GameObject> listBtnEntrust;

        private UISprite spNormal;
        private UISprite spElite;
        private UISprite spHard;
        private List<UISprite> listIcon;
        private List<UILabel> listLabelLv;
        private List<UILabel> listLabelNames;
        /// <summary>
        /// Holds nine sprites, three per difficulty, so star k of difficulty d sits at index d * 3
        /// + k.
        /// </summary>
        private List<UISprite> listStars;

        /// <summary>
        /// X positions for the fight buttons when the entrust button is shown beside them.
        /// </summary>
        private int[] pos = { -193, 59, 312 };
        /// <summary>
        /// Centred X positions for the fight buttons when the entrust button is hidden.
        /// </summary>
        private int[] pos2 = { -251, 0, 251 };

        private UILabel goodsnum;

        private string[] iconUrl = new string[] { "fb_putong", "fb_jingying", "fb_kunnan" };
        /// <summary>
        /// Stays empty until HandleAfterOpenView splits a localised word on the full-width comma;
        /// it needs at least one part per need_lvl entry.
        /// </summary>
        string[] names = new string[] { };

        /// <summary>
        /// The number of item 100238 needed before entrust runs without a confirm dialog.
        /// </summary>
        private const int SD_USE_NUM = 5;

        public DailyDungeonEnterView()
        {
        }

        /// <summary>
        /// Returns id, so each dungeon opened through this view reports its own panel id.
        /// </summary>
        public override int panelID
        {
            get { return (int)id; }
        }

        /// <summary>
        /// All lists are filled in Normal, Elite, Hard order so their indices match the Difficulty
        /// byte values.
        /// </summary>
        protected override void Init()
        {
            labelTitle = FindInChild<UILabel>("title");
            labelTimes = FindInChild<UILabel>("times");

            lvlNormal = FindInChild<UILabel>("lvlNormal");
            lvlElite = FindInChild<UILabel>("lvlElite");
            lvlHard = FindInChild<UILabel>("lvlHard");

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

            spNormal = FindInChild<UISprite>("spNormal");
            spElite = FindInChild<UISprite>("spElite");
            spHard = FindInChild<UISprite>("spHard");
            listIcon = new List<UISprite>();
            listIcon.Add(spNormal);
            listIcon.Add(spElite);
            listIcon.Add(spHard);

       

            btnFightNormal = FindInChild<Button>("btnFightNormal");
            // Each fight button passes a fixed difficulty, so onFight never has to work out which
            // button was pressed.
            btnFightNormal.onClick = delegate(GameObject o)
            {
                this.onFight(DailyDungeonMode.Difficulty.Normal);
            };

            btnEntrustNormal = FindInChild<Button>("btnEntrustNormal");
            btnEntrustNormal.onClick = delegate(GameObject o)
            {
                this.onEntrust(DailyDungeonMode.Difficulty.Normal);
            };
            // Gives the entrust button the icon of the same item that onEntrust counts.
            SetBtnGoodsIcon(btnEntrustNormal);
            

            btnFightElite = FindInChild<Button>("btnFightElite");
            btnFightElite.onClick = delegate(GameObject o)
            {
                this.onFight(DailyDungeonMode.Difficulty.Elite);
            };
           

            btnEntrustElite = FindInChild<Button>("btnEntrustElite");
            btnEntrustElite.onClick = delegate(GameObject o)
            {
                this.onEntrust(DailyDungeonMode.Difficulty.Elite);
            };

            SetBtnGoodsIcon(btnEntrustElite);

            btnFightHard = FindInChild<Button>("btnFightHard");
            btnFightHard.onClick = delegate(GameObject o)
            {
                this.onFight(DailyDungeonMode.Difficulty.Hard);
            };
          

            btnEntrustHard = FindInChild<Button>("btnEntrustHard");
            btnEntrustHard.onClick = delegate(GameObject o)
            {
                this.onEntrust(DailyDungeonMode.Difficulty.Hard);
            };
            SetBtnGoodsIcon(btnEntrustHard);

            FindInChild<Button>("btnClose").onClick = delegate(GameObject o)
            {
                this.CloseView();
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
            string[] tempStarNames = { "starNormal", "starElite", "starHard" };
            // Star children are looked up by the paths starNormal/0 to starHard/2, three per
            // group.
            for (int i = 0; i < tempStarNames.Length; i++)
            {
                for (int k = 0; k < 3; k++)
                {
                    listStars.Add(FindInChild<UISprite>(tempStarNames[i] + "/" + k));
                }
            }

            FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject g)
            {
                global::com.game.Public.Rules.RulesView.instance.ShowWindow((int)this.id, null);
            };

            goodsnum = FindInChild<UILabel>("goodsnum");
            // Cleared here so that dungeons other than 136 and 137 show no goods count.
            goodsnum.text = string.Empty;
     
        }

        /// <summary>
        /// For each difficulty whose need_lvl is above the player level, this hides both buttons
        /// and the stars and shows the level text with the locked icon (suffix 2). Otherwise it
        /// shows only the fight button with the open icon (suffix 1). For example, with need_lvl
        /// {20, 30, 40} at level 25, Normal opens while Elite and Hard stay locked. The entrust
        /// button is only hidden here, never shown; updateInfo decides that.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (id == PanelConst.NORMAL_EXTP)//经验本，启用开启方式不能修改
            {
                names = LanguageManager.GetWord("DailyDungeonEnterView_800").Split('，');
            }
            else
            {
                names = LanguageManager.GetWord("DailyDungeonEnterView_900").Split('，');
            }

            var vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(id);
            labelTitle.text = vo.name;

            // The subtype of the dungeon's first map is the key passed to
            // DailyDungeonControl.GetInfo.
            SysDailyActivityDungeonVo dungeonVo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(dungeonVo.map_id[0]);

            Singleton<DailyDungeonControl>.Instance.GetInfo((uint)mapVo.subtype);

            for (int i = 0; i < dungeonVo.need_lvl.Length; i++)
            {
                if (MeVo.instance.Level < dungeonVo.need_lvl[i])
                {
                    listBtnFight[i].SetActive(false);
                    listBtnEntrust[i].SetActive(false);

                    NGUITools.SetActive(listLabelLv[i], true);
                    listLabelLv[i].text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_100"), dungeonVo.need_lvl[i]);

                    listIcon[i].spriteName = iconUrl[i] + "2";

                    // The parent of the first star in each group holds all three stars, so one
                    // call toggles the whole group.
                    listStars[i * 3].gameObject.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    listBtnFight[i].SetActive(true);

                    NGUITools.SetActive(listLabelLv[i], false);

                    listIcon[i].spriteName = iconUrl[i] + "1";

                    listStars[i * 3].gameObject.transform.parent.gameObject.SetActive(true);
                }
                // Indexing names by i assumes the split word has as many parts as need_lvl has
                // entries.
                listLabelNames[i].text = names[i];
            }
            // Only ids 136 and 137 show a bag count, of items 100063 and 100064 respectively.
            if (id == 136U)//经验本，启用开启方式不能修改
            {
                goodsnum.text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_600"),
                Singleton<GoodsMode>.Instance.getGoodsCountInBag(100063));
            }
            else if (id == 137U)
            {
                goodsnum.text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_700"),
                Singleton<GoodsMode>.Instance.getGoodsCountInBag(100064));
            }
  
        }

        /// <summary>
        /// Puts every difficulty back to its base state: all stars dim, entrust hidden, fight
        /// buttons centred on pos2 and enabled.
        /// </summary>
        private void ChongZhi()
        {
            for (int i = 0; i < listStars.Count; i++)
            {
                listStars[i].spriteName = "star03";
            }

            for (int i = 0; i < listBtnEntrust.Count; i++)
            {
                listBtnEntrust[i].SetActive(false);
                listBtnFight[i].transform.localPosition = new Vector3(pos2[i], -155f);
                listBtnFight[i].GetComponent<Button>().isEnabled = true;
            }
        }

        /// <summary>
        /// Must be paired with CancelUpdateHandler, since both singletons keep the delegate after
        /// the view closes.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam += this.DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated += this.DataUpdatedGoodsNum;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam -= this.DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated -= this.DataUpdatedGoodsNum;
        }

        /// <summary>
        /// Runs only for the UPDATE_GOODS code from GoodsMode, and repeats the count text of
        /// HandleAfterOpenView so it stays current while the panel is open.
        /// </summary>
        private void DataUpdatedGoodsNum(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                if (id == 136U)//经验本，启用开启方式不能修改
                {
                    goodsnum.text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_600"),
                    Singleton<GoodsMode>.Instance.getGoodsCountInBag(100063));
                }
                else if (id == 137U)
                {
                    goodsnum.text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_700"),
                    Singleton<GoodsMode>.Instance.getGoodsCountInBag(100064));
                }
                
            }
        }
        /// <summary>
        /// Only UPDATE_INFO is handled; other codes from DailyDungeonMode, such as UPDATE_PROCESS,
        /// are ignored here.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<DailyDungeonMode>.Instance)
            {
                if (code == DailyDungeonMode.UPDATE_INFO)
                {
                    updateInfo(param as DailyDungeonInfoVo);
                }
            }
        }

        /// <summary>
        /// Each list entry is mapped to its difficulty through its mapid, not by its position in
        /// the list, so the entries may arrive in any order. A grade of 3 or more shows the entrust
        /// button and moves the fight button to pos; a lower grade hides entrust and centres the
        /// button on pos2. For example, an Elite entry with grade 2 hides entrust, puts the fight
        /// button at x 0, and lights stars 3 and 4 while star 5 stays dim.
        /// </summary>
        private void updateInfo(DailyDungeonInfoVo vo)
        {
            labelTimes.text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_500"), vo.remain);
            for (int i = 0; i < vo.list.Count; i++)
            {
                PCustomDataType.PDungeonDailyInfo o = vo.list[i];
                // An unknown mapid falls back to Normal in GetDifficulty, so it would overwrite
                // the Normal row.
                byte diff = (byte)Singleton<DailyDungeonMode>.Instance.GetDifficulty(this.id, o.mapid);
                if (o.grade >= 3)
                {
                    listBtnEntrust[diff].SetActive(true);
                    listBtnFight[diff].transform.localPosition = new Vector3(pos[diff], -155f);
                }
                else
                {
                    listBtnEntrust[diff].SetActive(false);
                    listBtnFight[diff].transform.localPosition = new Vector3(pos2[diff], -155f);
                }

                // After the first entry, a difficulty is enabled only when the entry before it in
                // the list has a grade above zero.
                if (i > 0)
                {
                    if (vo.list[i - 1].grade > 0)
                    {
                        listBtnFight[diff].GetComponent<Button>().isEnabled = true;
                    }
                    else
                    {
                        listBtnFight[diff].GetComponent<Button>().isEnabled = false;
                    }
                }
                else
                {
                    listBtnFight[diff].GetComponent<Button>().isEnabled = true;
                }

                // Stars with an index below the grade use star07 (lit); the rest use star03, which
                // matches the reset state in ChongZhi.
                for (int k = 0; k < 3; k++)
                {
                    int index = diff * 3 + k;
                    if (k < o.grade)
                    {
                        listStars[index].spriteName = "star07";
                    }
                    else
                    {
                        listStars[index].spriteName = "star03";
                    }
                }
            }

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

        /// <summary>
        /// When CheckShowQuitTips returns true, the method returns at once and the level check and
        /// scene change are left to the delegate passed to it. Otherwise the same steps run inline.
        /// Both paths recheck need_lvl, because a hidden button is not the only way to reach this
        /// method. remainExp is decremented only while it is above zero, so the uint never wraps.
        /// </summary>
        private void onFight(DailyDungeonMode.Difficulty type)
        {
            curFightType = type;
            SysDailyActivityDungeonVo dungeonVo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
            if (ExperienceMode.CheckShowQuitTips(delegate()
            {
                if (dungeonVo.need_lvl[(byte)type] > MeVo.instance.Level)
                {
                    global::com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("DailyDungeonEnterView_200"), global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
                    return;
                }
                // The map id comes from curFightType rather than from type, so it reflects the
                // field at the moment the delegate runs.
                Singleton<MapMode>.Instance.changeScene(Singleton<DailyDungeonMode>.Instance.GetMapId(this.id, this.curFightType), false, 5f, 1.8f, 0, null, false, false, true);
                if (Singleton<DailyDungeonMode>.Instance.remainExp > 0)
                {
                    Singleton<DailyDungeonMode>.Instance.remainExp--;
                }
            })){ return; }
            if (dungeonVo.need_lvl[(byte)type] > MeVo.instance.Level)
            {
                global::com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("DailyDungeonEnterView_200"), global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
                return;
            }
            Singleton<MapMode>.Instance.changeScene(Singleton<DailyDungeonMode>.Instance.GetMapId(id, curFightType), false, 5f, 1.8f, 0, null, false, false, true);
            if (Singleton<DailyDungeonMode>.Instance.remainExp > 0)
            {
                Singleton<DailyDungeonMode>.Instance.remainExp--;
            }
        }

        /// <summary>
        /// When fewer than SD_USE_NUM items are held, the alert shows the shortfall, for example 3
        /// held gives 5 - 3 = 2, and entrust runs only if the player confirms. Because d is below 5
        /// in that branch, the subtraction cannot wrap.
        /// </summary>
        private void onEntrust(DailyDungeonMode.Difficulty type)
        {
            curEntrustType = type;
            uint d = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238);
            if (d < SD_USE_NUM)
            {
                global::com.game.Public.Confirm.ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("DailyDungeonEnterView_300") + (SD_USE_NUM - d) + LanguageManager.GetWord("DailyDungeonEnterView_400"), string.Empty,
                              new global::com.game.Public.Confirm.ClickCallback(entrust), LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));

            }
            else
            {
                entrust();
            }
        }
        private void entrust()
        {
            // Asks for one fast fight on the map picked by curEntrustType.
            Singleton<Com.Game.Module.Copy.CopyPointMode>.Instance.ApplyFastFight(Singleton<DailyDungeonMode>.Instance.GetMapId(this.id, this.curEntrustType), 1, false);
        }
        /// <summary>
        /// This is the entry point: id must be set before the base open, because
        /// HandleAfterOpenView and panelID read it.
        /// </summary>
        public void Open(uint panelId)
        {
            id = panelId;
            base.OpenView();
        }

        void SetBtnGoodsIcon(Button btn)
        {
            UISprite icon = btn.FindInChild<UISprite>("icon");
            icon.atlas = Com.Game.Module.Manager.AtlasManager.Instance.GetAtlas("CommonIcon");
            icon.spriteName = ((uint)100238).ToString();
        }

        /// <summary>
        /// Left empty so that an open without a panel id does nothing; callers go through Open.
        /// </summary>
        public override void OpenView()
        {
        }

    }
}
