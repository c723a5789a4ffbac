using System;
using System.Collections.Generic;
using com.game;
using com.game.manager;
using com.game.module.map;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.vo;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Role
{
    // The skill screen's learning tab (RoleSkillLearnView) opened as the program opens it: the skill
    // screen on panel 162 turns its learning toggle on. Answers come from skillchange.script.
    [Collection("AppNet")]
    public class RoleSkillLearnViewTests : IDisposable
    {
        private ServerSession client = new ServerSession("../Role/skillchange.script");
        private RoleSkillModel model;

        public RoleSkillLearnViewTests()
        {
            ServerSession.Listen<RoleControl>();
            ServerSession.Listen<RoleSkillViewControl>();
            model = ServerSession.Fresh<RoleSkillModel>();
            model.MySkills = new List<uint> { 11001, 12001 };
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            client.PushLevel(10);
            ServerSession.Fresh<MapControl>().CreateMe(() => { });
            GameObject prefab = null;
            AssetManager.Instance.LoadAsset<GameObject>(Singleton<SkillMainView>.Instance.url, p => prefab = p);
            client.StepUntil(() => prefab != null);
            // The prefab's learning tab: the top row's three skill slots (positions 1-3) and the
            // first row of the level effect list.
            for (int i = 0; i < 3; i++)
            {
                prefab.transform.Find("RoleSkill/left/scrollview/line/go_top/" + i);
            }
            prefab.transform.Find("RoleSkill/right/scrollview/0/lab_upgradeTips");
        }

        public void Dispose()
        {
            AppMap.Instance.me = null;
            client.Dispose();
        }

        /// <summary>
        /// The top row shows the job's skills (12001 learned and selected, 13001 not yet); pressing
        /// 13001's slot and then the upgrade button learns it (13_3) and its slot shows it learned.
        /// </summary>
        [Fact]
        public void PressedSkillIsLearnedAndItsRowShowsIt()
        {
            SkillMainView main = Singleton<SkillMainView>.Instance;
            RoleSkillLearnView view = Singleton<RoleSkillLearnView>.Instance;
            main.OpenView(162);
            client.StepUntil(() => view.IsOpened);
            // Slot 0 (position 1) holds no skill: Slash is the normal attack and the mount's Gallop has no slot.
            Assert.Equal("", view.FindInChild<UILabel>("left/scrollview/line/go_top/0/name").text);
            Assert.Equal("Whirlwind", view.FindInChild<UILabel>("left/scrollview/line/go_top/1/name").text);
            Assert.Equal("Charge", view.FindInChild<UILabel>("left/scrollview/line/go_top/2/name").text);
            Assert.Equal("Whirlwind", view.FindInChild<UILabel>("right/lab_skillName").text);

            UICamera.Click(view.FindInChild<Button>("left/scrollview/line/go_top/2").gameObject);
            Assert.Equal("Charge", view.FindInChild<UILabel>("right/lab_skillName").text);
            Assert.Equal("Lv.0/1", view.FindInChild<UILabel>("left/scrollview/line/go_top/2/level").text);
            UICamera.Click(view.FindInChild<Button>("right/btn_upgrade").gameObject);
            client.StepUntil(() => model.MySkills.Contains(13001));
            client.StepUntil(() => view.FindInChild<UILabel>("left/scrollview/line/go_top/2/level").text == "Lv.1/1");
        }

        /// <summary>
        /// The next level of a learned skill is its id + 1: Whirlwind's level 2 (12002) wants player
        /// level 10, so at level 5 the upgrade opens the guide to levelling and nothing is learned.
        /// </summary>
        [Fact]
        public void NextLevelAboveTheHerosLevelOpensTheGuide()
        {
            client.PushLevel(5);
            RoleSkillLearnView view = Singleton<RoleSkillLearnView>.Instance;
            Singleton<SkillMainView>.Instance.OpenView(162);
            client.StepUntil(() => view.IsOpened);
            Assert.Equal("Lv.1/2", view.FindInChild<UILabel>("left/scrollview/line/go_top/1/level").text);

            UICamera.Click(view.FindInChild<Button>("right/btn_upgrade").gameObject);
            client.StepUntil(() => Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.IsOpened);
            Assert.Equal(new List<uint> { 11001, 12001 }, model.MySkills);
            Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.CloseView();
        }
    }
}
