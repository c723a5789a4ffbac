/*
 * Drives the bloodline panel. It reads level, experience and soul state from the BloodMode
 * singleton, then paints labels, attribute rows, ten level slots and a fill sphere, and it sends
 * upgrade or soul-use requests through BloodControl. Refreshes are event-driven:
 * RegisterUpdateHandler subscribes DataUpdatedWithParam, which dispatches by code to UpdateInfo
 * (full repaint), UpdateExpInfo (experience, slots, sphere) or UpdateSoul (soul model and
 * captions). Visual effects load asynchronously and arrive through callbacks that parent them
 * under the sphere, the slots or the score label, so each callback re-applies the current progress
 * or level state. While BloodMode is in its temp state, tempBlood replaces curBlood for display.
 */
using com.game;
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.com.u3d.bases.display.vo;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.effect;

namespace Assets.Scripts.com.game.module.Blood
{
    public class BloodView : BaseView<BloodView>
    {
        /// <summary>
        /// Item id passed both to the guide-to-get view when experience runs short and, as the same
        /// literal, to the experience icon set in Init.
        /// </summary>
        private static uint XUEHUNDAN = 900030;

        private UISprite xz;
        private UIToggle tog_blood;
        private GameObject bloodHD;
        private GameObject upgradHd;
        private UILabel lab_bloodName;
        private UILabel lab_soulName;
        private UILabel lab_follow;
        private UILabel lab_exp1;
        private UILabel lab_exp2;
        private UILabel lab_tip;
        private UILabel lab_score;
        private GameObject blood;
        private GameObject propview;
        private GameObject soulContainer;
        private GameObject prop;
        private GameObject fengyin;
        private GameObject score;

        private GameObject exp;

        private GameObject effect_B;
        private GameObject effect_L;

        /// <summary>
        /// Ten level-slot nodes "xm/0" to "xm/9"; slot i is lit when i is below the current s_level
        /// or the bloodline is maxed.
        /// </summary>
        private GameObject[] xm = new GameObject[10];
        private GameObject soul;

        private GameObject levelEffect;

        private Button btn_levelUp;
        private Button btn_view;
        private Button btn_add;
        /// <summary>
        /// 3D soul model under the soul node; it is kept while the shown soul id is unchanged and
        /// is disposed and rebuilt otherwise.
        /// </summary>
        public SoulDisplay soulDisplay;

        private SpinWithMouse modelSpin;

        /// <summary>
        /// Set by OpenView before base.OpenView so that HandleAfterOpenView can read it; a value of
        /// 2 leaves the blood toggle untouched.
        /// </summary>
        private int subType = 1;

        private AddView addView;

        /// <summary>
        /// Slot index whose level-up effect is playing, or -1 for none; while it is set,
        /// UpdateEffectByIndex leaves that slot's looping effect alone until the 0.8 s timer in
        /// PlayLevelEffect resets it.
        /// </summary>
        private int levelUpIndex = -1;

        private bool isSoulCanAdvance = false;

        public override bool IsLazyUI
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
                return ViewLayer.MiddleLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 410;
            }
        }

        /// <summary>
        /// Toggles between the attribute panel and the soul container, which are always shown
        /// opposite each other. While the attributes show, the soul caption switches to a fixed
        /// totals title; otherwise it shows the current soul's name, or an inactive caption when
        /// soulId is 0. Model visibility is recomputed last because it depends on prop.activeSelf.
        /// </summary>
        private void ClickSwitch(GameObject go)
        {
            prop.SetActive(!prop.activeSelf);
            if (prop.activeSelf)
            {
                lab_soulName.text = "血脉总属性";
                grid.Reposition();
            }
            else
            {
                if (MeVo.instance.soulId == 0)
                {
                    lab_soulName.text = "战灵未激活";
                }
                else
                {
                    lab_soulName.text = Singleton<BloodMode>.Instance.BloodSoulList.Find(o => o.id == MeVo.instance.soulId).name;
                }
            }
            soulContainer.SetActive(!prop.activeSelf);
            UpdateSoulDisplayVisible();
        }

        /// <summary>
        /// Closes the child soul view and hides the add panel first so that neither outlives the
        /// main panel.
        /// </summary>
        public override void CloseView()
        {
            Singleton<BloodSoulView>.Instance.CloseView();
            if (addView != null)
            {
                addView.Hide();
            }
            base.CloseView();
        }

        public void OpenView(int subType = 1)
        {
            this.subType = subType;
            base.OpenView();
        }

        private void OnBlood(bool state)
        {
            if (state)
            {
                blood.SetActive(true);
            }
            else
            {
                blood.SetActive(false);
            }
        }

        /// <summary>
        /// Checks run in priority order. A pending new soul is claimed first, flagging
        /// sendingSpecialUse so that the code 5 reply shows the reward. Then come a missing next
        /// level, a maxed bloodline, short experience (which opens the item guide) and too low a
        /// character level. Only when all of these pass is the upgrade request sent.
        /// </summary>
        private void OnLevelUp(GameObject go)
        {
            if (Singleton<BloodMode>.Instance.amIGoingToGetNewSoul)
            {
                Singleton<BloodMode>.Instance.sendingSpecialUse = true;
                Singleton<BloodControl>.Instance.SendSoulUse(Singleton<BloodMode>.Instance.curBlood.soul);
                return;
            }

            if (Singleton<BloodMode>.Instance.nextBlood == null)
            {
                MessageManager.Show("血脉等级已满");
                return;
            }

            if (Singleton<BloodMode>.Instance.isbloodMax)
            {
                return;
            }
            if (!Singleton<BloodMode>.Instance.isExpEnough)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(XUEHUNDAN);
                return;
            }
            if (!Singleton<BloodMode>.Instance.isLevelEnough)
            {
                MessageManager.Show(LanguageManager.GetWord("BloodView_400"));
                return;
            }
            Singleton<BloodControl>.Instance.SendUpLevel();
        }

        private void OnView(GameObject go)
        {
            Singleton<BloodSoulView>.Instance.OpenView();
        }
        
        private void DisposeModel()
        {
            if (soulDisplay != null)
            {
                soulDisplay.Dispose();
                soulDisplay = null;
            }
        }

        /// <summary>
        /// The model is shown only when the add panel is hidden, the attribute panel is hidden and
        /// BloodSoulView is closed. The check runs in a zero-delay timer so it reads state after
        /// the caller finishes its changes. It re-checks soulDisplay and gameObject because the
        /// view may have been disposed by then.
        /// </summary>
        public void UpdateSoulDisplayVisible()
        {
            if (soulDisplay != null)
            {
                vp_Timer.In(0f, () =>
                {
                    if (soulDisplay != null && gameObject)
                    {
                        soulDisplay.SetVisible(!addView.IsVisible && !prop.activeSelf && !Singleton<BloodSoulView>.Instance.IsOpened);
                    }
                });
            }
        }

        /// <summary>
        /// With a soul equipped, the model is reused when its SoulVo id matches and rebuilt
        /// otherwise. Without a soul, the model is dropped and the seal marker shows only when
        /// BloodMode reports no soul at all. The view button and the score always take the opposite
        /// visibility of the seal marker.
        /// </summary>
        public void UpdateSoul()
        {
            if (MeVo.instance.soulId != 0)
            {
                uint soulId = MeVo.instance.soulId;
                SysBloodSoul soul = Singleton<BloodMode>.Instance.BloodSoulList.Find(o => o.id == soulId);
                lab_soulName.text = soul.name;

                if (soulDisplay == null || soulId != (soulDisplay.GetVo() as SoulVo).soulId)
                {
                    DisposeModel();
                    soulDisplay = DisplayCreater.CreateSoul(soulId, false);
                    soulDisplay.AddToUINode(this.soul.transform, Vector3.zero, 200f, 180, -1, modelSpin, 345);
                    UpdateSoulDisplayVisible();
                }

                fengyin.SetActive(false);
            }
            else
            {
                DisposeModel();
                if (!Singleton<BloodMode>.Instance.doIHaveSoul)
                {
                    lab_soulName.text = "战灵.封印";
                    fengyin.SetActive(true);
                }
                else
                {
                    lab_soulName.text = string.Empty;
                    fengyin.SetActive(false);
                }
            }
            btn_view.SetActive(!fengyin.activeSelf);
            score.SetActive(!fengyin.activeSelf);
        }

        private void LoadSoulCallback(BaseDisplay display)
        {
            if (soulDisplay != null && IsOpened)
            {
            }
        }

        /// <summary>
        /// A pure formula of y. For y = 8 the cube root is 2, giving (576 − 160) / 2 / 8 = 26.
        /// </summary>
        public float AdjustedRatio(float y)
        {
            return (576 - 320 / Mathf.Pow(y, 1.0f / 3)) / 2f / y;
        }

        /// <summary>
        /// Paints the emblem sprite and the bloodline name, adding the sub-level as a Chinese
        /// numeral when s_level is above 0. It also sets the level-up button caption, which depends
        /// on whether the next step grants a new soul and, if so, on whether level is 0.
        /// </summary>
        private void SetValue()
        {
            SysBlood curBlood = Singleton<BloodMode>.Instance.isTempState ? Singleton<BloodMode>.Instance.tempBlood : Singleton<BloodMode>.Instance.curBlood;

            xz.spriteName = curBlood.icon;
            if (curBlood.s_level == 0)
            {
                lab_bloodName.text = string.Format("{0}", curBlood.name);
            }
            else
            {
                lab_bloodName.text = string.Format("{0}.{1}级", curBlood.name, VoUtils.GetChineseNum((int)curBlood.s_level));
            }
            if (Singleton<BloodMode>.Instance.amIGoingToGetNewSoul)
            {
                if (curBlood.level == 0)
                {
                    btn_levelUp.label.text = "激活";
                }
                else
                {
                    btn_levelUp.label.text = "进阶";
                }
            }
            else
            {
                btn_levelUp.label.text = "升级";
            }
        }

        /// <summary>
        /// Full repaint: experience and slots via UpdateExpInfo, then the tip, the soul and one
        /// grid row per attribute, ending with the fight score. Each attribute entry is a pair of
        /// property id and value. nextBlood is read at the same index i, so both levels must list
        /// their attributes in the same order.
        /// </summary>
        private void UpdateInfo()
        {
            UpdateExpInfo();

            SysBlood curBlood = Singleton<BloodMode>.Instance.isTempState ? Singleton<BloodMode>.Instance.tempBlood : Singleton<BloodMode>.Instance.curBlood;
            SysBlood nextBlood = Singleton<BloodMode>.Instance.nextBlood;

            // The tip shows only when the next level is reachable by experience but blocked by
            // character level, and its format gets nextBlood.r_level. This overrides the tip
            // visibility set inside UpdateExpInfo.
            NGUITools.SetActive(lab_tip, false);
            if (nextBlood != null &&
              Singleton<BloodMode>.Instance.isExpEnough &&
              !Singleton<BloodMode>.Instance.isLevelEnough)
            {
                NGUITools.SetActive(lab_tip, true);
                lab_tip.text = string.Format(LanguageManager.GetWord("BloodView_100"), nextBlood.r_level);
            }
            UpdateSoul();

            Dictionary<PropertyConst, int> forCalcAttrs = new Dictionary<PropertyConst, int>();
            for (int i = 0; i < curBlood.attribute.Length; i++)
            {
                // Row i reuses the child named i; a missing row is cloned from row 0 and renamed
                // so that later repaints find it.
                GameObject go = NGUITools.FindChild(propview, "grid/" + i);
                GameObject prefab = NGUITools.FindChild(propview, "grid/0");
                if (go == null)
                {
                    go = NGUITools.AddChild(grid.gameObject, prefab);
                    go.name = i.ToString();
                }
                go.SetActive(true);
                NGUITools.FindInChild<UILabel>(go, "attr").text = PlayerConst.getPropertyNameById((PropertyConst)(int)curBlood.attribute[i][0]);
                NGUITools.FindInChild<UILabel>(go, "value").text = curBlood.attribute[i][1].ToString();

                if (nextBlood != null)
                {
                    // The gain shown beside each row is the next value minus the current one, e.g.
                    // 120 − 100 = 20.
                    uint preview = nextBlood.attribute[i][1] - curBlood.attribute[i][1];
                    NGUITools.FindInChild<UILabel>(go, "preview").text = preview.ToString();
                    NGUITools.FindChild(go, "up").SetActive(true);
                    NGUITools.FindChild(go, "preview").SetActive(true);
                }
                else
                {
                    NGUITools.FindChild(go, "up").SetActive(false);
                    NGUITools.FindChild(go, "preview").SetActive(false);
                }
                // Only odd rows get a background, which stripes the list.
                NGUITools.FindChild(go, "background").SetActive(i % 2 == 1);
                // Values are summed per property id before scoring, so two entries for the same id
                // with 10 and 20 count as 30.
                if (forCalcAttrs.ContainsKey((PropertyConst)(int)curBlood.attribute[i][0]))
                {
                    forCalcAttrs[(PropertyConst)(int)curBlood.attribute[i][0]] += (int)curBlood.attribute[i][1];
                }
                else
                {
                    forCalcAttrs.Add((PropertyConst)(int)curBlood.attribute[i][0], (int)curBlood.attribute[i][1]);
                }
                propview.SetActive(true);
            }
            grid.Reposition();

            lab_score.text = GoodsConst.CalcFightPoint(forCalcAttrs).ToString();
        }
        const float R = 57;

        UISprite sphere;
        UIGrid grid;

        private GameObject Effect;
        /// <summary>
        /// Experience fill fraction in the range 0 to 1. UpdateExpInfo sets it, and the sphere and
        /// both sphere effects read it.
        /// </summary>
        float progress = 0;
        
        /// <summary>
        /// Requests the level effect once, and the full effect only after progress has reached 1.
        /// Creation is asynchronous, so the callbacks apply the progress again when they arrive.
        /// </summary>
        private void UpdateBloodSphere()
        {
            if (effect_L == null)
            {
                EffectMgr.Instance.CreateUIEffect("10024", Vector3.zero, null, false, EffectCreateCallback);
            }
            if (progress >= 1 && effect_B == null)
            {
                EffectMgr.Instance.CreateUIEffect("10023", Vector3.zero, null, false, EffectBCreateCallback);
            }
            UpdateBloodProgress();
        }

        /// <summary>
        /// Replaces any earlier full-sphere effect so that overlapping requests leave one instance.
        /// The new effect loops, is parented under the sphere, is depth-sorted against the sphere's
        /// sprite and is scaled up to sphere size.
        /// </summary>
        private void EffectBCreateCallback(GameObject child)
        {
            if (effect_B != null)
            {
                GameObject.Destroy(effect_B);
            }
            if (child != null)
            {
                effect_B = child;
                NGUITools.FindInChild<EffectControler>(child).SetLoop(true);
                #region child.transform.parent = sphere.transform;
                child.transform.parent = sphere.transform;
                EffectDepth ed = child.AddMissingComponent<EffectDepth>();
                ed.AddLayer(NGUITools.FindInChild<UISprite>(sphere.gameObject), "NGUI", true, 1, false);
                child.transform.localScale = Vector3.one * 340;
                child.transform.localPosition = Vector3.zero;
                #endregion
            }
            UpdateBloodProgress();
        }

        /// <summary>
        /// Uses the same replacement and parenting as the full effect but does not rescale, because
        /// UpdateBloodProgress sets this effect's position and scale each time it runs.
        /// </summary>
        private void EffectCreateCallback(GameObject child)
        {
            if (effect_L != null)
            {
                GameObject.Destroy(effect_L);
            }

            if (child != null)
            {
                effect_L = child;
                NGUITools.FindInChild<EffectControler>(child).SetLoop(true);
                #region child.transform.parent = sphere.transform;
                child.transform.parent = sphere.transform;
                EffectDepth ed = child.AddMissingComponent<EffectDepth>();
                ed.AddLayer(NGUITools.FindInChild<UISprite>(sphere.gameObject), "NGUI", true, 1, false);
                #endregion
            }
            UpdateBloodProgress();
        }

        /// <summary>
        /// Loads the score-label effect only if none exists yet. The asset arrives asynchronously
        /// and is attached under lab_score, with its depth tied to that label.
        /// </summary>
        private void LoadEffect()
        {
            if (!Effect)
            {
                AssetManager.Instance.LoadAsset("Effect/UI/10457.assetbundle", (GameObject obj) =>
                {
                    if (obj != null)
                    {
                        obj.name = "effect";
                        Effect = NGUITools.AddChild(lab_score.gameObject, obj);

                        #region Effect.Layer
                        EffectDepth ED = Effect.AddMissingComponent<EffectDepth>();
                        ED.AddLayer(lab_score, "NGUI", false);
                        #endregion
                    }
                });
            }
        }
        private void DestroyEffect()
        {
            if (Effect)
            {
                GameObject.Destroy(Effect);
            }
        }

        /// <summary>
        /// Moves the level effect to height posy = progress × 118 − 59 inside the sphere and sets
        /// its width to the circle's chord at that height, sin(acos(|posy|/59)) × maxscale. At 0.5,
        /// posy is 0 and the width is 350. At 0.2, posy is −35.4, the height shrinks to 270 ×
        /// 0.2/0.35 ≈ 154, maxscale drops by 24 to 326 and the width is 0.8 × 326 ≈ 261. Above 0.77
        /// the height tapers toward 0 at 1.
        /// </summary>
        private void UpdateBloodProgress()
        {
            if (effect_L != null)
            {
                float parentHeight = 118;
                float parentk = parentHeight / 2;
                float maxscale = 350f;
                float posy = progress * parentHeight - parentk;
                float middlescaley = 270;
                const float scalez = 270f;
                if (progress < 0.35f)
                {
                    middlescaley = middlescaley * (progress / 0.35f);
                    maxscale -= (1 - (progress - 0.1f) / 0.25f) * 40f;
                }
                else if (progress > 0.77f)
                {
                    middlescaley = middlescaley * ((1 - progress) / 0.23f);
                    maxscale -= 10f;
                }

                float scalex = Mathf.Sin(Mathf.Acos(Mathf.Abs(posy) / parentk)) * maxscale;
                effect_L.transform.localPosition = new Vector3(0, posy, 0);
                effect_L.transform.localScale = new Vector3(scalex, middlescaley, scalez);
            }
            if (effect_B != null)
            {
                effect_B.SetActive(progress >= 1);
            }
            sphere.fillAmount = progress;
        }
        /// <summary>
        /// Runs when a slot effect finishes loading. If another request already attached an
        /// "effect" child, the new one is not used. The effect is named "effect" so that
        /// UpdateEffectByIndex finds it, and its active state is recomputed from the current level
        /// because the level may have changed while it loaded.
        /// </summary>
        private void LightEffectCreateCallback(int i, GameObject child)
        {
            GameObject parent = xm[i];
            GameObject effect = NGUITools.FindChild(xm[i], "effect");
            if (effect == null && child != null)
            {
                child.transform.parent = parent.transform;
                child.name = "effect";
                child.transform.localPosition = Vector3.zero;
                child.transform.localScale = Vector3.one;
                NGUITools.FindInChild<EffectControler>(child).SetLoop(true);
                var ed = child.AddMissingComponent<EffectDepth>();
                ed.AddLayer(NGUITools.FindInChild<UISprite>(parent, "highlight"), "NGUI", true, 1, false);
                SysBlood curBlood = Singleton<BloodMode>.Instance.isTempState ? Singleton<BloodMode>.Instance.tempBlood : Singleton<BloodMode>.Instance.curBlood;
                child.SetActive(Singleton<BloodMode>.Instance.isbloodMax || i < curBlood.s_level);
            }
        }

        /// <summary>
        /// Lights slot i when the bloodline is maxed or i &lt; s_level, so s_level 3 lights slots 0
        /// to 2. A lit slot reuses its looping effect or requests one, except the slot in
        /// levelUpIndex. An unlit slot hides both its highlight and its effect, and the "up" marker
        /// is always hidden.
        /// </summary>
        private void UpdateEffectByIndex(int i, uint s_level)
        {
            GameObject hight = NGUITools.FindChild(xm[i], "highlight");
            GameObject up = NGUITools.FindChild(xm[i], "up");
            GameObject effect = NGUITools.FindChild(xm[i], "effect");
            up.SetActive(false);
            if (Singleton<BloodMode>.Instance.isbloodMax || i < s_level)
            {
                hight.SetActive(true);
                if (i != levelUpIndex)
                {
                    if (effect != null)
                    {
                        effect.SetActive(true);
                    }
                    else
                    {
                        // Copy of i captured so that the callback targets this slot rather than
                        // the loop's last value.
                        int index = i;
                        EffectMgr.Instance.CreateUIEffect("80001", Vector3.zero, null, false, (effectChild) => { LightEffectCreateCallback(index, effectChild); });
                    }
                }
            }
            else
            {
                if (effect != null)
                {
                    effect.SetActive(false);
                }
                hight.SetActive(false);
            }
        }

        /// <summary>
        /// Repaints the captions, the ten slots and the experience numbers, then derives progress.
        /// With a next level it is exp / nextBlood.b_exp capped at 1, so 300 of 1200 gives 0.25.
        /// With no next level it is 1, and both numbers show the current exp. The experience row is
        /// shown only when the level grants no soul.
        /// </summary>
        private void UpdateExpInfo()
        {
            SetValue();
            lab_tip.gameObject.SetActive(!Singleton<BloodMode>.Instance.amIGoingToGetNewSoul);

            SysBlood curBlood = Singleton<BloodMode>.Instance.isTempState ? Singleton<BloodMode>.Instance.tempBlood : Singleton<BloodMode>.Instance.curBlood;
            SysBlood nextBlood = Singleton<BloodMode>.Instance.nextBlood;

            exp.SetActive(curBlood.soul == 0);

            bool flag = false;
            if (!Singleton<BloodMode>.Instance.isbloodMax)
            {
                flag = Singleton<BloodMode>.Instance.isExpEnough && Singleton<BloodMode>.Instance.isLevelEnough;
            }
            for (int i = 0; i < 10; i++)
            {
                UpdateEffectByIndex(i, curBlood.s_level);
            }
            
            lab_exp1.text = Singleton<BloodMode>.Instance.exp.ToString();

            if (nextBlood != null)
            {
                progress = (float)Singleton<BloodMode>.Instance.exp * 1 / nextBlood.b_exp;
                if (progress > 1) progress = 1;
                lab_exp2.text = nextBlood.b_exp.ToString();
            }
            else
            {
                progress = 1;
                lab_exp2.text = Singleton<BloodMode>.Instance.exp.ToString();
            }
            UpdateBloodSphere();
        }

        /// <summary>
        /// Resolves all child nodes once and wires the button and toggle handlers. BloodSoulView is
        /// handed the "soul" node, so both views drive it. Both markers start from CanUpgradeBlood,
        /// and Update keeps them current.
        /// </summary>
        protected override void Init()
        {
            blood = FindChild("blood");
            sphere = NGUITools.FindInChild<UISprite>(blood, "background/sphere");
            prop = NGUITools.FindChild(blood, "prop");
            addView = new AddView();
            addView.buildView(NGUITools.FindChild(blood, "AddView"));
            addView.Hide();

            score = NGUITools.FindChild(prop, "score");
            propview = NGUITools.FindChild(prop, "propview");
            grid = NGUITools.FindInChild<UIGrid>(propview, "grid");
            soulContainer = NGUITools.FindChild(blood, "soulContainer");
            soul = NGUITools.FindChild(blood, "soul");
            modelSpin = NGUITools.FindInChild<SpinWithMouse>(soul);
            fengyin = NGUITools.FindChild(soulContainer, "fengyin");
            Singleton<BloodSoulView>.Instance.gameObject = FindChild("soul");

            for (int i = 0; i < 10; i++)
            {
                xm[i] = NGUITools.FindChild(blood, "xm/" + i);
            }

            xz = NGUITools.FindInChild<UISprite>(blood, "xz");
            lab_score = NGUITools.FindInChild<UILabel>(prop, "score/label");

            NGUITools.FindInChild<Button>(blood, "switch").onClick = ClickSwitch;

            lab_bloodName = NGUITools.FindInChild<UILabel>(blood, "bloodName/label");
            lab_soulName = NGUITools.FindInChild<UILabel>(blood, "soulName/label");
            lab_follow = NGUITools.FindInChild<UILabel>(blood, "follow/label");

            exp = NGUITools.FindChild(blood, "exp");
            lab_exp1 = NGUITools.FindInChild<UILabel>(blood, "exp1");
            lab_exp2 = NGUITools.FindInChild<UILabel>(blood, "exp/exp2");

            NGUITools.FindInChild<UISprite>(blood, "exp/icon").SetItemIcon(900030);

            lab_tip = NGUITools.FindInChild<UILabel>(blood, "tip");
            NGUITools.SetActive(lab_tip, false);

            lab_score = NGUITools.FindInChild<UILabel>(prop, "score/label");

            tog_blood = FindInChild<UIToggle>("menu/blood");
            tog_blood.onStateChange = OnBlood;
            bloodHD = tog_blood.FindChild("hhhd");
            bloodHD.SetActive(Singleton<BloodMode>.Instance.CanUpgradeBlood());

            btn_levelUp = NGUITools.FindInChild<Button>(blood, "levelUp");

            btn_view = NGUITools.FindInChild<Button>(soulContainer, "view");
            btn_add = NGUITools.FindInChild<Button>(blood, "exp/add");
            btn_add.onClick = OnAdd;
            btn_levelUp.onClick = OnLevelUp;
            btn_view.onClick = OnView;

            upgradHd = btn_levelUp.FindChild("hhhd");
            upgradHd.SetActive(false);
            upgradHd.SetActive(Singleton<BloodMode>.Instance.CanUpgradeBlood());
        }

        /// <summary>
        /// Re-evaluates CanUpgradeBlood every frame for both markers.
        /// </summary>
        public override void Update()
        {
            upgradHd.SetActive(Singleton<BloodMode>.Instance.CanUpgradeBlood());
            bloodHD.SetActive(Singleton<BloodMode>.Instance.CanUpgradeBlood());
        }

        private void OnAdd(GameObject go)
        {
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(XUEHUNDAN);
        }

        /// <summary>
        /// Requests fresh data, whose reply reaches DataUpdatedWithParam. A subType of 2 skips
        /// forcing the blood toggle on.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<BloodControl>.Instance.SendInfo();
            if (subType != 2)
            {
                tog_blood.value = true;
            }
            LoadEffect();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BloodMode>.Instance.dataUpdated += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BloodMode>.Instance.dataUpdated -= DataUpdatedWithParam;
        }

        /// <summary>
        /// Plays the one-shot effect on the slot just reached (s_level 3 gives slot 2) and replaces
        /// any earlier one. The 0.8 s timer starts when the effect arrives, even if loading yields
        /// nothing.
        /// </summary>
        private void PlayLevelEffect()
        {
            SysBlood curBlood = Singleton<BloodMode>.Instance.isTempState ? Singleton<BloodMode>.Instance.tempBlood : Singleton<BloodMode>.Instance.curBlood;
            if (curBlood.s_level > 0)
            {
                levelUpIndex = (int)(curBlood.s_level - 1);
                var parent = xm[levelUpIndex];
                if (levelEffect != null)
                {
                    GameObject.Destroy(levelEffect);
                    levelEffect = null;
                }
                EffectMgr.Instance.CreateUIEffect("80003", Vector3.zero, null, false, (child) =>
                {
                    if (child != null)
                    {
                        levelEffect = child;
                        levelEffect.transform.parent = parent.transform;
                        levelEffect.transform.localPosition = Vector3.zero;
                        levelEffect.transform.localScale = Vector3.one;
                        EffectDepth ed = child.AddMissingComponent<EffectDepth>();
                        ed.AddLayer(NGUITools.FindInChild<UISprite>(parent, "highlight"), "NGUI", true, 1, false);
                    }
                    vp_Timer.In(0.8f, () =>
                    {
                        // Skips the refresh if the view was destroyed, yet always clears
                        // levelUpIndex.
                        if (gameObject && levelUpIndex != -1)
                        {
                            SysBlood curBlood_ = Singleton<BloodMode>.Instance.isTempState ? Singleton<BloodMode>.Instance.tempBlood : Singleton<BloodMode>.Instance.curBlood;
                            UpdateEffectByIndex(levelUpIndex, curBlood_.s_level);
                        }
                        levelUpIndex = -1;
                    });

                }, false, false, true);
            }
        }

        /// <summary>
        /// Code 1 repaints everything, code 2 also plays the level effect and code 3 refreshes only
        /// experience. Code 5 shows the soul reward and repaints when it answers OnLevelUp's soul
        /// use, and otherwise refreshes only the soul. Other codes are ignored.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code)
        {
            switch (code)
            {
                case 1:
                    UpdateInfo();
                    break;
                case 2:
                    UpdateInfo();
                    PlayLevelEffect();
                    break;
                case 3:
                    UpdateExpInfo();
                    break;
                case 5:
                    if (Singleton<BloodMode>.Instance.sendingSpecialUse)
                    {
                        Singleton<BloodMode>.Instance.sendingSpecialUse = false;
                        Singleton<global::com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.ShowSoul(Singleton<BloodMode>.Instance.curBlood.soul, 0);
                        UpdateInfo();
                    }
                    else
                    {
                        UpdateSoul();
                    }
                    break;
            }
        }
    }
}
