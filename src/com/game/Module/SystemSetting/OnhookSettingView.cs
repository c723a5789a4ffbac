/*
 * Builds the auto-play settings panel. Init finds every slider, toggle, popup and label by its
 * path, then InitValue copies current values from the SystemSettingMode singleton into them and
 * only then attaches handlers, so the initial fill writes nothing back. Each handler writes the
 * user's choice straight into that singleton; the auto-buy and auto-destroy handlers first check
 * the player's vip level and force the choice back to false below a threshold. The auto-destroy
 * stage can be set from a grid of grade rows or from a popup list. The time label refreshes when
 * the singleton raises dataUpdated with code 11.
 */
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using Com.Game.Module.Role;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.SystemSetting
{
    /// <summary>
    /// 挂机设置
    /// </summary>
    public class OnhookSettingView : BaseView<OnhookSettingView>
    {
        /// <summary>
        /// Widget references are filled once in Init from fixed child paths; every handler below
        /// reads or writes them, so they are only valid after Init has run.
        /// </summary>
        UISlider sli_HP;
        UISlider sli_MP;
        UILabel lab_Item1HP;
        UILabel lab_Item1MP;
        UILabel lab_grade;
        UIToggle tog_autoBuyHp;
        UIToggle tog_autoBuyMp;
        UIToggle tog_autoPickWhite;
        UIToggle tog_autoPickBlue;
        UIToggle tog_autoPickGold;
        UIToggle tog_autoPickEat;
        UIToggle tog_autoPick;
        UIToggle tog_autoPickOther;
        UIToggle tog_autoDestroyWhite;
        UIToggle tog_autoDestroyGreen;
        UIToggle tog_autoDestroyBlue;
        UIToggle tog_autoDestroyPurple;
        UIToggle tog_autoDestroyOrangeS;
        UIToggle tog_autoDestroyOrangeSS;
        UIToggle tog_autoRevive;
        UIToggle tog_autoAccept;
        UIToggle tog_autoDecline;
        UIToggle tog_autoConfirm;
        UIToggle tog_automaticallyAI;
        Button btn_addTime;
        UIWidgetContainer btn_grade;
        UILabel lab_time;
        UISprite arrow;
        UIScrollView scrollView;
        UIGrid grid;
        GameObject grade;
        UIPopupList pop_autoRecycle;
        public override bool IsLazyUI
        {
            get { return true; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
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
            // The HP and MP sliders are looked up first because the two percentage labels are
            // searched for inside each slider's own GameObject.
            sli_HP = FindInChild<UISlider>("list/sv/grids/item1/sliderhp");
            sli_MP = FindInChild<UISlider>("list/sv/grids/item1/slidermp");
            lab_Item1HP = NGUITools.FindInChild<UILabel>(sli_HP.gameObject, "lab_name");
            lab_Item1MP = NGUITools.FindInChild<UILabel>(sli_MP.gameObject, "lab_name");

            tog_autoBuyHp = FindInChild<UIToggle>("list/sv/grids/item3/tog_autoBuyHp");
            tog_autoBuyMp = FindInChild<UIToggle>("list/sv/grids/item3/tog_autoBuyMp");

            tog_autoPickWhite = FindInChild<UIToggle>("list/sv/grids/item2/tog_autoPickWhite");
            tog_autoPickBlue = FindInChild<UIToggle>("list/sv/grids/item2/tog_autoPickBlue");
            tog_autoPickGold = FindInChild<UIToggle>("list/sv/grids/item2/tog_autoPickGold");
            tog_autoPickEat = FindInChild<UIToggle>("list/sv/grids/item2/tog_autoPickEat");
            tog_autoPick = FindInChild<UIToggle>("list/sv/grids/item2/tog_autoPick");
            tog_autoPickOther = FindInChild<UIToggle>("list/sv/grids/item2/tog_autoPickOther");

            tog_autoDestroyWhite = FindInChild<UIToggle>("list/sv/grids/item4/tog_autodestroyWhite");
            tog_autoDestroyGreen = FindInChild<UIToggle>("list/sv/grids/item4/tog_autodestroyGreen");
            tog_autoDestroyBlue = FindInChild<UIToggle>("list/sv/grids/item4/tog_autodestroyBlue");
            tog_autoDestroyPurple = FindInChild<UIToggle>("list/sv/grids/item4/tog_autodestroyPurple");
            tog_autoDestroyOrangeS = FindInChild<UIToggle>("list/sv/grids/item4/tog_autodestroyOrangeS");
            tog_autoDestroyOrangeSS = FindInChild<UIToggle>("list/sv/grids/item4/tog_autodestroyOrangeSS");

            // grade is the drop-down panel of stage rows; the btn_grade click shows it and
            // OnGradeChange hides it again once a row is selected.
            grade = FindChild("list/sv/grade");
            arrow = FindInChild<UISprite>("list/sv/arrow");
            btn_grade = FindInChild<UIWidgetContainer>("list/sv/background");
            lab_grade = FindInChild<UILabel>("list/sv/hh");
            scrollView = FindInChild<UIScrollView>("list/sv/grade/ScrollView");
            grid = FindInChild<UIGrid>("list/sv/grade/ScrollView/grid");
            // Opening the panel resets the scroll view, so the list starts from its top position
            // each time rather than where it was left.
            btn_grade.onClick = delegate(GameObject o)
            {
                grade.SetActive(true);
                scrollView.ResetPosition();
            };

            tog_autoRevive = FindInChild<UIToggle>("list/sv/grids/item5/tab_autorevive");
            tog_autoAccept = FindInChild<UIToggle>("list/sv/grids/item6/autoAccept");
            tog_autoDecline = FindInChild<UIToggle>("list/sv/grids/item6/autoDecline");
            tog_autoConfirm = FindInChild<UIToggle>("list/sv/grids/item6/autoConfirm");
            tog_automaticallyAI = FindInChild<UIToggle>("list/sv/grids/item7/automaticallyAI");
            btn_addTime = FindInChild<Button>("onhooktime/btn_add");
            lab_time = FindInChild<UILabel>("onhooktime/lab_time");

            btn_addTime.onClick = OnUseOnHookTime;
            pop_autoRecycle = FindChild("list/sv/grids/item4/pop_coll").GetComponent<UIPopupList>();
            // InitValue runs last because it reads and wires every field found above.
            InitValue();
        }

        private void InitValue()
        {
            // Grade 0 means no stage chosen and shows the placeholder text; any other value n
            // shows as n plus the suffix, e.g. 3 gives 3阶及以下.
            lab_grade.text = SystemSettingMode.Instance.sysAutoDestroyGrade == 0 ? "选择阶位" : SystemSettingMode.Instance.sysAutoDestroyGrade + "阶及以下";
            // The popup items are rebuilt here; the loop below adds one entry per stage, including
            // an entry for 0.
            pop_autoRecycle.items = new List<string>();
            // The bound is inclusive, so MAX_STAGE + 1 rows are created, with row 0 as the
            // placeholder row.
            for (int i = 0; i <= GoodsConst.MAX_STAGE; i++)
            {
                GameObject go = NGUITools.AddMissingChild(grid.gameObject, i);
                UILabel lab = NGUITools.FindInChild<UILabel>(go, "background");
                lab.text = i == 0 ? "选择阶位" : i + "阶及以下";
                lab = NGUITools.FindInChild<UILabel>(go, "highlight/label");
                lab.text = i == 0 ? "选择阶位" : i + "阶及以下";
                UIToggle tog = NGUITools.FindInChild<UIToggle>(go);
                // The stored grade's row is selected before OnGradeChange is attached, so this
                // initial selection does not reach the handler and does not hide the panel.
                if (i == SystemSettingMode.Instance.sysAutoDestroyGrade)
                {
                    tog.value = true;
                }
                tog.onStateChange = OnGradeChange;
                pop_autoRecycle.items.Add(i + "阶及以下");
            }
            // The popup is set to the stored grade's entry before its change handler is added, so
            // the initial value is not written back; a matching entry only exists when the grade
            // lies within 0..MAX_STAGE.
            pop_autoRecycle.value = SystemSettingMode.Instance.sysAutoDestroyGrade + "阶及以下";
            pop_autoRecycle.onChange.Add(new EventDelegate(OnPopAutoRecycleValueChange));
            // Reposition lays out the rows just added, and the scroll view is reset after it so it
            // fits the new content.
            grid.Reposition();
            scrollView.ResetPosition();

            // Slider values are fractions of full HP or MP (the labels multiply them by 100); they
            // are assigned before the onChange handlers are added.
            sli_HP.value = SystemSettingMode.Instance.AutoEatHpPer;
            sli_MP.value = SystemSettingMode.Instance.AutoEatMpPer;
            sli_HP.onChange.Add(new EventDelegate(onChangeHP));
            sli_MP.onChange.Add(new EventDelegate(onChangeMP));

            // Each group below follows the same order: copy the stored flag into the toggle, then
            // attach the handler, so loading never reaches the handlers.
            tog_autoDestroyWhite.value = SystemSettingMode.Instance.sysAutoDestroyWhite;
            tog_autoDestroyGreen.value = SystemSettingMode.Instance.sysAutoDestroyGreen;
            tog_autoDestroyBlue.value = SystemSettingMode.Instance.sysAutoDestroyBlue;
            tog_autoDestroyPurple.value = SystemSettingMode.Instance.sysAutoDestroyPurple;
            tog_autoDestroyOrangeS.value = SystemSettingMode.Instance.sysAutoDestroyOrangeS;
            tog_autoDestroyOrangeSS.value = SystemSettingMode.Instance.sysAutoDestroyOrangeSS;
            tog_autoDestroyWhite.onStateChange = onChangeDestroyWhite;
            tog_autoDestroyGreen.onStateChange = onChangeDestroyGreen;
            tog_autoDestroyBlue.onStateChange = onChangeDestroyBlue;
            tog_autoDestroyPurple.onStateChange = onChangeDestroyPurple;
            tog_autoDestroyOrangeS.onStateChange = onChangeDestroyOrangeS;
            tog_autoDestroyOrangeSS.onStateChange = onChangeDestroyOrangeSS;

            tog_autoBuyHp.value = SystemSettingMode.Instance.AutoBuyHp;
            tog_autoBuyMp.value = SystemSettingMode.Instance.AutoBuyMp;

            tog_autoBuyHp.onStateChange = onChangeAutoBuyHp;
            tog_autoBuyMp.onStateChange = onChangeAutoBuyMp;

            tog_autoRevive.value = SystemSettingMode.Instance.sysAutoRevive;
            tog_autoRevive.onStateChange = onChangeAutoRevive;

            tog_automaticallyAI.value = SystemSettingMode.Instance.sysAutomaticallyAI;
            tog_automaticallyAI.onStateChange = OnAutomaticallyAI;

            tog_autoPickWhite.value = SystemSettingMode.Instance.sysAutoPickWhite;
            tog_autoPickBlue.value = SystemSettingMode.Instance.sysAutoPickBlue;
            tog_autoPickGold.value = SystemSettingMode.Instance.sysAutoPickGold;
            tog_autoPickEat.value = SystemSettingMode.Instance.sysAutoPickEat;
            tog_autoPick.value = SystemSettingMode.Instance.sysAutoBookPick;
            tog_autoPickOther.value = SystemSettingMode.Instance.sysAutoPickOther;

            tog_autoPickWhite.onStateChange = delegate(bool o)
            {
                SystemSettingMode.Instance.sysAutoPickWhite = o;
            };
            tog_autoPickBlue.onStateChange = delegate(bool o)
            {
                SystemSettingMode.Instance.sysAutoPickBlue = o;
            };
            tog_autoPickGold.onStateChange = delegate(bool o)
            {
                SystemSettingMode.Instance.sysAutoPickGold = o;
            };

            tog_autoPickEat.onStateChange = delegate(bool o)
            {
                SystemSettingMode.Instance.sysAutoPickEat = o;
            };
            tog_autoPick.onStateChange = delegate(bool o)
            {
                SystemSettingMode.Instance.sysAutoBookPick = o;
            };
            tog_autoPickOther.onStateChange = delegate(bool o)
            {
                SystemSettingMode.Instance.sysAutoPickOther = o;
            };

            tog_autoAccept.value = SystemSettingMode.Instance.sysAutoAccept;
            tog_autoDecline.value = SystemSettingMode.Instance.sysAutoDecline;
            tog_autoConfirm.value = SystemSettingMode.Instance.sysAutoConfirm;

            // Accept and decline exclude each other: turning one on clears both the stored flag
            // and the checkbox of the other, while turning one off leaves the other unchanged.
            tog_autoAccept.onStateChange = delegate(bool o)
            {
                SystemSettingMode.Instance.sysAutoAccept = o;
                if (o)
                {
                    SystemSettingMode.Instance.sysAutoDecline = tog_autoDecline.value = false;
                }
            };

            tog_autoDecline.onStateChange = delegate(bool o)
            {
                SystemSettingMode.Instance.sysAutoDecline = o;
                if (o)
                {
                    SystemSettingMode.Instance.sysAutoAccept = tog_autoAccept.value = false;
                }
            };

            tog_autoConfirm.onStateChange = delegate(bool o)
            {
                SystemSettingMode.Instance.sysAutoConfirm = o;
            };

            // The time label is filled once here; later changes arrive through
            // UpdateSkillInfoHander.
            UpdatOnHookTime();
        }

        private void OnPopAutoRecycleValueChange()
        {
            string value = pop_autoRecycle.value;
            // An empty popup value leaves the stored grade unchanged.
            if (!string.IsNullOrEmpty(value))
            {
                // The suffix is stripped to leave the number, e.g. 5阶及以下 becomes 5 and stores 5;
                // if the rest does not parse, TryParse leaves stage at 0, which stores the
                // no-stage value.
                value = value.Replace("阶及以下", string.Empty);
                uint stage = 0;
                uint.TryParse(value, out stage);
                SystemSettingMode.Instance.sysAutoDestroyGrade = stage;
            }
        }

        /// <summary>
        /// Runs for each grade row's toggle, but only the row turning on acts. The stage is read
        /// from the GameObject name of UIToggle.current, so each row must be named by its number;
        /// uint.Parse throws on any other name.
        /// </summary>
        private void OnGradeChange(bool state)
        {
            if (state)
            {
                SystemSettingMode.Instance.sysAutoDestroyGrade = uint.Parse(UIToggle.current.gameObject.name);
                grade.SetActive(false);
            }
        }

        private void UpdatOnHookTime()
        {
            // m_OnhookTime is formatted by TimeUtil.GetTimeHhmm2; this is the only place lab_time
            // is written, both on load and on code 11 updates.
            lab_time.text = TimeUtil.GetTimeHhmm2(SystemSettingMode.Instance.m_OnhookTime);
        }

        /// <summary>
        /// 使用挂机时长道具
        /// </summary>
        /// <param name="o"></param>
        private void OnUseOnHookTime(GameObject o)
        {
            // With at least one item 100242 in the bag, the detail view for the bag copy opens;
            // with none, the guide view for getting that same item opens instead.
            if (GoodsMode.Instance.getGoodsCountInBag(100242) > 0)
            {
                GoodsDetailView.Instance.OpenView(GoodsMode.Instance.GetPGoodsByGoodsId(100242));
            }
            else
            {
                GoodsGuideToGetView.Instance.OpenTheView(100242);
            }
        }

        /// <summary>
        /// 注册更新处理器。
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            // The handler is attached to a singleton, so it must be removed in
            // CancelUpdateHandler, or the singleton keeps calling this view after it closes.
            SystemSettingMode.Instance.dataUpdated += UpdateSkillInfoHander;
        }
        /// <summary>
        /// 注销更新处理器。
        /// </summary>
        public override void CancelUpdateHandler()
        {
            SystemSettingMode.Instance.dataUpdated -= UpdateSkillInfoHander;
        }

        /// <summary>
        /// 数据更新处理函数。
        /// </summary>
        private void UpdateSkillInfoHander(object sender, int code)
        {
            // Only code 11 is handled; every other code raised on dataUpdated is ignored by this
            // view.
            if (code == 11)
            {
                UpdatOnHookTime();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // item5 holds the auto-revive toggle; it is hidden after every open, though its value
            // and handler are still wired in InitValue.
            ExtendUtils.SetActive_EX(FindChild("list/sv/grids/item5").gameObject, false);
        }

        protected override void HandleBeforeCloseView()
        {
        }

        void onChangeHP()
        {
            // The value is clamped to 0.01..0.99, so the stored threshold is never 0 or full;
            // dragging to 1.0 stores 0.99 and the label shows 99. The localized format gets the
            // percent as argument 0 and the color tag as argument 1.
            sli_HP.value = Mathf.Clamp(sli_HP.value, 0.01f, 0.99f);
            SystemSettingMode.Instance.AutoEatHpPer = sli_HP.value;
            lab_Item1HP.text = string.Format(LanguageManager.GetWord("OnhookSettingView_100"), SystemSettingMode.Instance.AutoEatHpPer * 100, "[00cc2d]");
        }

        void onChangeMP()
        {
            // Same as onChangeHP but for MP: clamp to 0.01..0.99, store, then show as a percent.
            sli_MP.value = Mathf.Clamp(sli_MP.value, 0.01f, 0.99f);
            SystemSettingMode.Instance.AutoEatMpPer = sli_MP.value;
            lab_Item1MP.text = string.Format(LanguageManager.GetWord("OnhookSettingView_200"), SystemSettingMode.Instance.AutoEatMpPer * 100, "[00cc2d]");
        }
        void onChangeAutoBuyHp(bool v)
        {
            // Switching on needs vip 2 or higher; below that the choice is forced to false and a
            // message is shown. Switching off is always accepted.
            if (v)
            {
                if (com.game.vo.MeVo.instance.vip < 2)
                {
                    v = false;
                    MessageManager.Show(LanguageManager.GetWord("OnhookSettingView_300"));
                }
            }
            // The stored flag and the checkbox are both set from the final v, so a refused
            // switch-on leaves the box unchecked.
            SystemSettingMode.Instance.AutoBuyHp = v;
            tog_autoBuyHp.value = v;
        }

        void onChangeAutoBuyMp(bool v)
        {
            // Same vip 2 rule as onChangeAutoBuyHp, with its own message key.
            if (v)
            {
                if (com.game.vo.MeVo.instance.vip < 2)
                {
                    v = false;
                    MessageManager.Show(LanguageManager.GetWord("OnhookSettingView_400"));
                }
            }
            SystemSettingMode.Instance.AutoBuyMp = v;
            tog_autoBuyMp.value = v;
        }

        void onChangeDestroyWhite(bool v)
        {
            // Switching an auto-destroy quality on needs vip 4 or higher; below that it is forced
            // off with a message, and switching off needs no check.
            if (v && com.game.vo.MeVo.instance.vip < 4)
            {
                v = false;
                MessageManager.Show(LanguageManager.GetWord("OnhookSettingView_500"));
            }
            // Store and checkbox both take the final v, so a refused request shows as unchecked.
            SystemSettingMode.Instance.sysAutoDestroyWhite = v;
            tog_autoDestroyWhite.value = v;
        }

        void onChangeDestroyGreen(bool v)
        {
            // Same vip 4 rule as onChangeDestroyWhite, applied to green.
            if (v && com.game.vo.MeVo.instance.vip < 4)
            {
                v = false;
                MessageManager.Show(LanguageManager.GetWord("OnhookSettingView_600"));
            }
            SystemSettingMode.Instance.sysAutoDestroyGreen = v;
            tog_autoDestroyGreen.value = v;
        }

        void onChangeDestroyBlue(bool v)
        {
            // Same vip 4 rule, applied to blue.
            if (v && com.game.vo.MeVo.instance.vip < 4)
            {
                v = false;
                MessageManager.Show(LanguageManager.GetWord("OnhookSettingView_700"));
            }
            SystemSettingMode.Instance.sysAutoDestroyBlue = v;
            tog_autoDestroyBlue.value = v;
        }

        void onChangeDestroyPurple(bool v)
        {
            // Same vip 4 rule, applied to purple.
            if (v && com.game.vo.MeVo.instance.vip < 4)
            {
                v = false;
                MessageManager.Show(LanguageManager.GetWord("OnhookSettingView_800"));
            }
            SystemSettingMode.Instance.sysAutoDestroyPurple = v;
            tog_autoDestroyPurple.value = v;
        }

        void onChangeDestroyOrangeS(bool v)
        {
            // Same vip 4 rule, applied to OrangeS.
            if (v && com.game.vo.MeVo.instance.vip < 4)
            {
                v = false;
                MessageManager.Show(LanguageManager.GetWord("OnhookSettingView_800"));
            }
            SystemSettingMode.Instance.sysAutoDestroyOrangeS = v;
            tog_autoDestroyOrangeS.value = v;
        }

        void onChangeDestroyOrangeSS(bool v)
        {
            // Same vip 4 rule, applied to OrangeSS.
            if (v && com.game.vo.MeVo.instance.vip < 4)
            {
                v = false;
                MessageManager.Show(LanguageManager.GetWord("OnhookSettingView_800"));
            }
            SystemSettingMode.Instance.sysAutoDestroyOrangeSS = v;
            tog_autoDestroyOrangeSS.value = v;
        }

        void onChangeAutoRevive(bool v)
        {
            // Only stores the flag; no vip check applies to revive or to the AI toggle below.
            SystemSettingMode.Instance.sysAutoRevive = v;
        }
        private void OnAutomaticallyAI(bool v)
        {
            SystemSettingMode.Instance.sysAutomaticallyAI = v;
        }
    }
}
