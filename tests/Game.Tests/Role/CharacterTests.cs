using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Blood;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.Artifact;
using com.game.module.ChangeName;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Closet;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Role
{
    // The character's closet, bloodline and rename, from the guides and buttons that open them,
    // against character.script.
    [Collection("AppNet")]
    public class CharacterTests : IDisposable
    {
        private ServerSession client = new ServerSession("../Role/character.script");

        public CharacterTests()
        {
            ServerSession.Listen<ClosetControl>();
            ServerSession.Listen<BloodControl>();
            ServerSession.Listen<ChangeNameControl>();
            client.PushLevel(60);
            // The hero as the login leaves it: job and sex pick the role row of the previews' model.
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
        }

        public void Dispose()
        {
            Singleton<RoleView>.Instance.CloseView();
            client.Dispose();
        }

        /// <summary>
        /// The body-fashion guide (452) opens the closet on its body tab, listing the body pieces;
        /// the owned robe pressed is worn in the preview and saving suit 1 (72_2) keeps it.
        /// </summary>
        [Fact]
        public void ClosetFromTheGuideSavesTheOwnedRobeInTheSuit()
        {
            object mode = Internal.Fresh("Com.Game.Module.Closet.ClosetMode");
            Func<object> suit = () => Internal.Call(mode, "GetSuitById", (byte)1);
            ClosetView view = Singleton<ClosetView>.Instance;
            UIGuideConst.openByUIGuideID(UIGuideConst.UI_FASHION_BODY, (uint)0);
            client.StepUntil(() => view.IsOpened && (bool)Internal.Get(mode, "IsInited"));
            List<GameObject> rows = ((ItemAsynCreater)Internal.Get(view, "itemCreate")).itemList;
            client.StepUntil(() => rows.FindAll(go => go.activeSelf).Count == 2);
            List<FashionItem> items = rows.FindAll(go => go.activeSelf).ConvertAll(go => go.GetComponent<FashionItem>());
            Assert.Equal(new[] { "Festival robe", "Night robe" }, items.ConvertAll(i => i.data.name));

            UICamera.Click(items[0].transform.Find("tog").gameObject);
            Button save = (Button)Internal.Get(view, "save");
            Assert.True(save.gameObject.activeSelf);
            UICamera.Click(save.gameObject);
            client.StepUntil(() => suit() != null);

            Assert.Equal(7201u, ((PCustomDataType.PWardrobeSuit)suit()).fashion);
            Assert.False(save.gameObject.activeSelf);
        }

        /// <summary>
        /// The bloodline guide (410) opens the bloodline in the role window; on the crest page
        /// (434) the first level-up unseals the talent (137_15), the next wants Crest stones and
        /// opens the guide to get them.
        /// </summary>
        [Fact]
        public void CrestLevelUpUnsealsTheTalentThenWantsStones()
        {
            BloodMode mode = ServerSession.Fresh<BloodMode>();
            List<int> codes = client.Record(mode);
            Singleton<BloodControl>.Instance.SendInfo();
            Singleton<BloodControl>.Instance.SendTalentInfo();
            client.StepUntil(() => mode.curBlood != null && codes.Contains(BloodMode.TALENTINFO));
            Singleton<GoodsGuideToGetView>.Instance.CloseView();
            UIGuideConst.openByUIGuideID(UIGuideConst.UI_BLOOD);
            client.StepUntil(() => Singleton<BloodView>.Instance.IsOpened);
            Assert.False(Singleton<RolePropView>.Instance.IsOpened);

            ArtifactView view = Singleton<ArtifactView>.Instance;
            UIGuideConst.openByUIGuideID(UIGuideConst.UI_CREST);
            client.StepUntil(() => view.IsOpened);
            client.Step(5);
            UICamera.Click(view.FindChild("node1/levelUp"));
            client.StepUntil(() => mode.GetCurTalentVo(100).curLvl == 1);

            // The unsealing's effect hides the button a moment.
            client.StepUntil(() => view.FindChild("node1/levelUp").activeInHierarchy);
            UICamera.Click(view.FindChild("node1/levelUp"));
            client.StepUntil(() => Singleton<GoodsGuideToGetView>.Instance.IsOpened);
            Assert.Equal(1, mode.GetCurTalentVo(100).curLvl);
            Singleton<GoodsGuideToGetView>.Instance.CloseView();
        }

        /// <summary>
        /// The attribute panel's name button opens the rename: an empty name is refused with the
        /// server's reason, a new one (3_7) names the hero and the rename closes.
        /// </summary>
        [Fact]
        public void RenameRefusesAnEmptyNameAndTakesANewOne()
        {
            MeVo.instance.Name = "Hero";
            RolePropView prop = Singleton<RolePropView>.Instance;
            Singleton<RoleView>.Instance.OpenProView(1, 1);
            client.StepUntil(() => prop.IsOpened);
            UICamera.Click(prop.FindChild("left/name/btn"));
            ChangeMeNameView view = Singleton<ChangeMeNameView>.Instance;
            client.StepUntil(() => view.IsOpened && view.gameObject != null);

            UICamera.Click(view.FindChild("btn_change"));
            client.StepUntil(() => client.MessageCount > 0);
            Assert.Equal("The role name is empty", client.LastMessage);

            view.FindInChild<UIInput>("input").value = "Newname";
            UICamera.Click(view.FindChild("btn_change"));
            client.StepUntil(() => MeVo.instance.Name == "Newname");
            Assert.False(view.IsOpened);
        }
    }
}
