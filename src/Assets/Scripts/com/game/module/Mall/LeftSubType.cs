/*
 * Drives one left-hand sub-category entry of the mall. SetInfo binds a toggle GameObject and its
 * sub-type data, and Init labels the entry and restores the selection remembered in MallMode.
 * OnStateChange is wired as the toggle's callback: it stores the newly chosen sub-type back in
 * MallMode and refreshes MallView's goods list.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.module.Mall;

namespace Assets.Scripts.com.game.module.Mall
{
    public class LeftSubType : MonoBehaviour
    {
        public GameObject leftItem;
        public PCustomDataType.PSubTypeInfo subTypeInfo;
        byte openType;
        public UIToggle btn_toggle;
        public bool isCurrToggle = false;

        /// <summary>
        /// Must run before the toggle is used; it resets isCurrToggle and caches the UIToggle from
        /// leftItem, which Init then configures.
        /// </summary>
        public void SetInfo(GameObject leftItem, byte openType, PCustomDataType.PSubTypeInfo subTypeInfo)
        {
            this.isCurrToggle = false;
            this.leftItem = leftItem;
            this.btn_toggle = leftItem.GetComponent<UIToggle>();
            this.subTypeInfo = subTypeInfo;
            this.openType = openType;
            Init();
        }
        void Init()
        {
            leftItem.name = subTypeInfo.subType.ToString();
            NGUITools.FindInChild<UILabel>(leftItem, "label").text = subTypeInfo.name;
            NGUITools.FindInChild<UILabel>(leftItem, "hightlight/label").text = subTypeInfo.name;

            // Only the remembered sub-type starts selected, and only while its item is active in
            // the hierarchy; every other entry is explicitly switched off.
            btn_toggle.startsActive = false;
            //读取存储在Mall中的上次打开的非购买积分的类型
            if (subTypeInfo.subType == Singleton<MallMode>.Instance.subType && leftItem.activeInHierarchy == true)
            {
                btn_toggle.value = true;
                isCurrToggle = true;		// 上次选中的分页
            }
            else
            {
                btn_toggle.value = false;
                isCurrToggle = false;
            }
            // Registered last, so each later change of the toggle's state runs OnStateChange.
            btn_toggle.onStateChange = OnStateChange;
        }

        public void OnStateChange(bool state)
        {
            if (state)
            {
                Singleton<MallMode>.Instance.subType = subTypeInfo.subType;
                //获取子菜对对应的物品info
                List<PCustomDataType.PLimitGoods> list = Singleton<MallMode>.Instance.getListPlimitgoods(openType, subTypeInfo.subType);
                //重置左边菜单型菜单顶部
                MallView.Instance.scrollView.ResetPosition();

                // A pending guide goods id, meaning neither -1 nor 0, takes the full updateView
                // path once and is then cleared to 0. Later selections go through
                // updateViewBySubType with the fetched list instead.
                if (MallView.Instance.guideGoodsIdLeftSubType != -1 && MallView.Instance.guideGoodsIdLeftSubType != 0)
                {
                    MallView.Instance.updateView(true);
                    MallView.Instance.guideGoodsIdLeftSubType = 0;
                }
                else
                {
                    MallView.Instance.guideGoodsId = 0;
                    MallView.Instance.updateViewBySubType(list);
                }
            }
            // Tracks deselection as well as selection.
            isCurrToggle = state;
        }

    }
}
