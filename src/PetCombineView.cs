/*
 * Runs the pet star-up screen: the player picks one main material of the same type as the pet
 * being upgraded, plus a set number of secondary materials of the same star level, then sends them
 * to the server. OpenTheView stores the target pet, and HandleAfterOpenView clears any earlier
 * picks before UpdateInfo loads star data and builds the skill row, candidate list and material
 * slots. Each candidate row's toggle updates sellectMain or sellectList, and every change redraws
 * the slots through UpdateItems. The dic map links pets back to their toggles, so slot clicks and
 * the one-key fill act through the same toggle handler.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Game.Module.Pet;
using System.Timers;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.game.data;

/// <summary>
/// The selection state lives in sellectMain, sellectList and isSellectMain. The candidate list, the
/// toggles in dic and the slot grid are all rebuilt from that state.
/// </summary>
public class PetCombineView : BaseView<PetCombineView>
{

    UIGrid gri_pet;
    UIGrid gri_skill;
    UIGrid gri_item;
    UIScrollView sc_pet;
    Button btn_onkey;
    Button btn_up;
    Button btn_return;
    UILabel lab_num;
    UILabel lab_desc;
    UILabel lab_name;
    UISprite sp_head;
    UISprite sp_headBg;
    UISprite sp_pos;
    UISprite sp_mainIcon;
    UISprite sp_mainBg;
    UISprite sp_mainLvl;
    UISprite sp_mainKuang;
    UISprite sp_headdiban;
    /// <summary>
    /// The pet being upgraded. It must be set by OpenTheView before the view opens, because every
    /// refresh reads it.
    /// </summary>
    PetVo curVo;
    PetVo sellectMain;
    GameObject item;
    /// <summary>
    /// Star table rows for the current star and the next one. A null nextStar means the pet is
    /// already at max star.
    /// </summary>
    SysPetStar nowStar;
    SysPetStar nextStar;
    UIWidgetContainer wic_add;
    UIWidgetContainer wic_sellect;
    GameObject go_none;

    /// <summary>
    /// True while the list is filtered to pets of the same type, for choosing the main material.
    /// </summary>
    bool isSellectMain = false;
    List<PetVo> sellectList = new List<PetVo>();
    /// <summary>
    /// The candidate pets in the order shown, so index i matches row i of gri_pet.
    /// </summary>
    List<PetVo> petList;
    protected override void Init()
    {
        FindInChild<Button>("btn_rule").onClick = o =>
        {
            com.game.Public.Rules.RulesView.instance.ShowWindow(567);
        };
        gri_item = FindInChild<UIGrid>("items");
        gri_skill = FindInChild<UIGrid>("skills");
        gri_pet = FindInChild<UIGrid>("scrollview/grid");
        sc_pet = FindInChild<UIScrollView>("scrollview");
        btn_onkey = FindInChild<Button>("btn_oneKey");
        btn_onkey.onClick = OneKey;
        btn_up = FindInChild<Button>("btn_up");
        btn_return = FindInChild<Button>("btn_return");
        lab_num = FindInChild<UILabel>("num");
        lab_desc = FindInChild<UILabel>("desc");
        lab_name = FindInChild<UILabel>("name/name");
        sp_head = FindInChild<UISprite>("icon/icon");
        sp_headBg = FindInChild<UISprite>("icon/bg");
        sp_headdiban = FindInChild<UISprite>("icon/diban");
        sp_pos = FindInChild<UISprite>("icon/pos");
        sp_mainIcon = FindInChild<UISprite>("item/icon");
        sp_mainBg = FindInChild<UISprite>("item/bg");
        sp_mainLvl = FindInChild<UISprite>("item/lvl");
        sp_mainKuang = FindInChild<UISprite>("item/kuang");
        go_none= FindChild("none");

        // Closing also reactivates PetAdvanceView's GameObject when that view is still marked as
        // open.
        btn_return.onClick = (ob) => {
            CloseView();
            if (Singleton<PetAdvanceView>.Instance.IsOpened)
            {
                Singleton<PetAdvanceView>.Instance.gameObject.SetActive(true);
            }
        };

        // Upgrade runs only with a main material and exactly nextStar.coin secondaries. The toggle
        // handler never lets sellectList grow past that count.
        btn_up.onClick = (ob) =>
        {
            if (sellectMain == null)
            {
                com.game.Public.Message.MessageManager.Show("请放入主材料");
                return;
            }
            else if(sellectList.Count < nextStar.coin)
            {
                com.game.Public.Message.MessageManager.Show("副材料不足");
                return;
            }
            // The id list starts with the main material, then the secondaries in the order they
            // were picked. The target pet's Id is passed separately.
            List<ulong> l = new List<ulong>();
            // Each material sends PetId when its Id is below the player's MeVo Id, and its own Id
            // otherwise.
            if (sellectMain.Id < MeVo.instance.Id)
            {
                l.Add(sellectMain.PetId);
            }
            else
            {
                l.Add(sellectMain.Id);
            }
            for (int i = 0; i < sellectList.Count;i++)
            {
                if (sellectList[i].Id < MeVo.instance.Id)
                {
                    l.Add(sellectList[i].PetId);
                }
                else
                {
                    l.Add(sellectList[i].Id);
                }
                
            }
            Singleton<PetControl>.Instance.requset4(curVo.Id,l);
        };


        wic_add = FindInChild<UIWidgetContainer>("item/add");
        wic_sellect = FindInChild<UIWidgetContainer>("item/sellect");
        wic_sellect.SetActive(false);
        // Both the add and select widgets flip main-pick mode, show or hide the select marker, and
        // rebuild the list filtered to the same type.
        wic_sellect.onClick = wic_add.onClick = (ob) =>
        {
            isSellectMain = !isSellectMain;
            wic_sellect.SetActive(isSellectMain);
            UpdaPetList();
        };
        


    }

    /// <summary>
    /// Fills the picks automatically by forcing rows' toggles on, so the toggle handlers below do
    /// the real selection work.
    /// </summary>
    void OneKey(GameObject go) {
        if (nextStar == null || petList == null)
        {
            return;
        }
        // Main-pick filtering is left before the walk, so the list does not change during it.
        if (isSellectMain)
        {
            isSellectMain = false;
            wic_sellect.SetActive(false);
            UpdaPetList();
        }
        // Walks from the end of the list, so the card entries appended after the sorted pets are
        // tried first.
        for (int i = petList.Count-1; i >= 0; i--)
        {
            int pos = PetLogic.GetEmbattlePos(petList[i].Id);
            // Deployed pets are skipped, just as their toggles are hidden in the list.
            if (pos != 0)
            {
                continue;
            }
            // While no main is set, the first same-type pet met becomes the main.
            if (petList[i].SysPet.type == curVo.SysPet.type && sellectMain == null)
            {
                dic[petList[i]].ForceSetValueTrue();
            }
            else if (sellectList.Count < nextStar.coin || sellectMain == null)
            {
                if (sellectList.Count < nextStar.coin)
                {
                    dic[petList[i]].ForceSetValueTrue();
                }
            }
            else {
                // Reached only when both the main and the secondaries are complete.
                break;
            }


        }
        // Redraws the slots once after the walk, in addition to any redraws done by the handlers.
        UpdateItems();
    }

    /// <summary>
    /// Maps each listed pet to its row toggle. Each rebuild overwrites entries, and none are
    /// removed.
    /// </summary>
    Dictionary<PetVo, UIToggle> dic = new Dictionary<PetVo, UIToggle>();
    protected override void HandleAfterOpenView()
    {
        sellectList.Clear();
        sellectMain = null;
        isSellectMain = false;
        UpdateInfo();
    }

    /// <summary>
    /// curVo is set before OpenView, because the open sequence ends in UpdateInfo, which reads it.
    /// </summary>
    public void OpenTheView(PetVo petVo)
    {
        curVo = petVo;
        OpenView();
    }

    /// <summary>
    /// Rich-text color tags for the skill labels, picked by the skill's position in the row.
    /// </summary>
    string[] color = new string[] { "[d248fa]", "[ff7e00]", "[DB0606]", "[DB0606]", "[DB0606]" };
    /// <summary>
    /// Looks up the star rows by pet id and star. At max star it only sets the two labels and
    /// returns, so the skills, list and slots are not rebuilt.
    /// </summary>
    void UpdateInfo() {
        nowStar = BaseDataMgr.instance.GetDataById<SysPetStar>(curVo.PetId, curVo.pPet.star);
        nextStar = BaseDataMgr.instance.GetDataById<SysPetStar>(curVo.PetId, curVo.pPet.star + 1);
        if (nextStar == null)
        {
            lab_num.text  = lab_desc.text = "已满星";
            return;
        }
        // The level cap shown is the current level plus 10.
        lab_desc.text = "[402d27]升星后获得新的升星技能\n[129f31]（提升）[-]等级上限为[db0606]" + (curVo.pPet.level + 10) + "[-]级";
        lab_name.text = curVo.pPet.name;
        // The count shown is coin plus consume. For example, coin 3 and consume 1 shows 4 pets.
        lab_num.text = "选择[129F31]" + (nextStar.coin + nextStar.consume) + "[-]个[129F31]" + curVo.pPet.star + "[-]星宠物作为升星材料";
        sp_head.SetItemIcon(curVo.SysPet.head_icon);
        sp_headBg.spriteName = com.game.Public.UICommon.UIUtils.getItemFrameBorder((int)curVo.SysPet.quality);
        sp_headdiban.spriteName = com.game.Public.UICommon.UIUtils.getItemFrameBg((int)curVo.SysPet.quality);
        int pos = PetLogic.GetEmbattlePos( curVo.pPet.id);
        // A position of 0 shows no badge, 1 shows one badge, and any other value shows the second
        // badge.
        sp_pos.spriteName = pos == 0 ? string.Empty : pos == 1 ? "lab_dueiyuan" : "lab_dueizhang";
        sp_mainBg.spriteName = com.game.Public.UICommon.UIUtils.getItemFrameBorder((int)curVo.SysPet.quality);
        sp_mainKuang.spriteName = com.game.Public.UICommon.UIUtils.getItemFrameBg((int)curVo.SysPet.quality);
        sp_mainLvl.spriteName = "dj_" + curVo.SysPet.type;
        UdpateSkill();
        UpdaPetList();
        UpdateItems();
    }

    /// <summary>
    /// Collects the distinct first skill ids over every star row of this pet, in table order, and
    /// shows one icon for each.
    /// </summary>
    void UdpateSkill()
    {
        List<uint> skillType = new List<uint>();
        List<SysPetStar> star = BaseDataMgr.instance.GetDataListByType<SysPetStar>().FindAll(o => o.id == curVo.PetId);
        for (int i = 0; i < star.Count; i++)
        {
            if (!skillType.Contains(star[i].skill[0]))
            {
                skillType.Add(star[i].skill[0]);
            }
        }

        List<GameObject> l = gri_skill.GetGameObjList(skillType.Count);
        for (int i = 0; i < l.Count; i++)
        {
            SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillType[i]);
            l[i].FindInChild<UISprite>("icon").SetSkillIcon(skillVo.icon);
            // A skill stays gray until the pet's star reaches the skill's lvl.
            l[i].FindInChild<UISprite>("icon").IsGray = curVo.pPet.star < skillVo.lvl;
            l[i].FindInChild<UIWidgetContainer>("icon").onClick = (ob) =>
            {
                Singleton<PetSkillTipsView>.Instance.OpenTheView(curVo, 3, (uint)skillVo.id);
            };

           l[i].FindInChild<UILabel>("desc").text = "[925d3c]升星" + color[i] + skillVo.lvl + "[-]星激活";
                
        }
        gri_skill.Reposition();
    }



    /// <summary>
    /// Candidates are the player's pets at the same star as the target, excluding the target
    /// itself. In main-pick mode they are narrowed to the same type.
    /// </summary>
    void UpdaPetList()
    {
        petList = Singleton<PetMode>.Instance.AllPets.FindAll(o => o.pPet.star == curVo.pPet.star && o.pPet.id != curVo.pPet.id);
        if (isSellectMain)
        {
            petList = petList.FindAll(o => o.SysPet.type == curVo.SysPet.type);
            petList.Sort(PetLogic.SortPetList);
            // Card entries whose base star_max equals the target's star are appended after
            // sorting, so they stay unsorted at the end of the list.
            foreach (var i in Singleton<PetMode>.Instance.cardDic)
            {
                SysPetBase petBase = BaseDataMgr.instance.GetDataById<SysPetBase>(i.Key);

                if (petBase.star_max == curVo.pPet.star && petBase.type == curVo.SysPet.type)
                {
                    petList.AddRange(i.Value);
                }
            }
        }
        else
        {
            petList.Sort(PetLogic.SortPetList);
            foreach (var i in Singleton<PetMode>.Instance.cardDic)
            {
                SysPetBase petBase = BaseDataMgr.instance.GetDataById<SysPetBase>(i.Key);

                if (petBase.star_max == curVo.pPet.star )
                {
                    petList.AddRange(i.Value);
                }
            }
        }

        go_none.SetActive(petList.Count == 0);

      
        List<GameObject> l = gri_pet.GetGameObjList(petList.Count);
        for (int i = 0; i < l.Count; i++)
        {
            PetVo vo = petList[i];
            int pos = PetLogic.GetEmbattlePos(vo.pPet.id);
            
            l[i].FindInChild<UISprite>("pos").spriteName = pos == 0 ? string.Empty : pos == 1 ? "lab_dueiyuan" : "lab_dueizhang";
            l[i].FindInChild<UISprite>("icon").SetItemIcon(vo.SysPet.head_icon);
            l[i].FindInChild<UISprite>("bg").spriteName = com.game.Public.UICommon.UIUtils.getItemFrameBorder((int)vo.SysPet.quality);
            l[i].FindInChild<UISprite>("diban").spriteName = com.game.Public.UICommon.UIUtils.getItemFrameBg((int)vo.SysPet.quality);
            UIGrid grid = l[i].FindInChild<UIGrid>("stars");
            List<GameObject> stars = grid.GetGameObjList((int)vo.pPet.star);
            grid.Reposition();
            UIToggle tog = l[i].FindInChild<UIToggle>("tog");
            dic[vo] = tog;
            // The old handler is removed before the value is set, so any handler left on the row
            // from an earlier build does not fire during the rebuild.
            tog.onStateChange = null;
            // Rows for pets that are already picked are ticked again, so picks survive a rebuild.
            if (sellectList.Find(o => o.Id == vo.Id) != null || (sellectMain != null && vo.Id == sellectMain.Id))
            {
                tog.value = true;
            }
            else
            {
                tog.value = false;
            }

            // Deployed pets (pos not 0) have their toggle hidden and cannot be picked.
            if (pos != 0)
            {
                tog.SetActive(false);
            }
            else
            {
                tog.SetActive(true);
                tog.onStateChange = o =>
                {
                    if(o)
                    {
                       // Ticking a pet that is already picked changes nothing and skips the
                       // redraw.
                       if (sellectList.Find(p => p.Id == vo.Id) != null ||
                            (sellectMain != null && sellectMain.Id == vo.Id))
                        {
                            return;
                        }
                        else
                        {
                            // A same-type pet becomes the main only if no main is set yet. Picking
                            // it also leaves main-pick mode and rebuilds the full list.
                            if (vo.SysPet.type == curVo.SysPet.type && sellectMain == null)
                            {
                                sellectMain = vo;
                                if (isSellectMain)
                                {
                                    isSellectMain = false;
                                    UpdaPetList();
                                }
                            }
                            else
                            {
                                // At coin secondaries the pick is refused. The prompt depends on
                                // whether a main is already set, and the toggle is set back off.
                                if (sellectList.Count >= nextStar.coin)
                                {
                                    if (sellectMain != null)
                                    {
                                        com.game.Public.Message.MessageManager.Show("材料已满");
                                    }
                                    else
                                    {
                                        com.game.Public.Message.MessageManager.Show("副材料已满");
                                    }
                                    tog.value = false;
                                    return;
                                }
                                else
                                {
                                    PetVo _petvo = sellectList.Find(p => p.Id == vo.Id);
                                    if (_petvo == null)
                                    {
                                        sellectList.Add(vo);
                                    }
                                }

                            }
                        }
                        
                    }
                    else
                    {
                        // Unticking clears the main if this pet is the main, and otherwise removes
                        // the pet from the secondaries.
                        if (sellectMain != null && vo.Id == sellectMain.Id)
                        {
                            sellectMain = null;
                        }
                        else
                        {
                            PetVo _petvo = sellectList.Find(p => p.Id == vo.Id);
                            if (_petvo != null)
                            {
                                sellectList.Remove(vo);
                            }
                        }
                    }
                    UpdateItems();
                };
            }
        }
        gri_pet.Reposition();
        sc_pet.ResetPosition();
    }
    /// <summary>
    /// The main slot's click unticks the main's toggle through dic, so removal goes through the
    /// same handler as unticking the row.
    /// </summary>
    void UpdateItems()
    {
       
        if (sellectMain != null)
        {
            sp_mainIcon.SetItemIcon(sellectMain.SysPet.head_icon);
            sp_mainIcon.gameObject.FindInChild<UIWidgetContainer>().onClick = o =>
            {
                dic[sellectMain].value = false;
            };
            wic_add.SetActive(false);
            wic_sellect.SetActive(false);
        }
        else
        {
            sp_mainIcon.gameObject.FindInChild<UIWidgetContainer>().onClick = o => { };
            wic_add.SetActive(true);
            sp_mainIcon.spriteName = string.Empty;
        }
        // Draws five slots. Those under sellectList.Count show picked pets, those under
        // nextStar.coin are empty and open, and the rest are locked. For example, with coin 3 and
        // one pick, slot 0 is filled, slots 1 and 2 are open, and slots 3 and 4 are locked.
        List<GameObject> l = gri_item.GetGameObjList(5); 
        for (int i = 0; i < l.Count;i++)
        {
            GameObject go = l[i];
            if (i < sellectList.Count)
            {
                go.FindInChild<UISprite>("icon").SetItemIcon(sellectList[i].SysPet.head_icon);
                go.FindInChild<UISprite>("bg").spriteName = com.game.Public.UICommon.UIUtils.getItemFrameBorder((int)sellectList[i].SysPet.quality);
                go.FindInChild<UISprite>("diban").SetCommon(com.game.Public.UICommon.UIUtils.getItemFrameBg((int)sellectList[i].SysPet.quality));
                go.FindChild("lock").SetActive(false);
                // Copies i so each click handler keeps its own slot index rather than the final
                // loop value.
                int index = i;
                go.FindInChild<UIWidgetContainer>("icon").onClick = ob=> {
                    dic[sellectList[index]].value = false;
                };
            }
            else if (i < nextStar.coin)
            {
                go.FindInChild<UISprite>("icon").spriteName = string.Empty;
                go.FindInChild<UISprite>("bg").spriteName = "frame_item";
                go.FindChild("lock").SetActive(false);
                go.FindInChild<UIWidgetContainer>("icon").onClick = ob => { };
            }
            else
            {
                go.FindInChild<UISprite>("icon").spriteName = string.Empty;
                go.FindInChild<UISprite>("bg").spriteName = "frame_item";
                go.FindChild("lock").SetActive(true);
                go.FindInChild<UIWidgetContainer>("icon").onClick = ob => { };
            }
        }
        gri_item.Reposition();
    }

    /// <summary>
    /// Listens for pet data updates while the view is registered. CancelUpdateHandler removes the
    /// same handler.
    /// </summary>
    public override void RegisterUpdateHandler()
    {
        Singleton<PetMode>.Instance.dataUpdated += UdpatedInfo;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<PetMode>.Instance.dataUpdated -= UdpatedInfo;
    }

    /// <summary>
    /// On update code 4, this view closes and PetAdvanceView opens. Other codes are ignored.
    /// </summary>
    void UdpatedInfo(object sender, int code) {
        if (code == 4)
        {
            CloseView();
            Singleton<PetAdvanceView>.Instance.OpenView();
        }
    }

}
