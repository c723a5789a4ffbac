/*
 * Drives the pet formation screen: five deployment slots with 3D models and a summed fight total,
 * the full sorted pet list, skill icons for the deployed pets, and a magic skill panel (mlbd) with
 * attribute comparison, exp bar and upgrade item. All data is read from PetMode.Instance.
 * HandleAfterOpenView does a full refresh, and the dataUpdated handler re-runs only the parts that
 * match the update code. Models are cached per slot in RoleModels so refreshes reuse them, and the
 * fight label effect is loaded on open and destroyed before close.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.effect;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.vo;
using com.u3d.bases.display.character;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Pet;

namespace Com.Game.Module.Pet
{
    public class PetEmbattleView : BaseView<PetEmbattleView>
    {
        /// <summary>
        /// Slot index (0 to 4) to the model shown in that slot. UpdateModel replaces an entry only
        /// when the pet id changes, and an unlocked empty slot disposes and removes its entry.
        /// </summary>
        private Dictionary<int, PetDisplay> RoleModels = new Dictionary<int, PetDisplay>();

        private UILabel lab_fight;
        private UILabel lab_desc1;
        private UILabel lab_desc2;
        private UIGrid gri_pet;
        private UIGrid gri_embattle;
        private UIGrid gri_skill;
        private GameObject attrItem;
        private GameObject tipsGo;
        private GameObject petIetm;
        private GameObject noneGo;
        private PetVo currentVo;
        private byte currentPos;
        private Button btn_fight;
        private GameObject go_skill;
        private GameObject go_tips;
        private UIScrollView sc_pet;
        private ulong magicFigh;
        private GameObject go_mlbd;
        private UIGrid gri_nowPro;
        private UIGrid gri_nextPro;
        private Button btn_use;
        private UILabel lab_condition;
        private UILabel lab_pro;
        private GameObject go_item;
        private GameObject go_hhhd;
        private UILabel lab_skillName;
        private UILabel lab_exp;
        private UISlider sli_exp;
        private UILabel mlbdName;
        /// <summary>
        /// Effect attached to the fight label; null means it must be loaded on the next open.
        /// </summary>
        private GameObject Effect;

        /// <summary>
        /// Looks up every widget by its path under the view and wires the buttons; the refresh
        /// methods below rely on these fields being set.
        /// </summary>
        protected override void Init()
        {

            lab_fight = FindInChild<UILabel>("zhanli");
            attrItem = FindChild("scrollview/grid/0");
            tipsGo = FindChild("tips");
            gri_pet = FindInChild<UIGrid>("petList/scrollview/grid");
            sc_pet = FindInChild<UIScrollView>("petList/scrollview");
            petIetm = FindChild("tips/scrollview/grid/0");
            noneGo = FindChild("scrollview/none");
            go_skill = FindChild("skill");
            gri_skill = FindInChild<UIGrid>("skills/grid");
            var cs = FindInChild<UIWidgetContainer>("mlbd");
            cs.onClick = OpenMlbdView;

            gri_embattle = FindInChild<UIGrid>("grid");

            go_tips = FindChild("tips");
            var cs2 = FindInChild<Button>("tips/close");
            cs2.onClick = (go) =>
            {
                go_tips.SetActive(false);
            };

            lab_desc1 = FindInChild<UILabel>("tips/desc");
            lab_desc2 = FindInChild<UILabel>("tips/desc1");

            var cs3 = FindInChild<Button>("btn_change");
            cs3.onClick = (go) =>
            {
                PetChangeLeaderView.Instance.OpenView();
            };

            var cs4 = FindInChild<Button>("btn_wen");
            cs4.onClick = (go) =>
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(516);
            };


            go_mlbd = FindChild("magicSkillView");
            gri_nowPro = FindInChild<UIGrid>("magicSkillView/panel/prop/now");
            gri_nextPro = FindInChild<UIGrid>("magicSkillView/panel/prop/next");

            btn_use = FindInChild<Button>("magicSkillView/panel/btn_use");
            // Looks up the magic skill row for the current level. If that row names an item the
            // bag holds none of, the guide view opens instead of sending requset21; if no row is
            // found, requset21 is sent anyway.
            btn_use.onClick = (go) =>
              {
                  SysPetMagicSkill info = BaseDataMgr.instance.GetDataById<SysPetMagicSkill>(PetMode.Instance.MagicSkillInfo.level);
                  if (info != null && GoodsMode.Instance.getGoodsCountInBag(info.item) == 0)
                  {
                      GoodsGuideToGetView.Instance.OpenTheView(info.item);
                  }
                  else
                  {
                      PetControl.Instance.requset21();
                  }
              };

            go_item = FindChild("magicSkillView/panel/item");

            lab_condition = FindInChild<UILabel>("magicSkillView/panel/condition");
            lab_pro = FindInChild<UILabel>("magicSkillView/panel/prop");
            lab_skillName = FindInChild<UILabel>("magicSkillView/panel/skillName");
            var cs5 = FindInChild<Button>("magicSkillView/btn_close");
            cs5.onClick = (go) =>
              {
                  go_mlbd.SetActive(false);
              };

            sli_exp = FindInChild<UISlider>("magicSkillView/panel/exp");
            lab_exp = FindInChild<UILabel>("magicSkillView/panel/exp/txt");


            go_hhhd = FindChild("hhhd");
            mlbdName = FindInChild<UILabel>("mlbdLvl");
        }

        /// <summary>
        /// Grids are repositioned after activation because the panel may have been filled while it
        /// was hidden.
        /// </summary>
        private void OpenMlbdView(GameObject go)
        {
            go_mlbd.SetActive(true);
            gri_nowPro.Reposition();
            gri_nextPro.Reposition();
        }

        bool showTips = false;
        /// <summary>
        /// Stores the flag before OpenView so HandleAfterOpenView can read it; Openview(true) opens
        /// the screen with the magic skill panel already showing.
        /// </summary>
        public void Openview(bool showTips = false)
        {
            this.showTips = showTips;
            OpenView();
        }

        /// <summary>
        /// The panel is hidden first so a plain open starts without it, then reopened at the end if
        /// showTips is set. UpdateEmbattle also refreshes the skill icons.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            go_mlbd.SetActive(false);
            UpdateEmbattle();
            UpdateMagicSkill();
            UpdateAllPet();
            if (!Effect)
            {
                // Loading is asynchronous, so the callback checks that lab_fight still exists
                // before attaching. EffectDepth is layered against the label so the effect draws
                // in step with it.
                AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/10457.assetbundle", (obj) =>
                  {
                      if (obj != null && lab_fight)
                      {
                          obj.name = "effect";
                          Effect = NGUITools.AddChild(lab_fight.gameObject, obj);
                          EffectDepth ed = NGUITools.AddMissingComponent<EffectDepth>(Effect);
                          ed.AddLayer(lab_fight);
                      }
                  }, null, true);
            }
            if (showTips)
            {
                OpenMlbdView(null);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Clearing the field after destroying makes the next open load the effect again
            // instead of skipping it.
            if (Effect)
            {
                GameObject.Destroy(Effect);
                Effect = null;
            }
        }
        /// <summary>
        /// Fills exactly five slots from EmbattlePets, which may be shorter than five or hold null
        /// entries; both cases are treated as empty slots.
        /// </summary>
        private void UpdateEmbattle()
        {
            List<PetVo> otherList = PetMode.Instance.EmbattlePets;
            List<GameObject> gos = VoUtils.GetGameObjList(gri_embattle, 5);
            ulong allfigh = 0;
            for (int i = 0; i < 5; i++)
            {
                PetVo vo = null;
                if (i < otherList.Count)
                {
                    // vo is declared inside the loop, so each slot's click handler captures its
                    // own pet.
                    vo = otherList[i];
                }
                if (vo != null)
                {
                    NGUITools.FindChild(gos[i], "lock").SetActive(false);
                    NGUITools.FindInChild<UISprite>(gos[i], "lvl").spriteName = "dj_" + vo.SysPet.type;
                    NGUITools.FindInChild<UILabel>(gos[i], "awaken").text = "Lv. " + vo.pPet.level;
                    // Only slot 0 shows the leader marker; clicking a filled slot sends requset2
                    // with 0 as the second argument.
                    NGUITools.FindChild(gos[i], "leader").SetActive(i == 0);
                    NGUITools.FindInChild<UISprite>(gos[i], "bg").spriteName = "diban_kapai1";
                    var cs = NGUITools.FindInChild<Button>(gos[i]);
                    cs.onClick = (go) =>
                    {
                        PetControl.Instance.requset2(vo.pPet.id, 0);
                    };
                    UpdateModel(i, vo.PetId, gos[i].transform);
                    // Sums fightPoint over filled slots only; for example, pets with 1200 and 800
                    // give a label of 2000.
                    allfigh += vo.pPet.fightPoint;
                }
                else
                {
                    NGUITools.FindChild(gos[i], "leader").SetActive(false);
                    NGUITools.FindInChild<UISprite>(gos[i], "lvl").spriteName = string.Empty;
                    NGUITools.FindInChild<UILabel>(gos[i], "awaken").text = string.Empty;
                    // Slot 0 is never locked. Slot i above 0 unlocks when the player's vip is at
                    // least vip_lock_cost[i - 1][1]; for example, slot 3 checks
                    // vip_lock_cost[2][1].
                    if (i == 0 || MeVo.instance.vip >= PetLogic.OtherVo.vip_lock_cost[i - 1][1])
                    {
                        if (RoleModels.ContainsKey(i))
                        {
                            RoleModels[i].Dispose();
                            RoleModels.Remove(i);
                        }
                        NGUITools.FindInChild<UISprite>(gos[i], "bg").spriteName = "diban_kapai1";
                        NGUITools.FindChild(gos[i], "lock").SetActive(false);
                        var cs = NGUITools.FindInChild<Button>(gos[i]);
                        // Unlocked empty slots get an empty handler, which replaces any handler
                        // left from a pet that used to sit there.
                        cs.onClick = (go) =>
                        {
                        };
                    }
                    else
                    {
                        NGUITools.FindInChild<UISprite>(gos[i], "bg").spriteName = "diban_kapai2";
                        NGUITools.FindChild(gos[i], "lock").SetActive(true);
                        NGUITools.FindInChild<UILabel>(gos[i], "lock/vip").text = string.Format("【VIP{0}】开启", PetLogic.OtherVo.vip_lock_cost[i - 1][1]);
                    }
                }
            }
            lab_fight.text = allfigh + "";
            // Called after the slots so the skill icons match the formation just shown.
            UpdateSkill();
        }

        /// <summary>
        /// Keeps the existing model when the slot already shows the same pet id, which avoids
        /// rebuilding on every refresh. Otherwise it disposes the old model and builds a new one
        /// from a PetVo that carries only the id.
        /// </summary>
        private void UpdateModel(int pos, uint id, Transform parent)
        {

            if (RoleModels.ContainsKey(pos))
            {
                if (RoleModels[pos].petVo.PetId == id)
                {
                    return;
                }
                else
                {
                    RoleModels[pos].Dispose();
                    RoleModels.Remove(pos);
                }
            }
            PetVo petVo = new PetVo();
            petVo.PetId = id;
            RoleModels[pos] = DisplayCreater.CreatePet(petVo, false);
            RoleModels[pos].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 270));
            // The model is lifted by SysPet.height and scaled by SysPet.model_radio, both read
            // from the pet's table row.
            RoleModels[pos].AddToUINode(parent, Vector3.up * petVo.SysPet.height, petVo.SysPet.model_radio, 130, -1, null, 345);
        }
        List<PetVo> petList;
        private void UpdateAllPet()
        {
            // Sort works in place on the list PetMode returns, so the order set here is the order
            // used for the items below.
            petList = PetMode.Instance.AllPets;
            petList.Sort(PetLogic.SortPetList);
            // GetGameObjList returns one item per pet, so trans.Count matches petList.Count and
            // the indexing stays in range.
            var trans = VoUtils.GetGameObjList(gri_pet, petList.Count);
            for (int i = 0; i < trans.Count; i++)
            {
                SetPetItem(trans[i], petList[i]);
            }
            gri_pet.Reposition();
            // Repositioning the grid and then resetting the scroll view returns the list to its
            // start after a refresh.
            sc_pet.ResetPosition();
        }

        /// <summary>
        /// Shows the leader's skill2[0] in go_skill and one awaken skill per deployed pet in
        /// gri_skill. With no deployed pets, both are hidden and nothing else runs.
        /// </summary>
        private void UpdateSkill()
        {
            if (PetMode.Instance.EmbattlePets.Count == 0)
            {
                go_skill.SetActive(false);
                gri_skill.SetActive(false);
                return;
            }
            // The leader skill is read only from entry 0 and only when its skill2 array is
            // non-empty; its tips open with type 2.
            if (PetMode.Instance.EmbattlePets[0] != null && PetMode.Instance.EmbattlePets[0].SysPet.skill2.Length > 0)
            {
                go_skill.SetActive(true);
                SetSkillItem(go_skill, PetMode.Instance.EmbattlePets[0].SysPet.skill2[0], PetMode.Instance.EmbattlePets[0], 2);
            }
            else
            {
                go_skill.SetActive(false);
            }
            gri_skill.SetActive(true);
            List<uint> skillIds = new List<uint>();
            List<PetVo> skillPets = new List<PetVo>();
            int num = 0;
            for (int i = 0; i < PetMode.Instance.EmbattlePets.Count; i++)
            {
                // Null entries are skipped, so the icons are compacted: deployed pets at 0 and 2
                // give two icons side by side.
                if (PetMode.Instance.EmbattlePets[i] == null)
                {
                    num = 1;
                    continue;
                }
                else
                {
                    // The awaken row is keyed by pet id and current awaken level. Only the first
                    // skill of that row is shown, and pets whose row is missing or has no skills
                    // add nothing.
                    SysPetAwaken sa = BaseDataMgr.instance.GetDataById<SysPetAwaken>(PetMode.Instance.EmbattlePets[i].PetId, PetMode.Instance.EmbattlePets[i].pPet.awakeLevel);
                    if (sa != null && sa.skill.Length > 0)
                    {
                        skillIds.Add(sa.skill[0]);
                        // skillIds and skillPets are appended together, so index i in one always
                        // matches index i in the other.
                        skillPets.Add(PetMode.Instance.EmbattlePets[i]);
                    }
                }
            }
            var trans = VoUtils.GetGameObjList(gri_skill, skillIds.Count);
            for (int i = 0; i < skillIds.Count; i++)
            {
                SetSkillItem(trans[i], skillIds[i], skillPets[i], 1);
            }
            gri_skill.Reposition();




        }

        /// <summary>
        /// The type value is passed straight to PetSkillTipsView: 2 for the leader skill and 1 for
        /// awaken skills.
        /// </summary>
        private void SetSkillItem(GameObject go, uint skillId, PetVo petVo, int type)
        {
            SysSkillBaseVo skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillId);
            NGUITools.FindInChild<UISprite>(go, "icon").SetSkillIcon(skill.icon);
            NGUITools.FindInChild<UIWidgetContainer>(go, "icon").onClick = (obj) =>
            {
                PetSkillTipsView.Instance.OpenTheView(petVo, type, skillId);
            };
        }

        /// <summary>
        /// Fills one list entry: icon and frame by quality, fight, awaken level, type sprite,
        /// formation badge and one star per pPet.star.
        /// </summary>
        private void SetPetItem(GameObject go, PetVo pet)
        {
            go.SetActive(true);

            NGUITools.FindInChild<UISprite>(go, "icon").SetItemIcon(pet.SysPet.head_icon);
            NGUITools.FindInChild<UISprite>(go, "icon/bg").spriteName = UIUtils.getItemFrameBorder((int)pet.SysPet.quality);
            NGUITools.FindInChild<UILabel>(go, "fight").text = pet.pPet.fightPoint + "";
            NGUITools.FindInChild<UISprite>(go, "diban").SetCommon(UIUtils.getItemFrameBg((int)pet.SysPet.quality));
            NGUITools.FindInChild<UILabel>(go, "awaken").text = pet.pPet.awakeLevel + "";

            NGUITools.FindInChild<UISprite>(go, "lvl").spriteName = "dj_" + pet.SysPet.type;

            int hasPos = PetLogic.GetEmbattlePos(pet.Id);
            // GetEmbattlePos returning 0 clears the badge, 2 picks lab_dueizhang, and any other
            // value picks lab_dueiyuan.
            NGUITools.FindInChild<UISprite>(go, "pos").spriteName = hasPos == 0 ? string.Empty : hasPos == 2 ? "lab_dueizhang" : "lab_dueiyuan";

            UIGrid starGrid = NGUITools.FindInChild<UIGrid>(go, "stars");
            List<GameObject> stars = VoUtils.GetGameObjList(starGrid, (int)pet.pPet.star);
            starGrid.Reposition();
            PetVo vo = pet;
            var cs = NGUITools.FindInChild<Button>(go);
            cs.onClick = (obj) =>
            {
                if (obj)
                {
                    // List clicks send requset2 with 1, while slot clicks send it with 0.
                    PetControl.Instance.requset2(vo.pPet.id, 1);
                }
            };
        }

        /// <summary>
        /// Chooses one of three layouts by the current level and the next level's row. The layout
        /// for level 0 (not yet activated) must come first, because it reads nextVo. When nextVo is
        /// null the skill is at max, and any other level shows current beside next.
        /// </summary>
        private void UpdateMagicSkill()
        {
            go_hhhd.SetActive(PetMode.Instance.CheckMLBD());
            SysPetMagicSkill nowVo = BaseDataMgr.instance.GetDataById<SysPetMagicSkill>(PetMode.Instance.MagicSkillInfo.level);
            SysPetMagicSkill nextVo = BaseDataMgr.instance.GetDataById<SysPetMagicSkill>(PetMode.Instance.MagicSkillInfo.level + 1);
            Dictionary<uint, uint> dic = new Dictionary<uint, uint>();
            if (nowVo.level == 0)
            {
                lab_pro.text = "激活属性";
                lab_condition.text = "激活消耗";
                uint[][] Attribute3s = nextVo.attribute;
                List<GameObject> attr3Item = VoUtils.GetGameObjList(gri_nowPro, Attribute3s.Length);
                List<GameObject> attr3Item1 = VoUtils.GetGameObjList(gri_nextPro, Attribute3s.Length);
                // Before activation, the current column shows each attribute of the next level
                // with value 0, and the next column shows that level's real values.
                for (int i = 0; i < Attribute3s.Length; i++)
                {
                    NGUITools.FindInChild<UILabel>(attr3Item[i], "name").text = VoUtils.GetRoleAttr((int)Attribute3s[i][0]);
                    NGUITools.FindInChild<UILabel>(attr3Item[i], "value").text = VoUtils.GetAttr(0, Attribute3s[i][0]);
                    NGUITools.FindInChild<UILabel>(attr3Item1[i], "name").text = VoUtils.GetRoleAttr((int)Attribute3s[i][0]);
                    NGUITools.FindInChild<UILabel>(attr3Item1[i], "value").text = VoUtils.GetAttr(Attribute3s[i][1], Attribute3s[i][0]);
                }
                sli_exp.SetActive(false);
            }
            else if (nextVo == null)
            {
                lab_pro.text = "满级属性";
                lab_condition.text = string.Empty;
                uint[][] Attribute3s = nowVo.attribute;
                List<GameObject> attr3Item = VoUtils.GetGameObjList(gri_nowPro, Attribute3s.Length);
                List<GameObject> attr3Item1 = VoUtils.GetGameObjList(gri_nextPro, Attribute3s.Length);
                for (int i = 0; i < Attribute3s.Length; i++)
                {
                    NGUITools.FindInChild<UILabel>(attr3Item[i], "name").text = VoUtils.GetRoleAttr((int)Attribute3s[i][0]);
                    NGUITools.FindInChild<UILabel>(attr3Item[i], "value").text = VoUtils.GetAttr(Attribute3s[i][1], Attribute3s[i][0]);
                    NGUITools.FindInChild<UILabel>(attr3Item1[i], "name").text = VoUtils.GetRoleAttr((int)Attribute3s[i][0]);
                    NGUITools.FindInChild<UILabel>(attr3Item1[i], "value").text = VoUtils.GetAttr(Attribute3s[i][1], Attribute3s[i][0]);
                    // dic sums values per attribute id, so two entries for the same id, such as 50
                    // and 30, count as 80 toward the fight point. In the level 0 layout dic stays
                    // empty.
                    if (dic.ContainsKey(Attribute3s[i][0]))
                    {
                        dic[Attribute3s[i][0]] += Attribute3s[i][1];
                    }
                    else
                    {
                        dic.Add(Attribute3s[i][0], Attribute3s[i][1]);
                    }
                }
                go_item.SetActive(false);
                btn_use.SetActive(false);
                sli_exp.SetActive(true);
                sli_exp.value = 1;
                lab_exp.text = "MAX";
            }
            else
            {
                lab_pro.text = "下级属性";
                lab_condition.text = "升级消耗";
                uint[][] Attribute3s = nowVo.attribute;
                uint[][] nextAttribute3s = nextVo.attribute;
                List<GameObject> attr3Item = VoUtils.GetGameObjList(gri_nowPro, Attribute3s.Length);
                List<GameObject> attr3Item1 = VoUtils.GetGameObjList(gri_nextPro, nextAttribute3s.Length);
                // The loop runs over the current row's length and indexes the next row with the
                // same i, so the next row must have at least as many entries.
                for (int i = 0; i < Attribute3s.Length; i++)
                {
                    NGUITools.FindInChild<UILabel>(attr3Item[i], "name").text = VoUtils.GetRoleAttr((int)Attribute3s[i][0]);
                    NGUITools.FindInChild<UILabel>(attr3Item[i], "value").text = VoUtils.GetAttr(Attribute3s[i][1], Attribute3s[i][0]);
                    NGUITools.FindInChild<UILabel>(attr3Item1[i], "name").text = VoUtils.GetRoleAttr((int)nextAttribute3s[i][0]);
                    NGUITools.FindInChild<UILabel>(attr3Item1[i], "value").text = VoUtils.GetAttr(nextAttribute3s[i][1], nextAttribute3s[i][0]);
                    if (dic.ContainsKey(Attribute3s[i][0]))
                    {
                        dic[Attribute3s[i][0]] += Attribute3s[i][1];
                    }
                    else
                    {
                        dic.Add(Attribute3s[i][0], Attribute3s[i][1]);
                    }
                }
                sli_exp.SetActive(true);
                // Exp is cast to float before dividing; for example, 30 exp against a next level
                // needing 120 sets the bar to 0.25 and the label to "30/120".
                sli_exp.value = (float)PetMode.Instance.MagicSkillInfo.exp / nextVo.exp;
                lab_exp.text = PetMode.Instance.MagicSkillInfo.exp + "/" + nextVo.exp;
            }
            magicFigh = GoodsConst.CalcFightPoint(VoUtils.RevertFormatAttr(dic), true);
            lab_skillName.text = nowVo.name;
            // Arguments are swapped in the format, so level 3 of a skill named X shows as "X
            // Lv.3".
            mlbdName.text = string.Format("{1} Lv.{0}", PetMode.Instance.MagicSkillInfo.level, nowVo.name);
            // The upgrade item is always shown as needing one; the count turns red at zero, the
            // same condition under which btn_use opens the guide instead of sending the request.
            uint count = GoodsMode.Instance.getGoodsCountInBag(nowVo.item);
            ItemContainer container = go_item.AddMissingComponent<ItemContainer>().initContainer();
            container.setGoods(nowVo.item);
            container.labelNumber.text = count + "/1";
            container.onClick = (GameObject go) =>
            {
                GoodsGuideToGetView.Instance.OpenTheView(nowVo.item);
            };
            if (count == 0)
            {
                container.labelNumber.color = ColorConst.RED1_COLOR;
            }
            else
            {
                container.labelNumber.color = ColorConst.GREEN_COLOR;
            }
            container.updateGoodsSprite();
            gri_nowPro.Reposition();
            gri_nextPro.Reposition();
        }

        #region update
        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler, so the view stops hearing PetMode updates while it
            // is not registered.
            PetMode.Instance.dataUpdated += UpdateHandler;
        }

        public override void CancelUpdateHandler()
        {
            PetMode.Instance.dataUpdated -= UpdateHandler;
        }

        /// <summary>
        /// Code 2 refreshes both the slots and the full list. Each handled code also refreshes
        /// PetView's tips, and any other code is ignored.
        /// </summary>
        private void UpdateHandler(object sender, int code)
        {
            if (code == 2)
            {
                UpdateEmbattle();
                UpdateAllPet();
                PetView.Instance.UpdateTips();
            }
            else if (code == 18)   //只刷新出战
            {
                UpdateEmbattle();
                PetView.Instance.UpdateTips();
            }
            else if (code == 20)   //刷新秘灵奔袭
            {
                UpdateMagicSkill();
                PetView.Instance.UpdateTips();
            }
        }
        #endregion
    }
}
