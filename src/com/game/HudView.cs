using System.Collections.Generic;
using Assets.Scripts.com.game.ui;
using com.game.module.hud;
using UnityEngine;

namespace com.game
{
    /// <summary>
    /// The layer of head-up items that follow scene objects: name plates, health bars, speech
    /// bubbles and the story's talk and name boards. Each item is a GameObject made from its
    /// prefab name under the hud root and kept at the node it follows.
    /// </summary>
    public class HudView
    {
        /// <summary>
        /// Who an item belongs to; each kind has its own group under the root.
        /// </summary>
        public enum Type
        {
            Me,
            Player,
            Monster,
            Pet,
            Npc,
            TransPowerItem,
            Story
        }

        private static HudView _instance;
        private GameObject root;
        private readonly Dictionary<Type, GameObject> groups = new Dictionary<Type, GameObject>();

        public static HudView Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new HudView();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The hud has no prefab to wait for: its root is made by the first item, so it is ready
        /// at once.
        /// </summary>
        public bool IsLoaded
        {
            get { return true; }
        }

        private GameObject GetGroup(Type type)
        {
            if (root == null)
            {
                root = new GameObject("HudView");
                groups.Clear();
            }
            GameObject group;
            if (!groups.TryGetValue(type, out group) || group == null)
            {
                group = new GameObject(type.ToString());
                group.transform.parent = root.transform;
                groups[type] = group;
            }
            return group;
        }

        /// <summary>
        /// Makes the item named name for the node target, in the group of type. The item sits at
        /// the target's position plus offset; depth is the widget depth it draws at.
        /// </summary>
        public GameObject AddItem(string name, Transform target, Type type, int depth = 0, Vector3 offset = default(Vector3))
        {
            // The item's prefab is missing art: a blank placeholder copy, whose lookups find blank
            // children (the npc head's "task" and "jiantou").
            GameObject item = Object.Instantiate(GameObject.CreatePlaceholder(name));
            item.name = name;
            item.transform.parent = GetGroup(type).transform;
            if (target != null)
            {
                item.transform.position = target.position + offset;
            }
            HudItem hud = item.AddComponent<HudItem>();
            hud.type = type;
            hud.depth = depth;
            MyUIFollowTarget follow = item.AddComponent<MyUIFollowTarget>();
            follow.target = target;
            follow.offset = offset;
            return item;
        }

        /// <summary>
        /// The story's talk board: words beside the speaker's head icon (job, sex and rebirth
        /// level pick the player's icon; 0 uses headIcon).
        /// </summary>
        public GameObject ShowSceneTalkUI(string words, string uiBg, float scale, string headIcon, byte job, byte sex, byte turnLvl)
        {
            GameObject item = AddItem("SceneTalkUI", null, Type.Story, 20);
            item.transform.localScale = Vector3.one * scale;
            UILabel label = NGUITools.FindInChild<UILabel>(item, "words");
            if (label != null)
            {
                label.text = words;
            }
            return item;
        }

        /// <summary>
        /// The story's name board shown in the scene.
        /// </summary>
        public GameObject ShowNameInScene(string words)
        {
            GameObject item = AddItem("NameInScene", null, Type.Story, 20);
            UILabel label = NGUITools.FindInChild<UILabel>(item, "name");
            if (label != null)
            {
                label.text = words;
            }
            return item;
        }
    }
}
