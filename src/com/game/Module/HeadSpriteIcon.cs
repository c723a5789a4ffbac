/*
 * Shows a player's head icon either as an NGUI sprite avatar or as a downloaded texture, switching
 * which of the two widgets on the object is enabled. SetInfo stores the role data and, outside the
 * community view, goes through _SetInfo to the sprite display, while SetFilePath and OnImageUpdate
 * load a texture through the LoadTexture coroutine. All instances share downloaded textures
 * through static dictionaries keyed by eTag, with a per-key count of the instances holding each
 * texture, and ClearCache gives back this instance's share. LateUpdate checks about once a second
 * whether the object is in the camera viewport and subscribes to RoleMode avatar updates only
 * while it is.
 */
using Assets.Scripts.com.game.utils;
using com.game.module.test;
using com.game.vo;
using com.net;
using Com.Game.Module.Role;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.main
{
	public class HeadSpriteIcon : MonoBehaviour
	{
		private UISprite spr_img;

		private UITexture tex_img;

		private string sqPath = "sq/sq";

		public ulong roleID;

		public byte job;

		public bool isCircle;

		public byte sex;

		public string eTag;

		public bool isRect;

		public byte changeJobLevel;

		private bool isPass;

		private bool isShowSq;

		private bool hasTexture;

		private Texture2D sq;

		private bool isAddTexture;

		private int unIndex;

		/// <summary>
		/// Texture per eTag, shared by every instance; cachedLinks holds how many instances
		/// currently show it, and both entries are removed together when that count would drop
		/// below one.
		/// </summary>
		private static Dictionary<string, Texture2D> cachedAssets = new Dictionary<string, Texture2D>();

		private static Dictionary<string, int> cachedLinks = new Dictionary<string, int>();

		/// <summary>
		/// eTags with a download in progress, so other instances wait for the cached result instead
		/// of starting a second download.
		/// </summary>
		private static List<string> loadingEtag = new List<string>();

		/// <summary>
		/// The eTag whose cached texture this instance holds a share of; null when it holds none.
		/// </summary>
		private string loadETag;

		private bool visible;

		private Camera gameCamera;

		/// <summary>
		/// Real time of the last viewport check; zero means the first check has not been scheduled
		/// yet.
		/// </summary>
		private float upDateTime;

		private void Awake()
		{
			spr_img = base.gameObject.GetComponent<UISprite>();
			tex_img = base.gameObject.GetComponent<UITexture>();
			if (tex_img == null)
			{
				tex_img = NGUITools.AddMissingComponent<UITexture>(base.gameObject);
			}
			tex_img.enabled = false;
			ShowNormalAvatar();
		}

		public void SetInfo(ulong roleID, byte job, byte changeJobLvl, string EtagVal, bool isRect = true, bool isCommunityView = false, byte sex = 1, bool isCircle = true)
		{
			hasTexture = false;
			this.roleID = roleID;
			this.job = job;
			// A non-empty eTag forces a non-circular icon; with an empty eTag the caller's
			// isCircle is kept.
			this.isCircle = (string.IsNullOrEmpty(EtagVal) ? isCircle : false);
			this.sex = sex;
			this.isRect = isRect;
			if (roleID == 0L && job == 0)
			{
				EtagVal = "4001";
			}
			eTag = EtagVal;
			changeJobLevel = changeJobLvl;
			if (isCommunityView)
			{
				// isShowSq changes only for the player's own role in the community view; in every
				// other case it keeps its earlier value.
				if (roleID == MeVo.instance.Id)
				{
					isShowSq = (EtagVal == "1");
				}
			}
			sq = (Resources.Load(sqPath) as Texture2D);
			// In the community view only the own-role case changes the display, and _SetInfo is
			// not called, so other roles keep what is already shown.
			if (isCommunityView)
			{
				if (isShowSq && roleID == MeVo.instance.Id && sq != null && tex_img != null && spr_img != null)
				{
					tex_img.enabled = true;
					spr_img.enabled = false;
					tex_img.mainTexture = sq;
				}
			}
			else
			{
				isPass = (Singleton<RoleMode>.Instance.HeadIconCheck(EtagVal) != string.Empty);
				_SetInfo();
			}
		}

		/// <summary>
		/// Releases any held cached texture first, so a previously shown texture is dropped before
		/// the sprite avatar is shown.
		/// </summary>
		private void _SetInfo()
		{
			ClearCache();
			if (string.IsNullOrEmpty(eTag))
			{
				ShowNormalAvatar();
			}
			else
			{
				ShowCustomAvatar();
			}
		}

		public void SetFilePath(string url)
		{
			Debug.LogWarning("SetFilePath:" + url);
			CoroutineManager.StartCoroutine(LoadTexture("file://" + url));
		}

		private void OnDestroy()
		{
			ClearCache();
		}

		/// <summary>
		/// Releases this instance's share: with three icons on tag X the count goes 3, 2, 1, and
		/// the third call removes X from both dictionaries. loadETag is set only after the entry is
		/// added or incremented.
		/// </summary>
		private void ClearCache()
		{
			if (!string.IsNullOrEmpty(loadETag))
			{
				if (cachedLinks[loadETag] == 1)
				{
					cachedLinks.Remove(loadETag);
					cachedAssets.Remove(loadETag);
					unIndex++;
					if (unIndex > 10)
					{
						unIndex = 0;
					}
				}
				else
				{
					cachedLinks[loadETag]--;
				}
				loadETag = null;
			}
		}

		private IEnumerator LoadTexture(string url)
		{
			if (!(bool)tex_img)
			{
				yield break;
			}
			// eTag is captured because SetInfo may change it while the coroutine is suspended;
			// later comparisons against it abandon stale loads.
			string _eTag = eTag;
			if (loadETag == _eTag)
			{
				yield break;
			}
			ClearCache();
			int i = 0;
			// Waits up to 300 frames while another instance downloads the same tag, then clears
			// the tag either way, so a timed-out wait lets this instance download it itself.
			while (loadingEtag.Contains(_eTag) && i < 300)
			{
				yield return 0;
				i++;
			}
			loadingEtag.Remove(_eTag);
			if (!(bool)tex_img)
			{
				yield break;
			}
			if (_eTag != eTag)
			{
				yield break;
			}
			if (cachedAssets.ContainsKey(_eTag))
			{
				spr_img.enabled = false;
				tex_img.enabled = true;
				tex_img.mainTexture = cachedAssets[_eTag];
				hasTexture = true;
				cachedLinks[_eTag]++;
				loadETag = _eTag;
			}
			else
			{
				// Marked as loading before yielding, so other instances wait in the loop above.
				loadingEtag.Add(_eTag);
				WWW www = new WWW(url);
				yield return www;
				loadingEtag.Remove(_eTag);
				// If the widget was destroyed or the eTag changed during the download, the result
				// is dropped without being cached.
				if (!(bool)tex_img || _eTag != eTag)
				{
					www.Dispose();
					www = null;
					yield break;
				}
				if (www.error != null || www.texture == null)
				{
					if (eTag == "1")
					{
						ShowNormalAvatar();
					}
				}
				else
				{
					Texture2D tex = www.texture;
					spr_img.enabled = false;
					tex_img.enabled = true;
					tex.filterMode = FilterMode.Bilinear;
					loadETag = _eTag;
					if (_eTag == eTag)
					{
						tex_img.mainTexture = tex;
						hasTexture = true;
						// Another instance may have cached the same tag during this download; then
						// only the count rises, and the texture downloaded here is shown but not
						// stored.
						if (cachedAssets.ContainsKey(_eTag))
						{
							cachedLinks[_eTag]++;
						}
						else
						{
							cachedAssets.Add(_eTag, tex);
							cachedLinks.Add(_eTag, 1);
						}
					}
				}
				www.Dispose();
				www = null;
			}
		}

		private void ShowNormalAvatar()
		{
			if (!(spr_img == null) && !(tex_img == null))
			{
				spr_img.enabled = true;
				tex_img.enabled = false;
				spr_img.SetHeadIcon(string.Empty, job, sex, changeJobLevel, isCircle);
			}
		}

		private void ShowCustomAvatar()
		{
			if (!(spr_img == null) && !(tex_img == null))
			{
				spr_img.enabled = true;
				tex_img.enabled = false;
				spr_img.SetHeadIcon(eTag, 0, 0, 0, isCircle);
			}
		}

		private void _OnBecameVisible()
		{
			visible = true;
			_SetInfo();
			Singleton<RoleMode>.Instance.dataUpdatedWithParam += OnImageUpdate;
		}

		private void _OnBecameInvisible()
		{
			visible = false;
			Singleton<RoleMode>.Instance.dataUpdatedWithParam -= OnImageUpdate;
		}

		private void _OnDisable()
		{
			_OnBecameInvisible();
		}

		/// <summary>
		/// The first frame backdates the timer by a random 0.1–0.5 s, so icons created together
		/// spread their checks. A viewport margin of 0.1 applies: x = 1.05 still counts as visible,
		/// x = 1.15 does not.
		/// </summary>
		private void LateUpdate()
		{
			if (upDateTime == 0f)
			{
				upDateTime = Time.realtimeSinceStartup - UnityEngine.Random.Range(0.1f, 0.5f);
				return;
			}
			if (Time.realtimeSinceStartup > upDateTime + 1f)
			{
				upDateTime = Time.realtimeSinceStartup;
				if (gameCamera == null)
				{
					gameCamera = GameUtils.FindCameraForLayer(base.gameObject.layer);
				}
				if (!(gameCamera == null))
				{
					Vector3 vector = gameCamera.WorldToViewportPoint(base.transform.position);
					if (vector.x < -0.1f || vector.x > 1.1f || vector.y < -0.1f || vector.y > 1.1f)
					{
						if (visible)
						{
							_OnBecameInvisible();
						}
					}
					else if (!visible)
					{
						_OnBecameVisible();
					}
				}
			}
		}

		/// <summary>
		/// param carries the role id as a decimal string and is parsed before it is compared with
		/// roleID.
		/// </summary>
		private void OnImageUpdate(object sender, int code, object param)
		{
			if (code == Singleton<RoleMode>.Instance.UPDATE_AVATAR_IMAGE)
			{
				string roleIdText = (string)param;
				if (ulong.Parse(roleIdText) == roleID)
				{
					SetFilePath(Singleton<RoleMode>.Instance.GetAvatarImageFilePath(roleIdText));
				}
			}
			else if (code == Singleton<RoleMode>.Instance.UPDATE_AVATAR_DELETE)
			{
				string roleIdText = (string)param;
				if (ulong.Parse(roleIdText) == roleID)
				{
					ShowNormalAvatar();
				}
			}
		}
	}
}
