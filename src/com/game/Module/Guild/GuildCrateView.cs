/*
 * Builds the guild creation screen: a name input, the ipt_menxun input with a length counter, a
 * creation cost readout and a badge editor made of four toggle grids. The four grids cover flag
 * shape, flag color, icon and icon color. Opening clears the four choices, then binds eight color
 * toggles per color grid and turns the first one on. Picking a color rebuilds the matching
 * ten-entry shape list tinted in that color, and every choice calls UpdateFlag, which redraws the
 * preview once all four parts are set. The create button checks the name's length and ChatView's
 * name filter before passing the name, the packed badge code and the ipt_menxun text to GuildMode.
 * The cost readout refreshes whenever GuildMode reports a guild count change.
 */
using com.game.module.test;
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.Chat;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using PCustomDataType;
using com.game.vo;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.start;
using System.Collections.Generic;
namespace Com.Game.Module.Guild
{
    /// <summary>
    /// 创建公会界面
    /// </summary>
    public class GuildCrateView : BaseView<GuildCrateView>
    {
        private Button btnCreateGuild;
        private UIInput inpGuildName;
        private UISprite CostIcon;
        private UILabel CostValue;
        private UILabel labName;
        private UILabel labCount;
        private UIInput ipt_menxun;
        private UISprite sp_flag;
        private UIGrid gri_flag;
        private UIGrid gri_icon;
        private UIGrid gri_flagColor;
        private UIGrid gri_iconColor;

        /// <summary>
        /// Badge choices, each 1-based. A value of 0 means not chosen yet and stops UpdateFlag from
        /// drawing.
        /// </summary>
        private uint curFlag;
        private uint curIcon;
        private uint curFlagColor;
        private uint curIconColor;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool IsHideMainView
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        protected override void Init()
        {            
            FindInChild<Button>("btn_close").onClick = delegate(GameObject o) { CloseView(); };
            inpGuildName = FindInChild<UIInput>("inp_zongpaimingcheng");
            btnCreateGuild = FindInChild<Button>("btn_create");
            btnCreateGuild.onClick = CreateGuildClick;
            CostIcon = FindInChild<UISprite>("tili/icon");
            CostValue = FindInChild<UILabel>("tili/value");
            ipt_menxun = FindInChild<UIInput>("inp_menxun");
            // Refreshes the length counter on every edit of the input.
            ipt_menxun.onChange.Add(new EventDelegate(OnInputChange));
            gri_flag = FindInChild<UIGrid>("tog_flag");
            gri_icon = FindInChild<UIGrid>("tog_icon");
            gri_flagColor = FindInChild<UIGrid>("tog_flagColor");
            gri_iconColor = FindInChild<UIGrid>("tog_iconColor");
            sp_flag = FindInChild<UISprite>("flag");
            labName = FindInChild<UILabel>("diban/name_bg/presidentname");
            labCount = FindInChild<UILabel>("count");
        }

        void OnInputChange()
        {
            // Shows the typed length against the input's character limit; for example, 5
            // characters with a limit of 20 gives 5/20.
            labCount.text = ipt_menxun.value.Length.ToString() + "/" + ipt_menxun.characterLimit;
        }

        // 刷新旗帜颜色
        private void UpdateFlagColor()
        {
            // Takes eight cells from the color grid. Each color number is the cell index plus one,
            // which picks sprites yanse1 through yanse8.
            List<GameObject> goList = VoUtils.GetGameObjList(gri_flagColor, 8);
            for (int i = 0; i < goList.Count; i++)
			{
                // A fresh local on each pass, so each toggle handler captures its own color rather
                // than a shared loop variable.
                uint color = (uint)i + 1;
                GameObject go = goList[i];
                go.FindInChild<UIToggle>(null).onStateChange = delegate(bool b)
                    {
                        if(b)
                        {
                            // Choosing a color stores it, retints the flag shape list in that
                            // color and redraws the preview.
                            curFlagColor = color;
                            UpdateFlagList(color);
                            UpdateFlag();
                        }
                    };
                go.FindInChild<UISprite>(null).spriteName = "yanse" + color;
			}
            // Selects color 1 as the default choice.
            goList[0].FindInChild<UIToggle>(null).ForceSetValueTrue();
        }

        // 刷新图案颜色
        private void UpdateIconColor()
        {
            List<GameObject> goList = VoUtils.GetGameObjList(gri_iconColor, 8);
            for (int i = 0; i < goList.Count; i++)
            {
                uint color = (uint)i + 1;
                GameObject go = goList[i];
                go.FindInChild<UIToggle>(null).onStateChange = delegate(bool b)
                {
                    if (b)
                    {
                        curIconColor = color;
                        UpdateIconList(color);
                        UpdateFlag();
                    }
                };
                go.FindInChild<UISprite>(null).spriteName = "yanse" + color;
            }
            goList[0].FindInChild<UIToggle>(null).ForceSetValueTrue();
        }

        // 刷新旗帜列表
        private void UpdateFlagList(uint color)
        {
            // Ten shape cells use sprites jz_qz1 through jz_qz10, each tinted with colors[color -
            // 1]. Color is 1-based, so color 1 maps to the first entry.
            List<GameObject> goList = VoUtils.GetGameObjList(gri_flag, 10);
            for (int i = 0; i < goList.Count; i++)
            {
                // A per-pass copy, so each handler keeps its own shape number.
                uint flag = (uint)i + 1;
                GameObject go = goList[i];
                go.FindInChild<UIToggle>(null).onStateChange = delegate(bool b)
                    {
                        if (b)
                        {
                            curFlag = flag;
                            UpdateFlag();
                        }
                    };
                UISprite sp = go.FindInChild<UISprite>(null);
                sp.spriteName = "jz_qz" + flag;
                sp.color = Singleton<GuildMode>.Instance.colors[color - 1];
            }
            // A default shape is picked only while none is chosen. Later color changes retint the
            // list but keep the current shape.
            if (curFlag == 0)
            {
                goList[0].FindInChild<UIToggle>(null).ForceSetValueTrue();
            }
        }

        // 刷新图案列表
        private void UpdateIconList(uint color)
        {
            List<GameObject> goList = VoUtils.GetGameObjList(gri_icon, 10);
            for (int i = 0; i < goList.Count; i++)
            {
                uint flag = (uint)i + 1;
                GameObject go = goList[i];
                go.FindInChild<UIToggle>(null).onStateChange = delegate(bool b)
                    {
                        if (b)
                        {
                            curIcon = flag;
                            UpdateFlag();
                        }
                    };
                UISprite sp = go.FindInChild<UISprite>(null);
                sp.spriteName = "jz_hw" + flag;
                sp.color = Singleton<GuildMode>.Instance.colors[color - 1];
            }
            // As with the flag list, a default icon is picked only while none is chosen; a color
            // change keeps the current icon.
            if (curIcon == 0)
            {
                goList[0].FindInChild<UIToggle>(null).ForceSetValueTrue();
            }
        }
        
        // 显示旗帜
        private void UpdateFlag()
        {
            // Draws nothing until every part of the badge has a non-zero choice.
            if(curIcon == 0 || curFlagColor == 0 || curIconColor == 0 || curFlag == 0)
            {
                return;
            }
            // Packs the badge into one number, two decimal digits per part. Flag 3, flag color 2,
            // icon 7 and icon color 5 give 3*1000000 + 2*10000 + 7*100 + 5 = 3020705. Each part
            // must stay below 100 for the fields to stay apart.
            Singleton<GuildMode>.Instance.SetFlag(sp_flag, curFlag * 1000000 + curFlagColor * 10000 + curIcon * 100 + curIconColor);
        }

        protected override  void  HandleAfterOpenView()
        {
            // Clearing the choices lets the shape and icon lists pick their first entries again.
            // Because isDestroy is false, the previous opening's values would otherwise remain.
            curFlag = 0;
            curFlagColor = 0;
            curIcon = 0;
            curIconColor = 0;
            labName.text = MeVo.instance.Name;
            UpdateCostInfo();
            UpdateFlagColor();
            UpdateIconColor();
        }

        private void CreateGuildClick(GameObject go)
        {
            // Takes the label text with surrounding whitespace trimmed and counts its length in C#
            // chars.
            string guildName = inpGuildName.label.text.Trim();
            int nameLength = guildName.Length;
            // Both limits are inclusive: 3 to 15 characters when GameConst.IsEnglishVer is true, 2
            // to 7 otherwise.
            int minLegth = GameConst.IsEnglishVer() ? 3 : 2;
            int maxLegth = GameConst.IsEnglishVer() ? 15 : 7;
            //名字长度不合适需要重新输入
            if (nameLength < minLegth || nameLength > maxLegth)
            {
                MessageManager.Show(LanguageManager.GetWord("Guild.NameLengthInvalid"));
                return;
            }
            //名字中含有敏感词汇需要重新输入
            if (Singleton<ChatView>.Instance.ContainsFilterName(guildName))
            {
                MessageManager.Show(LanguageManager.GetWord("GuildView_1000"));
                // A filtered name is cleared so the player must type a new one, and no request is
                // sent.
                inpGuildName.label.text = string.Empty;
            }
            else
            {
                CreateGuild();
            }
        }

        private void CreateGuild()
        {
            // Rebuilds the same packed badge code as UpdateFlag. The ipt_menxun value is passed as
            // it stands, without trimming.
            Singleton<GuildMode>.Instance.CreateGuild(inpGuildName.label.text.Trim(), curFlag * 1000000 + curFlagColor * 10000 + curIcon * 100 + curIconColor, ipt_menxun.value);
        }

        private void UpdateCostInfo()
        {
            // Price row 3100 holds a diam array indexed by GuildCount. The index is clamped to the
            // last entry: with three entries and GuildCount 5, diam[2] is used, and GuildCount 1
            // uses diam[1].
            SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(3100u);
            uint cost = Singleton<GuildMode>.Instance.GuildCount > vo.diam.Length - 1 ? vo.diam[vo.diam.Length - 1] : vo.diam[Singleton<GuildMode>.Instance.GuildCount];
            // A zero price hides the currency icon and shows fixed text in place of an amount.
            if(cost == 0)
            {
                CostIcon.SetActive(false);
                CostValue.text = "免费";
            }
            else
            {
                // vo.money selects which currency icon appears next to the cost.
                CostIcon.SetItemIcon(VoUtils.GetMoneyIcon((uint)vo.money));
                CostIcon.SetActive(true);
                CostValue.text = cost.ToString();
            }
        }

        private void UpdateGuildChangedCreateCostInfoHandle(object sender, int type)
        {
            // Only the guild count update matters here, because it changes which diam entry
            // applies.
            if (Singleton<GuildMode>.Instance.UPDATE_GUILD_COUNT == type)
            {
                UpdateCostInfo();
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += UpdateGuildChangedCreateCostInfoHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateGuildChangedCreateCostInfoHandle;
        }
    }
}
