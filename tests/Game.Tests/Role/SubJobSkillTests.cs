using System;
using System.Collections.Generic;
using com.game;
using com.game.manager;
using com.game.module.main;
using com.game.module.map;
using com.game.module.NpcDialog;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Role;
using Game.Tests.Net;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests.Role
{
    [Collection("AppNet")]
    public class SubJobSkillTests : IDisposable
    {
        private ServerSession client = new ServerSession("../Role/role.script");

        public SubJobSkillTests()
        {
            ServerSession.Listen<SubJobSkillControl>();
        }

        public void Dispose()
        {
            client.Dispose();
        }

        /// <summary>
        /// Choosing a life profession (141_2, what the confirm of the profession view sends) makes
        /// it the role's profession in SubJobSkillModel.
        /// </summary>
        [Fact]
        public void ChosenProfessionBecomesTheRoles()
        {
            Singleton<SubJobSkillModel>.Instance.SubJobId = 0;
            Singleton<SubJobSkillControl>.Instance.StudySkill(2);
            client.StepUntil(() => Singleton<SubJobSkillModel>.Instance.SubJobId == 2);
        }

        /// <summary>
        /// A refused choice shows the error code's text and leaves the profession as it was.
        /// </summary>
        [Fact]
        public void RefusedChoiceShowsTheErrorText()
        {
            Singleton<SubJobSkillModel>.Instance.SubJobId = 0;
            Singleton<SubJobSkillControl>.Instance.StudySkill(9);
            client.StepUntil(() => MessageManager.messages.Contains("Life profession: no such profession"));
            Assert.Equal(0u, Singleton<SubJobSkillModel>.Instance.SubJobId);
        }

        /// <summary>
        /// With the life skills in (141_1), a level-up of the gathering skill (141_3, what the
        /// life skill panel's upgrade button sends) sets its new level in SubJobSkillModel and
        /// opens the upgrade window showing it (the level unlocks nothing new).
        /// </summary>
        [Fact]
        public void LevelledUpLifeSkillOpensTheUpgradeWindow()
        {
            SubJobSkillModel model = ServerSession.Fresh<SubJobSkillModel>();
            Singleton<SubJobSkillControl>.Instance.GetSubJobInfo(3);
            client.StepUntil(() => model.CollectSkill != null);
            Assert.Equal(1u, model.CollectSkill.level);

            SubSkillUpgradeView view = Singleton<SubSkillUpgradeView>.Instance;
            Singleton<SubJobSkillControl>.Instance.UpgradeSkill(2, 1);
            client.StepUntil(() => view.IsOpened);

            Assert.Equal(2u, model.CollectSkill.level);
            Assert.Equal(1u, model.ProductSkill.level);
            Assert.Equal("2", view.FindChild("lab_level").GetComponent<UILabel>().text);
        }

        /// <summary>
        /// A refused level-up shows the error code's text and leaves the skill's level as it was.
        /// </summary>
        [Fact]
        public void RefusedLevelUpShowsTheErrorText()
        {
            SubJobSkillModel model = ServerSession.Fresh<SubJobSkillModel>();
            Singleton<SubJobSkillControl>.Instance.GetSubJobInfo(3);
            client.StepUntil(() => model.ProductSkill != null);

            Singleton<SubJobSkillControl>.Instance.UpgradeSkill(2, 2);
            client.StepUntil(() => client.Shown.Contains("Life skill: not enough experience"));
            Assert.Equal(1u, model.ProductSkill.level);
            Assert.False(Singleton<SubSkillUpgradeView>.Instance.IsOpened);
        }

        /// <summary>
        /// A random making (141_4, what the making panel's button sends) answers the skill's new
        /// exp, which SubJobSkillMakeModel passes to the making view.
        /// </summary>
        [Fact]
        public void RandomMakingGivesTheSkillItsNewExp()
        {
            ServerSession.Listen<SubJobSkillMakeControl>();
            object exp = null;
            ServerSession.Fresh<SubJobSkillMakeModel>().dataUpdatedWithParam += (sender, code, param) =>
            {
                if (code == SubJobSkillMakeModel.UpdateMyRandomProductRes)
                {
                    exp = ((Proto.SubjobRandomProductMsg_141_4)param).skillExp;
                }
            };
            PKeyValue potions = new PKeyValue();
            potions.key = 100001;
            potions.val = 2;
            Singleton<SubJobSkillMakeControl>.Instance.RandomProduct(2, new List<PKeyValue> { potions });
            client.StepUntil(() => exp != null);
            Assert.Equal(45u, exp);
        }

        /// <summary>
        /// A refused fixed making (141_5) shows the error code's text.
        /// </summary>
        [Fact]
        public void RefusedMakingShowsTheErrorText()
        {
            ServerSession.Listen<SubJobSkillMakeControl>();
            Singleton<SubJobSkillMakeControl>.Instance.FixedProduct(3, 30001, new List<uint>(), 1);
            client.StepUntil(() => client.Shown.Contains("Life skill: not enough materials"));
        }
    }

    /// <summary>
    /// The life profession's chooser from the main city's life mentor 100117: a tap on him walks
    /// the hero there and his one function opens the chooser (ChangeSubJobView) on its learn
    /// panel, the hero having none (141_1, as on entering the world); the doctor's button, once
    /// confirmed, picks the doctor (141_2).
    /// </summary>
    [Collection("AppNet")]
    public class ChangeSubJobTests : IDisposable
    {
        private ServerSession client = new ServerSession("../Role/subjob.script");

        public void Dispose()
        {
            Singleton<MapMode>.Instance.Clear();
            MapParser.Instance.MapId = 0;
            AppMap.Instance.me = null;
            MeVo.instance.CurHp = 0;
            client.Dispose();
            ServerSession.Fresh<SubJobSkillModel>();
        }

        [Fact]
        public void LifeMentorsChooserPicksTheDoctor()
        {
            ServerSession.Listen<SubJobSkillControl>();
            SubJobSkillModel model = ServerSession.Fresh<SubJobSkillModel>();
            Singleton<SubJobSkillControl>.Instance.GetSubJobInfo(3);
            client.StepUntil(() => model.SkillInfo != null);
            ServerSession.Fresh<NpcDialogModel>();
            ServerSession.Fresh<NpcDialogView>();
            ChangeSubJobView chooser = ServerSession.Fresh<ChangeSubJobView>();
            Game.Tests.Trade.NpcShopTests.TapNpcInTheCity(client, "100117");
            client.StepUntil(() => chooser.IsOpened);
            Assert.True(chooser.FindChild("GameObject/LearnSkill").activeSelf);

            UICamera.Click(chooser.FindChild("GameObject/LearnSkill/btn_doctor"));
            client.PressConfirmOk();
            client.StepUntil(() => model.SubJobId == 2);
            Assert.Contains("成功转职医生", client.Shown);
            Assert.False(chooser.IsOpened);
        }
    }

    /// <summary>
    /// The life tab from the main view, the hero a cook (141_1, as the start asks it): the head
    /// opens the function menu, its skills button the skill window, whose life tab shows cooking;
    /// its upgrade levels it to 2 (141_3) and opens the upgrade window; its making button opens the
    /// making window, where the random tab's fish and rice make the dish (141_4, 130 exp) and the
    /// assign tab makes it from the bag's last fish and rice (141_5, 140 exp).
    /// </summary>
    [Collection("AppNet")]
    public class LifeSkillTabTests : IDisposable
    {
        private ServerSession client = new ServerSession("../Role/lifeskill.script");

        public void Dispose()
        {
            MapParser.Instance.MapId = 0;
            client.Dispose();
            ServerSession.Fresh<SubJobSkillModel>();
        }

        private SubJobSkillModel model;
        private SkillMainView main;
        private SubJobMakeView make;

        /// <summary>
        /// The skill window's life tab, opened by the head's function menu, on cooking.
        /// </summary>
        private GameObject OpenLifeTab()
        {
            ServerSession.Listen<SubJobSkillControl>();
            ServerSession.Listen<SubJobSkillMakeControl>();
            ServerSession.Listen<GoodsControl>();
            // A bag of this test's own: an earlier test's dishes stay in the shared one.
            ServerSession.Fresh<GoodsMode>();
            model = ServerSession.Fresh<SubJobSkillModel>();
            main = ServerSession.Fresh<SkillMainView>();
            make = ServerSession.Fresh<SubJobMakeView>();
            MeVo.instance.job = 1;
            Singleton<SubJobSkillControl>.Instance.GetSubJobInfo(3);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
            client.StepUntil(() => model.SubJobId == 1 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(100702) == 2);
            Game.Tests.UI.UITest.OpenMainViewInTheCity(client);
            Game.Tests.UI.UITest.PressFunctionMenu("btn_jineng");
            client.StepUntil(() => main.IsOpened);
            UICamera.Click(main.FindChild("menu/tog_subjob"));
            client.StepUntil(() => main.m_subSkillView.m_curItem != null);
            return main.FindChild("SubjobSkill");
        }

        [Fact]
        public void LifeTabLevelsCookingAndMakesTheDishBothWays()
        {
            GameObject life = OpenLifeTab();
            Assert.Equal("Cooking   1", life.transform.Find("center/skill_lvl/Label").GetComponent<UILabel>().text);
            UICamera.Click(life.transform.Find("center/upgrade_btn").gameObject);
            client.StepUntil(() => Singleton<SubSkillUpgradeView>.Instance.IsOpened);
            Assert.Equal(2u, model.CollectSkill.level);

            UICamera.Click(life.transform.Find("sub_skill/making_btn").gameObject);
            client.StepUntil(() => make.IsOpened);
            // A frame for the slots' Start.
            client.Step(1);
            foreach (Transform row in make.FindChild("random_skill/right/buttom/scrollview/grid").transform)
            {
                if (row.gameObject.activeSelf)
                {
                    UICamera.Click(row.Find("icon").gameObject);
                }
            }
            // Placed by the icon's own Button (SubJobMakeView's layout gives it).
            Assert.Equal(100701u, make.FindChild("random_skill/right/cost/1").GetComponent<ItemContainer>().GoodsId);
            UICamera.Click(make.FindChild("random_skill/right/buttom/making_btn"));
            PSubjobSkill cooking = main.m_subSkillView.m_curItem.m_jobSkill;
            client.StepUntil(() => cooking.exp == 130);
            UICamera.Click(make.FindChild("menu/assign_tog"));
            client.StepUntil(() => make.FindChild("assgin_made").activeSelf);
            UICamera.Click(make.FindChild("assgin_made/right/making_btn"));
            client.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100711) == 2);
            Assert.Equal(140u, cooking.exp);
        }

        /// <summary>
        /// The assign tab, taken first, makes as many as the bag's two fish and rice cover (141_5
        /// number 2): two dishes.
        /// </summary>
        [Fact]
        public void AssignTabTakenFirstMakesTwoDishesFromTheBagsTwoFishAndRice()
        {
            GameObject life = OpenLifeTab();
            UICamera.Click(life.transform.Find("sub_skill/making_btn").gameObject);
            client.StepUntil(() => make.IsOpened);
            client.Step(1);
            UICamera.Click(make.FindChild("menu/assign_tog"));
            client.StepUntil(() => make.FindChild("assgin_made").activeSelf);
            UICamera.Click(make.FindChild("assgin_made/right/making_btn"));
            client.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100711) == 2);
            Assert.Equal(0u, Singleton<GoodsMode>.Instance.getGoodsCountInBag(100701));
        }

        /// <summary>
        /// The assign tab's max button, the count taken down to one first, counts the dishes the
        /// bag's two fish and rice cover (the dish takes no third material and no vigour): two.
        /// </summary>
        [Fact]
        public void AssignTabsMaxButtonCountsTheTwoDishesTheBagCovers()
        {
            GameObject life = OpenLifeTab();
            UICamera.Click(life.transform.Find("sub_skill/making_btn").gameObject);
            client.StepUntil(() => make.IsOpened);
            client.Step(1);
            UICamera.Click(make.FindChild("menu/assign_tog"));
            client.StepUntil(() => make.FindChild("assgin_made").activeSelf);
            UILabel count = make.FindInChild<UILabel>("assgin_made/right/cost/make_num_bg/make_num");
            UICamera.Click(make.FindChild("assgin_made/right/cost/btns/reduce"));
            Assert.Equal("1", count.text);
            UICamera.Click(make.FindChild("assgin_made/right/cost/btns/add_all"));
            Assert.Equal("2", count.text);
        }

        /// <summary>
        /// The random tab's max button puts both of the bag's fresh fish in the fish's slot.
        /// </summary>
        [Fact]
        public void RandomTabsMaxButtonPutsBothOfTheBagsFishInTheSlot()
        {
            GameObject life = OpenLifeTab();
            UICamera.Click(life.transform.Find("sub_skill/making_btn").gameObject);
            client.StepUntil(() => make.IsOpened);
            client.Step(1);
            foreach (Transform row in make.FindChild("random_skill/right/buttom/scrollview/grid").transform)
            {
                if (row.gameObject.activeSelf && row.Find("icon").GetComponent<ItemContainer>().GoodsId == 100701)
                {
                    UICamera.Click(row.Find("icon").gameObject);
                }
            }
            Assert.Equal(1u, make.FindChild("random_skill/right/cost/1").GetComponent<ItemContainer>().itemCount());
            UICamera.Click(make.FindChild("random_skill/right/buttom/cost/btns/add_all"));
            Assert.Equal(2u, make.FindChild("random_skill/right/cost/1").GetComponent<ItemContainer>().itemCount());
            Assert.Equal("2", make.FindInChild<UILabel>("random_skill/right/buttom/cost/make_num_bg/make_num").text);
        }
    }
}
