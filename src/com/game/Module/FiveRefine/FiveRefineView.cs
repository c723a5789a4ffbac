/*
 * Shows five trial rows and the player's energy. The rows are built once in Init and refreshed
 * when FiveRefineMode raises dataUpdated. Opening redraws the energy and asks FiveRefineMode for
 * trial info, and the reply arrives as an update code that triggers UpdateRefineList. Each row
 * reads its data from RefineMapIds and RefineMonsterIds by index. Rows 1 and 2 are swapped for
 * physical-attack players, and later rows receive earlier rows' data for their display.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Rules;
using com.game.vo;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.FiveRefine
{
    public class FiveRefineView : BaseView<FiveRefineView>
    {
        private ItemAsynCreater refineList;
        private UILabel labEnergy;
        private UIGrid btnGrp;

        public int creatModeNum = 0;

        public override int panelID
        {
            get { return 53; }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        protected override void Init()
        {
            FindInChild<Button>("head/btn_close").onClick = delegate(GameObject obj)
            {
                CloseView();
            };
            labEnergy = FindInChild<UILabel>("head/info/jingli");
            refineList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("main/Items/Grid"));
            refineList.itemTemplete = NGUITools.FindChild(refineList.gameObject,"item");
            // Builds the five rows once; every later update reuses them by index.
            InitItemList();

            FindInChild<UIWidgetContainer>("head/rule").onClick = go =>
            {
                RulesView.instance.ShowWindow(panelID);
            };
        }

        protected override void HandleAfterOpenView()
        {
            UpdateEnergy();
            // The list is only filled when the reply raises UPDATE_REFINE_INFO.
            Singleton<FiveRefineMode>.Instance.RequestRefineInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<FiveRefineMode>.Instance.dataUpdated += UpdateInfoHandler;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<FiveRefineMode>.Instance.dataUpdated -= UpdateInfoHandler;
        }

        private void UpdateInfoHandler(object sender, int code)
        {
            // Codes other than these two are ignored.
            if (code == Singleton<FiveRefineMode>.Instance.UPDATE_ENERGY)
            {
                UpdateEnergy();
            }
            else if (code == Singleton<FiveRefineMode>.Instance.UPDATE_REFINE_INFO)
            {
                UpdateRefineList();
            }
        }

        private void InitItemList()
        {
            for (int i = 1; i <=5; i++)
            {
                var item = refineList.Add<FiveRefineItem>();
                item.Init(i - 1);
            }
            refineList.Reposition();
        }

        private void UpdateEnergy()
        {
            // Energy is shown against a fixed cap of 100, for example 37/100.
            labEnergy.text = ColorConst.Color4Text(LanguageManager.GetWord("FiveRefineView_200")) + ColorConst.Color1Text(Singleton<FiveRefineMode>.Instance.CurEnergy + "/" + 100);
        }

        private void UpdateRefineList()
        {
            PTrialInfo roleData = null;

            var tempList = new List<PTrialInfo>();

            for (int i = 0; i < refineList.itemList.Count; i++)
            {
                var item = refineList.itemList[i].GetComponent<FiveRefineItem>();
                var itemData = Singleton<FiveRefineMode>.Instance.GetRefineInfo(Singleton<FiveRefineMode>.Instance.RefineMapIds[i]);
                // Row 3 is skipped here and handled by the next branch, only when its data exists.
                if (itemData != null && i != 3)
                {
                    var isPhyType = MeVo.instance.AttType == AttType.phy;
                    // For physical-attack players, rows 1 and 2 show each other's map and monster:
                    // row 1 reads index 2 and row 2 reads index 1.
                    if (isPhyType)
                    {
                        if (i == 1)
                        {
                            itemData=Singleton<FiveRefineMode>.Instance.GetRefineInfo(Singleton<FiveRefineMode>.Instance.RefineMapIds[i + 1]);
                            // Here roleData holds row 0's entry, and it is passed to both rows 1
                            // and 2.
                            item.SetInfo(itemData, roleData);
                            item.InitMonstHead(Singleton<FiveRefineMode>.Instance.RefineMonsterIds[i + 1]);
                        }
                        else if (i == 2)
                        {
                            
                            itemData = Singleton<FiveRefineMode>.Instance.GetRefineInfo(Singleton<FiveRefineMode>.Instance.RefineMapIds[i - 1]);
                            item.SetInfo(itemData, roleData);
                            item.InitMonstHead(Singleton<FiveRefineMode>.Instance.RefineMonsterIds[i - 1]);
                        }
                        else
                        {
                            item.SetInfo(itemData, roleData);
                            item.InitMonstHead(Singleton<FiveRefineMode>.Instance.RefineMonsterIds[i]);
                        }
                    }
                    else
                    {
                        item.SetInfo(itemData, roleData);
                        item.InitMonstHead(Singleton<FiveRefineMode>.Instance.RefineMonsterIds[i]);
                    }
                }
                else if(itemData!=null&&tempList.Count==2)
                {
                    item.SetInfo(itemData, null, tempList);
                    item.InitMonstHead(Singleton<FiveRefineMode>.Instance.RefineMonsterIds[i]);
                }

                // Rows 1 and 2 add the data they actually displayed, after any swap. Row 3's data
                // becomes roleData for row 4.
                if (i == 0)
                {
                    roleData = itemData;
                }
                else if(i==1||i==2)
                {
                    tempList.Add(itemData);
                }
                else if (i > 2)
                {
                    roleData = itemData;
                }
            }
            roleData = null;
        }

        
        public override void Destroy()
        {
            creatModeNum = 0;
            // Each row's FiveRefineItem is destroyed before the base view is.
            if (refineList != null)
            {
                foreach (var item in refineList.itemList)
                {
                    var itemRefine = item.GetComponent<FiveRefineItem>();
                    itemRefine.Destroy();
                }
            }

            base.Destroy();
        }
    }
}
