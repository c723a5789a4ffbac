using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Pet
{
    /// <summary>
    /// Level-up dialog of the pet panel (child "upLevel"), built and hidden by PetView like the
    /// other pet dialogs and opened by the property tab (PetAdvanceView) for its pet. It shows the
    /// level now, the next one and its gold (SysPetLevelValue); its button levels the pet up
    /// (21_3) when PetMode.PetCanUpgrade allows it, and stays open for the next level.
    /// </summary>
    public class PetUpLevelView : SimpleView
    {
        UILabel lab_now;
        UILabel lab_next;
        UILabel lab_gold;
        ulong id;

        public PetUpLevelView()
            : base()
        {
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate (GameObject o) { Hide(); };
            FindInChild<Button>("btn_up").onClick = delegate (GameObject o)
            {
                PetVo vo = Pet;
                SysPetLevelValue next = BaseDataMgr.instance.GetDataById<SysPetLevelValue>(vo.PetId, vo.pPet.level + 1);
                if (next == null)
                {
                    MessageManager.Show("已满级");
                    return;
                }
                if (!Singleton<PetMode>.Instance.PetCanUpgrade(vo))
                {
                    MessageManager.Show(MeVo.instance.gold < next.gold ? "金币不足" : "星级不足");
                    return;
                }
                Singleton<PetControl>.Instance.requset3(vo.pPet.id);
            };
            lab_now = FindInChild<UILabel>("lvlNow");
            lab_next = FindInChild<UILabel>("lvlNext");
            lab_gold = FindInChild<UILabel>("gold");
        }

        public void OpenView(PetVo vo)
        {
            this.id = vo.Id;
            this.Show();
            UpdateInfo();
        }

        /// <summary>
        /// The pet is found by its id each time: a new pet list (21_1) holds new PetVo objects.
        /// </summary>
        private PetVo Pet
        {
            get { return Singleton<PetMode>.Instance.AllPets.Find(p => p.Id == id); }
        }

        private void UpdateInfo()
        {
            PetVo vo = Pet;
            SysPetLevelValue next = BaseDataMgr.instance.GetDataById<SysPetLevelValue>(vo.PetId, vo.pPet.level + 1);
            lab_now.text = "Lv. " + vo.pPet.level;
            lab_next.text = next == null ? "已满级" : "Lv. " + next.level;
            lab_gold.text = next == null ? string.Empty : next.gold.ToString();
        }

        protected override void OnRegiest()
        {
            Singleton<PetMode>.Instance.dataUpdated += UpdateHandler;
        }

        protected override void OnRemove()
        {
            Singleton<PetMode>.Instance.dataUpdated -= UpdateHandler;
        }

        void UpdateHandler(object sender, int code)
        {
            if (code == PetMode.UPDATE_UPLEVEL || code == PetMode.UPDATE_INFO)
            {
                UpdateInfo();
            }
        }
    }
}
