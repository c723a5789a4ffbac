/*
 * Drives a monster's on-screen presence on top of ActionDisplay: it sends hits, AI start, drops
 * and special skills to a MonsterControlerMgr, and it picks speech bubbles from configured text by
 * action state. It also builds and toggles HUD items (nickname, health bar, a countdown label,
 * mining info), swaps rim shaders from SysMonsterVo config, and reports death to MapMode along
 * with pet HP and drop items. Removal from MonsterMgr is delayed or immediate depending on the
 * death path. The speech, info-hide and delayed-removal timers keep their vp_Timer ids in fields,
 * where 0 means none pending, and each is cancelled before it is scheduled again. When isSence is
 * set, Dispose returns the instance to MonsterMgr's cache instead of destroying it.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.ui;
using Assets.Scripts.com.u3d.bases.display.controler;
using Com.Game.Module.SystemSetting;
using Com.Game.Module.Story;
using com.u3d.bases.display.vo;
using Com.Game.Module.Buff;
using System;
using UnityEngine;
using Assets.Scripts.com.game.utils.Tile;
using com.game.manager;
using com.game.vo;
using com.game.data;
using PCustomDataType;
using com.game.module.map;
using com.game.module.fight.vo;
using com.game;
using com.game.autoroad;
using com.game.module.copy;
using com.game.module.effect;
using com.game.module.fight.arpg;
using com.game.module.hud;
using com.game.module.main;
using com.game.module.test;
using com.game.public_enum;

namespace com.u3d.bases.display.character
{
	/// <summary>
	/// Display for a monster whose vo must be a MonsterVo; several members cast vo and read
	/// SysMonsterVO with no null check.
	/// </summary>
	public class MonsterDisplay : ActionDisplay
	{
		private GameObject gth;

        /// <summary>
        /// Separator for the idle and fight speech config strings, which hold several lines joined
        /// by '|'.
        /// </summary>
        private char[] spl = new char[] { '|' };

		private GameObject GoLifeTime;

		private UILabel LifeTimeLabel;

		private bool _isTransparent;

		/// <summary>
		/// Per-instance Time.time before which this monster stays silent; 0 means it has never been
		/// armed, so the first eligible call only arms it and does not speak.
		/// </summary>
		private float nextSpeakTime;

		/// <summary>
		/// Shared by every monster: after any idle bubble, all monsters' idle speech waits until
		/// this time, which is 2.5 s later.
		/// </summary>
		public static float publicIdelSpeakTime;

		/// <summary>
		/// Shared fight-speech gate, set 2.1 s ahead after any fight bubble; the check against it
		/// is strict (&gt;), unlike the idle check (&gt;=).
		/// </summary>
		public static float publicFightSpeakTime;

		/// <summary>
		/// Set when death words are tried; RemoveMonsterWord clears it again, including when the 2
		/// s bubble timer fires.
		/// </summary>
		private bool _hasSpeakDeathWord;

		private int hideHealthTimerId;

		protected MyUIFollowTarget _healthFollowTarget;

		private GameObject sightEffect;

		private GameObject zhuiJiEffect;

		private bool _sightVisible;

		private bool _zhuijiVisible;

		private int delayRemoveTimer;

		private GameObject go_miner;

		private int SpeakTimer;

		public MonsterDisplay()
		{
		}

		protected override void Init()
		{
			base.Init();
			// Runs after base.Init so this value is the one in effect once Init returns.
			_scaleN = 1.2f;
		}

		public bool isTransparent
		{
			get
			{
				return _isTransparent;
			}
			set
			{
				// Returning early on an unchanged value skips a recursive layer pass over the
				// whole hierarchy.
				if (_isTransparent == value)
				{
					return;
				}
				_isTransparent = value;
				NoBeFind = value;
				// NGUITools.SetLayer applies the layer to every child: layer 0 when opaque, the
				// "Transparent" layer otherwise; NoBeFind mirrors the flag just above.
				NGUITools.SetLayer(gameObject, (!_isTransparent) ? 0 : LayerMask.NameToLayer("Transparent"));
			}
		}

		public override float ScaleN
		{
			get
			{
				// model_radio is a percentage: with model_radio 150 and base.ScaleN returning 1.2,
				// the result is 150 * 0.01 * 1.2 = 1.8.
				return SysMonsterVo.model_radio * 0.01f * base.ScaleN;
			}
		}

		public override int Layer
		{
			get
			{
				return 1;
			}
		}

		public override MonsterVo MonsterVo
		{
			get
			{
				return vo as MonsterVo;
			}
		}

		protected override void AddControlerMgr()
		{
			base.AddControlerMgr();
			// A MonsterControlerMgr is created only if base.AddControlerMgr left none, and this
			// display's controllers are then registered either way.
			if (controlerMgr == null)
			{
				controlerMgr = new MonsterControlerMgr();
			}
			controlerMgr.AddContorlers(this);
		}

		public SysMonsterVo SysMonsterVo
		{
			get
			{
				MonsterVo monsterVo = this.vo as MonsterVo;
				return monsterVo.SysMonsterVO;
			}
		}

		public MonsterVo Monster
		{
			get
			{
				return vo as MonsterVo;
			}
		}

		/// <summary>
		/// Returns false during a story. ActState 11 goes to death words, any state other than 0
		/// and 1 goes to fight words, and 0 or 1 goes to idle words; the result is true only when a
		/// bubble was shown.
		/// </summary>
		public bool SpeakWordByState()
		{
			if (MapMode.InStory)
			{
				return false;
			}
			if (ActState == 11)
			{
				return SpeakDeathWords();
			}
			if (ActState != 1 && ActState != 0)
			{
				return SpeakFightWords();
			}
			return SpeakIdleWords();
		}

		public override void BeAttacked(ActionVo vo)
		{
			// The hit effect always plays; the controller reacts only when the monster is not
			// jumping, can be interrupted and is not frozen.
			ShowBeAttackedEffect(vo);
			if (!IsJumping)
			{
				if (CanBeBreak() && !IsFrozen)
				{
					ControlerMgr.BeAttacked(vo);
				}
			}
		}

		private bool SpeakIdleWords()
		{
			// A config value of exactly "0" turns idle speech off for this monster type.
			if (MonsterVo.SysMonsterVO.idle_speak == "0")
			{
				return false;
			}
			float time = Time.time;
			if (time > nextSpeakTime && time >= MonsterDisplay.publicIdelSpeakTime)
			{
				bool flag = nextSpeakTime == 0f;
				// Every eligible call pushes this monster's next chance 4 to 6 s ahead, even when
				// it then returns without speaking (first call or while being born).
				nextSpeakTime = time + UnityEngine.Random.Range(4f, 6f);
				if (flag || IsBorning)
				{
					return false;
				}
				// With "Hi|Go" the array is ["Hi","Go"] and the int Random.Range(0, 2) picks index
				// 0 or 1, since the upper bound is exclusive; a single entry is used as is.
				string[] array = MonsterVo.SysMonsterVO.idle_speak.Split(spl, StringSplitOptions.RemoveEmptyEntries);
				string text = array[0];
				if (array.Length > 1)
				{
					text = array[UnityEngine.Random.Range(0, array.Length)];
				}
				// A picked entry of "0" suppresses this turn's bubble, but the cooldown set above
				// still applies.
				if (text == "0")
				{
					return false;
				}
				// Any bubble already up and its pending hide timer are cleared first, so the new 2
				// s timer is the only one tracked in SpeakTimer.
				RemoveMonsterWord();
				InitSpeakView();
				speakGameObject.SetActive(true);
				SpeakLabel.text = text;
				MonsterDisplay.publicIdelSpeakTime = Time.time + 2.5f;
				SpeakTimer = vp_Timer.In(2f, RemoveMonsterWord);
				return true;
			}
			return false;
		}

		public bool SpeakFightWords()
		{
			// Same flow as SpeakIdleWords, but it uses fight_speak and the fight gate, and the
			// shared window is 2.1 s from the time read at entry.
			if (MonsterVo.SysMonsterVO.fight_speak == "0")
			{
				return false;
			}
			float time = Time.time;
			if (time > nextSpeakTime && time > MonsterDisplay.publicFightSpeakTime)
			{
				bool flag = nextSpeakTime == 0f;
				nextSpeakTime = time + UnityEngine.Random.Range(4f, 6f);
				if (flag || IsBorning)
				{
					return false;
				}
				string[] array = MonsterVo.SysMonsterVO.fight_speak.Split(spl, StringSplitOptions.RemoveEmptyEntries);
				string text = array[0];
				if (array.Length > 1)
				{
					text = array[UnityEngine.Random.Range(0, array.Length)];
				}
				if (text == "0")
				{
					return false;
				}
				RemoveMonsterWord();
				InitSpeakView();
				speakGameObject.SetActive(true);
				SpeakLabel.text = text;
				MonsterDisplay.publicFightSpeakTime = time + 2.1f;
				SpeakTimer = vp_Timer.In(2f, RemoveMonsterWord);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Cancels the pending hide timer, hides the bubble if it exists, and re-enables death
		/// words; the timer also calls this itself when it fires.
		/// </summary>
		private void RemoveMonsterWord()
		{
			CancelRemoveWord();
			if (speakGameObject != null)
			{
				speakGameObject.SetActive(false);
			}
			_hasSpeakDeathWord = false;
		}

		/// <summary>
		/// Shows the whole death_speak string without splitting it. The flag is set before the "0"
		/// check, so a monster without death words returns false at once until the flag is cleared.
		/// </summary>
		private bool SpeakDeathWords()
		{
			if (_hasSpeakDeathWord)
			{
				return false;
			}
			RemoveMonsterWord();
			_hasSpeakDeathWord = true;
			string death_speak = MonsterVo.SysMonsterVO.death_speak;
			if (death_speak == "0")
			{
				return false;
			}
			InitSpeakView();
			speakGameObject.SetActive(true);
			SpeakLabel.text = death_speak;
			SpeakTimer = vp_Timer.In(2f, RemoveMonsterWord);
			return true;
		}

		/// <summary>
		/// Clears the stored id after cancelling so a later cancel does not target a reused id.
		/// </summary>
		private void CancelRemoveWord()
		{
			if (SpeakTimer != 0)
			{
				vp_Timer.CancelById(SpeakTimer);
				SpeakTimer = 0;
			}
		}

		/// <summary>
		/// Model loads finish asynchronously; a result is discarded through DestroyGo when the
		/// display was destroyed meanwhile or when vo's ClothUrl or Mapping no longer match the
		/// request.
		/// </summary>
		protected override void LoadModelCallBack(GameObject go, Texture texture, string modUrl, string mappingUrl, bool repTexture)
		{
			if (IsDetroyed)
			{
				DestroyGo(modUrl, go);
				return;
			}
			if (vo.ClothUrl != modUrl || mappingUrl != vo.Mapping)
			{
				DestroyGo(modUrl, go);
				return;
			}
			base.LoadModelCallBack(go, texture, modUrl, mappingUrl, repTexture);
		}

		/// <summary>
		/// Original shaders indexed by renderer position in GetComponentsInChildren, kept so the
		/// rim effect can be undone later; unfilled slots are null.
		/// </summary>
		private List<Shader> oldShader;

		/// <summary>
		/// When SysMonsterVo.shader[0] is 1, renderers not already on a rim shader save their
		/// shader and switch to the rim shader, and those already on one only get their rim
		/// parameters refreshed. Otherwise rim renderers get their saved shader back. Edits go to
		/// sharedMaterial, so every renderer using the same material asset sees them.
		/// </summary>
		protected override void SetShader()
		{
			base.SetShader();
			if (body != null)
			{
				Renderer[] componentsInChildren = body.GetComponentsInChildren<Renderer>();
				if (componentsInChildren != null)
				{
					for (int i = 0; i < componentsInChildren.Length; i++)
					{
						Renderer renderer = componentsInChildren[i];
						if (SysMonsterVo.shader != null && SysMonsterVo.shader[0] == 1u)
						{
							if (renderer.sharedMaterial.shader == null || (renderer.sharedMaterial.shader != null && renderer.sharedMaterial.shader.name != "XLM/Rim" && renderer.sharedMaterial.shader.name != "XLM/RimAlphaTest"))
							{
                                if (oldShader == null)
                                {
                                    oldShader = new List<Shader>();
                                }
								// Pads with nulls so index i exists; renderers skipped at lower
								// indices keep null slots.
								while (oldShader.Count <= i)
								{
									oldShader.Add(null);
								}
								oldShader[i] = renderer.sharedMaterial.shader;
								
								Material material = renderer.sharedMaterial;
                                // The double-face variant of the rim shader is requested only when
                                // the current shader has exactly this name.
                                bool bIsDoubleFace = (renderer.sharedMaterial.shader != null && renderer.sharedMaterial.shader.name == "DZ/DoubleFaceAAlphaTest");

                                material.shader = com.game.basescript.Singleton<ShaderModel>.Instance.GetRimShader(bIsDoubleFace);

								material.SetFloat("_RimPower", 2.87f);
								material.SetFloat("_RimZF", 0.042f);
								// shader[1..3] are the rim's red, green and blue bytes with full
								// alpha; for example [1, 255, 0, 0] gives an opaque red rim.
								material.SetColor("_RimColor", new Color32((byte)SysMonsterVo.shader[1], (byte)SysMonsterVo.shader[2], (byte)SysMonsterVo.shader[3], byte.MaxValue));
							}else if (renderer.sharedMaterial.shader != null)
                            {
                                if (renderer.sharedMaterial.shader.name == "XLM/Rim" || renderer.sharedMaterial.shader.name == "XLM/RimAlphaTest")
                                {
                                    Material material = renderer.sharedMaterial;
                                    material.SetFloat("_RimPower", 2.87f);
                                    material.SetFloat("_RimZF", 0.042f);
                                    material.SetColor("_RimColor", new Color32((byte)SysMonsterVo.shader[1], (byte)SysMonsterVo.shader[2], (byte)SysMonsterVo.shader[3], byte.MaxValue));
                                }
								
							}
						}
						else if (renderer.sharedMaterial.shader != null)
						{
							if (renderer.sharedMaterial.shader.name == "XLM/Rim" || renderer.sharedMaterial.shader.name == "XLM/RimAlphaTest")
							{
                                // Restoring looks up the saved shader by renderer index. When the
                                // list has no saved shader at that index, the shader is left as is.
                                if (oldShader != null && oldShader.Count > i && oldShader[i] != null)
                                {
                                    renderer.sharedMaterial.shader = oldShader[i];
                                }
							}
						}
					}
				}
			}
		}

		public override void CheckHurtDrop()
		{
			Mgr<MonsterControlerMgr>().CheckHurtDrop();
		}

		public bool IsTurningArround
		{
			get
			{
				return Mgr<MonsterControlerMgr>().IsTurningArround;
			}
		}

		/// <summary>
		/// Creates the pivot before base builds the bubble, hides an optional "gantanhao" child,
		/// and leaves the bubble inactive; the speak methods activate it.
		/// </summary>
		public override void InitSpeakView()
		{
			InitPivot();
			base.InitSpeakView();
			Transform transform = speakGameObject.transform.Find("gantanhao");
			if (transform)
			{
				transform.gameObject.SetActive(false);
			}
			speakGameObject.SetActive(false);
		}

		public override void InitHealthView()
		{
			base.InitHealthView();
			// These children are collapsed to zero scale rather than deactivated, so they stay
			// active but draw nothing.
			NGUITools.FindChild(healthView, "naili").transform.localScale = Vector3.zero;
			NGUITools.FindChild(healthView, "health/line").transform.localScale = Vector3.zero;
			MyUIFollowTarget component = healthView.GetComponent<MyUIFollowTarget>();
			_healthFollowTarget = component;
			if (component != null)
			{
				// Hooks HpUpdateHandler in place of the follow target's normal placement.
				component.handler = HpUpdateHandler;
			}
		}

		/// <summary>
		/// Does nothing without a body or while the body's local y is 0. Otherwise it projects a
		/// point 0.5 units below the body through the game camera's viewport into UI space, then
		/// copies local y into z: a local position of (10, 40, 0) becomes (10, 40, 40).
		/// </summary>
		private void HpUpdateHandler(MyUIFollowTarget target)
		{
			if (body == null)
			{
				return;
			}
			if (body.transform.localPosition.y == 0f)
			{
				return;
			}
			float num = 0.5f;
			Vector3 position = body.transform.position;
			position.y -= num;
			position = target.gameCamera.WorldToViewportPoint(position);
			target.transform.position = target.uiCamera.ViewportToWorldPoint(position);
			position = target.transform.localPosition;
			position.z = position.y;
			target.transform.localPosition = position;
		}

		/// <summary>
		/// Fills the labels only when the boss-name label exists, and points _healthFollowTarget at
		/// the name object's follow target, replacing the one set in InitHealthView.
		/// </summary>
		public void SetNickname()
		{
			GameObject gameObject = GoName;
			if (gameObject)
			{
				UILabel uILabel = NGUITools.FindInChild<UILabel>(gameObject, "obj/bossName");
				UILabel uILabel2 = NGUITools.FindInChild<UILabel>(gameObject, "obj/target");
				UILabel uILabel3 = NGUITools.FindInChild<UILabel>(gameObject, "obj/name");
				if (uILabel != null)
				{
					uILabel.text = vo.Name;
					uILabel3.text = vo.Name;
					uILabel2.text = Monster.target;
					MyUIFollowTarget component = gameObject.GetComponent<MyUIFollowTarget>();
					_healthFollowTarget = component;
					if (component != null)
					{
						component.handler = HpUpdateHandler;
					}
				}
			}
		}

		public void SetNicknameVisible(bool state)
		{
			GameObject gameObject = GoName;
			// Toggles only on a real change and does nothing before GoName exists.
			if ((bool)gameObject && gameObject.activeSelf != state)
			{
				gameObject.SetActive(state);
			}
		}

		public override void SetVisible(bool v)
		{
			// The nickname follows the model's visibility.
			base.SetVisible(v);
			SetNicknameVisible(v);
		}

		public override void InitGoName()
		{
			// Created once under this transform; later calls keep the existing object.
			if (GoName == null)
			{
				GoName = HudView.Instance.AddItem("monsterNickname", transform, HudView.Type.Monster, 18, new Vector3());
			}
		}

		/// <summary>
		/// Boss-quality monsters show the boss-name and target labels; quality 1 shows the plain
		/// name label but then hides the whole name object. Labels and the follow handler are
		/// filled as in SetNickname.
		/// </summary>
		public void InitMonsterNickname()
		{
			InitGoName();
			SetNicknameVisible(IsVisible);
			GameObject gameObject = GoName;
			UILabel uILabel = NGUITools.FindInChild<UILabel>(gameObject, "obj/bossName");
			UILabel uILabel2 = NGUITools.FindInChild<UILabel>(gameObject, "obj/target");
			UILabel uILabel3 = NGUITools.FindInChild<UILabel>(gameObject, "obj/name");
			NGUITools.SetActive(uILabel, SysMonsterVo.quality == (int)EnumMonsterQuality.BOSS);
			NGUITools.SetActive(uILabel2, SysMonsterVo.quality == (int)EnumMonsterQuality.BOSS);
			NGUITools.SetActive(uILabel3, SysMonsterVo.quality == 1);
			if (SysMonsterVo.quality == 1)
			{
				SetNicknameVisible(false);
			}
			if (uILabel != null)
			{
				uILabel.text = vo.Name;
				uILabel3.text = vo.Name;
				uILabel2.text = Monster.target;
				MyUIFollowTarget component = gameObject.GetComponent<MyUIFollowTarget>();
				_healthFollowTarget = component;
				if (component != null)
				{
					component.handler = HpUpdateHandler;
				}
			}
		}

		public override void DisposeHudview()
		{
			// After base cleanup, destroys the four HUD objects that this class creates.
			base.DisposeHudview();
			if (GoName != null)
			{
				UnityEngine.Object.Destroy(GoName);
			}
			if (gth != null)
			{
				UnityEngine.Object.Destroy(gth);
			}
			if (GoLifeTime != null)
			{
				UnityEngine.Object.Destroy(GoLifeTime);
			}
			if (go_miner != null)
			{
				UnityEngine.Object.Destroy(go_miner);
			}
		}

		/// <summary>
		/// Created once under the pivot and always left hidden; SetGTHVisible shows it.
		/// </summary>
		public void InitGTH()
		{
			InitPivot();
			if (gth == null)
			{
				gth = HudView.Instance.AddItem("gantanhao", pivot.transform, HudView.Type.Monster, 18, new Vector3());
			}
			SetGTHVisible(false);
		}

		/// <summary>
		/// With state true the icon is shown at full scale with its tween running and a click that
		/// opens MiningPillageView; with false it is collapsed to zero scale and its tween stopped.
		/// The name label's gradient and outline colors are set only for minerLvl 1 to 4; other
		/// levels keep whatever colors the label already has.
		/// </summary>
		public void InitMiningInfo(bool state)
		{
			InitPivot();
			if (!go_miner)
			{
				go_miner = HudView.Instance.AddItem("MinerInfo", pivot.transform, HudView.Type.Monster, 18, new Vector3());
			}
			go_miner.SetActive(true);
			if (!state)
			{
				NGUITools.FindChild(go_miner, "icon").transform.localScale = Vector3.zero;
				NGUITools.FindInChild<TweenScale>(go_miner, "icon").enabled = false;
			}
			else
			{
				NGUITools.FindChild(go_miner, "icon").transform.localScale = Vector3.one;
				NGUITools.FindInChild<TweenScale>(go_miner, "icon").enabled = true;
				NGUITools.FindInChild<UISprite>(go_miner, "icon").SetItemIcon(100001L);
				NGUITools.FindInChild<UIWidgetContainer>(go_miner, "icon").onClick = delegate(GameObject o)
                {
                    Singleton<MiningPillageView>.Instance.OpenView();
                };
			}
			UILabel uILabel = NGUITools.FindInChild<UILabel>(go_miner, "name");
			uILabel.text = MonsterVo.miner;
            if (MonsterVo.minerLvl == 1)
            {
                uILabel.gradientBottom = new Color(0.25490198f, 0.73333335f, 0.8f);
                uILabel.gradientTop = new Color(0.40784314f, 0.9647059f, 0.5882353f);
                uILabel.effectColor = new Color(0.02745098f, 0.38039216f, 0.078431375f);
            }
            if (MonsterVo.minerLvl == 2)
            {
                uILabel.gradientBottom = new Color(0.4f, 0.74509805f, 0.90588236f);
                uILabel.gradientTop = new Color(0.5254902f, 0.9254902f, 1f);
                uILabel.effectColor = new Color(0.05490196f, 0.19607843f, 0.48235294f);
            }
            if (MonsterVo.minerLvl == 3)
            {
                uILabel.gradientBottom = new Color(0.8901961f, 0.5647059f, 0.09803922f);
                uILabel.gradientTop = new Color(1f, 0.78039217f, 0.46666667f);
                uILabel.effectColor = new Color(0.45490196f, 0.20392157f, 0.06666667f);
            }
            if (MonsterVo.minerLvl == 4)
            {
                uILabel.gradientBottom = new Color(0.9607843f, 0.37254903f, 0.43529412f);
                uILabel.gradientTop = new Color(1f, 0.6666667f, 0.6313726f);
                uILabel.effectColor = new Color(0.45490196f, 0.06666667f, 0.06666667f);
            }
		}

		public void SetGTHVisible(bool val)
		{
			if ((bool)gth && gth.activeSelf != val)
			{
				gth.SetActive(val);
			}
		}

		/// <summary>
		/// Created once under the pivot with its label cached, and hidden until CountDownLeftTime.
		/// </summary>
		public void InitGoLifeTime()
		{
			InitPivot();
			if (GoLifeTime == null)
			{
				GoLifeTime = HudView.Instance.AddItem("lifeTime", pivot.transform, HudView.Type.Monster, 18, new Vector3());
				LifeTimeLabel = NGUITools.FindInChild<UILabel>(GoLifeTime, "text");
			}
			GoLifeTime.SetActive(false);
		}

		public void InitDigTime()
		{
		}

		/// <summary>
		/// Text is written only when the object is inactive, so the first call shows it with that
		/// value; calls made while it is already active do not change the text.
		/// </summary>
		public void CountDownLeftTime(int time)
		{
			if ((bool)GoLifeTime && !GoLifeTime.activeSelf)
			{
				GoLifeTime.SetActive(true);
				LifeTimeLabel.text = time.ToString();
			}
		}

		/// <summary>
		/// The timer id is not stored, so this start cannot be cancelled through this class.
		/// </summary>
		public void ReadyToUseAi(float delayTime)
		{
			vp_Timer.In(delayTime, UseAi);
		}

		private void UseAi()
		{
			ControlerMgr.UseAi();
		}

		/// <summary>
		/// Sets the slider to CurHp / Hp (250 of 1000 gives 0.25). At zero HP it hides the bar and
		/// name, turns off DamageCheck's other-head display, and returns before the other steps.
		/// </summary>
		protected override void DelayChangeHp()
		{
			base.DelayChangeHp();
			MonsterVo monsterVo = MonsterVo;
			if (_healthSlider != null)
			{
				_healthSlider.value = monsterVo.CurHp / (float)monsterVo.Hp;
                if (monsterVo.CurHp == 0uL)
                {
					SetHealthVisible(false);
					SetNicknameVisible(false);
					DamageCheck.Instance.ShowOtherHead = false;
					return;
				}
				if (_healthFollowTarget != null && _healthFollowTarget.gameCamera != null)
				{
					// Forces an immediate reposition so the bar does not lag a frame behind the
					// new value.
					_healthFollowTarget.LateUpdate();
				}
				SetGTHVisible(false);
			}
		}

		/// <summary>
		/// Shows health and name for 5 s unless the role is hidden, NoBeFind is set or the monster
		/// has quality 3; each call restarts the 5 s window. When not shown, a pending hide timer
		/// is left running.
		/// </summary>
		public void ShowInfo()
		{
			bool flag = !BaseRoleVo.isHide() && !NoBeFind && ((MonsterVo)GetVo()).SysMonsterVO.quality != 3;
			SetHealthVisible(flag);
			if (flag)
			{
				SetNicknameVisible(true);
				CancelHideInfo();
				hideHealthTimerId = vp_Timer.In(5f, HideInfo);
			}
		}

		/// <summary>
		/// Also the timer callback, so it clears the id it was scheduled under.
		/// </summary>
		private void HideInfo()
		{
			SetHealthVisible(false);
			SetNicknameVisible(false);
			hideHealthTimerId = 0;
		}

		public void CancelHideInfo()
		{
			if (hideHealthTimerId != 0)
			{
				vp_Timer.CancelById(hideHealthTimerId);
				hideHealthTimerId = 0;
			}
		}

		/// <summary>
		/// SetVisible(true) runs before base.Reset and also shows the name, so the name is then
		/// hidden again, the info timer is dropped and the labels are refilled.
		/// </summary>
		public override void Reset(DisplayVo vo = null)
		{
			SetVisible(true);
			base.Reset(vo);
			SetNicknameVisible(false);
			HideInfo();
			SetNickname();
		}

		private List<PGoodsSimple> GetDropItems()
		{
			return Mgr<MonsterControlerMgr>().GetDropItems();
		}

		/// <summary>
		/// Sends each of the local player's pets' id and current HP with the death report, after
		/// clearing all buffs. A monster with expire &gt; 0 and HP left is reported with 2 and
		/// zeroed. Otherwise a type-6 monster with HP left gets the same report, then fades out and
		/// returns early, skipping the controller death and the effect. Every other case is
		/// reported with 1. The expire check comes first, so a type-6 monster with expire &gt; 0
		/// takes the first branch.
		/// </summary>
		public override void DoDeath()
		{
			IsUsing = false;
			List<PKeyValue64> list = new List<PKeyValue64>();
			if (AppMap.Instance.me != null)
			{
				int i = AppMap.Instance.me.PetList.Count;
				while (--i > -1)
				{
					PetDisplay petDisplay = AppMap.Instance.me.PetList[i];
					if (petDisplay != null)
					{
						PKeyValue64 pKeyValue = new PKeyValue64();
						pKeyValue.key = (uint)petDisplay.GetVo().Id;
						pKeyValue.val = (petDisplay.GetVo() as PetVo).CurHp;
						list.Add(pKeyValue);
					}
				}
			}
			ushort mapX;
			ushort mapZ;
			GetTilePos(out mapX, out mapZ);
            Singleton<BuffMode>.Instance.RemoveAllBuff(this, Singleton<BuffMode>.Instance.BUFF_ALL, int.MaxValue);
            if (MonsterVo.SysMonsterVO.expire > 0 && MonsterVo.CurHp > 0)
            {
				Singleton<MapMode>.Instance.MonsterDeath((uint)MonsterVo.Id, 2, mapX, mapZ, GetDropItems(), list);
				MonsterVo.CurHp = 0uL;
			}
			else if (MonsterVo.SysMonsterVO.type == 6 && MonsterVo.CurHp > 0)
			{
				SetCullingType(AnimationCullingType.AlwaysAnimate);
				Singleton<MapMode>.Instance.MonsterDeath((uint)MonsterVo.Id, 2, mapX, mapZ, GetDropItems(), list);
				MonsterVo.CurHp = 0uL;
				DoFadeOut();
				return;
			}
			else
			{
				Singleton<MapMode>.Instance.MonsterDeath((uint)MonsterVo.Id, 1, mapX, mapZ, GetDropItems(), list);
			}
			controlerMgr.DoDeath();
			if (MapParser.Instance.IsExpCopy)
			{
				GameObject expCopyBar = Singleton<MainView>.Instance.FindChild("BattleView/expCopy/container/container/level");
                // Maps the monster's world position through the main camera's viewport onto the UI
                // camera, so the effect starts where the monster appears on screen.
                Vector3 effectStartPos = Singleton<MapControl>.Instance.MyCamera.UiCamera.ViewportToWorldPoint(Singleton<MapControl>.Instance.MyCamera.MainCamera.WorldToViewportPoint((this).transform.position));
                EffectMgr.Instance.CreateUIEffect("10036", effectStartPos, null, true, delegate (GameObject obj)
                    {
                        if (obj)
                        {
                            // Trail points are cleared before the effect is reparented under the
                            // level bar and tweened to its local origin over 1 s; it is destroyed
                            // when the tween ends.
                            TrailRenderer[] componentsInChildren = obj.GetComponentsInChildren<TrailRenderer>(true);
                            foreach (var trailRenderer in componentsInChildren)
                            {
                                trailRenderer.Clear();
                            }
                            obj.transform.parent = expCopyBar.transform;
                            NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                            TweenPosition tweenPosition = TweenPosition.Begin(obj, 1f, Vector3.zero);
                            EventDelegate.Add(tweenPosition.OnEnd, delegate
                           {
                               UnityEngine.Object.Destroy(obj);
                           });
                        }
                    }, false, false, false, global::Priority.UIObj);
			}
		}

		private void DoFadeOut()
		{
			// Removal from MonsterMgr follows 1.3 s later through the shared delayed-removal
			// timer.
			DelayRemove(1.3f);
		}

		public void TryToUseSpecialSkill(uint skillId, Vector3 target)
		{
			Mgr<MonsterControlerMgr>().TryToUseSpecialSkill(skillId, target);
		}

		public void SynTargetPoint(Vector3 point)
		{
			Mgr<MonsterControlerMgr>().SynTargetPoint(point);
		}

		public override void Clear()
		{
			base.Clear();
			// Also drops any pending info-hide timer so HideInfo does not fire on a cleared
			// display.
			CancelHideInfo();
		}

		public override void Update(float deltaTime)
		{
			base.Update(deltaTime);
			// Type-11 monsters show the sight-range effect while cruising and the other effect
			// otherwise; both setters return early when nothing changed, so calling them every
			// frame costs little.
			if (SysMonsterVo.type == 11)
			{
				SetSightRangeEffectVisible(IsCruise);
				SetZhuiJiEffectVisible(!IsCruise);
			}
		}

		public bool IsCruise
		{
			get
			{
				return MonsterVo.IsCruise();
			}
		}

		public override void Death()
		{
			RemoveMonsterWord();
			// If the "die" action cannot be played, the monster is removed from MonsterMgr at
			// once.
			bool flag = PlayAction("die", true, true, true);
			if (!flag)
			{
                Singleton<MonsterMgr>.Instance.RemoveMonster(GetVo().Id.ToString());
			}
		}

		public override void Dispose()
		{
			// IsDetroyed is set first so a model load that finishes later is discarded by
			// LoadModelCallBack.
			IsDetroyed = true;
			IsUsing = false;
			// Scene monsters are hidden, removed from AppMap, cached in MonsterMgr with their
			// controllers disabled, and their pending removal is cancelled; base.Dispose runs only
			// for the rest.
			if (isSence)
			{
				SetNicknameVisible(false);
				SetZhuiJiEffectVisible(false);
				SetSightRangeEffectVisible(false);
				AppMap.Instance.remove(this);
				Singleton<MonsterMgr>.Instance.AddMonCache(this);
				CtrIsEnable(false);
				ClearDelayRemove();
				if ((bool)go_miner)
				{
					go_miner.SetActive(false);
				}
			}
			else
			{
				base.Dispose();
			}
		}

		/// <summary>
		/// When the target tile shares its x or its z with the current tile, a tile step is taken:
		/// from (5,7), target (5,9) steps. Target (6,9) is converted to pixels and routed by
		/// AutoRoad, with a direct SetPos if routing fails; the second coordinate is stored in the
		/// vector's y.
		/// </summary>
		public void SynMove(float speed, int mx, int my)
		{
			BaseSpeed = speed;
			ushort mapX;
			ushort mapZ;
			GetTilePos(out mapX, out mapZ);
			if (mx == mapX || my == mapZ)
			{
				MoveTileStep(mx, my);
			}
			else
			{
				Vector3 zero = Vector3.zero;
				zero.x = TileConstant.ToPiexls(mx);
				zero.y = TileConstant.ToPiexls(my);
				if (!AutoRoad.intance.MoveDislayToTarget(this, zero))
				{
					SetPos(zero.x, zero.y);
				}
			}
		}

		public override void DeathCallBack(int type)
		{
			// Acts only at zero HP: it plays the death story for this monster's config id, then
			// schedules removal after 1.3 s and runs the delayed copy clear.
			if (CurHp != 0)
			{
				return;
			}
			Singleton<MapControl>.Instance.PlayMonsterDeadStory(SysMonsterVo.id, delegate
			{
				DelayRemove(1.3f);
				CopyClearManager.Instance.ExecuteDelayClearCopy();
			});
		}

		/// <summary>
		/// Cancels any earlier pending removal so at most one is queued per monster.
		/// </summary>
		private void DelayRemove(float delay)
		{
			ClearDelayRemove();
			delayRemoveTimer = vp_Timer.In(delay, delegate
			{
                Singleton<MonsterMgr>.Instance.RemoveMonster(this.vo.Id.ToString());
			});
		}

		private void ClearDelayRemove()
		{
			if (delayRemoveTimer != 0)
			{
				vp_Timer.CancelById(delayRemoveTimer);
				delayRemoveTimer = 0;
			}
		}

		/// <summary>
		/// The effect is instantiated from the shared asset on first show and attached to this
		/// transform; later changes only toggle it. Its x scale is sight_range / 700 / ScaleN, so
		/// 1400 with ScaleN 2 gives 1, and this is reapplied on every change, hiding included.
		/// </summary>
		private void SetSightRangeEffectVisible(bool visible)
		{
			if (visible == _sightVisible)
			{
				return;
			}
			_sightVisible = visible;
			if (sightEffect)
			{
				sightEffect.SetActive(visible);
			}
			else
			{
				GameObject sightGameObject = CommonModelAssetManager.Instance.GetSightGameObject();
				if ((bool)sightGameObject)
				{
					sightEffect = UnityEngine.Object.Instantiate(sightGameObject);
					AttachToParent(sightEffect.transform, transform);
					ModelEffectManager.ReloadShader(sightEffect);
				}
			}
			if (sightEffect)
			{
				sightEffect.transform.localScale = new Vector3(SysMonsterVo.sight_range / 700f / ScaleN, 1f, 1f);
			}
		}

		/// <summary>
		/// Created lazily like the sight effect and placed 0.5 units above the display's height.
		/// </summary>
		private void SetZhuiJiEffectVisible(bool visible)
		{
			if (visible != _zhuijiVisible)
			{
				_zhuijiVisible = visible;
				if (zhuiJiEffect)
				{
					zhuiJiEffect.SetActive(visible);
				}
				else
				{
					GameObject zhuiJiGameObject = CommonModelAssetManager.Instance.GetZhuiJiGameObject();
					if ((bool)zhuiJiGameObject)
					{
						zhuiJiEffect = UnityEngine.Object.Instantiate(zhuiJiGameObject);
						AttachToParent(zhuiJiEffect.transform, transform);
						float displayHeight = GetDisplayHeight();
						zhuiJiEffect.transform.localPosition = new Vector3(0f, displayHeight + 0.5f, 0f);
						ModelEffectManager.ReloadShader(zhuiJiEffect);
					}
				}
			}
		}

		/// <summary>
		/// Type-11 only: cruising clears the state bits of buff state 1026 from StateFlag and not
		/// cruising sets them; with StateFlag 0b1010 and bits 0b0010, cruising gives 0b1000 and not
		/// cruising gives 0b1010.
		/// </summary>
		public void ChangeCruiseState(bool cruise)
		{
			if (SysMonsterVo.type == 11)
			{
                uint num = Singleton<BuffMode>.Instance.GetBuffStateFlag(1026);
				if (cruise)
				{
					num = ~num;
					UpdateStateFlag(MonsterVo.StateFlag & num, false);
				}
				else
				{
					UpdateStateFlag(MonsterVo.StateFlag | num, false);
				}
			}
		}

		public override bool IsCheckObject()
		{
			return true;
		}

		/// <summary>
		/// Skipped when already dead. It forces the bomb skill, looks up the action of that skill's
		/// group, and removes the monster after that animation's length, with IsBombing set until
		/// then.
		/// </summary>
		public void SelfBomb()
		{
			if (IsDie)
			{
				return;
			}
			UseSkillForce(MonsterVo.callType.bombSkill);
			uint actionId = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(MonsterVo.callType.bombSkill).skill_group;
			SysSkillActionVo dataById = BaseDataMgr.instance.GetDataById<SysSkillActionVo>(actionId);
			float animationLength = GetAnimationLength(dataById.action_id);
			MonsterVo.callType.IsBombing = true;
			vp_Timer.In(animationLength, delegate
			{
                Singleton<MonsterMgr>.Instance.RemoveMonster(GetVo().Id.ToString());
			});
		}

		public Vector3 FindNearestEnemyPosInLine(int tile)
		{
			return ControlerMgr.FindNearestEnemyPosInLine(tile);
		}

		public bool IsCallMonster
		{
			get
			{
				return MonsterVo.callType.type != MonsterCallType.none;
			}
		}

		/// <summary>
		/// Only scene monsters whose type is neither 8 nor 10 follow the system screen setting for
		/// monsters.
		/// </summary>
		protected override void SetGameObjScreenOnCreate()
		{
			if (isSence && MonsterVo.SysMonsterVO.type != 8 && MonsterVo.SysMonsterVO.type != 10)
			{
				UpdateGameObjsScreenState(Singleton<SystemSettingMode>.Instance.sysScreenMonster);
			}
		}
	}
}
