/*
 * Shows one level row of the pass reward list. InitItem binds a level record to the row's common
 * and special ItemContainer children and fills their goods, counts and level text; unless it is
 * called display-only, it then grays each unclaimed slot or wires its click to send a claim with
 * type 1 for common or 2 for special. GetCommon and GetSpecial keep the claimed flags and each
 * slot's "yiling" marker in step. For records with show equal to 1, LateUpdate tracks the row's
 * screen position while TaierPassRewardView reports a drag or a fresh fill, and calls back into
 * that view to change its featured special reward.
 */
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using Proto;

namespace Assets.Scripts.com.game.module.TaierPass
{
    public class TaierPassRewardItem : MonoBehaviour
    {
        public GameObject item;

        private UILabel lab_lvl;
        public SysGiftPassportLevelData data;
        private ItemContainer ic_common;
        private GameObject go_commonyiling;
        private bool getcommon = false;
        private ItemContainer ic_special;

        private GameObject go_specialiling;
        private bool getspecial = false;
        public bool GetCommon
        {
            set
            {
                // The null check lets this setter run before InitItem has looked up the marker
                // object.
                getcommon = value;
                if (go_commonyiling != null)
                {
                    go_commonyiling.SetActive(getcommon);
                }
            }
            get
            {
                return getcommon;
            }
        }
        /// <summary>
        /// 豪华版是否领取
        /// </summary>
        public bool GetSpecial
        {
            set
            {
                getspecial = value;
                if (go_specialiling != null)
                {
                    go_specialiling.SetActive(getspecial);
                }
            }
            get
            {
                return getspecial;
            }
        }
        public TaierPassRewardItem(GameObject go)
        {
            item = go;
        }


        /// <summary>
        /// IsShow true makes this display-only: goods, counts and level are filled, but gray state
        /// and click handlers are left untouched, which is how the featured special panel uses it.
        /// The child lookups run on every call, so the same row can be rebound to another record.
        /// </summary>
        public void InitItem(SysGiftPassportLevelData data, bool IsShow = false)
        {
            this.data = data;
            ic_common = NGUITools.FindChild(item, "commonItem").AddMissingComponent<ItemContainer>();
            go_commonyiling = NGUITools.FindChild(ic_common.gameObject, "yiling");
            ic_special = NGUITools.FindChild(item, "specialItem").AddMissingComponent<ItemContainer>();
            go_specialiling = NGUITools.FindChild(ic_special.gameObject, "yiling");
            lab_lvl = NGUITools.FindInChild<UILabel>(item, "lvl");
            GetCommon = data.GetCommon;
            GetSpecial = data.GetSpecial;
            UpdateInfo(IsShow);
        }
        private void UpdateInfo(bool IsShow)
        {
            if (data != null)
            {
                //初始化普通物品
                ic_common.initContainer();
                // Only the first reward pair of each list is shown: its first value goes to
                // setGoods and its second to setItemCount.
                ic_common.setGoods(data.vo.common[0][0], 0, true);
                ic_common.setItemCount(data.vo.common[0][1], true, false, false, 1);
                ic_common.updateGoodsSprite();
                //初始化豪华物品
                ic_special.initContainer();
                ic_special.setGoods(data.vo.special[0][0], 0, true);
                ic_special.setItemCount(data.vo.special[0][1], true, false, false, 1);
                ic_special.updateGoodsSprite();
                //等级
                lab_lvl.text = data.vo.level + "等级";
                if (!IsShow)
                {
                    UpdateCanGetReward();
                }

            }
        }
        /// <summary>
        /// 检查是否可以领取
        /// </summary>
        private void UpdateCanGetReward()
        {
            if (!GetCommon)
            {
                // Example: at pass level 5, a level-6 row stays gray, while a level-5 row becomes
                // clickable and sends the claim for its level with type 1. A row whose common
                // reward is already claimed skips this step and keeps its existing gray state and
                // handler.
                if (Singleton<TaierPassMode>.Instance.CurTaierPassLvl >= data.vo.level)
                {
                    ic_common.IsGray = false;
                    ic_common.onClick = (o) =>
                    {
                        Singleton<TaierPassControl>.Instance.send_29_123(Singleton<TaierPassMode>.Instance.actId, (byte)data.vo.level, 1);
                    };
                }
                else
                {
                    ic_common.IsGray = true;
                }
            }
            if (GetSpecial)
            {
                return;
            }
            // The special slot also needs the luxury pass. The else-if below is the exact opposite
            // of this test, so every unclaimed special slot ends up either clickable (claim type
            // 2) or gray.
            if (!GetSpecial && Singleton<TaierPassMode>.Instance.isLuxuly && Singleton<TaierPassMode>.Instance.CurTaierPassLvl >= data.vo.level)
            {
                ic_special.IsGray = false;
                ic_special.onClick = (o) =>
                {
                    Singleton<TaierPassControl>.Instance.send_29_123(Singleton<TaierPassMode>.Instance.actId, (byte)data.vo.level, 2);
                };
            }
            else if (!Singleton<TaierPassMode>.Instance.isLuxuly || Singleton<TaierPassMode>.Instance.CurTaierPassLvl < data.vo.level)
            {
                ic_special.IsGray = true;
            }
        }

        private float upDateTime = 0.0f;
        private Camera gameCamera;
        void LateUpdate()
        {
            // Checks run at most once per 0.2 seconds of real time. upDateTime only advances when
            // a check actually runs during a drag or a fresh fill.
            if (Time.realtimeSinceStartup > upDateTime + 0.2f)
            {
                if (data.vo.show == 1)
                {

                    if (Singleton<TaierPassRewardView>.Instance.OnDrag || Singleton<TaierPassRewardView>.Instance.IsInit)
                    {
                        upDateTime = Time.realtimeSinceStartup;

                        if (gameCamera == null)
                        {
                            gameCamera = NGUITools.FindCameraForLayer(item.layer);
                        }
                        if (gameCamera == null)
                        {
                            return;
                        }
                        Vector3 target = gameCamera.WorldToViewportPoint(item.transform.position);
                        // Viewport x runs from 0 at the left edge to 1 at the right. A row
                        // entering the 0.3–0.65 band asks the view to feature the next special
                        // reward after it, and a row pushed back past 0.65 has its own reward
                        // featured. The visible flag stops repeat calls for the same change, and
                        // each call clears IsInit.
                        if (target.x >= 0.3f && target.x <= 0.65f)
                        {
                            if (!visible)
                            {
                                visible = true;
                                Singleton<TaierPassRewardView>.Instance.UpdateSpecialItem(this, true);
                                Singleton<TaierPassRewardView>.Instance.IsInit = false;
                            }
                        }
                        else if (target.x > 0.65f && visible)
                        {
                            visible = false;
                            Singleton<TaierPassRewardView>.Instance.UpdateSpecialItem(this, false);
                            Singleton<TaierPassRewardView>.Instance.IsInit = false;
                        }
                    }

                }

            }

        }

        bool visible = false;
    }
}
