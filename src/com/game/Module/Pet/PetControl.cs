/*
 * Connects the pet and lottery features to the game server. NetListener registers one reply
 * handler per server command on AppNet.main. Each requset method builds a packet with the
 * Module_21 or Module_166 writers and sends it through AppNet.gameNet, and the server's reply
 * later reaches the matching Fun handler. Handlers decode the reply's memory stream into a typed
 * message. Most of them show a nonzero result code through ErrorCodeManager and stop. Accepted
 * data goes to the shared PetMode singleton, and a few handlers also refresh pets on the map
 * through AppMap, branching on the current map's with_trump flag.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using Proto;
using com.net;
using com.net.interfaces;
using PCustomDataType;
using com.game.manager;
using com.game.vo;
using com.game.module.core;
using com.u3d.bases.display.character;

namespace Com.Game.Module.Pet
{
    /// <summary>
    /// Networking controller for pets; it holds no fields of its own, so all pet state lives in
    /// PetMode and the map objects.
    /// </summary>
    class PetControl : BaseControl<PetControl>
    {
        public PetControl()
        {

        }

        /// <summary>
        /// Overrides the BaseControl hook that wires replies; a handler not added here never
        /// receives its command, so every new Fun method needs an addCMD line.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(5377u, Fun_21_1);
            AppNet.main.addCMD(5378u, Fun_21_2);
            AppNet.main.addCMD(5379u, Fun_21_3);
            AppNet.main.addCMD(5380u, Fun_21_4);
            AppNet.main.addCMD(5386u, Fun_21_10);
            AppNet.main.addCMD(5387u, Fun_21_11);
            AppNet.main.addCMD(5388u, Fun_21_12);
            AppNet.main.addCMD(5389u, Fun_21_13);
            AppNet.main.addCMD(5390u, Fun_21_14);
            AppNet.main.addCMD(5391u, Fun_21_15);
            AppNet.main.addCMD(5392u, Fun_21_16);
            AppNet.main.addCMD(5393u, Fun_21_17);
            AppNet.main.addCMD(5394u, Fun_21_18);
            AppNet.main.addCMD(5395u, Fun_21_19);

            AppNet.main.addCMD(5396u, Fun_21_20);
            AppNet.main.addCMD(5397u, Fun_21_21);

            AppNet.main.addCMD(5398u, Fun_21_22);

            AppNet.main.addCMD(5399u, Fun_21_23);

            AppNet.main.addCMD(5400u, Fun_21_24);

            AppNet.main.addCMD(5401u, Fun_21_25);

            AppNet.main.addCMD(5402u, Fun_21_26);//寵物卡牌變化
            //抽獎
            AppNet.main.addCMD(42497u, Fun_166_1);
            // The lottery replies are registered alongside the pet replies and update the same
            // PetMode instance.
            AppNet.main.addCMD(42498u, Fun_166_2);
            AppNet.main.addCMD(42499u, Fun_166_3);

        }
        //寵物卡牌变化
        public void Fun_21_26(INetData data)
        {
            // Card updates carry no result code here, so every decoded message goes straight to
            // PetMode.
            PetCardUpdateMsg_21_26 msg = new PetCardUpdateMsg_21_26();
            msg.read(data.GetMemoryStream());

            Singleton<PetMode>.Instance.UpdateChangeCard(msg);
        }

        /// <summary>
        /// Devour request; its reply is decoded by Fun_21_25.
        /// </summary>
        public void requset25(uint cardId, List<ulong> materialList)
        {
            MemoryStream stream = Module_21.write_21_25(cardId, materialList);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Applies the devour result without checking a result code.
        /// </summary>
        public void Fun_21_25(INetData data)
        {
            PetCardDevourMsg_21_25 msg = new PetCardDevourMsg_21_25();
            msg.read(data.GetMemoryStream());

            Singleton<PetMode>.Instance.UpdateCombineCard(msg);
        }

        /// <summary>
        /// Asks for card information, answered by Fun_21_24.
        /// </summary>
        public void requset24()
        {
            MemoryStream stream = Module_21.write_21_24();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Card info is forwarded unconditionally to PetMode.UpdateCardInfo.
        /// </summary>
        public void Fun_21_24(INetData data)
        {
            PetCardMsg_21_24 msg = new PetCardMsg_21_24();
            msg.read(data.GetMemoryStream());

            Singleton<PetMode>.Instance.UpdateCardInfo(msg);
        }

        /// <summary>
        /// Revive notice, with no result code; an id not found in AllPets is ignored.
        /// </summary>
        public void Fun_21_23(INetData data)
        {
            PetReviveMsg_21_23 msg = new PetReviveMsg_21_23();
            msg.read(data.GetMemoryStream());

            PetVo petVo = Singleton<PetMode>.Instance.AllPets.Find(o => o.Id == msg.id);
            if (petVo != null)
            {
                // On with_trump maps the pet is also revived on the player's map object, so HP
                // must be set before RevivePet reads the pet.
                if (MapParser.Instance.MapVo.with_trump)
                {
                    petVo.CurHp = petVo.pPet.attr.Find(o => o.key == 1).val;
                    AppMap.Instance.me.RevivePet(petVo);
                    // A full HP refresh is raised only when the revived pet sits in embattle slot
                    // 0.
                    if (Singleton<PetMode>.Instance.EmbattlePets[0] != null && Singleton<PetMode>.Instance.EmbattlePets[0].Id == msg.id)
                    {
                        Singleton<PetMode>.Instance.DataUpdate((int)PetMode.USE_UPDATE.ALL_HP);
                    }
                }
                else
                {
                    // Off with_trump maps only the stored HP is reset, leaving the map untouched.
                    petVo.CurHp = petVo.pPet.attr.Find(o => o.key == 1).val;
                }
            }


        }


        /// <summary>
        /// Awakening reply; skills are recomputed after PetMode applies the awaken data, so
        /// SetSkill sees the new state.
        /// </summary>
        public void Fun_21_22(INetData data)
        {
            PetAwakeMsg_21_22 msg = new PetAwakeMsg_21_22();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<PetMode>.Instance.UpdateAwaken(msg);
            // With with_trump the awakened pet is looked up on the map by its id string; otherwise
            // only the player's first listed pet is refreshed.
            if (MapParser.Instance.MapVo.with_trump)
            {
                PetDisplay pet = AppMap.Instance.GetPet(msg.id.ToString());
                if (pet != null)
                {
                    pet.petVo.SetSkill();
                }
            }
            else
            {
                if (AppMap.Instance.me.PetList.Count > 0)
                {
                    AppMap.Instance.me.PetList[0].petVo.SetSkill();
                }
            }

        }

        /// <summary>
        /// Awaken request, answered by Fun_21_22.
        /// </summary>
        public void requset22(ulong id)
        {
            MemoryStream stream = Module_21.write_21_22(id);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Exchange reply; failures stop before PetMode is touched.
        /// </summary>
        public void Fun_166_3(INetData data)
        {
            LottoExchangeMsg_166_3 msg = new LottoExchangeMsg_166_3();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<PetMode>.Instance.UdpateExchange(msg);
        }

        /// <summary>
        /// Exchange request, answered by Fun_166_3.
        /// </summary>
        public void requset166_3(uint petId)
        {
            MemoryStream stream = Module_166.write_166_3(petId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Lottery info has no result-code check.
        /// </summary>
        public void Fun_166_1(INetData data)
        {
            LottoInfoMsg_166_1 msg = new LottoInfoMsg_166_1();
            msg.read(data.GetMemoryStream());

            Singleton<PetMode>.Instance.UpdateLottoInfo(msg);
        }

        /// <summary>
        /// Lottery info request, answered by Fun_166_1.
        /// </summary>
        public void requset166_1()
        {
            MemoryStream stream = Module_166.write_166_1();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Draw reply; only a zero code reaches UpdateLotto.
        /// </summary>
        public void Fun_166_2(INetData data)
        {
            LottoDoMsg_166_2 msg = new LottoDoMsg_166_2();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<PetMode>.Instance.UpdateLotto(msg);
        }

        /// <summary>
        /// Draw request; opType is passed to the writer as given.
        /// </summary>
        public void requset166_2(byte opType)
        {
            MemoryStream stream = Module_166.write_166_2(opType);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Magic-skill request, answered by Fun_21_21.
        /// </summary>
        public void requset21()
        {
            MemoryStream stream = Module_21.write_21_21();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Magic-skill reply; errors are shown and PetMode is left unchanged.
        /// </summary>
        void Fun_21_21(INetData data)
        {
            PetMagicSkillMsg_21_21 msg = new PetMagicSkillMsg_21_21();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<PetMode>.Instance.UpdateMagicSkill(msg);
        }

        /// <summary>
        /// Registered under command 5396 but decoded with PetInheritMsg_21_9; the result goes to
        /// UpdateInferit.
        /// </summary>
        void Fun_21_20(INetData data)
        {
            PetInheritMsg_21_9 msg = new PetInheritMsg_21_9();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<PetMode>.Instance.UpdateInferit(msg);
        }

        /// <summary>
        /// Unlock-position request, answered by Fun_21_19.
        /// </summary>
        public void requset19(byte id)
        {
            MemoryStream stream = Module_21.write_21_19(id);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// A successful unlock updates the formation positions in PetMode.
        /// </summary>
        void Fun_21_19(INetData data)
        {
            PetUnlockPosMsg_21_19 msg = new PetUnlockPosMsg_21_19();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<PetMode>.Instance.UpdateFormationPos(msg);
        }

        /// <summary>
        /// Attribute pushes carry no result code and go straight to UpdateAttr.
        /// </summary>
        void Fun_21_18(INetData data)
        {
            PetAttrUpdateMsg_21_18 msg = new PetAttrUpdateMsg_21_18();
            msg.read(data.GetMemoryStream());

            Singleton<PetMode>.Instance.UpdateAttr(msg);
        }

        /// <summary>
        /// Hatch-start request, answered by Fun_21_17.
        /// </summary>
        public void requset17(byte id)
        {
            MemoryStream stream = Module_21.write_21_17(id);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// The decoded reply is used only to show an error; a success changes no state here.
        /// </summary>
        void Fun_21_17(INetData data)
        {
            PetStartHatchMsg_21_17 msg = new PetStartHatchMsg_21_17();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// Hatch-collect request, answered by Fun_21_16.
        /// </summary>
        public void requset16(uint id)
        {
            MemoryStream stream = Module_21.write_21_16(id);
            AppNet.gameNet.send(stream);
        }

        void Fun_21_16(INetData data)
        {
            PetGetHatchMsg_21_16 msg = new PetGetHatchMsg_21_16();
            msg.read(data.GetMemoryStream());

            // Every nonzero code is shown, but code 2102 then falls through to the hatch refresh
            // just like success.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                if (msg.code != 2102)
                {
                    return;
                }

            }

            // Signals PetMode to refresh hatch data instead of passing the message on.
            Singleton<PetMode>.Instance.DataUpdate((int)PetMode.USE_UPDATE.HATCH);
        }

        /// <summary>
        /// Hatch info is forwarded with no result-code check.
        /// </summary>
        void Fun_21_15(INetData data)
        {
            PetHatchInfoMsg_21_15 msg = new PetHatchInfoMsg_21_15();
            msg.read(data.GetMemoryStream());

            Singleton<PetMode>.Instance.UpdatePetHatch(msg);
        }

        /// <summary>
        /// Skill lock request; id, skillId and lockType are all written into one packet and
        /// answered by Fun_21_14.
        /// </summary>
        public void requset14(ulong id, uint skillId, byte lockType)
        {
            MemoryStream stream = Module_21.write_21_14(id, skillId, lockType);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Lock reply; only success reaches UpdateSkillLock.
        /// </summary>
        void Fun_21_14(INetData data)
        {
            PetLockSkillMsg_21_14 msg = new PetLockSkillMsg_21_14();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<PetMode>.Instance.UpdateSkillLock(msg);
        }

        /// <summary>
        /// Fight-state request, answered by Fun_21_13.
        /// </summary>
        public void requset13(ulong id, byte state)
        {
            MemoryStream stream = Module_21.write_21_13(id, state);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Fight reply; failures leave PetMode unchanged.
        /// </summary>
        void Fun_21_13(INetData data)
        {
            PetGotoFightMsg_21_13 msg = new PetGotoFightMsg_21_13();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<PetMode>.Instance.UpdateGoToFight(msg);
        }

        /// <summary>
        /// Skill study request using the item goodsId, answered by Fun_21_12.
        /// </summary>
        public void requset12(ulong id, uint goodsId)
        {
            MemoryStream stream = Module_21.write_21_12(id, goodsId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Study reply; only a zero code reaches UpdateLearnSkill.
        /// </summary>
        void Fun_21_12(INetData data)
        {
            PetStudySkillMsg_21_12 msg = new PetStudySkillMsg_21_12();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<PetMode>.Instance.UpdateLearnSkill(msg);
        }

        /// <summary>
        /// Rename request, answered by Fun_21_11.
        /// </summary>
        public void requset11(ulong id, string newName)
        {
            MemoryStream stream = Module_21.write_21_11(id, newName);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Rename reply; errors are shown and the name in PetMode stays as it was.
        /// </summary>
        void Fun_21_11(INetData data)
        {
            PetRenameMsg_21_11 msg = new PetRenameMsg_21_11();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<PetMode>.Instance.UpdateRename(msg);
        }

        /// <summary>
        /// Release request, answered by Fun_21_10.
        /// </summary>
        public void requset10(ulong id)
        {
            MemoryStream stream = Module_21.write_21_10(id);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Release reply; only success reaches UpdateReleased.
        /// </summary>
        void Fun_21_10(INetData data)
        {
            PetReleaseMsg_21_10 msg = new PetReleaseMsg_21_10();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<PetMode>.Instance.UpdateReleased(msg);
        }

        /// <summary>
        /// Star-up request consuming the listed material ids, answered by Fun_21_4.
        /// </summary>
        public void requset4(ulong id, List<ulong> materialId)
        {
            MemoryStream stream = Module_21.write_21_4(id, materialId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Star-up reply; the map pet is refreshed after PetMode so SetSkill reads the new star
        /// data.
        /// </summary>
        void Fun_21_4(INetData data)
        {
            PetUpStarMsg_21_4 msg = new PetUpStarMsg_21_4();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<PetMode>.Instance.UpdateStar(msg);
            // Unlike the awaken handler, this lookup runs on any map and is skipped when no pet
            // with that id is displayed.
            PetDisplay pet = AppMap.Instance.GetPet(msg.id.ToString());
            if (pet != null)
            {
                pet.petVo.SetSkill();
            }


        }

        /// <summary>
        /// Level-up request, answered by Fun_21_3.
        /// </summary>
        public void requset3(ulong id)
        {
            MemoryStream stream = Module_21.write_21_3(id);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Level-up reply; only success reaches UpdateLevelUp.
        /// </summary>
        void Fun_21_3(INetData data)
        {
            PetUpLevelMsg_21_3 msg = new PetUpLevelMsg_21_3();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<PetMode>.Instance.UpdateLevelUp(msg);
        }

        /// <summary>
        /// Formation request placing pet id at slot pos, answered by Fun_21_2.
        /// </summary>
        public void requset2(ulong id, byte pos)
        {
            MemoryStream stream = Module_21.write_21_2(id, pos);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Formation reply; PetMode is updated first so the map code below reads the new embattle.
        /// </summary>
        void Fun_21_2(INetData data)
        {
            PetFormationMsg_21_2 msg = new PetFormationMsg_21_2();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<PetMode>.Instance.UpdateEmbattle(msg);

            // With with_trump the player's pet list is cleared and rebuilt; otherwise only the
            // single displayed pet's skills are recomputed, if one exists.
            if (MapParser.Instance.MapVo.with_trump)
            {
                MeVo.instance.SetPetList(null);
               AppMap.Instance.me.ResetPet();
            }
            else
            {
                if (AppMap.Instance.me.petDisplay != null)
                {
                    AppMap.Instance.me.petDisplay.petVo.SetSkill();
                }




            }
        }

        /// <summary>
        /// Full pet list request, answered by Fun_21_1.
        /// </summary>
        public void requset1()
        {
            MemoryStream stream = Module_21.write_21_1();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Full list reply replaces all pet info in PetMode without a result-code check.
        /// </summary>
        void Fun_21_1(INetData data)
        {
            PetListMsg_21_1 msg = new PetListMsg_21_1();
            msg.read(data.GetMemoryStream());

            Singleton<PetMode>.Instance.UpdateAllInfo(msg);
        }
    }
}
