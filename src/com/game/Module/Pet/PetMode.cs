/*
 * Holds the client-side pet state that server messages fill in: the owned pets, the formation
 * order, card stacks, lotto, hatch and magic skill data. Each Update method takes one proto
 * message, changes the shared lists or swaps the held message object, and then raises DataUpdate
 * with a matching UPDATE_ code so listening views can refresh. The red-point getters compute
 * lazily. Updates set NeedReCheckTips or NeedUpdateAwakeTip, and the next read recomputes its
 * flags and clears the marker. The lead pet in the formation sets the player's extra skill through
 * SetRoleSkill, which runs after a full list load and after every formation change that finds its
 * pet.
 */
using System.Collections.Generic;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Role;
using com.game.Public.Message;
using com.game.vo;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.module.Guide;
using com.game;
using com.game.module.main;

namespace Com.Game.Module.Pet
{
    /// <summary>
    /// One shared instance reached through Singleton&lt;PetMode&gt;. Several checks below read
    /// their lists through that instance rather than through this, so both paths must stay the same
    /// object.
    /// </summary>
    class PetMode : BaseMode<PetMode>
    {
        #region ####### 变量
        /// <summary>
        /// Event codes passed to DataUpdate. The values run 1 to 27 and then jump to 38 and 39, so
        /// a new code needs a value that none of them, nor the USE_UPDATE values, already uses.
        /// </summary>
        public const int UPDATE_INFO = 1;
        public const int UPDATE_FORMATION = 2;
        public const int UPDATE_UPLEVEL = 3;
        public const int UPDATE_UPSTAR = 4;
        public const int UPDATE_TRAIN = 5;
        public const int UPDATE_REFINE = 6;
        public const int UPDATE_INHERIT = 7;
        public const int UPDATE_RELEASED = 8;
        public const int UPDATE_RENAME = 9;
        public const int UPDATE_LEARN_SKILL = 10;
        public const int UPDATE_SPECIAL_REFINE = 11;
        public const int UPDATE_GOTO_FIGHT = 12;
        public const int UPDATE_LOCK_SKILL = 13;
        public const int UPDATE_GET_HATCH = 14;
        public const int UPDATE_HATCH_INFO = 15;
        public const int UPDATE_GET_FIRST = 16;
        public const int UPDATE_ATTR = 17;
        public const int UPDATE_FROMATION_OPEN = 18;
        public const int UPDATE_REFINE_ERROR = 19;
        public const int UPDATE_MAGIC = 20;
        public const int UPDATE_LOTTO_INFO = 21;
        public const int UPDATE_LOTTO = 22;
        public const int UPDATE_AWAKEN = 23;
        public const int UPDATE_SCORE = 24;
        public const int UPDATE_MAIN_DIE = 25;
        public const int UPDATE_MAIN_RELIVE = 26;
        public const int UPDATE_CARD_INFO = 27;
        public const int UPDATE_CARD_COMBINE = 38;
        public const int UPDATE_CARD_CHANGE = 39;
        /// <summary>
        /// These values start at 100, above every UPDATE_ code, so they never match one of those
        /// codes.
        /// </summary>
        public enum USE_UPDATE { ALL_HP = 100, HATCH = 101 }
        /// <summary>
        /// The hatch codes under the names the main screen tests: the hatched pet was taken back
        /// (21_16, the hatch slot empties), the hatch info arrived (21_15), the first pet arrived.
        /// </summary>
        public const int DATA_SYN_14 = (int)USE_UPDATE.HATCH;
        /// <summary>
        /// These aliases equal UPDATE_HATCH_INFO (15) and UPDATE_GET_FIRST (16). A listener testing
        /// either name reacts to the same DataUpdate call.
        /// </summary>
        public const int DATA_RSP_15 = UPDATE_HATCH_INFO;
        public const int DATA_RSP_16 = UPDATE_GET_FIRST;

        /// <summary>
        /// Cached red-point results. They hold only while NeedReCheckTips is false, and both
        /// getters below rewrite them together.
        /// </summary>
        private bool _isShowTips;
        private bool _isShowAscensionTips;

        /// <summary>
        /// Starts true so the first read of ShowTips or ShowAscensionTips computes the caches.
        /// </summary>
        private bool _needReCheckTips = true;
        /// <summary>
        /// Every owned pet. UpdateAllInfo replaces a known pet with a new PetVo at the end of the
        /// list, so a PetVo reference kept elsewhere can go stale after a list message.
        /// </summary>
        private List<PetVo> _allPets = new List<PetVo>();
        /// <summary>
        /// UpdateStar and UpdateAwaken take a shallow copy of a pet's pPet here before they write
        /// the new values, so a reader can compare the old state with the new one.
        /// </summary>
        public PetVo lastPetVo = new PetVo();
        /// <summary>
        /// One entry per formation slot, in the server's posList order. An entry is null when its
        /// id matches no owned pet. Entry 0 is the lead pet that SetRoleSkill reads.
        /// </summary>
        private List<PetVo> _embattlePets = new List<PetVo>();
        /// <summary>
        /// Unlocked formation positions, appended by UpdateFormationPos with no check for
        /// duplicates.
        /// </summary>
        public List<byte> OpenFormationPos = new List<byte>();
        /// <summary>
        /// Only the first entry of the latest hatch info message is kept here.
        /// </summary>
        public PCustomDataType.PKvt petHatch = new PCustomDataType.PKvt();
        public Proto.PetMagicSkillMsg_21_21 MagicSkillInfo = new Proto.PetMagicSkillMsg_21_21();
        public Proto.LottoInfoMsg_166_1 lottoInfo = new Proto.LottoInfoMsg_166_1();
        /// <summary>
        /// UpdateCombineCard edits devourList inside this object in place. UpdateCardInfo replaces
        /// the whole object.
        /// </summary>
        public Proto.PetCardMsg_21_24 cardInfo = new Proto.PetCardMsg_21_24();//记录刚登录时的数据
        /// <summary>
        /// Maps a card id to synthetic PetVo objects, one for each owned copy. They are built by
        /// UpdateCardInfo and UpdateChangeCard and are never added to AllPets.
        /// </summary>
        public Dictionary<uint,List<PetVo>> cardDic = new Dictionary<uint, List<PetVo>>();
        public bool needGetMainInfo = true;

        /// <summary>
        /// Skill id chosen for the lead pet, or 0 when there is none. SetRoleSkill compares against
        /// it so it refreshes the UI only on a change. GetPetSkill declares a local with the same
        /// name and leaves this field alone.
        /// </summary>
        public uint skillId = 0;//技能
        #endregion

        #region ###### 红点相关
        /// <summary>
        /// Both tip getters share the same recompute block, so a read of either one refreshes both
        /// caches and clears the shared flag.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (NeedReCheckTips)
                {
                    NeedReCheckTips = false;
                    _isShowAscensionTips = CheckAdvanceRedPoint();
                    _isShowTips = _isShowAscensionTips || CheckEmbattleTips() ||CheckLottoRedPoint() ||CheckMLBD();
                }
                // The open-state check and the pet count are evaluated on every read, not cached.
                // Having no pets therefore hides the tip even when the cached flag is true.
                return _isShowTips && OpenLevelLimitManager.CheckOpenState(412,false) && AllPets.Count > 0;
            }
        }

        public bool ShowAscensionTips
        {
            get
            {
                // Same block as in ShowTips. Whichever getter runs first after an update does the
                // work for both.
                if (NeedReCheckTips)
                {
                    NeedReCheckTips = false;
                    _isShowAscensionTips = CheckAdvanceRedPoint();
                    _isShowTips = _isShowAscensionTips || CheckEmbattleTips() ||CheckLottoRedPoint() ||CheckMLBD();
                }
                return _isShowAscensionTips && OpenLevelLimitManager.CheckOpenState(412, false) && AllPets.Count > 0;
            }
        }

        /// <summary>
        /// Any change reported by GoodsMode marks the awaken tip stale, because CanAwake depends on
        /// counts in the bag.
        /// </summary>
        protected override void InitMode()
        {
            base.InitMode();
            NeedUpdateAwakeTip = true;
            Singleton<GoodsMode>.Instance.AddListener(GoodsModeListner);
        }


        void GoodsModeListner(object sender, int code)
        {
            NeedUpdateAwakeTip = true;
        }

        PCustomDataType.PKeyValue GetPk(uint key, uint val)
        {
            return new PCustomDataType.PKeyValue()
            {
                key = key,
                val = val
            };
        }
        public bool NeedReCheckTips
        {
            get
            {
                return _needReCheckTips;
            }
            set
            {
                _needReCheckTips = value;
            }
        }

        /// <summary>
        /// Counts filled slots and open slots. Slot 0 is always open, and slot i opens when the
        /// player's vip reaches vip_lock_cost[i-1][1]. The result is true when an open slot is
        /// empty and there are more pets than filled slots. Example: vip meets only the first
        /// threshold, so 2 slots are open. With 1 slot filled and 3 pets, the check returns true.
        /// </summary>
        public bool CheckEmbattleTips()
        {
            int EmbattleNumber=0;
            int OpenNumber=0;
            for (int i = 0; i < EmbattlePets.Count; i++)
            {
                if (EmbattlePets[i] != null)
                {
                    EmbattleNumber++;
                }
            }
            // Five slots are checked, so vip_lock_cost must have at least four rows with at least
            // two values each.
            for (int i = 0; i < 5; i++)
            {
                if (i == 0)
                {
                    OpenNumber++;
                }
                else
                {
                    if (MeVo.instance.vip >= PetLogic.OtherVo.vip_lock_cost[i - 1][1])
                    {
                        OpenNumber++;
                    }
                }
            }
            if (OpenNumber > EmbattleNumber && AllPets.Count > EmbattleNumber)
            {
                return true;
            }
            return false;
        }
        #endregion
        #region ######  通讯消息
        public List<PetVo> AllPets
        {
            get
            {
                return _allPets;
            }
            private set
            {
                _allPets = value;
            }
        }

        public List<PetVo> EmbattlePets
        {
            get
            {
                return _embattlePets;
            }
        }

        /// <summary>
        /// Matches on PetId, the pet's type id, and returns the first owned pet of that type, or
        /// null.
        /// </summary>
        public PetVo GetTrumpByTrumpId(uint trumpId)
        {
            if (AllPets != null)
            {
                foreach (var item in AllPets)
                {
                    if (item.PetId == trumpId)
                    {
                        return item;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Matches on the unique Id, so at most one pet can match. Returns null when no pet has
        /// that Id.
        /// </summary>
        public PetVo GetTrumpById(uint uid)
        {
            if (AllPets != null)
            {
                foreach (var item in AllPets)
                {
                    if (item.Id == uid)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// An opType of 0 is a full load that clears the pets and the formation first. Any other
        /// opType merges the listed pets into what is already held.
        /// </summary>
        public void UpdateAllInfo(Proto.PetListMsg_21_1 msg)
        {
            if (msg.opType == 0)
            {
                //第一次获得宠物列表
                EmbattlePets.Clear();
                _allPets.Clear();
            }
            else if(_allPets.Count == 0)
            {
                DataUpdate(UPDATE_GET_FIRST);
                GuideScriptManager.Instance.BeginScript(999);
            }

            // Pets are matched on pPet.id. A known pet is removed and rebuilt at the end of the
            // list, and UPDATE_SPECIAL_REFINE is raised once for each replaced pet.
            for (int i = 0; i < msg.pet.Count; i++)
            {
                PetVo originalVo = _allPets.Find(o => o.pPet.id == msg.pet[i].id);
                if (originalVo == null)
                {
                    _allPets.Add(PetLogic.CreatePetVo(msg.pet[i]));
                }
                else
                {
                    _allPets.Remove(originalVo);
                    _allPets.Add(PetLogic.CreatePetVo(msg.pet[i]));
                    DataUpdate(UPDATE_SPECIAL_REFINE);
                }
            }
            // For opType 0 the formation was cleared above. For any other opType these ids are
            // appended after the entries already present.
            for (int i = 0; i < msg.posList.Count; i++)
            {
                var find = _allPets.Find(o => o.pPet.id == msg.posList[i]);
                _embattlePets.Add(find);
            }
            // The lead skill is recomputed here only on a full load.
            if (msg.opType == 0)
            {
                SetRoleSkill();
            } 
            // Marks both red-point caches stale so the next read sees the new pets.
            NeedReCheckTips = true;
            DataUpdate(UPDATE_INFO);
            NeedUpdateAwakeTip = true;
        }

        /// <summary>
        /// Rebuilds the whole formation from posList and then updates the fight state of the one
        /// pet named by msg.id.
        /// </summary>
        public void UpdateEmbattle(Proto.PetFormationMsg_21_2 msg)
        {
            EmbattlePets.Clear();
            // Resetting skillId to 0 makes SetRoleSkill treat any skill the new lead has as a
            // change, so the icon is refreshed.
            skillId = 0;
            for (int i = 0; i < msg.posList.Count; i++)
            {
                var find = _allPets.Find(o => o.pPet.id == msg.posList[i]);
                _embattlePets.Add(find);
            }
            // When msg.id matches no owned pet, the method returns after rebuilding the formation.
            // SetRoleSkill, the tip flags and UPDATE_FORMATION are then all skipped.
            var petVo = _allPets.Find(i => i.pPet.id == msg.id);
            if (petVo == null)
            {
                return;
            }
            // The pet gets fightState 1 only when it sits in slot 0. The fight state of every
            // other pet stays as it was.
            if (msg.posList.Count > 0 && msg.id == msg.posList[0])
            {
                petVo.pPet.fightState = 1;
            }
            else
            {
                petVo.pPet.fightState = 0;
            }
            SetRoleSkill();
            NeedReCheckTips = true;
            DataUpdate(UPDATE_FORMATION);
            NeedUpdateAwakeTip = true;
        }
        /// <summary>
        /// Picks the lead pet's skill from the chain that starts at skill2[0]. Each link's lvl is a
        /// fight-point threshold. The loop follows next links while the fight points reach them.
        /// For example, base lvl 100 and next lvl 500: fightPoint 300 picks the base skill, and
        /// fightPoint 50 gives 0. The skill icon and the player's skills are refreshed only when
        /// the chosen value differs, and always when there is no lead pet.
        /// </summary>
        void SetRoleSkill()
        {
            // A skill is looked for only when the lead slot holds a pet whose skill2 list is not
            // empty. Otherwise the skill is cleared and the UI refreshed.
            if (EmbattlePets.Count > 0 && EmbattlePets[0] != null && EmbattlePets[0].SysPet.skill2.Length > 0)
            {
                var fightvalue = EmbattlePets[0].pPet.fightPoint;
                SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(EmbattlePets[0].SysPet.skill2[0]);
                // The loop has no bound on i. It ends when the next link is missing, when the next
                // link's lvl exceeds the fight points, or when the current link's lvl is not
                // reached.
                for (int i = 0; ; i++)
                {
                    // lvl is cast through long to ulong so it can be compared as unsigned against
                    // fightPoint.
                    if ((ulong)(long)vo.lvl <= fightvalue)
                    {

                        SysSkillBaseVo vo2 = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)vo.next);
                        if (vo2 == null || (ulong)(long)vo2.lvl > fightvalue)
                        {
                            // The icon and the player's skills are refreshed only when the chosen
                            // skill differs from the one already stored.
                            if (skillId != vo.id)
                            {
                                skillId = (uint)vo.id;
                                Singleton<MainView>.Instance.skillView.SetSkillIcon();
                                if (AppMap.Instance.me != null)
                                {
                                    AppMap.Instance.me.Initkill();
                                }
                            }
                            break;
                        }
                        vo = vo2;
                    }
                    else
                    {
                        if (skillId != vo.id)
                        {
                            skillId = 0;
                            Singleton<MainView>.Instance.skillView.SetSkillIcon();
                            if (AppMap.Instance.me != null)
                            {
                                AppMap.Instance.me.Initkill();
                            }
                        }
                        break;
                    }
                }

            }
            else
            {
                skillId = 0;
                Singleton<MainView>.Instance.skillView.SetSkillIcon();
                if (AppMap.Instance.me != null)
                {
                    AppMap.Instance.me.Initkill();
                }
            }
        }

        /// <summary>
        /// Walks the same threshold chain as SetRoleSkill for any pet, with no UI side effects.
        /// Example: links at lvl 100, 500 and 900 with fightPoint 600 move from 100 to 500, stop
        /// because 900 is above 600, and return the id of the 500 link. The pet's skill2 must have
        /// at least one entry.
        /// </summary>
        public uint GetPetSkill(PetVo petVo)
        {
            var fightvalue = petVo.pPet.fightPoint;
            // This local hides the skillId field, so the field is never written here.
            uint skillId = 0;
                SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(petVo.SysPet.skill2[0]);
                for (int i = 0; ; i++)
                {
                    if ((ulong)(long)vo.lvl <= fightvalue)
                    {
                        SysSkillBaseVo vo2 = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)vo.next);
                        if (vo2 == null || (ulong)(long)vo2.lvl > fightvalue)
                        {
                            if (skillId != vo.id)
                            {
                                skillId = (uint)vo.id;
                            }
                            break;
                        }
                        vo = vo2;
                    }
                    else
                    {
                        if (skillId != vo.id)
                        {
                            skillId = 0;
                        }
                        break;
                    }
                }
                return skillId;
        }
        /// <summary>
        /// Rebuilds cardDic from scratch. Each cardList entry has a card id as key and an owned
        /// count as val, and one synthetic PetVo is built per copy.
        /// </summary>
        public void UpdateCardInfo(Proto.PetCardMsg_21_24 msg)
        {
            this.cardDic.Clear();
            this.cardInfo = msg;
            for (int i = 0; i < msg.cardList.Count; i++)
            {
                for (int j = 0; j < msg.cardList[i].val; j++)
                {
                    PetVo pvo = new PetVo();
                    PCustomDataType.PPet proPet = new PCustomDataType.PPet();
                    pvo.pPet = proPet;
                    proPet.petId = pvo.PetId = msg.cardList[i].key;
                    // The synthetic Id is key*10 plus the copy index. For example, key 2001 with 3
                    // copies gives 20010, 20011 and 20012. Ids stay unique across keys only while
                    // every count is below 10.
                    proPet.id = pvo.Id = msg.cardList[i].key * 10u + (ulong)j;
                    proPet.star = (ushort)pvo.SysPet.star[0][0];
                    if (cardDic.ContainsKey(msg.cardList[i].key))
                    {
                        cardDic[msg.cardList[i].key].Add(pvo);
                    }
                    else
                    {
                        List<PetVo> list = new List<PetVo>();
                        list.Add(pvo);
                        cardDic[msg.cardList[i].key] = list;
                    }
                }
            }
            DataUpdate(UPDATE_CARD_INFO);
        }

        /// <summary>
        /// Rebuilds only the keys named in the message. Keys not listed keep their lists, and a val
        /// of 0 leaves an empty list rather than removing the key. cardInfo is not touched here.
        /// </summary>
        public void UpdateChangeCard(Proto.PetCardUpdateMsg_21_26 msg)
        {
            for (int i = 0; i < msg.cardList.Count; i++)
            {
                if (cardDic.ContainsKey(msg.cardList[i].key))
                {
                    // The existing list object is cleared and refilled, so views that hold this
                    // list see the new copies.
                    cardDic[msg.cardList[i].key].Clear();
                    for (int j = 0; j < msg.cardList[i].val; j++)
                    {
                        PetVo pvo = new PetVo();
                        PCustomDataType.PPet proPet = new PCustomDataType.PPet();
                        pvo.pPet = proPet;
                        proPet.petId = pvo.PetId = msg.cardList[i].key;
                        proPet.id = pvo.Id = msg.cardList[i].key * 10u + (ulong)j;
                        proPet.star = (ushort)pvo.SysPet.star[0][0];
                        cardDic[msg.cardList[i].key].Add(pvo);
                    }
                }
                else
                {
                    // A new key gets an empty list stored first, and the loop then fills it
                    // through the dictionary.
                    List<PetVo> list = new List<PetVo>();
                    cardDic[msg.cardList[i].key] = list;
                    for (int j = 0; j < msg.cardList[i].val; j++)
                    {
                        PetVo pvo = new PetVo();
                        PCustomDataType.PPet proPet = new PCustomDataType.PPet();
                        pvo.pPet = proPet;
                        proPet.petId = pvo.PetId = msg.cardList[i].key;
                        proPet.id = pvo.Id = msg.cardList[i].key * 10u + (ulong)j;
                        proPet.star = (ushort)pvo.SysPet.star[0][0];
                        cardDic[msg.cardList[i].key].Add(pvo);
                    }
                }

            }
            DataUpdate(UPDATE_CARD_CHANGE);
        }

        /// <summary>
        /// Records the devour progress for msg.cardId in cardInfo.devourList, updating the entry if
        /// one exists and adding one if not. It then drops the consumed pets from AllPets.
        /// </summary>
        public void UpdateCombineCard(Proto.PetCardDevourMsg_21_25 msg)
        {
            PCustomDataType.PKeyValue pkv = cardInfo.devourList.Find(o => o.key == msg.cardId);
            if (pkv != null)
            {
                pkv.val = msg.progress;
            }
            else
            {
                pkv = new PCustomDataType.PKeyValue();
                pkv.key = msg.cardId;
                pkv.val = msg.progress;
                cardInfo.devourList.Add(pkv);
            }
            // Ids in delList that match no pet are skipped. cardDic and the formation are not
            // changed here.
            if (msg.delList.Count > 0)
            {
                for (int i = 0; i < msg.delList.Count; i++)
                {
                    PetVo tempVo = _allPets.Find(o => o.Id == msg.delList[i]);
                    if (tempVo != null)
                    {
                        _allPets.Remove(tempVo);
                    }
                }
            }
            DataUpdate(UPDATE_CARD_COMBINE);
        }

        /// <summary>
        /// Resets exp, shows the fight-power gain, then stores the new fight points and level.
        /// </summary>
        public void UpdateLevelUp(Proto.PetUpLevelMsg_21_3 msg)
        {
            PCustomDataType.PPet pet = _allPets.Find(o => o.Id == msg.id).pPet;
            pet.exp = 0;
            // The gain must be computed before fightPoint is overwritten. Example: old 1200 and
            // new 1350 show 150. Nothing is shown when the value did not rise.
            if (msg.fightPoint > pet.fightPoint)
            {
                Singleton<FightVUpView>.Instance.OpenView(msg.fightPoint - pet.fightPoint, false);
            }
            pet.fightPoint = msg.fightPoint;
            pet.level = msg.level;
            DataUpdate(UPDATE_UPLEVEL);
        }

        /// <summary>
        /// Replaces the whole object. UpdateLotto and UdpateExchange later patch single fields of
        /// it.
        /// </summary>
        public void UpdateLottoInfo(Proto.LottoInfoMsg_166_1 msg)
        {
            lottoInfo = msg;
            DataUpdate(UPDATE_LOTTO_INFO);
        }
        /// <summary>
        /// Queues every reward in the alert view, then opens it and copies the new counters into
        /// lottoInfo.
        /// </summary>
        public void UpdateLotto(Proto.LottoDoMsg_166_2 msg)
        {
            for (int i = 0; i < msg.list.Count; i++)
            {
                SysItemVo temp = BaseDataMgr.instance.GetDataById<SysItemVo>(msg.list[i].key);
                // The item's other field is parsed as a pet base id. The type of that pet decides
                // the fourth argument of addOneGoods, which is true at type 3 and above.
                SysPetBase sys = BaseDataMgr.instance.GetDataById<SysPetBase>(uint.Parse(temp.other));
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.list[i].key,msg.list[i].val,0,sys.type>=3,false);
            }
            // The callback is set before addComplete opens the alert. The first argument of
            // addComplete is true only when there is more than one reward.
            Singleton<CommonNewItemsAlertView>.Instance.CallBack = Singleton<PetLottoView>.Instance.ResetEffect;
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(msg.list.Count>1,true,string.Empty);
            lottoInfo.freeTime = msg.freeTime;
            lottoInfo.remainTimes = msg.remainTimes;
            lottoInfo.score = msg.score;
            DataUpdate(UPDATE_LOTTO);
        }

        /// <summary>
        /// Takes a snapshot first, then writes star, fight points and attributes, and removes the
        /// material pets.
        /// </summary>
        public void UpdateStar(Proto.PetUpStarMsg_21_4 msg)
        {
            PetVo tempVo = _allPets.Find(i => i.Id == msg.id);
            // This copy must happen before any field of pPet changes, or lastPetVo would hold the
            // new values.
            lastPetVo.pPet = tempVo.pPet.ShallowCopy();
            tempVo.pPet.star = msg.star;

            if (msg.fightPoint > tempVo.pPet.fightPoint)
            {
                Singleton<FightVUpView>.Instance.OpenView(msg.fightPoint - tempVo.pPet.fightPoint, false);
            }
            tempVo.pPet.fightPoint = msg.fightPoint;
            tempVo.pPet.attr = msg.attr;
            // Material ids that match no owned pet are skipped.
            for (int i = 0; i < msg.materialId.Count; i++)
            {
                var find = _allPets.Find(o => o.Id == msg.materialId[i]);
                if (find != null)
                {
                    _allPets.Remove(find);
                }
            }
            // The code is raised twice, once plain and once with the pet id for listeners that
            // need the id.
            DataUpdate(UPDATE_UPSTAR);
            DataUpdateWithParam(UPDATE_UPSTAR, msg.id);
        }



        /// <summary>
        /// 需要刷新进阶提醒
        /// </summary>
        public bool NeedUpdateAwakeTip { get; set; }

        /// <summary>
        /// 是否显示进阶提醒
        /// </summary>
        public bool ShowAwakeTips
        {
            // Recomputes only when marked stale. Only formation pets are checked, and the loop
            // stops at the first pet that can awaken.
            get
            {
                if (NeedUpdateAwakeTip)
                {
                    NeedUpdateAwakeTip = _showAwakeTips = false;
                    List<PetVo> list = Singleton<PetMode>.Instance.EmbattlePets;
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i] != null && CanAwake(list[i]))
                        {
                            _showAwakeTips = true;
                            break;
                        }
                    }
                }
                return _showAwakeTips;
            }
        }

        /// <summary>
        /// Cached result of ShowAwakeTips, valid while NeedUpdateAwakeTip is false.
        /// </summary>
        bool _showAwakeTips;

        /// <summary>
        /// 是否达到进阶条件
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        bool CanAwake(PetVo vo)
        {
            // Looks up the next awaken row for this pet type. When no row exists for awakeLevel+1,
            // the pet cannot awaken. Otherwise consume[0] is passed as the item and consume[1] as
            // the amount to GoodsMode.IsEnough.
            SysPetAwaken awaken = BaseDataMgr.instance.GetDataById<SysPetAwaken>(vo.PetId, vo.pPet.awakeLevel+1);
            if (awaken == null)
                return false;

            return Singleton<GoodsMode>.Instance.IsEnough(awaken.consume[0], (int)awaken.consume[1]);
        }

        /// <summary>
        /// Each listed pet keeps its PetVo and only swaps pPet for the object from the message.
        /// This differs from UpdateAllInfo, which builds new PetVos.
        /// </summary>
        public void UpdateInferit(Proto.PetInheritMsg_21_9 msg)
        {
            for (int i = 0; i < msg.pet.Count; i++)
            {
                //文案说明，替换后原数据会丢失。

                PetVo tempVo = _allPets.Find(o => o.pPet.id == msg.pet[i].id);
                tempVo.pPet = msg.pet[i];
            }
            DataUpdate(UPDATE_INHERIT);
        }

        /// <summary>
        /// Only the lotto score changes. The other lottoInfo fields stay as they were.
        /// </summary>
        public void UdpateExchange(Proto.LottoExchangeMsg_166_3 msg)
        {
            lottoInfo.score = msg.score;
            DataUpdate(UPDATE_SCORE);
        }
        /// <summary>
        /// Follows the same order as UpdateStar: snapshot, fight-power popup, then the new fight
        /// points, attributes and awaken level.
        /// </summary>
        public void UpdateAwaken(Proto.PetAwakeMsg_21_22 msg)
        {
            PetVo tempVo = _allPets.Find(o => o.pPet.id == msg.id);
            lastPetVo.pPet = tempVo.pPet.ShallowCopy();
            if (msg.fightPoint > tempVo.pPet.fightPoint)
            {
                Singleton<FightVUpView>.Instance.OpenView(msg.fightPoint - tempVo.pPet.fightPoint, false);
            }
            tempVo.pPet.fightPoint = msg.fightPoint;
            tempVo.pPet.attr = msg.attr;
            tempVo.pPet.awakeLevel = (ushort)msg.awakeLevel;
            DataUpdate(UPDATE_AWAKEN);
        }
        /// <summary>
        /// The pet is removed only from AllPets. EmbattlePets and cardDic keep their entries.
        /// </summary>
        public void UpdateReleased(Proto.PetReleaseMsg_21_10 msg)
        {
            PetVo tempVo = _allPets.Find(i => i.Id == msg.id);
            if (tempVo != null)
            {
                _allPets.Remove(tempVo);
            }
            // UPDATE_RELEASED is raised even when no pet matched.
            DataUpdate(UPDATE_RELEASED);
        }

        public void UpdateRename(Proto.PetRenameMsg_21_11 msg)
        {
            PetVo tempVo = _allPets.Find(i => i.Id == msg.id);
            tempVo.pPet.name = msg.newName;
            DataUpdate(UPDATE_RENAME);
        }

        /// <summary>
        /// Only the first entry of newSkills is used.
        /// </summary>
        public void UpdateLearnSkill(Proto.PetStudySkillMsg_21_12 msg)
        {
            PetVo tempVo = _allPets.Find(i => i.Id== msg.id);
            PCustomDataType.PPet pet = tempVo.pPet;
            if (msg.fightPoint > pet.fightPoint)
            {
                Singleton<FightVUpView>.Instance.OpenView(msg.fightPoint - pet.fightPoint, false);
            }
            pet.fightPoint = msg.fightPoint;
            // Skills are matched on val. A new val is appended, and a known val has its key
            // replaced. Example: the skill (key 10, val 2) becomes (key 15, val 2) when the
            // message brings key 15 with val 2.
            PCustomDataType.PKvt pkvt = pet.skills.Find(o => o.val == msg.newSkills[0].val);
            if (pkvt == null)
            {
                pet.skills.Add(msg.newSkills[0]);
            }
            else
            {
                pkvt.key = msg.newSkills[0].key;
            }
            DataUpdate(UPDATE_LEARN_SKILL);
        }

        /// <summary>
        /// Only this pet's fightState changes. UpdateEmbattle sets the same field from the
        /// formation.
        /// </summary>
        public void UpdateGoToFight(Proto.PetGotoFightMsg_21_13 msg)
        {
            PetVo tempVo = AllPets.Find(o => o.Id == msg.id);
            tempVo.pPet.fightState = msg.state;
            DataUpdate(UPDATE_GOTO_FIGHT);
        }

        /// <summary>
        /// Finds the skill by key and sets its type to the lock type from the message.
        /// </summary>
        public void UpdateSkillLock(Proto.PetLockSkillMsg_21_14 msg)
        {
            PetVo vo = AllPets.Find(o => o.Id == msg.id);
            vo.pPet.skills.Find(o => o.key == msg.skillId).type=msg.lockType;
            DataUpdate(UPDATE_LOCK_SKILL);
        }

        /// <summary>
        /// Only the first entry of the list is stored in petHatch.
        /// </summary>
        public void UpdatePetHatch(Proto.PetHatchInfoMsg_21_15 msg)
        {
            petHatch = msg.list[0];
            DataUpdate(UPDATE_HATCH_INFO);
        }

        /// <summary>
        /// Stores the new attributes and hp for one pet. Its fight points are left unchanged.
        /// </summary>
        public void UpdateAttr(Proto.PetAttrUpdateMsg_21_18 msg)
        {
            PetVo vo = AllPets.Find(o => o.Id == msg.id);
            vo.pPet.attr = msg.attr;
            vo.pPet.hp = msg.hp;
            DataUpdate(UPDATE_ATTR);
        }

        /// <summary>
        /// Adds the unlocked position and marks the red-point caches for recheck.
        /// </summary>
        public void UpdateFormationPos(Proto.PetUnlockPosMsg_21_19 msg)
        {
            NeedReCheckTips = true;
            OpenFormationPos.Add(msg.pos);
            DataUpdate(UPDATE_FROMATION_OPEN);
        }

        #endregion
        #region ###### 红点检测
        /// <summary>
        /// 是否助战宠可进阶
        /// </summary>
        /// <returns></returns>
        public bool CheckAdvanceRedPoint()
        {
            // True when any filled formation slot holds a pet that PetCanUpgrade accepts. Null
            // slots are skipped.
            List<PetVo> list = Singleton<PetMode>.Instance.EmbattlePets;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null && PetCanUpgrade(list[i]))
                {
                    return true;
                }
            }
            return false;
        }

        public bool CheckLottoRedPoint()
        {
            return false;
        }

        /// <summary>
        /// True when the items in the bag cover the next magic-skill level. It is also true while
        /// the magic skill is still at level 0 and at least one 301002 item is in the bag.
        /// </summary>
        public bool CheckMLBD()
        {
            return Is301001EnoughToUpdate301002() ||
                (
                Singleton<PetMode>.Instance.MagicSkillInfo.level == 0
                && Singleton<GoodsMode>.Instance.getGoodsCountInBag(301002u) != 0
                );
        }

        /// <summary>
        /// Unlike CheckAdvanceRedPoint, this scans every owned pet, not only the formation.
        /// </summary>
        public bool CheckLvlRedPoint()
        {
            List<PetVo> list = Singleton<PetMode>.Instance.AllPets;
            for (int i = 0; i < list.Count; i++)
            {
                if (PetCanUpgrade(list[i]))
                {
                    return true;
                }
            }
            return false;
        }

        public bool CheckStarRedPoint()
        {
            List<PetVo> list = Singleton<PetMode>.Instance.AllPets;
            for (int i = 0; i < list.Count; i++)
            {
                if (PetCanUpStar(list[i]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when PetCanUpgrade or PetCanUpStar accepts this pet.
        /// </summary>
        public bool CheckRedPointByPetVo(PetVo vo)
        {
            if (PetCanUpgrade(vo) || PetCanUpStar(vo))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Needs a level row for (PetId, level+1). Without one the pet is at max level and the
        /// result is false.
        /// </summary>
        public bool PetCanUpgrade(PetVo petVo)
        {
            var levelvo = BaseDataMgr.instance.GetDataById<SysPetLevelValue>(petVo.PetId, petVo.pPet.level + 1);
            if (levelvo == null) 
                return false;
            SysPetLevelValue oldLevelvo = BaseDataMgr.instance.GetDataById<SysPetLevelValue>(petVo.PetId, petVo.pPet.level);
            // Example: at level 9 the row for level 10 asks for gold 5000 and star 2. A player
            // with 6000 gold and a pet at star 2 gets true.
            if ((MeVo.instance.gold >= levelvo.gold) && petVo.pPet.star >= levelvo.star)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces the stored magic-skill info, which the red-point checks above then read.
        /// </summary>
        public void UpdateMagicSkill(Proto.PetMagicSkillMsg_21_21 msg)
        {
            this.MagicSkillInfo = msg;
            DataUpdate(UPDATE_MAGIC);
        }
        
        public bool PetCanUpStar(PetVo petVo)
        {
                var starvo = BaseDataMgr.instance.GetDataById<SysPetStar>(petVo.pPet.petId, petVo.pPet.star + 1);
            return true;
        }

        /// <summary>
        /// Level 0 returns false here, because CheckMLBD covers that case with its own branch.
        /// </summary>
        public bool Is301001EnoughToUpdate301002()
        {
            if (Singleton<PetMode>.Instance.MagicSkillInfo.level ==0 )
            {
                return false;
            }
            // Reads the row for the next level. With no row the skill is at its cap and the result
            // is false.
            SysPetMagicSkill vo = BaseDataMgr.instance.GetDataById<SysPetMagicSkill>(Singleton<PetMode>.Instance.MagicSkillInfo.level + 1);
            if (vo != null)
            {
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(301001u);
                // Adds the current exp to the bag count of item 301001 times that item's value
                // parsed as an int. Example: exp 40 with 3 items worth 20 each gives 100, which
                // meets a requirement of 100.
                return Singleton<PetMode>.Instance.MagicSkillInfo.exp + (Singleton<GoodsMode>.Instance.getGoodsCountInBag(301001u)) * int.Parse(itemVo.value) >= vo.exp;
            }
            return false;
        }

        #endregion
    }
}
