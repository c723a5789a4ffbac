/*
 * Shows a talk bubble with a head icon at a scene point and keeps it in a static map keyed by
 * create id, so later actions, or HideUIAction, can remove it. A new bubble with the same id
 * replaces the old one. A nonzero time schedules removal. ClearUI removes one entry, or all of
 * them when the id is null.
 */
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Story
{
    public class ShowUIAction : BaseAction
    {
        /// <summary>
        /// Shared by all instances and created in Run, so ClearUI does nothing before the first
        /// Run.
        /// </summary>
        static Dictionary<string, GameObject> objDic;
        string createId;
        string words;
        float tx;
        float ty;
        string uiBg;
        string headIcon;
        int scale;
        float time;


        public ShowUIAction()
        {

        }

        public override void ParseNode(XMLNode node)
        {
            // base.ParseNode is not called, so block stays false.
            this.createId = this.GetString(node.GetNode("a1>0"));
            this.words = this.GetString(node.GetNode("a2>0"));
            this.uiBg = this.GetString(node.GetNode("a3>0"));
            // A null background falls back to "panel_chat".
            if (this.uiBg == null)
            {
                uiBg = "panel_chat";
            }
            Assets.Scripts.com.game.utils.GameUtils.ParsePoint(out tx, out ty, GetString(node.GetNode("a4>0")));
            headIcon = GetString(node.GetNode("a5>0"));
            scale = System.Convert.ToInt32(GetString(node.GetNode("a6>0")));
            this.time = System.Convert.ToSingle(GetString(node.GetNode("a7>0")));
            // A scale of 0 becomes 1.
            if (scale == 0)
            {
                scale = 1;
            }
        }

        public override void Run()
        {
            base.Run();
            if (objDic == null)
            {
                if (objDic == null)
                {
                    objDic = new Dictionary<string, GameObject>();
                }
            }
            //暂时没想好如何做通用化，因为前端头像底板和小头像是写在prefab里的（考虑到以后换坐骑会换底板），所以传参数的话单次说话的目标人物将无法变换头像。
            //因此前端需要具体化，目标者基本分为角色、NPC两类，角色目标由剧情开始前决定，如果是任务的话剧情目标应是玩家自己，而NPC的目标根据副本的不同则不同。
            //针对角色目前有两种实现方式，一是开始传参数，二是从任务这里获取，针对NPC则只能从副本获取。
            //结合实际情况，将直接采用此方式，即从任务获取目标时获取玩家自己的信息，从副本获取目标时获取NPC信息。
            GameObject go = null;
            if (headIcon == null)
            {
                var me = AppMap.Instance.me;
                go = HudView.Instance.ShowSceneTalkUI(words, uiBg, scale, headIcon, (byte)me.GetJob(), (byte)me.GetSex(), (byte)me.GetTurnLvl());
            }
            else
            {
                go = HudView.Instance.ShowSceneTalkUI(words, uiBg, scale, headIcon, 0, 0, 0);
            }
            // The old bubble for this id is destroyed and removed first, so Add never meets a
            // duplicate key.
            if (objDic.ContainsKey(createId))
            {
                GameObject.Destroy(objDic[createId]);
                objDic.Remove(createId);
            }
            objDic.Add(createId, go);
            // The scene point is scaled by 0.2 and then converted to UI space.
            Vector3 v = new Vector3(tx * 0.2f, ty * 0.2f);
            v = MyCamera.Instance.TransPosSceneToUI(v);
            go.transform.position = v;
            // A time of 0 keeps the bubble until something clears it.
            if (time != 0)
            {
                // The timer clears by id, so if a newer bubble has reused the id, that newer one
                // is removed.
                vp_Timer.In(time, () => { ClearUI(createId); });
            }
        }

        public static void ClearUI(string id = null)
        {
            if (objDic != null)
            {
                // A null id destroys every object still alive and then empties the map.
                if (id == null)
                {
                    foreach (var go in objDic.Values)
                    {
                        if (go)
                        {
                            GameObject.Destroy(go);
                        }
                    }
                    objDic.Clear();
                }
                else
                {
                    GameObject go = null;
                    objDic.TryGetValue(id, out go);
                    if (go != null)
                    {
                        objDic.Remove(id);
                        GameObject.Destroy(go);
                    }
                }
            }
        }
    }
}
