/*
 * Lists the player's active skills that are not basic attacks, each with a toggle that decides
 * whether auto battle casts it, and saves toggle changes to SystemSettingMode. Show reuses grid
 * children by position, clones the hidden template only when more rows are needed, and hides the
 * leftovers. Each row is then wrapped in a Skill, which loads the icon, the name and the saved
 * toggle value.
 */
using com.game.module.test;
using com.game.data;
using com.game.manager;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.SystemSetting
{
    public class SystemSkillView : SimpleView
    {
        private UILabel lab_skillDesc;
        private UIScrollView sv;
        private UIGrid grid;
        private GameObject temp_skillItem;

        public override bool IsLazyUI
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            base.Init();
            lab_skillDesc = FindChild("lab_skillDesc").GetComponent<UILabel>();
            lab_skillDesc.text = "自动挂机时只会释放勾选的技能且在技能配置里，其余技能即使在技能配置里，但没有勾选，也不会释放";

            sv = FindChild("list/sv_skill").GetComponent<UIScrollView>();
            grid = FindChild("list/sv_skill/grid_skill").GetComponent<UIGrid>();
            temp_skillItem = FindChild("temp_skillItem");
            // The template stays hidden. Clones start inactive too and are shown by
            // Skill.SetValue.
            temp_skillItem.SetActive_EX(false);
        }

        public override void Show()
        {
            base.Show();
            sv._Reset_();

            List<uint> list = Singleton<RoleSkillModel>.Instance.MySkills;
            int index = 0;
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(list[i]);
                    // Skips skills missing from config, basic attacks and inactive skills, so they
                    // get no row.
                    if (skillVo == null || skillVo.is_normal_attack || !skillVo.active)
                        continue;

                    Transform trans;
                    // index counts only the skills shown, so row N holds the Nth shown skill, not
                    // list[N].
                    if (index < grid.transform.childCount)
                    {
                        trans = grid.transform.GetChild(index);
                        trans.gameObject.SetActive_EX(true);
                    }
                    else
                    {
                        GameObject obj = Object.Instantiate(temp_skillItem);
                        trans = obj.transform;
                        grid.transform.AddChild(trans, true);
                    }
                    Skill tempSkill = new Skill(trans.gameObject);
                    tempSkill.SetValue(list[i]);
                    index++;
                }
            }

            int count = grid.transform.childCount;
            if (index < count)
            {
                // Hides rows from the end down to index, leaving the first index rows active. For
                // example, 5 children and 3 shown skills hide children 4 and 3.
                while (index < count)
                {
                    grid.transform.GetChild(--count).gameObject.SetActive_EX(false);
                }
            }
            grid.Reposition();
        }
    }

    class Skill
    {
        private UISprite skillIcon;
        private UIToggle tog;
        private UILabel name;
        private uint skillId;

        /// <summary>
        /// A new Skill wraps the row on every Show, so the same GameObject can be wrapped many
        /// times over.
        /// </summary>
        public Skill(GameObject go)
        {
            skillIcon = NGUITools.FindInChild<UISprite>(go, "icon");
            tog = NGUITools.FindInChild<UIToggle>(go);
            name = NGUITools.FindInChild<UILabel>(go, "hh");

            SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
            name.text = (skillVo == null) ? string.Empty : skillVo.name;

            // Clearing first drops handlers added by earlier wrappers of the same row. Because the
            // new handler is added only after 0.5 s, the tog.value set by SetValue right after
            // construction does not reach SetSkillSetting.
            tog.onChange.Clear();
            vp_Timer.In(0.5f, ()=> {
                EventDelegate.Add(tog.onChange,()=>{
                    // skillId is read when the toggle changes, so it uses the id set later by
                    // SetValue.
                    Singleton<SystemSettingMode>.Instance.SetSkillSetting(skillId, tog.value);
                });
            });
        }

        private void SetActive(bool state)
        {
            tog.SetActive(state);
        }

        /// <summary>
        /// If the config row is missing, the toggle is hidden and skillId keeps its previous value.
        /// </summary>
        public void SetValue(uint skillId)
        {
            SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillId);
            if (skillVo == null)
            {
                SetActive(false);
                return;
            }
            skillIcon.SetSkillIcon(skillVo.icon);
            tog.value = Singleton<SystemSettingMode>.Instance.GetSkillSettingById(skillId);
            name.text = skillVo.name;

            this.skillId = skillId;

            SetActive(true);
        }
    }
}
