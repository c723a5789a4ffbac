using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// The guild skill screen: it asks for the guild's skills (31_36) as it opens and lists them,
    /// one row a skill (name, level, and a learn button while the skill has a next level), with
    /// the fight points they give. A row's learn button asks for the next level (31_37); the
    /// answer replaces the skill in GuildMode.GuildSkills and the rows are shown again.
    /// </summary>
    public class GuildSkillView : BaseView<GuildSkillView>
    {
        public override string url
        {
            get { return "UI/Guild/GuildSkillView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        private UIGrid grid;
        private GameObject itemObj;
        private UILabel labFight;
        private List<GameObject> rows = new List<GameObject>();

        protected override void Init()
        {
            grid = FindInChild<UIGrid>("skills/grid");
            labFight = FindInChild<UILabel>("fight");
            // The scene's "item" row is the template and the first row.
            itemObj = grid.transform.Find("item").gameObject;
            itemObj.SetActive(false);
            rows.Add(itemObj);
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            Singleton<GuildMode>.Instance.RequestSkillInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            GuildMode mode = Singleton<GuildMode>.Instance;
            if (code == mode.UPDATE_GUILD_SKILL_INFO || code == mode.UPDATE_GUILD_SKILL_LEARN)
            {
                ShowSkills();
            }
        }

        private void ShowSkills()
        {
            List<uint> skills = Singleton<GuildMode>.Instance.GuildSkills;
            while (rows.Count < skills.Count)
            {
                GameObject obj = NGUITools.AddChild(grid.gameObject, itemObj);
                obj.name = itemObj.name;
                rows.Add(obj);
            }
            for (int i = 0; i < rows.Count; i++)
            {
                if (i < skills.Count)
                {
                    SetRow(rows[i], BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skills[i]));
                }
                else
                {
                    rows[i].SetActive(false);
                }
            }
            labFight.text = Singleton<GuildMode>.Instance.GetGuildSkillFightPoint().ToString();
            grid.Reposition();
        }

        private void SetRow(GameObject row, SysSkillBaseVo vo)
        {
            // The row is named after the skill's group, e.g. "71", so it keeps its name across
            // levels.
            row.name = vo.skill_group.ToString();
            NGUITools.FindInChild<UILabel>(row, "name").text = vo.name;
            NGUITools.FindInChild<UILabel>(row, "lvl").text = "Lv." + vo.lvl;
            Button btnLearn = NGUITools.FindInChild<Button>(row, "btn_learn");
            btnLearn.gameObject.SetActive(vo.next != 0);
            uint skillId = (uint)vo.id;
            btnLearn.onClick = go => Singleton<GuildMode>.Instance.LearnSkill(skillId);
            row.SetActive(true);
        }
    }
}
