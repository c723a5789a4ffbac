/*
 * Drives the main screen's function trailer, made of a small wakeup button that carries a title
 * and a detail view with text, an icon, reward items and a get button. setUpTrailer wires the
 * clicks: the wakeup button opens the view, the close button and the mask hide it, and the get
 * button sends Request_6_31 for TaskModel.TrainId or hides the whole trailer when that id is 0.
 * UpdateTrailer runs after the view opens and fills the labels, rewards and icon from the
 * SysFunctionTrailerVo in m_CurrTrailervo. Several loaders build a role, simple, pet or mount
 * model. Each one places the model using the record's per-job arrays indexed by job - 1 and
 * records the trailer id in lastModel, which lets UpdateTrailer skip a rebuild for the same
 * trailer.
 */
using com.u3d.bases.debug;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using Com.Game.Module.Pet;
using com.game.module.effect;
using com.game.module.test;
using com.game.vo;
using com.game.utils;
using com.game.module.Task;
using Com.Game.Module.Home;
using Com.Game.Module.Activity;
using com.game.data;
using com.game.manager;
using com.u3d.bases.consts;
using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.effect;

namespace com.game.module.main
{
    public class MainTrailer : BaseView<MainTrailer>
    {
        UITextureLoader tex_icon;
        UILabel lab_name;
        GameObject petWakeup;
        GameObject obj_TrailerView;
        UILabel lab_ViewTxt;
        UILabel lab_ViewConLvl;
        UISprite spr_bg;
        UIGrid gri_item;
        GameObject go_item;
        /// <summary>
        /// The trailer record every display and model method reads. The model callbacks assume it
        /// is still set when they run.
        /// </summary>
        SysFunctionTrailerVo m_CurrTrailervo = null;
        int modelId;
        int scale;
        Button btn_get;
        GameObject effect;
        float time;
        private string[] str;
        private bool isOpen;
        private Texture texture;
        private RoleDisplay roleModel;
        /// <summary>
        /// Id of the trailer whose model was last loaded. UpdateTrailer stops before tearing down
        /// models when this matches the current record.
        /// </summary>
        private uint lastModel;
        private GameObject model;
        PetVo currentTrump;
        PetDisplay petDisplay;
		
        protected override void Init()
        {
            setUpTrailer();
        }

        private void setUpTrailer()
        {
            petWakeup = FindChild("trumpwakeup");
            petWakeup.SetActive(false);
            lab_name = NGUITools.FindInChild<UILabel>(petWakeup, "name");
            obj_TrailerView = FindChild("view");
            obj_TrailerView.SetActive(false);
            lab_ViewTxt = NGUITools.FindInChild<UILabel>(obj_TrailerView, "lab_txt");
            lab_ViewConLvl = NGUITools.FindInChild<UILabel>(obj_TrailerView, "lab_conditionlvl");
            spr_bg = FindInChild<UISprite>("trumpwakeup/background");
            tex_icon = NGUITools.FindInChild<UITextureLoader>(obj_TrailerView, "icon");
            gri_item = NGUITools.FindInChild<UIGrid>(obj_TrailerView, "grid");
            go_item = NGUITools.FindChild(obj_TrailerView, "grid/0");

            // A null path makes FindInChild return the Button on petWakeup itself, so clicking the
            // whole wakeup button opens the detail view.
            Button btn_wakeup = NGUITools.FindInChild<Button>(petWakeup, null);
            btn_wakeup.onClick = delegate (GameObject o)
            {
                ShowView();
            };

            Button btn_close = NGUITools.FindInChild<Button>(obj_TrailerView, "btn_close");
            btn_close.onClick = delegate (GameObject o)
            {
                obj_TrailerView.SetActive(false);
            };

            // Clicking the mask behind the detail view closes it, just as the close button does.
            UIWidgetContainer mask = NGUITools.FindInChild<UIWidgetContainer>(obj_TrailerView, "mask");
            mask.onClick = delegate (GameObject o)
            {
                obj_TrailerView.SetActive(false);
            };

            effect = NGUITools.FindChild(spr_bg.gameObject, "effect");
            // EffectDepth is added to the effect and given the background sprite on the NGUI
            // layer. This ties the effect's drawing depth to that sprite.
            EffectDepth quaUI = NGUITools.AddMissingComponent<EffectDepth>(effect);
            quaUI.AddLayer(NGUITools.FindInChild<UISprite>(spr_bg.gameObject, null), "NGUI", true);

            btn_get = FindInChild<Button>("view/btn_get");
            btn_get.onClick = delegate (GameObject o)
            {
                // A TrainId of 0 means there is nothing to claim, so the trailer hides itself
                // instead of sending a request.
                if (TaskModel.Instance.TrainId == 0)
                {
                    gameObject.SetActive(false);
                    return;
                }
                TaskControl.Instance.Request_6_31(TaskModel.Instance.TrainId);
            };
        }

        public void UpdateTrailer()
        {
            m_CurrTrailervo = null;
            // Without a main task, the method returns at once and leaves the current display as it
            // is.
            TaskVo mainTask = TaskModel.Instance.GetTaskVoByType(TaskType.Main);
            if (mainTask == null)
            {
                return;
            }
            List<SysFunctionTrailerVo> list = BaseDataMgr.instance.GetDataListByType<SysFunctionTrailerVo>();
            // Sorts the trailer table by lvl in ascending order.
            list.Sort((o1, o2) => o1.lvl - o2.lvl);
			
            // If no record is in m_CurrTrailervo at this point, the whole trailer object is hidden
            // and nothing else is updated.
            if (m_CurrTrailervo == null)
            {
                gameObject.SetActive(false);
                return;
            }
            // Only the first reward id is used, as a SysDrop. The grid gets one object per drop
            // entry, and each entry gives a goods id at [0] and a count at [1]. With no reward,
            // the template item is hidden.
            if (m_CurrTrailervo.reward.Length != 0)
            {
                SysDrop drop = BaseDataMgr.instance.GetDataById<SysDrop>(m_CurrTrailervo.reward[0]);

                List<GameObject> goList = VoUtils.GetGameObjList(gri_item, go_item, drop.drop_list.Length);
                for (int i = 0; i < goList.Count; i++)
                {
                    ItemContainer tempContainer = NGUITools.AddMissingComponent<ItemContainer>(goList[i]).initContainer();
                    tempContainer.setGoods(drop.drop_list[i][0], 0, true);
                    tempContainer.setItemCount(drop.drop_list[i][1], true);
                    tempContainer.updateGoodsSprite();
                }
            }
            else
            {
                go_item.SetActive(false);
            }
			
            // Whether the function is open depends on the record's level and its condition task
            // id. The condition id is also used to look up the task whose name the detail view
            // shows.
            isOpen = OpenLevelLimitManager.CheckOpenStateByCondition(m_CurrTrailervo.lvl, m_CurrTrailervo.condition, false);
            str = StringUtils.GetValueListFromString(m_CurrTrailervo.show_id);
            SysTask taskInfo = BaseDataMgr.instance.GetDataById<SysTask>(m_CurrTrailervo.condition);
            if (isOpen)
            {
                // When the function is open, the title shows in orange with an "opened" suffix,
                // and both the get button and its effect show. When it is closed, both are hidden.
                lab_name.text = string.Format("[ff7e00]{0}[-]", m_CurrTrailervo.title) + "已开启";
                btn_get.SetActive(true);
                effect.SetActive(true);
            }
            else
            {
                btn_get.SetActive(false);
                effect.SetActive(false);
                string msg = string.Format("[ff7e00]{0}[-]", m_CurrTrailervo.title) +LanguageManager.GetWord("MainTrailer_100");
                // The localized suffix is formatted with the level as {0} and an empty string as
                // {1}.
                lab_name.text = string.Format(msg, m_CurrTrailervo.lvl, string.Empty);
            }
            lab_ViewTxt.text = m_CurrTrailervo.explain;

            if (lastModel == m_CurrTrailervo.id)
                return;
            // Before a new trailer is shown, the previous simple model is destroyed and the role
            // and pet displays are disposed. This keeps two models from overlapping.
            if (model != null)
            {
                GameObject.Destroy(model);
            }
            if (roleModel != null)
            {
                roleModel.Dispose();
                roleModel = null;
            }
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            if (m_CurrTrailervo != null)
            {
                texture = null;
                // The icon path is "UI/Trailer/" followed by tips_id.
                tex_icon.Load("UI/Trailer/" + m_CurrTrailervo.tips_id);
                string lvl = "[ecba68]" + m_CurrTrailervo.lvl;
                string titile = "[ecba68]" + m_CurrTrailervo.title;
                // If the condition task is the current main task or a later one, the level, task
                // name and title are shown. A condition of 0 then replaces that with the
                // level-only text. Any other condition leaves the previous text in place.
                if (m_CurrTrailervo.condition >= mainTask.TaskId)
                {
                    string name = "[ecba68]" + taskInfo.name;
                    lab_ViewConLvl.text = string.Format(LanguageManager.GetWord("MainTrailer_200"), lvl, name, titile);
                }
                if (m_CurrTrailervo.condition == 0)
                {
                    lab_ViewConLvl.text = string.Format(LanguageManager.GetWord("MainTrailer_100"), lvl, titile);
                }
            }
            petWakeup.SetActive(true);
        }

        private void loadRoleModel()
        {
            // A new RoleDisplay is built only when none exists or its GameObject is gone. Only the
            // Closet show type creates a role.
            if (roleModel == null || roleModel.gameObject == null)
            {
                roleModel = new RoleDisplay();
                if (m_CurrTrailervo.show_type == (int)Type.Closet)
                {
                    string[] str = StringUtils.GetValueListFromString(m_CurrTrailervo.show_id);
                    // show_id is split into one value per job, and entry job - 1 is parsed as a
                    // uint. Job 2, for example, reads str[1]. uint.Parse throws on a value that is
                    // not a number.
                    roleModel.CreateRole(MeVo.instance.job, 0, 0, uint.Parse(str[MeVo.instance.job - 1]), 0, 0, 0, LoadRoleCallBack, (int)RoleShowType.HomeShow, false);
                }

            }
        }

        public void LoadRoleCallBack(GameObject go)
        {
            if (roleModel != null && roleModel.gameObject != null)
            {
                lastModel = m_CurrTrailervo.id;
                //为模型设置位置、旋转和缩放
                NGUITools.SetActive(roleModel.gameObject, true);
                // The model sits at z = -10, which differs from the other loaders that use 0.
                roleModel.gameObject.transform.localPosition = new Vector3(0f, m_CurrTrailervo.model_height[MeVo.instance.job - 1], -10f);
                roleModel.gameObject.transform.localRotation = Quaternion.Euler(
                    m_CurrTrailervo.show_angle[MeVo.instance.job - 1][0],
                    m_CurrTrailervo.show_angle[MeVo.instance.job - 1][1],
                    m_CurrTrailervo.show_angle[MeVo.instance.job - 1][2]);
                roleModel.gameObject.transform.localScale = new Vector3(m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], m_CurrTrailervo.model_ratio[MeVo.instance.job - 1]);
                // Moving the model onto the NGUI layer lets the UI camera draw it.
                NGUITools.SetLayer(roleModel.gameObject, LayerMask.NameToLayer("NGUI"));
            }
        }

        /// <summary>
        /// 加载不带动画组件的角色模型
        /// </summary>
        private void loadSimpleRoleModel(string modelUrl, string mappingUrl = null)
        {
            // lastModel is set here, as soon as the load is requested, while the other loaders set
            // it in their load callbacks.
            BatchLoader.LoadUnit(modelUrl, mappingUrl, LoadSimpleRoleCallBack, Priority.UIObj);
            lastModel = m_CurrTrailervo.id;
        }

        public void LoadSimpleRoleCallBack(GameObject obj, Texture texture, bool repTexture)
        {
            // The previous model is destroyed only when a roleModel exists. Otherwise the old
            // reference is just replaced.
            if (roleModel != null)
            {
                GameObject.Destroy(model);
            }
            model = obj;
            // The scale is applied after a 0.01 second timer rather than at once. The position and
            // rotation are set right away.
            vp_Timer.In(0.01f, () => { obj.transform.localScale = new Vector3(m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], m_CurrTrailervo.model_ratio[MeVo.instance.job - 1]); });
            obj.transform.localPosition = new Vector3(0f, m_CurrTrailervo.model_height[MeVo.instance.job - 1], 0f);
            // Both branches apply the same per-job show_angle rotation, so the show type does not
            // change the result.
            if (m_CurrTrailervo.show_type == (int)Type.Shenbing)
            {
                obj.transform.localRotation = Quaternion.Euler(
                    m_CurrTrailervo.show_angle[MeVo.instance.job - 1][0],
                    m_CurrTrailervo.show_angle[MeVo.instance.job - 1][1],
                    m_CurrTrailervo.show_angle[MeVo.instance.job - 1][2]);
            }
            else
            {
                obj.transform.localRotation = Quaternion.Euler(
                    m_CurrTrailervo.show_angle[MeVo.instance.job - 1][0],
                    m_CurrTrailervo.show_angle[MeVo.instance.job - 1][1],
                    m_CurrTrailervo.show_angle[MeVo.instance.job - 1][2]);
            }
            NGUITools.SetLayer(obj, LayerMask.NameToLayer("NGUI"));
        }

        private void LoadModel(string url)
        {
            AssetManager.Instance.LoadAsset<GameObject>(url, (obj) =>
                {
                    if (roleModel != null)
                    {
                        GameObject.Destroy(model);
                    }
                    model = obj;
                    obj.transform.localScale = new Vector3(m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], m_CurrTrailervo.model_ratio[MeVo.instance.job - 1]);
                    // Models loaded by URL sit at the local origin instead of using model_height.
                    obj.transform.localPosition = Vector3.zero;
                    lastModel = m_CurrTrailervo.id;
                }, null, true, true);
        }
        private void loadTrumpModel(uint trumpId)
        {
            // A pet display that already exists is kept as it is. A new pet model is created only
            // after the existing one has been disposed.
            if (petDisplay != null) return;
            destroyModel();
            currentTrump = PetLogic.CreatePetVo(trumpId);
            petDisplay = new PetDisplay();
            petDisplay.Create(currentTrump, onTrumpModelLoadBack, false, true);
        }

        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            lastModel = m_CurrTrailervo.id;
            go.gameObject.transform.localPosition = new Vector3(0f, m_CurrTrailervo.model_height[MeVo.instance.job - 1], 0f);
            go.gameObject.transform.localRotation =
                Quaternion.Euler(m_CurrTrailervo.show_angle[MeVo.instance.job - 1][0],
                m_CurrTrailervo.show_angle[MeVo.instance.job - 1][1],
                m_CurrTrailervo.show_angle[MeVo.instance.job - 1][2]);
            go.gameObject.transform.localScale = new Vector3(m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], m_CurrTrailervo.model_ratio[MeVo.instance.job - 1], m_CurrTrailervo.model_ratio[MeVo.instance.job - 1]);
            NGUITools.SetLayer(go.gameObject, LayerMask.NameToLayer("NGUI"));
        }

        private void destroyModel()
        {
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
        }

        private void LoadMountMode()
        {
            // The mount is built only when no roleModel exists. CreateRole starts with no mount,
            // and ChangeMount(1) then switches to mount 1 in the mount show mode.
            if (roleModel == null)
            {
                roleModel = new RoleDisplay();
                roleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0,
                    LoadMountCallBack, (int)RoleShowType.MountShow, false);
            }
            else
            {
                return;
            }
            roleModel.ChangeMount(1, (int)RoleShowType.MountShow);
        }

        private void LoadMountCallBack(GameObject go)
        {
            // A failed load hands in null, and the method then leaves everything unchanged.
            if (go == null)
            {
                return;
            }
            go.transform.localScale = new Vector3(
                m_CurrTrailervo.model_ratio[MeVo.instance.job - 1],
                m_CurrTrailervo.model_ratio[MeVo.instance.job - 1],
                m_CurrTrailervo.model_ratio[MeVo.instance.job - 1]);
            lastModel = m_CurrTrailervo.id;
            SetMountModel();
        }

        private void SetMountModel()
        {
            if (roleModel != null && roleModel.gameObject != null)
            {
                // The scale is reapplied after 0.02 seconds, and the timer first checks that the
                // role still exists. The check uses !gameObject so that a GameObject Unity has
                // destroyed also counts as gone.
                vp_Timer.In(0.02f, delegate()
                    {
                        if (roleModel == null || !roleModel.gameObject)
                        {
                            return;
                        }
                        roleModel.gameObject.transform.localScale = new Vector3(
                            m_CurrTrailervo.model_ratio[MeVo.instance.job - 1],
                            m_CurrTrailervo.model_ratio[MeVo.instance.job - 1],
                            m_CurrTrailervo.model_ratio[MeVo.instance.job - 1]);
                    }, null);
                roleModel.gameObject.transform.localRotation = Quaternion.Euler(
                    m_CurrTrailervo.show_angle[MeVo.instance.job - 1][0],
                    m_CurrTrailervo.show_angle[MeVo.instance.job - 1][1],
                    m_CurrTrailervo.show_angle[MeVo.instance.job - 1][2]);
                NGUITools.SetActive(roleModel.gameObject, true);
                roleModel.gameObject.transform.localPosition = new Vector3(0f, m_CurrTrailervo.model_height[MeVo.instance.job - 1], 0f);
                NGUITools.SetLayer(roleModel.gameObject, LayerMask.NameToLayer("NGUI"));
            }
        }

        public void ShowView()
        {
            obj_TrailerView.SetActive(true);
        }

        protected override void HandleAfterOpenView()
        {

            UpdateTrailer();

        }

        protected override void HandleBeforeCloseView()
        {
        }


        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        #region 逻辑更新
        public override void RegisterUpdateHandler()
        {
            ActivityMode.Instance.dataUpdated += this.DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            ActivityMode.Instance.dataUpdated -= this.DataUpdated;
        }
        #endregion

        public void SetActive(bool active)
        {
            // Nothing changes until the view has been opened. Showing it also needs a nonzero
            // TrainId, and hiding always works.
            if (IsOpened)
            {
                if (active)
                {
                    gameObject.SetActive(TaskModel.Instance.TrainId != 0);
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// These values are compared with show_type as ints. Closet is pinned to 5, so Shenbing is
        /// 6 and Monster is 7, and no member takes 4.
        /// </summary>
        private enum Type
        {
            Sprite,
            Trump,
            Mount,
            Wings,
            Closet = 5,
            Shenbing,
            Monster,
        }
    }
}
