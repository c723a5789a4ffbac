/*
 * Shows a panel telling the player a higher level is needed, with a list of guide entries they can
 * go to instead. ShowPanel stores the required level and then opens the view, and Init builds the
 * message from that level. After opening, the entries are read from guide product record 900000.
 * They are sorted by star rating, with entries that are not yet open or are used up pushed to the
 * bottom. One row per entry is cloned from a hidden template into the grid, and each row's button
 * closes the panel and opens the matching experience item.
 */
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using Assets.Scripts.com.game.module.Role.Goods;
using System.Collections.Generic;
using com.game.module.Experience;
using com.game.consts;
using com.game.utils;
using com.game.vo;


namespace com.game.module.Task
{
    public class NeedLevelUpPanel : BaseView<NeedLevelUpPanel>
    {
        private UILabel msg;
        private UIGrid grid;
        private GameObject itemTemp;
        public Button guideBtn;

        /// <summary>
        /// Holds the product record read by the latest GetGoodsData call.
        /// </summary>
        private SysGuideProduct voGuideList;

        private int needLv;
        private List<GuideSourceItemVO> List = new List<GuideSourceItemVO>();

        public override string url
        {
            get
            {

                return "UI/LevelUp/NeedLevelUpPanel.assetbundle";
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {

            FindInChild<Button>("btn_close").onClick = (GameObject e) =>
            {
                CloseView();
            };
            grid = FindInChild<UIGrid>("main/grid");
            itemTemp = FindChild("main/grid/item");
            // The template stays hidden; ShowThisView clones it and activates each copy.
            itemTemp.SetActive(false);

            UILabel msg = FindInChild<UILabel>("msg");

            // A level of 1000 or more shows a fixed message made of two localized words, the
            // second in green. A lower level shows the number followed by 级.
            if (needLv >= 1000)
            {
                msg.text = LanguageManager.GetWord("NeedLevelUpPanel_200") + ColorConst.GreenText(LanguageManager.GetWord("NeedLevelUpPanel_300")) + "：";

            }
            else msg.text = "[ff0000]" + needLv + "级" + LanguageManager.GetWord("NeedLevelUpPanel_100") ;
        }

        protected override void HandleAfterOpenView()
        {
            // The list is rebuilt each time the view opens, replacing the previous contents.
            List = GetGoodsData(900000);
            List.Sort(SortList);
            ShowThisView();
            grid.Reposition();
            base.HandleAfterOpenView();
        }

        private int SortList(GuideSourceItemVO a, GuideSourceItemVO b)
        {
            // Sorts in descending order, so a higher GetNum score comes first.
            return GetNum(b) - GetNum(a);
        }
        private int GetNum(GuideSourceItemVO a)
        {
            SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(a.id);
            SysDailyActivityVo SysActiveLimit = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(a.id);
            int max = 0;
            if (SysActiveLimit != null)
            {
                max = SysActiveLimit.limit;
            }
            else
                max = 99;
            // The score is the star count, minus 100 when CheckIsEnd is true. For example, a
            // 4-star entry that is used up scores -96 and sorts below an open 1-star entry, which
            // scores 1.
            return a.star + (CheckIsEnd(vo.lvl, vo.ID) ? -100 : 0);
        }

        /// <summary>
         /// 获取物品数据
         /// </summary>
         /// <param name="type"></param>
         /// <returns></returns>
        public List<GuideSourceItemVO> GetGoodsData(uint type)
        {
            List<GuideSourceItemVO> metaInfoVOList = new List<GuideSourceItemVO>();
            voGuideList = BaseDataMgr.instance.GetDataById<SysGuideProduct>(type);
            // If the record is missing, an empty list is returned and no rows are built.
            if (voGuideList != null)
            {
                string metas = voGuideList.guide_to;
                int[][] source = StringUtils.GetArrayStringToInt2(metas);

                for (int i = 0; i < source.Length; i++)
                {
                    // Each parsed row passes its first two values to the constructor. A third and
                    // fourth value, if present, go to parm1 and parm2.
                    GuideSourceItemVO vo = new GuideSourceItemVO(source[i][0], source[i][1]);
                    if (source[i].Length > 2)
                        vo.parm1 = source[i][2];
                    if (source[i].Length > 3)
                        vo.parm2 = source[i][3];
                    metaInfoVOList.Add(vo);
                }
            }
            return metaInfoVOList;
        }

        private void ShowThisView()
        {
            GameObject go;
            bool first = true;
            for (int i = 0; i < List.Count; i++)
            {
                // Every id needs a SysGuideLimitVo record, because vo is read for the name, icon
                // and level without a null check.
                SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(List[i].id);
                SysDailyActivityVo SysActiveLimit = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(List[i].id);

                go = NGUITools.AddChild(grid.gameObject, itemTemp);
                go.SetActive(true);

                // Five star sprites are shown per row, and stars up to the entry's star count are
                // lit.
                for (int starIndex = 1; starIndex <= 5; starIndex++)
                {
                    NGUITools.FindInChild<UISprite>(go, "stars/" + starIndex).spriteName = starIndex <= List[i].star ? "star_1" : "star_3";
                }
                UISprite icon = NGUITools.FindInChild<UISprite>(go, "itemIcon/icon");
                if (string.IsNullOrEmpty(vo.show_icon))
                {
                    icon.gameObject.SetActive_EX(false);
                }
                else
                {
                    icon.SetCommon(vo.show_icon);
                    icon.gameObject.SetActive_EX(true);
                }
                UILabel name = NGUITools.FindInChild<UILabel>(go, "name");
                name.text = vo.name;
                UILabel lvl = NGUITools.FindInChild<UILabel>(go, "lvl");
                lvl.text = vo.lvl + "级";
                Button goBTn = NGUITools.FindInChild<Button>(go, "btn_go");

                // isEnd is true when the entry is open: the level is reached and the count is
                // below the total. The button is disabled with 前往 while the level is too low,
                // disabled with 已完成 when the entry is used up, and enabled otherwise.
                bool isEnd = !CheckIsEnd(vo.lvl, vo.ID);
                if (MeVo.instance.Level < vo.lvl)
                {
                    goBTn.isEnabled = false;
                    goBTn.label.text = "前往";
                }
                else if (!isEnd)
                {
                    goBTn.isEnabled = false;
                    goBTn.label.text = "已完成";
                }
                else
                {
                    goBTn.isEnabled = true;
                    goBTn.label.text = "前往";
                }

                // Only the first open entry in sorted order gets the highlight effect. It is also
                // made the first sibling before grid.Reposition runs.
                if (first && isEnd)
                {
                    first = false;
                    NGUITools.FindInChild<UISpriteAnimation>(go, "go_eff").markPerfect = false;
                    NGUITools.FindChild(go, "go_eff").gameObject.SetActive_EX(true);
                    go.transform.SetAsFirstSibling();
                }
                else
                {
                    NGUITools.FindInChild<UISpriteAnimation>(go, "go_eff").markPerfect = false;
                    NGUITools.FindChild(go, "go_eff").gameObject.SetActive_EX(false);
                }

                // The id is copied into a local variable so that each click handler captures its
                // own entry rather than the shared loop index.
                int guide = (int)List[i].id;
                goBTn.onClick = (GameObject e) =>
                {
                    CloseView();
                    ViewManager.CheckOpenStateTaskImmediately();
                    Experience.ExperienceMode.Instance.OpenExperieItem(guide);
                };
                // For panel 12, guideBtn is overwritten on each pass, so it ends as the last row's
                // button.
                if (base.panelID == 12)
                {
                    guideBtn = goBTn;
                }
            }
        }

        public void ShowPanel(int needLv)
        {
            // needLv must be set before OpenView, because Init reads it to build the message.
            this.needLv = needLv;
            OpenView();
        }

        /// <summary>
        /// Returns true when the player is below lvl, or when the Infos entry for the id has count
        /// at least totalTimes; count 3 with total 3 gives true. Without an Infos entry, a player
        /// at or above lvl gets false.
        /// </summary>
        private static bool CheckIsEnd(int lvl, int id)
        {
            if (MeVo.instance.Level < lvl)
            {
                return true;
            }
            if (Experience.ExperienceMode.Instance.Infos.ContainsKey((uint)id))
            {
                PCustomDataType.PLiveness data = Experience.ExperienceMode.Instance.Infos[(uint)id];
                int crentCount = data.count;
                int value = data.value;
                int totalTimes = data.totalTimes;
                if (crentCount >= totalTimes)
                {
                    return true;
                }
            }

            return false;
        }


    }
}
