/*
 * Shows a pet's skills, lets the player pick skill slots to lock, and lets them choose a skill
 * book from their goods. Init caches nine skill icons plus a toggle and lock sprite for each of
 * slots 1 to 8, then calls the base Init. UpdateInfo fills the icons from the pet's skill list,
 * rebuilds the book grid and clears every lock. The lock button alternates between showing toggles
 * for picking and showing lock icons for the picks, with lockList holding the picked slot numbers.
 * The learn button sends the pet id and the chosen book id through PetControl, and code 10 from
 * PetMode reloads the pet and redraws.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.u3d.bases.debug;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.vo;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Pet
{
    public class PetLearnSkillView : PetBaseTipsView
    {
        Button btn_lock;
        bool Locking;

        /// <summary>
        /// Slot 0 has only an icon; slots 1 to 8 also have a toggle and a lock sprite stored at
        /// index slot minus one, which is why skills holds nine entries and the other arrays eight.
        /// </summary>
        UISprite[] skills = new UISprite[9];
        UISprite[] locks = new UISprite[8];
        UIToggle[] tog_skill = new UIToggle[8];
        List<uint> lockList = new List<uint>();

        GameObject skillBookItem;
        UIGrid gri_skillBook;
        uint currentSkillBookId;


        protected override void Init()
        {
            for (int i = 0; i < 9; i++)
            {
                skills[i] = FindInChild<UISprite>("skill/grid/" + i + "/icon");
            }

            for (int i = 1; i < 9; i++)
            {
                // The toggle object is named after its slot number, which OnStateChange parses to
                // learn which slot changed.
                tog_skill[i - 1] = FindInChild<UIToggle>("skill/grid/" + i + "/" + i);
                tog_skill[i - 1].onStateChange = OnStateChange;
                tog_skill[i - 1].SetActive(false);
                locks[i - 1] = FindInChild<UISprite>("skill/grid/" + i + "/lock");
                NGUITools.SetActive(locks[i - 1], false);
            }

            btn_lock = FindInChild<Button>("btn_lock");
            btn_lock.onClick = LockOnClick;

            FindInChild<Button>("btn_learn").onClick = delegate(GameObject o)
            {
                Singleton<PetControl>.Instance.requset12(vo.pPet.id, currentSkillBookId);
            };

            gri_skillBook = FindInChild<UIGrid>("items/grid");
            skillBookItem = FindChild("items/grid/0");

            base.Init();
        }

        protected override void UpdateInfo()
        {
            for(int i=0;i<9;i++)
            {
                if(i<vo.pPet.skills.Count)
                {
                    // Icon i is taken from the skill entry whose val equals i, not from list
                    // position i; that entry's key is the skill id looked up in SysSkillBaseVo.
                    var skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(vo.pPet.skills.Find(o => o.val == i).key);
                    skills[i].SetSkillIcon(skillVo.icon);
                    // skillVo is declared inside the loop, so each slot's handler opens tips for
                    // its own skill.
                    skills[i].gameObject.FindInChild<UIWidgetContainer>().onClick = delegate(GameObject o)
                    {
                        Singleton<MountSkillTipsView>.Instance.OpenView(skillVo.id);
                    };
                }
                else
                {
                    // Empty slots get a handler that does nothing, replacing one left from an
                    // earlier pet, and their sprite is cleared.
                    skills[i].gameObject.FindInChild<UIWidgetContainer>().onClick = delegate(GameObject o)
                    {
                    };
                    skills[i].spriteName = string.Empty;
                }
            }

            UpdateSkillBag();

            // Every redraw resets both the picked slots and the lock icons, so after learning
            // nothing shows as locked.
            lockList.Clear();
            for(int i=1;i<9;i++)
            {
                NGUITools.SetActive(locks[i - 1], false);
            }
        }

        void OnStateChange(bool b)
        {
            // Example: turning on the toggle named 3 adds 3 to lockList; turning it off removes 3
            // if present.
            int index = int.Parse(UIToggle.current.name);
            if (b)
            {
                lockList.Add((uint)index);
            }
            else if(lockList.Contains((uint)index))
            {
                lockList.Remove((uint)index);
            }

        }

        /// <summary>
        /// When not locking, the picks are cleared and one unchecked toggle is shown per skill
        /// after the first, so a pet with 4 skills gets toggles at indices 0 to 2 for slots 1 to 3.
        /// When locking, those toggles are hidden and a lock sprite appears on each slot whose
        /// number is in lockList. Locking then flips.
        /// </summary>
        void LockOnClick(GameObject go)
        {
            if (Locking)
            {
                for(int i=0;i<vo.pPet.skills.Count-1;i++)
                {
                    tog_skill[i].SetActive(false);
                }
                for (int i = 0; i < vo.pPet.skills.Count - 1; i++)
                {
                    // Index i stands for slot i + 1, matching how Init stored the toggles and lock
                    // sprites.
                    NGUITools.SetActive(locks[i], lockList.Contains((uint)(i + 1)));
                }
            }
            else
            {
                lockList.Clear();
                for(int i=0;i<vo.pPet.skills.Count-1;i++)
                {
                    tog_skill[i].SetActive(true);
                    tog_skill[i].value = false;
                }
            }
            Locking = !Locking;
        }

        protected override void CloseView(GameObject go)
        {
            // Resetting Locking makes the next lock click start in the picking phase, whatever
            // phase the view was closed in.
            Locking = false;
            base.CloseView(go);
        }


        void UpdateSkillBag()
        {
            // Fabao goods fetched with the argument 3 fill the book grid; each entry shows its
            // goodsId icon and count, while a click stores the entry's separate id field.
            var skillbooks = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.GetPGoodsByTypeNew(Com.Game.Module.Role.GoodsMode.GoodsType.Fabao, 3);
            var list = VoUtils.GetGameObjList(gri_skillBook, skillBookItem, skillbooks.Count);
            for(int i=0;i<list.Count;i++)
            {
                ItemContainer itc = list[i].AddMissingComponent<ItemContainer>().initContainer();
                itc.setGoods(skillbooks[i].goodsId );
                itc.setItemCount(skillbooks[i].count, true);
                itc.updateGoodsSprite();
                // Copied into a loop-local so each handler keeps its own book id.
                uint goodsid = skillbooks[i].id;
                itc.onClick = delegate(GameObject o)
                {
                    currentSkillBookId = goodsid;
                };
            }
            // With at least one book, the first is preselected in both currentSkillBookId and its
            // toggle; with none, currentSkillBookId keeps its earlier value.
            if (skillbooks.Count > 0)
            {
                currentSkillBookId = skillbooks[0].id;
                list[0].FindInChild<UIToggle>().value = true;
            }
        }

        protected override void OnRegiest()
        {
            Singleton<PetMode>.Instance.dataUpdated += UpdateHandler;
        }

        protected override void OnRemove()
        {
            Singleton<PetMode>.Instance.dataUpdated -= UpdateHandler;
        }

        void UpdateHandler(System.Object data, int code)
        {
            if (code == 10)
            {
                // The pet is looked up again in AllPets by pPet.id, so the redraw uses the
                // refreshed data object and not the one the view was opened with.
                vo = Singleton<PetMode>.Instance.AllPets.Find(o => o.pPet.id == vo.pPet.id);
                UpdateInfo();
            }
        }
    }
}
