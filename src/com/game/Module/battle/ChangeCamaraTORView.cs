/*
 * Moves the camera from a dead player to a living teammate. RoleDead is the entry point and acts
 * only when the dead role is the camera's current target and a living teammate exists. For the
 * local player it starts a labelled countdown that Update ticks once a second before switching;
 * for any other role it switches at once. ChangeCameraTarget picks a teammate only while the local
 * player's HP is 0, otherwise the player. It leaves the camera alone while NpcDialogView's
 * npcDisPlay is not Vector3.zero.
 */
using com.game.data;
using UnityEngine;
using com.game.manager;
using com.game.vo;
using com.game.module.effect;
using com.game.module.test;
using com.game.module.NpcDialog;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game;
using com.game.module.map;

namespace com.game.module.battle
{
    /// <summary>
    /// Time Of Room
    /// </summary>
    class ChangeCamaraTORView : BaseView<ChangeCamaraTORView>
    {

        UILabel labChange;
        /// <summary>
        /// Countdown ticks left; 0 means idle.
        /// </summary>
        int time = 0;
        /// <summary>
        /// Game time at which the next tick may run.
        /// </summary>
        float changeTime = 0;

        public override string url
        {
            get { return "UI/Battle/ChangeCamaraTORView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool waiting
        {
            get { return false; }
        }

        protected override void Init()
        {
            labChange = FindInChild<UILabel>("change");
            NGUITools.SetActive(labChange, false);
        }

        public override void Update()
        {
            if (Time.time > changeTime)
            {
                changeTime = Time.time + 1;
                // Starting from 4, the label reads 3, 2 and 1 on successive ticks and the switch
                // happens on the fourth tick, about 3 seconds after the death.
                if (time > 0)
                {
                    time--;
                    NGUITools.SetActive(labChange, true);
                    labChange.text = time + LanguageManager.GetWord("TeamCopyTipsView_100");
                    if (time == 0)
                    {
                        NGUITools.SetActive(labChange, false);
                        ChangeCameraTarget();
                    }
                }
            }
        }

        private void ChangeCameraTarget()
        {
            Transform t = AppMap.Instance.me.gameObject.transform;
            if (MeVo.instance.CurHp == 0)
                t = GetTeammateTransform();
            if (t == null)
                t = AppMap.Instance.me.gameObject.transform;

            if (Singleton<NpcDialogView>.Instance.npcDisPlay == Vector3.zero)
                Singleton<MapControl>.Instance.MyCamera.MeTransform = t;
        }

        /// <summary>
        /// 找队友
        /// </summary>
        /// <returns></returns>
        private Transform GetTeammateTransform()
        {
            // Returns the first player in the list, other than the local one, whose HP is above 0.
            foreach (RoleDisplay display in AppMap.Instance.playerList)
            {
                PlayerVo vo = display.GetVo() as PlayerVo;
                if (vo.Id != MeVo.instance.Id && vo.CurHp > 0)
                    return display.gameObject.transform;
            }
            return null;
        }

        public void RoleDead(ulong roleId, Transform transform)
        {
            if (Singleton<MapControl>.Instance.MyCamera.MeTransform != transform) return;
            if (GetTeammateTransform() == null) return;
            if (roleId == MeVo.instance.Id)
            {
                time = 4;
                // Zero makes the first tick run on the next Update.
                changeTime = 0;
            }
            else
            {
                ChangeCameraTarget();
            }
        }
    }
}
