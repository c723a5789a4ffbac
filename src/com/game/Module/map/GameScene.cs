/*
 * Builds and owns the scene object tree: a SceneRoot object with one child node each for the map,
 * players, NPCs, monsters and pets. Init creates whichever nodes are missing. Enter parents a game
 * object under the node for its SceneNodeType and falls back to the root for None. Init must run
 * before Enter is used with a typed node, since Enter reads the node fields directly.
 */
using com.game.basescript;
using com.game.utils;
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.net;
using com.game.data;

using vp_timer = global::vp_Timer;

namespace com.game.module.map
{
    public class GameScene : com.game.basescript.Singleton<GameScene>
    {
        /// <summary>
        /// Selects which child node Enter attaches an object to; None goes to the root.
        /// </summary>
        public enum SceneNodeType
        {
            None,
            Map,
            Player,
            Npc,
            Monster,
            Pet,
        }
		
        GameObject _root;
		GameObject _mapNode;
        GameObject _playerNode;
        GameObject _npcNode;
        GameObject _monsterNode;
        GameObject _petNode;
        /// <summary>
        /// Lazily resolves the root: an existing object named SceneRoot is reused, otherwise one is
        /// created, and in both cases its local transform is reset to identity. Because Unity
        /// reports destroyed objects as null, a root lost on a scene change is looked up or created
        /// again.
        /// </summary>
        public GameObject Root
        {
            get
            {
                if (_root == null)
                {
                    _root = GameObject.Find("SceneRoot");
                    if (_root==null)
                    {
                        _root = new GameObject("SceneRoot");
                    }

                    _root.transform.localPosition = Vector3.zero;
                    _root.transform.localScale = Vector3.one;
                    _root.transform.localEulerAngles = Vector3.zero;
                }
                return _root;
            }
        }
		
        /// <summary>
        /// Each node is created and attached under Root only if its field is null, so calling Init
        /// twice makes no duplicates, and nodes that were destroyed are rebuilt.
        /// </summary>
        public void Init()
        {
            if (_mapNode == null)
            {
                _mapNode = new GameObject("mapNode");
                UtilsHelper.AddChild(Root.transform, _mapNode.transform);
            }
            if (_playerNode == null)
            {
                _playerNode = new GameObject("playerNode");
                UtilsHelper.AddChild(Root.transform, _playerNode.transform);
            }
            if (_npcNode == null)
            {
                _npcNode = new GameObject("npcNode");
                UtilsHelper.AddChild(Root.transform, _npcNode.transform);
            }
            if (_monsterNode == null)
            {
                _monsterNode = new GameObject("monsterNode");
                UtilsHelper.AddChild(Root.transform, _monsterNode.transform);
            }
            if (_petNode == null)
            {
                _petNode = new GameObject("petNode");
                UtilsHelper.AddChild(Root.transform, _petNode.transform);
            }
        }

        /// <summary>
        /// activity, scale, position and angle are passed to UtilsHelper.AddChildW unchanged; wPos
        /// and wAngle default to zero vectors.
        /// </summary>
        public void Enter(SceneNodeType type, GameObject go, bool activity, Vector3 wScale, Vector3 wPos = default(Vector3), Vector3 wAngle = default(Vector3))
        {
            switch (type)
            {
                case SceneNodeType.Map:
                    UtilsHelper.AddChildW(_mapNode.transform, go.transform, activity, wScale, wPos, wAngle);
                    break;
                case SceneNodeType.Player:
                    UtilsHelper.AddChildW(_playerNode.transform, go.transform, activity, wScale, wPos, wAngle);
                    break;
                case SceneNodeType.Npc:
                    UtilsHelper.AddChildW(_npcNode.transform, go.transform, activity, wScale, wPos, wAngle);
                    break;
                case SceneNodeType.Monster:
                    UtilsHelper.AddChildW(_monsterNode.transform, go.transform, activity, wScale, wPos, wAngle);
                    break;
                case SceneNodeType.Pet:
                    UtilsHelper.AddChildW(_petNode.transform, go.transform, activity, wScale, wPos, wAngle);
                    break;
                // SceneNodeType.None and any unlisted value attach directly to Root.
                default:
                    UtilsHelper.AddChildW(Root.transform, go.transform, activity, wScale, wPos, wAngle);
                    break;
            }
        }
    }
}
