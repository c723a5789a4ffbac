/*
 * Drives one entry in a boss-gate list. UpdateData fills it from a SysBossFight row and its list
 * index, UdpateDownTime refreshes the countdown label, and the two button handlers read the same
 * row to open a reward preview or enter the map. Child widgets are looked up once, by Init, which
 * UpdateData calls first, so the handlers and UdpateDownTime rely on UpdateData having run at
 * least once. Whether an entry counts as open is worked out in two places from the same
 * ZorkDoorBossMode state: nextOpenTime is zero and the entry's map id is in aliveMaps.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using Proto;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.BOSS
{
    class Item : MonoBehaviour
    {
        #region vars
        /// <summary>
        /// Makes Init run its child lookups and onClick wiring once per component, however often
        /// UpdateData is called.
        /// </summary>
        private bool isInited = false;
        private Button btn;

        /// <summary>
        /// Row set by UpdateData; OnClick reads its map and OnBtnRewardClick reads its
        /// show_reward2.
        /// </summary>
        private SysBossFight data;

        private UITextureLoader texture;
        private GameObject suo;
        private UILabel text;
        private UILabel tip;
        private UIGrid grid;
        /// <summary>
        /// Effect created on demand by SetEffectVisible; it stays null until the asynchronous
        /// creation callback delivers a non-null object.
        /// </summary>
        private GameObject effect;
        #endregion

        #region interface
        private void Init()
        {
            if (!isInited)
            {
                isInited = true;

                this.btn = NGUITools.FindInChild<Button>(this.gameObject, "btn");
                this.btn.onClick = OnClick;

                this.texture = NGUITools.FindInChild<UITextureLoader>(gameObject, "btn/background");

                this.suo = NGUITools.FindChild(this.gameObject, "btn/suo");
                this.tip = NGUITools.FindInChild<UILabel>(this.gameObject, "btn/tip");
                this.text = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_1");
                this.grid = NGUITools.FindInChild<UIGrid>(gameObject, "item/items/grid_items");

                // The countdown label starts hidden; UpdateData shows it only for open entries.
                this.tip.gameObject.SetActive_EX(false);

                Button btnChallenge = NGUITools.FindInChild<Button>(this.gameObject, "item/challenge");
                btnChallenge.onClick = OnBtnRewardClick;
            }
        }

        private void OnBtnRewardClick(GameObject go)
        {
            // Previews the first id of show_reward2, so that array needs at least one element.
            Singleton<DropShowView>.Instance.OpenView(data.show_reward2[0]);
        }

        private void OnClick(GameObject go)
        {
            // The shared cooldown is checked before the open state: while downTime is later than
            // server time, entry is refused with a message.
            if (Singleton<ZorkDoorBossMode>.Instance.downTime > ServerTime.Instance.Timestamp)
            {
                MessageManager.Show("冷却时间尚未结束");
                return;
            }

            // Same open test as UpdateData; the scene change runs only from the confirm dialog's
            // callback.
            if (Singleton<ZorkDoorBossMode>.Instance.nextOpenTime == 0 && Singleton<ZorkDoorBossMode>.Instance.aliveMaps.Contains((ushort)data.map))
            {
                ConfirmMgr.Instance.ShowCommonAlert2("魔域之门凶险，是否确定要进入", "ZORK_DOOR", () =>
                {
                    Singleton<MapMode>.Instance.changeScene(data.map);
                });
            }
            else
            {
                MessageManager.Show("活动未开启");
            }
            
        }

        /// <summary>
        /// Toggles an existing effect, or creates it on the first request to show; a hide request
        /// before anything exists does nothing.
        /// </summary>
        private void SetEffectVisible(bool visible)
        {
            if (this.effect != null)
            {
                this.effect.SetActive_EX(visible);
            }
            else if(visible)
            {
                EffectMgr.Instance.CreateUIEffect("10047", Vector3.zero, null, true, delegate(GameObject o)
                {
                    if (o != null)
                    {
                        this.effect = o;
                        this.effect.GetComponent<EffectControler>().SetLoop(true);
                        // Parents the effect under the button's effect container, centres it and
                        // moves it to the TopUI layer.
                        UISprite effectContainer = NGUITools.FindInChild<UISprite>(this.gameObject, "btn/effectContainer");
                        effect.transform.parent = effectContainer.transform;
                        effect.transform.localPosition = new Vector3(0, 0);
                        effect.SetLayer(LayerMask.NameToLayer("TopUI"));
                    }
                }, false);
            }
        }

        /// <summary>
        /// Shows downTime minus the server timestamp in seconds, e.g. downTime 1000 and timestamp
        /// 970 gives 30 plus the seconds suffix; once that time is reached, the opened text is
        /// shown instead.
        /// </summary>
        public void UdpateDownTime()
        {
            if (Singleton<ZorkDoorBossMode>.Instance.downTime > ServerTime.Instance.Timestamp)
            {
                this.tip.text = (Singleton<ZorkDoorBossMode>.Instance.downTime - ServerTime.Instance.Timestamp) + "秒";
            }
            else
            {
                this.tip.text = "已开启";
            }
        }

        public void UpdateData(SysBossFight vo, int index)
        {
            this.Init();

            this.data = vo;
            // The lock icon, countdown label and effect all follow this one flag.
            bool isOpen = Singleton<ZorkDoorBossMode>.Instance.nextOpenTime == 0 && Singleton<ZorkDoorBossMode>.Instance.aliveMaps.Contains((ushort)vo.map);

            this.suo.SetActive_EX(!isOpen);
            this.tip.gameObject.SetActive_EX(isOpen);
            SetEffectVisible(isOpen);

            UITexture uiTexture = this.texture.GetComponent<UITexture>();
            if (uiTexture != null)
            {
                // Picks the gate picture by 1-based index (index 0 loads men1) and skips the load
                // when the current texture's name already contains that path.
                if (uiTexture.mainTexture == null || !uiTexture.mainTexture.name.Contains("UI/Boss/texture/men" + (index + 1)))
                {
                    this.texture.Load("UI/Boss/texture/men" + (index + 1));
                }
            }

            this.text.text = vo.name;

            // Icons come from the drop row named by the first show_reward id; each drop_list entry
            // is read as item id, count and a third value.
            SysDrop drop = BaseDataMgr.instance.GetDropVo(vo.show_reward[0]);
            uint[][] dropList = drop.drop_list;

            // The grid is given one child per drop entry, so the loop index also indexes dropList.
            List<GameObject> itemMonkeyList = VoUtils.GetGameObjList(this.grid, dropList.Length);
            for (int i = 0; i < itemMonkeyList.Count; i++)
            {
                GameObject item = itemMonkeyList[i].FindChild("item");
                ItemContainer itemContainer = item.AddMissingComponent<ItemContainer>().initContainer();
                itemContainer.SetItem(dropList[i][0], dropList[i][1], true);

                GameObject bind = itemContainer.gameObject.FindChild("bd");
                UISprite back = bind.FindInChild<UISprite>(null);
                back.depth = itemContainer.spriteIcon.depth + 1;
                // The bd marker is drawn one depth above the item icon and shown only when the
                // third drop value is at least 10000.
                bind.SetActive_EX(dropList[i][2] >= 10000);

                itemContainer.transform.localScale = Vector3.one * 0.9f;
            }
        }
        #endregion
    }
}
