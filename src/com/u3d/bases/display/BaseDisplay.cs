/*
 * Base for scene and UI characters. It holds a DisplayVo and a root GameObject, loads a body model
 * under that root, and keeps scale, facing, visibility, alpha, collider and foot shadow in step
 * with the body. Create builds and places the root, then starts loading; the loader reports back
 * through LoadModelCallBack, which swaps in the body and fires the waiting callbacks. Update
 * reloads the body once assets flagged as replacements are found to exist. isSence selects scene
 * behaviour (layers, collider copies, shadow) over UI behaviour.
 */
using UnityEngine;
using System;
using com.game;
using com.game.manager;
using com.game.module.hud;
using com.u3d.bases.consts;
using com.u3d.bases.display.vo;
using com.u3d.bases.display.character;
using com.game.vo;
using System.Collections.Generic;
using Assets.Scripts.com.game.utils;
using Assets.Scripts.com.game.utils.Tile;
using Assets.Scripts.com.game.manager;
using PCustomDataType;
using Assets.Scripts.com.game;

namespace com.u3d.bases.display
{
	public class BaseDisplay
	{
		private Dictionary<GameObject, string> GoUrlDic;
		public GameObject speakGameObject;
		public GameObject GoName;
		public const byte MODEL = 0x01;
		public const byte TITLE = 0x02;
		public const byte HP = 0x04;
		public const byte NAME = 0x08;
		private byte hideVal;
		/// <summary>
		/// Quality level last applied; subclasses compare it against QualityMgr in UpdateQuality.
		/// </summary>
		protected Quality curQ = QualityMgr.Q;
		private float playN = 1f;
		protected float _scaleN = 1f;
		private bool isAlpha;
		private bool isVisible = true;
		private BoxCollider box;
		public GameObject _footShadowGameObject;
		public SpriteRenderer _footShadowSpriteRender;
		public float _footShadowScaleX;
		public float _footShadowScaleY;

		/// <summary>
		/// Facing index. When it is 4, AdjustScale passes a negated third scale value.
		/// </summary>
		protected int direct;
		public bool isSence;
		private bool _isDestroyed;
		protected GameObject BoxGo;
		/// <summary>
		/// Cached 2D bounds. The size is computed once from BoxCollider; after that only the centre
		/// is moved to follow Position.
		/// </summary>
		private Rectangle box2d;
		/// <summary>
		/// Set when AssetManager.IsReplaceObj flags the loaded body; while set, CheckReplaceAssets
		/// may reload the model.
		/// </summary>
		protected bool bodyR;
		protected bool bodyTextureR;
		private float nextCheckTime;
		/// <summary>
		/// Callback waiting for a body that is not a replacement object. Only one is held, and it
		/// stays until Reset.
		/// </summary>
		private Action<BaseDisplay> realLoadCallBack;
		protected GameObject pivot;
	    protected int UILayer;
        protected UIWidget UIwidget;
		public bool NoBeFind;
		public bool IsBorning;
		public bool IsUsing;
		protected OnFinish callback;
		protected DisplayVo vo;
		public GameObject gameObject;
		public Transform transform;
		public GameObject body;
		public BaseDisplay()
		{
			Init();
		}

		public void AddRealLoadCallBack(Action<BaseDisplay> call)
		{
			// A body that is already loaded and not a replacement triggers the call at once.
			// Otherwise the callback replaces any earlier one, and each later qualifying load
			// calls it.
			if (body && !bodyR)
			{
				call(this);
				return;
			}
			realLoadCallBack = call;
		}

		public virtual GameObject InitPivot()
		{
			if (pivot == null)
			{
				pivot = NGUITools.AddChild(gameObject);
				pivot.name = "pivot";
			}
			// The pivot is placed 0.3 above the model top. With no collider the height is 1.2, so
			// the pivot sits at y 1.5.
			float modelh = GetDisplayHeight();
			Vector3 lp = new Vector3(0, modelh + 0.3f, 0);
			pivot.transform.localPosition = lp;
			return pivot;
		}

		public virtual void InitSpeakView()
		{
			InitPivot();
			if (speakGameObject == null)
			{
				speakGameObject = HudView.Instance.AddItem("msg", pivot.transform, HudView.Type.Monster, depth: 18);
			}
		}

		public bool IsDetroyed
		{
			get
			{
				// Also true when Unity has destroyed the root object, because a destroyed
				// GameObject tests false.
				return  _isDestroyed || !gameObject;
			}
			protected set { _isDestroyed = value; }
		}

		public bool CanUpdate
		{
			get
			{
				return IsUsing && transform != null;
			}
		}

		public Vector3 OrignalLocalPos { get; private set; }

		protected virtual void Init()
		{
		}

		public  virtual int Layer
		{
			get { return 0; }
		}

		protected virtual void UpdateQuality()
		{
		}

		public virtual float ScaleN
		{
			get
			{
				return _scaleN;
			}

			set
			{
				// The scale is reapplied even when the value is unchanged if the transform's
				// actual x scale has drifted from it.
				if (_scaleN != value||RealScale != value)
				{
					_scaleN = value;
					AdjustScale();
				}
			}
		}

		public float RealScale
		{
			get
			{
				return Math.Abs(transform.localScale.x);
			}
		}
		protected virtual void AdjustScale()
		{
			// Facing 4 passes -ScaleN as the last SetScale argument; any other facing passes
			// ScaleN.
			float pn = direct == 4 ? -1 * ScaleN : 1 * ScaleN;
			VectorUtils.SetScale(transform, ScaleN, ScaleN, pn);
		}
		public virtual PlayerVo PlayerVo
		{
			get { return null; }
		}

		public virtual MonsterVo MonsterVo
		{
			get { return null; }
		}

		public virtual PetVo petVo
		{
			get { return null; }
		}

		public virtual BaseRoleVo BaseRoleVo
		{
			get { return null; }
		}

		public virtual TrapVo TrapVo
		{
			get { return null; }
		}

		public string Key
		{
			get
			{
				// Joins vo.Type and vo.Id with an underscore: type 400 and id 7 give "400_7".
				// Needs vo to be set.
				return vo.Type + "_" + vo.Id;
			}
		}

		protected void NormalPlay()
		{
			if (PlayN != 1)
			{
				PlayN = 1;
			}
		}

		public float PlayN
		{
			get { return playN; }
			protected set
			{
				playN = value;
			}
		}

		public ulong ID
		{
			get
			{
				if (vo == null) return 0;
				return vo.Id;
			}
        }

        public virtual void SetVo(DisplayVo vo)
		{
			this.vo = vo;
			// The vo keeps a link back to this display as its Owner.
			vo.Owner = this;
		}

		public DisplayVo GetVo()
		{
			return vo;
		}

		protected virtual string GetActDataKey()
		{
			string mid = vo.ModelID;
			if (mid == null)
			{
				// A missing model id gives an empty key. Pets always use one fixed key, and model
				// ids unknown to ActionMgr fall back to another fixed key.
				return string.Empty;
			}

			if (this is PetDisplay)
			{
				return "200001";
			}
			if (!ActionMgr.ContainARole(mid))
			{
				return "100001";
			}
			return mid;
		}

		public virtual void ChangeDirect(int direct)
		{
			// Rotation is applied only when the facing changes. That is why Reset sets direct to 0
			// before calling ChangeDirect(2).
			if (this.direct != direct)
			{
				this.direct = direct;
				float angle = Directions.GetAngleByDirect(direct);
				ChangeAngle(angle);
			}
		}

		public virtual int GetDirect()
		{
			return direct;
		}

		public void ChangeAngle(float angle)
		{
			if (transform != null)
			{
				transform.localRotation = Quaternion.AngleAxis(angle, transform.up);
			}
		}

		public void PlayUIShow()
		{

		}

		public int Type
		{
			get
			{
				if (vo != null)
				{
					return vo.Type;
				}
				// 199 is returned when no vo is set.
				return 199;
			}
		}

		public virtual void MoveByPath(List<PCustomDataType.PPath> path, OnFinish moveEnd = null, bool cutFirstPath = true)
		{
		}

		public virtual void Create(OnFinish callback = null, bool fast = false)
		{
			// Order matters: the flags are set first so that LoadModelCallBack accepts the body,
			// and the scale is set before SetPos. The callback stays stored until the body
			// arrives.
			IsDetroyed = false;
			IsUsing = true;
			this.callback = callback;
			gameObject = new GameObject(this.GetType().Name);
			transform = gameObject.transform;
			AdjustScale();
			SetPos(vo.X, vo.Y);
			ChangeDirect(2);
			if (isSence)
			{
				AddControlerMgr();
			}
			SetSystemSettingScreen();
			LoadMode();
		}
		protected void LoadMode()
		{
			// Nothing loads when ClothUrl is null. A ModelID of "0" gets an empty GameObject as
			// its body, passed at once through the same callback path.
			if (vo.ClothUrl != null)
			{
				bodyR = bodyTextureR = false;
				string modUrl = vo.ClothUrl;
				string mappingUrl = vo.Mapping;
				if (vo.ModelID == "0")
				{
					LoadModelCallBack(new GameObject(string.Empty), null, modUrl,mappingUrl, false);
					return;
				}
				DoLoadMode(modUrl, mappingUrl);
			}
		}
		protected virtual void DoLoadMode(string modUrl,string mappingUrl)
		{
			BatchLoader.LoadUnit(modUrl, mappingUrl, (go, texture,  repTexture)=>
			{
				LoadModelCallBack(go, texture,  modUrl, mappingUrl, repTexture);
			}, Priority);
		}
		protected void LoadRepModel(bool repTexture)
		{
			bodyR = bodyTextureR = false;
			string modUrl = vo.ClothUrl;
			string mappingUrl = vo.Mapping;
			// Reloads the model through BatchLoader.LoadRepModel, and the result goes through the
			// same body-swap path.
			BatchLoader.LoadRepModel(modUrl, (GameObject go, Texture map, bool bol) =>
			{
				LoadModelCallBack(go, map, modUrl, mappingUrl, bol);
			}, repTexture,Priority);
		}

		protected virtual void AddControlerMgr()
		{

		}
		public virtual void Create(DisplayVo vo, OnFinish callback = null, bool fast = false, bool isSence = true)
		{
			// isSence is set before Create because Create and LoadModelCallBack branch on it.
			this.isSence = isSence;
			SetVo(vo);
			Create(callback, fast);
		}

		public virtual void Reset(DisplayVo vo = null)
		{
			// Prepares a display for reuse. It applies the new vo and position, puts the body back
			// at OrignalLocalPos, drops realLoadCallBack, faces it again to 2, and marks it in
			// use.
			if (vo != null)
			{
				SetVo(vo);
			    SetPos(vo.X, vo.Y);
				if (body) body.name = Key;
			}
			// The body is only moved while it is still a child of the root.
			if (body && body.transform.parent == transform && body.transform.localPosition != OrignalLocalPos)
			{
				body.transform.localPosition = OrignalLocalPos;
			}

			if(realLoadCallBack != null )
			{
				realLoadCallBack = null;
			}
			direct = 0;
			NoBeFind = false;
			ChangeDirect(2);
			IsUsing = true;
			Clear();
			SetSystemSettingScreen();
		}

		public virtual void SetPos(float x, float y)
		{	
			VectorUtils.SetPosition(transform, x, y);
		}

		public void SetTilePos(int x, int y)
		{
			SetPos(TileConstant.ToPiexls(x), TileConstant.ToPiexls(y));
		}

		protected virtual void Show()
		{
			if (gameObject)
			{
				if (!isSence)
				{
					gameObject.SetActive(true);
				}
				else
				{
					// In a scene, showing reactivates the object and moves it to the Default
					// layer. Hiding instead only moves it to the NotRender layer, so the object
					// stays active.
					gameObject.SetActive_EX(true);
					NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("Default"));
				}
			}
		}
		protected virtual void Hide()
		{
			if (gameObject)
			{
				if (!isSence)
				{
					gameObject.SetActive(false);
				}
				else
				{
					NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("NotRender"));
				}
			}
		}
		public virtual void SetVisible(bool v)
		{
			// Show or Hide runs only when visibility actually changes.
			if (v != isVisible)
			{
				isVisible = v;
				if (v)
				{
					Show();
				}
				else
				{
					Hide();
				}
			}
		}

		public bool IsVisible
		{
			get
			{
				return isVisible;
			}
		}
		protected virtual void CleayBodyChildNodes()
		{
		}

		protected virtual void AddOtherPart()
		{
		}

		protected virtual void LoadModelCallBack(GameObject go, Texture texture, string modUrl, string mappingUrl, bool repTexture)
		{
			if (go == null)
			{
				return;
			}

			// A display destroyed while loading discards its OnFinish callback and destroys the
			// model that has just arrived.
			if (IsDetroyed)
			{
				callback = null;
				DestroyGo(modUrl,go);
				return;
			}
			// The previous body is destroyed only after the new body is attached and its parts are
			// added.
			GameObject tmp = body;
			body = go;
			box = AdjustBox(body);
			AttachToParent(go.transform, transform);
			bodyR = AssetManager.IsReplaceObj(go);
			bodyTextureR = repTexture;
			CleayBodyChildNodes();
			AddOtherPart();
			if (tmp)
			{
				DestroyGo(tmp);
			}
			if (callback != null)
			{
				// OnFinish fires once, on the first body that loads, and is then cleared.
				callback(this);
				callback = null;
			}
			if (isSence)
			{
				body.name = "body";
				AddFootShadow();
				AdjustSceneLayer();
			}
			else if (box != null)
			{
				// Outside a scene the body's own collider is turned off.
				box.enabled = false;
			}
			NGUITools.SetLayer(go, gameObject.layer);
			// realLoadCallBack waits while the body is flagged as a replacement. A later
			// CheckReplaceAssets reload can then trigger it.
			if (!bodyR && realLoadCallBack != null)
			{
				realLoadCallBack(this);
			}
		}

		protected virtual void UpdateAlpha()
		{
			// Alpha is 0.3 when IsAlpha is set, otherwise 1.
			ModelEffectManager.ChangeAlpha(gameObject, isAlpha ? 0.3f : 1,false);
		}

		private void AdjustSceneLayer()
		{
			if (!body || Layer == 0)
			{
				return;
			}
			if (body.transform.parent != transform)
			{
				return;
			}

			// Moves the body back along the camera's forward axis by Layer units, then records the
			// resulting local position for Reset. A Layer of 0 leaves it unchanged.
			body.transform.position = body.transform.position - MyCamera.MainCameraForward * Layer;
			OrignalLocalPos = body.transform.localPosition;
		}

		private BoxCollider AdjustBox(GameObject body)
		{
			// In a scene, the body's collider is copied onto a shared "box" child of the root and
			// the original is destroyed. A body with no collider returns null. In UI, the body's
			// own collider is returned.
			BoxCollider tmp = body.FindInChild<BoxCollider>();
			if (isSence)
			{
				BoxCollider result = null;
				if (tmp == null)
				{ 
					return null;
				}
				if (BoxGo == null)
				{
					BoxGo = new GameObject("box");
					AttachToParent(BoxGo.transform, transform);
				}
				result = BoxGo.AddMissingComponent<BoxCollider>();
				// The scale is divided by ScaleN because BoxGo sits under the root, which
				// AdjustScale scales by ScaleN.
				BoxGo.transform.localScale = body.transform.localScale / ScaleN;
				result.center = tmp.center;
				result.size = tmp.size;
				GameObject.Destroy(tmp);
				return result;
			}
			else
			{
				return tmp;
			}
		}

		public BoxCollider BoxCollider
		{
			get
			{
				return box;
			}
		}

		public virtual void Update(float deltaTime)
		{
			UpdateQuality();
			if (Time.realtimeSinceStartup > nextCheckTime)
			{
				CheckReplaceAssets();
				// The integer Random.Range returns 5 to 14, so the next check comes 0.5 to 1.4
				// seconds later.
				nextCheckTime = Time.realtimeSinceStartup + UnityEngine.Random.Range(5, 15) / 10f;
			}
		}

		public virtual void Dispose()
		{
			// Destroyed is flagged before the root goes away, so a load that arrives late is
			// discarded by LoadModelCallBack.
			IsDetroyed = true;
			IsUsing = false;
			if (isSence)
			{
				AppMap.Instance.remove(this);
			}
			if (gameObject)
			{
				GameObject.Destroy(gameObject);
			}
			DisposeHudview();
			CtrIsEnable(false);
		}

		public virtual void DisposeHudview()
		{
			if (speakGameObject != null)
			{
				GameObject.Destroy(speakGameObject);
			}
			if (GoName != null)
			{
				GameObject.Destroy(GoName);
			}
		}

		public virtual void InitGoName()
		{
			
		}

		public virtual void CtrIsEnable(bool enabled)
		{

		}

		public void LookAt(Vector3 pos)
		{
			// Only left or right facing is chosen. Equal x faces right.
			if (Position.x <= pos.x)
			{
				ChangeDirect(VectorUtils.GetDirectByVector2(Vector2.right));
			}
			else
			{
				ChangeDirect(VectorUtils.GetDirectByVector2(Vector2.left));
			}
		}

		public void LookAtDisplay(BaseDisplay display)
		{
			LookAt(display.Position);
		}

		public void GetTilePos(out ushort tx, out ushort ty)
		{
			Vector3 pos = Position;
			tx = (ushort)TileConstant.ToTile(pos.x);
			ty = (ushort)TileConstant.ToTile(pos.y);
		}
		public Vector3 Position
		{
			get
			{
				if (transform == null)
				{
					return Vector3.zero;
				}
				return transform.position;
			}
		}
		public virtual Vector3 FootPosition
		{
			get
			{
				if (transform == null)
				{
					return Vector3.zero;
				}
				// Without a body, the root position is used.
				if (body == null)
				{
					return transform.position;
				}
				return body.transform.position;
			}
		}

		protected virtual void AttachToParent(Transform child, Transform parent)
		{
			if (gameObject != null && child != gameObject)
			{
				NGUITools.SetLayer(child.gameObject, gameObject.layer);
			}
			if (child.parent == parent)
			{
				return;
			}
			// The child's world position, rotation and scale become its local values under the new
			// parent. Example: a child at the world origin, parented to a root at (5,0,0), ends up
			// at world (5,0,0).
			Vector3 p = child.position;
			Vector3 r = child.eulerAngles;
			Vector3 s = child.lossyScale;
			child.parent = parent;
			child.localPosition = p;
			child.localEulerAngles = r;
			child.localScale = s;
			// Alpha is reapplied so newly attached children also fade.
			if (isAlpha)
			{
				UpdateAlpha();
			}
		}

		public void SetFootShowdowVisible(bool v)
		{
			if (_footShadowGameObject != null)
			{
				if (v)
				{
					if (!_footShadowGameObject.activeSelf)
					{
						_footShadowGameObject.SetActive(true);
					}
				}
				else
				{
					if (_footShadowGameObject.activeSelf)
					{
						_footShadowGameObject.SetActive(false);
					}
				}
			}
		}

		protected virtual void AddFootShadow()
		{ 
			// A shadow that already exists is only reactivated.
			if (_footShadowGameObject != null)
			{
				_footShadowGameObject.SetActive(true);
				return;
			}
			
			// Only the listed types get a shadow. Type 501 gets one only when its trap data has
			// show_name set.
			if (Type == 100 || Type == 403 || Type == 1100 || Type == 400 || Type == 200 || Type == 402 || Type == 1 || Type == 2 || Type == 698 || Type == 699 || Type == 700 || Type == 800 || Type == 404 || (Type == 501 && ((TrapVo)this.GetVo()).SysTrapVo.show_name))
			{
				var shadow = CommonModelAssetManager.Instance.GetFootShadowGameObject();
				if (shadow) 
				{
					_footShadowGameObject = GameObject.Instantiate(shadow);
				}
				if (_footShadowGameObject != null)
				{
					_footShadowSpriteRender = _footShadowGameObject.GetComponent<SpriteRenderer>();
					BoxCollider box = BoxCollider;
					if (box)
					{
						if (this.Type == 100)
						{
							AttachToParent(_footShadowGameObject.transform, transform);
							_footShadowGameObject.transform.localPosition = Vector3.zero;
						}
						else
						{
							Vector3 s = Vector3.one;
							Vector3 origin = body.transform.localScale;
							// The shadow covers the collider's x/z footprint times the body scale
							// and ScaleN. Example: size x 1, size z 0.5, scale 1 and ScaleN 1 give
							// (1, 0.5); the doubled types get (2, 1).
							s.x = box.size.x * origin.x * ScaleN;
							s.y = box.size.z * origin.z * ScaleN;
							if (Type == 1 || Type == 2 || Type == 698 || Type == 699 || Type == 700)
							{
								s.x = s.x * 2;
								s.y = s.y * 2;
							}
							_footShadowGameObject.transform.localScale = s;
							AttachToParent(_footShadowGameObject.transform, transform);
							Vector3 local = Vector3.zero;
							local.x = box.center.x * origin.x;
							local.z = box.center.z * origin.z;
							_footShadowGameObject.transform.localPosition = local;
						}
					}
					// The resulting scale is recorded in _footShadowScaleX and _footShadowScaleY.
					_footShadowScaleX = _footShadowGameObject.transform.localScale.x;
					_footShadowScaleY = _footShadowGameObject.transform.localScale.y;
				}
			}
		}

		public virtual void AddToUINode(Transform parent, Vector3 localPos, float scale = 200f, int angle = 125,int layer =-1,SpinWithMouse spin = null, int XRotation = 345, int ZRotation = 0,UIWidget widget = null)
		{
			if(layer < 0)
				layer = LayerMask.NameToLayer("Mode");

			UILayer = layer;
			UIwidget = widget;
		    NGUITools.SetLayer(gameObject, layer);
            parent.localEulerAngles = new Vector3(XRotation, 0, 0);
			transform.parent = parent;
			// With the default scale of 200, ScaleN becomes 300.
			ScaleN = scale*1.5f;
			transform.localPosition = localPos;
			//angle 原本 125
			transform.localRotation = Quaternion.AngleAxis(angle, Vector3.up); 
			if(ZRotation != 0) transform.localEulerAngles += new Vector3(0,0,ZRotation);

            if (spin)
            {
                spin.target = transform;
                spin.speed = 3;
            }
            // UIUpdate drives Update and CheckReplaceAssets for this display while it sits in UI.
            UIUpdate ui = gameObject.AddMissingComponent<UIUpdate>();
			ui.SetTarget(this);
        }

		public virtual bool IsMirror 
		{ 
			get 
			{
				return false;
			} 
		}

		public bool IsAlpha
		{
			get
			{
				return isAlpha;
			}

			set
			{ 
				if (isAlpha != value)
				{
					isAlpha = value;
					UpdateAlpha();
				}
			}
		
		}

		public virtual void Clear()
		{
		}

		public virtual Rectangle GetDisplay2DBox()
		{
			if (!BoxCollider)
			{
				// With no collider, the cached box is returned unchanged, which is all zero if it
				// was never computed.
				return box2d;
			}
			if (!box2d.Equals(Rectangle.zero))
			{
				Vector3 p = Position;
				// Later calls keep the size and set the centre height so the bottom edge sits at
				// Position.y.
				box2d.center.y = p.y + box2d.height / 2;
				box2d.center.x = p.x;
				return box2d;
			}
			Vector3 localCenter = BoxCollider.center;
			Vector3 center = BoxCollider.transform.position;
			// The collider's z axis serves as the 2D width.
			center.x += localCenter.z;
			center.y += localCenter.y;
			center.z = 0;
			Vector3 size = BoxCollider.size;
			box2d.width = size.z * ScaleN;
			float height = size.y * ScaleN;
			// The height is scaled by ScaleN, and the centre rises by half the added height.
			// Example: size.y 2 and ScaleN 1.5 give height 3 and raise the centre by 0.5.
			float half = (height - size.y) / 2;
			center.y += half;
			box2d.center = center;
			box2d.height = height;
			return box2d;
		}

		public float GetDisplayHeight()
		{
			BoxCollider box = BoxCollider;
			if (box == null)
			{
				return 1.2f;
			}
			// The height is the collider top times the body's y scale. Example: centre 1, size 2
			// and scale 1 give 2.
			float h = (box.center.y + box.size.y / 2) * body.transform.localScale.y;
			return h;
		}

		public virtual bool IsCheckObject()
		{
			// Returns true only when MapParser does not need sync.
			if (!MapParser.Instance.NeedSyn)
			{
				return true;
			}
			return false;
		}

		protected void DestroyGo(string url,GameObject go)

		{
			DestroyGo(go);
		}
		protected void DestroyGo(GameObject go)
		{
			GameObject.Destroy(go);
		}

		public virtual void CheckReplaceAssets()
		{
			// Reloads the model once every flagged part's real asset exists.
			if (CheckReplacePart(bodyR, bodyTextureR, vo.ClothUrl, vo.Mapping))
			{
				bodyR = bodyTextureR = false;
				LoadMode();
			}
		}

		public Priority Priority
		{
			get
			{
				int type = Type;
				Priority pro = Priority.UIObj;
				// UI displays use UIObj. Scene displays default to mode, and type 402 is ranked
				// owner when its master is MeDisplay, otherwise pet.
				if (isSence)
				{
					pro = Priority.mode;
					switch (type)
					{
					case 100:
					case 101:
						pro = Priority.role;
						break;
					case 200:
					case 201:
						pro = Priority.npc;
						break;
					case 402:
						if ((this as PetDisplay).MasterDisplay is MeDisplay)
							pro = Priority.owner;
						else
							pro = Priority.pet;						
						break;
					case 400:
						pro = Priority.mon;
						break;
					case 500:
						pro = Priority.mp;
						break;
					case 501:
						pro = Priority.trap;
						break;
					}
				}

				return pro;
			}
		}

		/// <summary>
		/// 检测模型零件是否需要替换
		/// </summary>
		protected bool CheckReplacePart(bool modelR,bool textureR,string modelUrl,string textureUrl = null)
		{
			// Returns true when at least one part is flagged and every flagged part's URL exists.
			// Example: a flagged model whose URL exists, with the texture not flagged, gives true.
			if (modelR && !GameDownLoadingManager.IsExists(modelUrl))
			{
				return false;
			}
			if (textureR&& !GameDownLoadingManager.IsExists(textureUrl))
			{
				return false;
			}
			if (modelR || textureR)
			{
				return true;
			}

			return false;
		}

		protected virtual void SetSystemSettingScreen()
		{
			SetGameObjScreenOnCreate();
		}
		protected virtual void SetGameObjScreenOnCreate()
		{
		}

		private bool screenGameObjState = false;//截图模块： 默认不隐藏
		public void UpdateGameObjsScreenState(bool state)
		{
			// A true state hides the display; false shows it again.
			screenGameObjState = state;
			SetVisible(!screenGameObjState);
		}
	}
}
