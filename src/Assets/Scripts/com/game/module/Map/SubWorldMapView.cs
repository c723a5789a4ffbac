/*
 * Shows a world map whose numbered child nodes each stand for one fixed map id and carry that
 * map's name from the config data. Init wires each node's press handler and a fly button that Init
 * leaves hidden. Pressing a node closes MapView and asks MapMode to change scene; the fly button
 * asks MapControl to fly to that map. The current map is marked by moving the flag sprite above
 * its node and recolouring its label, both when the view opens and when MapMode raises code 40010.
 */
using UnityEngine;
using com.game.module.map;
using com.game.manager;
using com.game.module.fight.arpg;
using com.game.utils;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.utils;
using com.game;
using com.u3d.bases.debug;
using Assets.Scripts.com.game.module.Map;
using com.game.consts;
using com.game.module.fight;
using com.game.data;
using com.game.vo;

namespace Assets.Scripts.com.game.module.Map
{
    class SubWorldMapView : BaseView<SubWorldMapView>
    {
        public SubWorldMapView()
        {
        }

        private UISprite flag;
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        /// <summary>
        /// Position in this array is the child node name: entry i is bound to the child named i,
        /// and onMapClick parses the pressed node's name back into this index, so array order must
        /// match the prefab's node names.
        /// </summary>
        private uint[] mapIds = new uint[] { 99999, 10000, 10001, 10002, 10003, 10004, 10006, 10008, 10010, 10012, 10014, 10016, 11111 };
        protected override void Init()
        {
            flag = FindInChild<UISprite>("flag");
            for (int i = 0; i < mapIds.Length; i++)
            {
                // mapVo is declared inside the loop, so each fly button's lambda captures its own
                // map entry rather than the last one.
                SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapIds[i]);

                var uILabel = FindInChild<UILabel>(i + "/Label");
                uILabel.text = mapVo.name;
                uILabel.color = colorOther;
                FindInChild<UIWidgetContainer>(i.ToString()).onPress = onMapClick;
                GameObject goFly = FindChild(i + "/fly");
                goFly.SetActive(false);

                ItemSpriteExt.SetItemIcon(NGUITools.FindInChild<UISprite>(goFly, "fly"), 100240);
                goFly.GetComponent<UIWidgetContainer>().onClick =
                    (o) =>
                    {
                        // Like onMapClick, the fly handler ignores input while the player is in
                        // team-follow state.
                        if (MeVo.instance.CheckTeamFollowState())
                        {
                            return;
                        }
                        // Fly clicks less than one second after the last accepted one are dropped,
                        // e.g. accepted clicks at 3.2 s and 3.9 s send only one request.
                        if (Time.time - _btnClickLastTime < 1.0f)
                        {
                            return;
                        }
                        _btnClickLastTime = Time.time;
                        Singleton<MapControl>.Instance.FlyToMap((uint)mapVo.id);
                    };
                goFly.SetActive(false);

            }
        }
        public override void Clear()
        {
            // Resets the marked label's colour on close; the reference is kept, and setMyPostion
            // resets it again before marking a new label.
            if (labelMyPosMapName != null)
            {
                labelMyPosMapName.color = colorOther;
            }

        }
        public override void RegisterUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
        }
        public override void DataUpdated(object sender, int code)
        {
            // Only MapMode's code 40010 triggers re-marking; other codes from the same sender are
            // ignored.
            if (sender == Singleton<MapMode>.Instance && code == 40010)
            {
                setMyPostion();
            }
        }

        protected override void HandleAfterOpenView()
        {
            setMyPostion();
        }
        float _btnClickLastTime = 0f;
        private void onMapClick(GameObject go, bool state)
        {
            if (MeVo.instance.CheckTeamFollowState())
            {
                return;
            }
            if (state)
            {
                // Node names must be plain integers for int.Parse and must be valid indexes into
                // mapIds.
                int selectedIndex = int.Parse(go.name);
                var mapId = mapIds[selectedIndex];
                // The node is scaled up while held and restored on release; the view is closed and
                // the scene change requested on press, not on release.
                go.transform.localScale = Vector3.one * 1.1f;
                Singleton<MapView>.Instance.CloseView();
                Singleton<MapMode>.Instance.changeScene(mapId);
            }
            else
            {
                go.transform.localScale = Vector3.one;
            }
        }
        Color colorPos = new Color(1, 1, 1);
        Color colorOther = new Color(1, 1, 1);
        UILabel labelMyPosMapName;
        private void setMyPostion()
        {
            // If the current map id is not in mapIds, no match is found and node 0 is marked.
            int currentIndex = 0;
            for (int i = 0; i < mapIds.Length; i++)
            {
                if (mapIds[i] == MapParser.Instance.MapId)
                {
                    currentIndex = i;
                    break;
                }
            }
            // The flag is placed 20 units above the matching node's local position.
            flag.transform.localPosition = FindChild(currentIndex.ToString()).transform.localPosition +
                Vector3.up * 20;
            // The previously marked label is returned to colorOther before the new one takes
            // colorPos.
            if (labelMyPosMapName != null)
            {
                labelMyPosMapName.color = colorOther;
            }
            labelMyPosMapName = FindInChild<UILabel>(currentIndex + "/Label");
            labelMyPosMapName.color = colorPos;
        }
    }
}
