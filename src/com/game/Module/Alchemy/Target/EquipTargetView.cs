/*
 * Shows a closable top-layer popup that sums up equipment targets. OpenView stores the requested
 * TargetType, and once the view has opened, update dispatches on it. Only the Strength type fills
 * anything: it writes the total strengthen level from StrengthenMode and splits the target
 * attribute bonuses between two label columns.
 */
using UnityEngine;
using com.game.module.test;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using com.game.data;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;

namespace com.game.module.Alchemy.Target
{
    class EquipTargetView : BaseView<EquipTargetView>
    {
        public override string url
        {
            get
            {
                return "UI/Alchemy/EquipTargetView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        UILabel labelTotal;
        UILabel labelAttrTotal;
        UILabel labelAttrTotal2;
        UILabel labelAttr;
        UIGrid grid;

        protected override void Init()
        {
            base.Init();
            labelTotal = FindInChild<UILabel>("total");
            labelAttrTotal = FindInChild<UILabel>("attrTotal");
            labelAttrTotal2 = FindInChild<UILabel>("attrTotal2");
            grid = FindInChild<UIGrid>("attr/grid");
            labelAttr = FindInChild<UILabel>("attr/grid/0");
            FindInChild<Button>("btn_close").onClick = (o) =>
            {
                CloseView();
            };
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            update();
        }

        void update()
        {
            // Polish falls to the default case and leaves every label unchanged.
            switch (tt)
            {
                case TargetType.Strength:
                    {
                        setStrength();
                    }
                    break;
                default:
                    break;
            }
        }

        public enum TargetType
        {
            Polish = 0,
            Strength = 1,
        }

        TargetType tt;

        void setStrength()
        {
            int allLv = Singleton<StrengthenMode>.Instance.GetStrengthLvTotal();
            labelTotal.text = string.Format(LanguageManager.GetWord("EquipTargetView_100"),allLv);
            string newStr = string.Empty;
            Dictionary<PropertyConst, int> attrDic = Singleton<StrengthenMode>.Instance.GetTargetProperty();
           

            // The first grid label is cleared, because newStr is never filled.
            labelAttr.text = newStr;

            int count = 0;
            string attrStr1 = string.Empty;
            string attrStr2 = string.Empty;
            // Entries alternate between the two columns in dictionary order. With five entries,
            // the first, third and fifth go to labelAttrTotal and the second and fourth go to
            // labelAttrTotal2.
            foreach (var item in attrDic)
            {
                // Each formatted entry ends in a newline so the entries stack as lines within a
                // column label.
                string newStr2 = VoUtils.RoleAttrFormat(item.Key, (uint)item.Value, false, true, false, "：",string.Empty,string.Empty,false) + "\n";
                if (count % 2 == 0)
                {
                    attrStr1 += newStr2;
                }
                else
                {
                    attrStr2 += newStr2;
                }
                count++;
            }

            labelAttrTotal.text = attrStr1;
            labelAttrTotal2.text = attrStr2;
        }

        public void OpenView(TargetType type)
        {
            // tt has to be set before base.OpenView, because update reads it when the opened view
            // is handled.
            tt = type;
            base.OpenView();
        }
    }
}
