/*
 * Draws a minimap of the current scene. Init sets up an orthographic camera that renders into a
 * render texture shown by a UITexture, and UpdateMap, called on opening, rebuilds the content only
 * when the map id changes. The rebuild clones the map's scene object under this view, strips the
 * player's clone and animated objects, scales its first stage by curScale and moves it to the
 * Viewport layer. NPC name labels and transfer markers are then laid out from the map data,
 * reusing existing child objects, cloning the first child for extras and hiding leftovers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game;
using com.game.data;
using com.game.module.test;
using Assets.Scripts.com.game.utils.Tile;
using UnityEngine;
using com.game.manager;
using com.game.vo;
using com.u3d.bases.display.character;

namespace Assets.Scripts.com.game.module.battle
{
	class SmallMapView : BaseView<SmallMapView>
	{
		Transform flag;
		Transform names;
		Transform transfers;
		GameObject map;

		float mapWidth;
		float mapHeight;
		uint mapId;

		/// <summary>
		/// Minimap size in pixels; the render texture adds 4 to each side length, giving 134 by 100
		/// with a 16-bit depth buffer.
		/// </summary>
		const int width = 130;
		const int height = 96;

		UITexture texture;
		Color colorNpcName = new Color(1, 235 / 255f, 4 / 255f);

		/// <summary>
		/// Multiplier from FarLayer1 local units to minimap units, used for the cloned stage and
		/// for every marker position.
		/// </summary>
		float curScale;
		float lastX;
		float lastZ;

		protected override void Init()
		{
			names = FindInChild<Transform>("curMap/mapElement/names");
			flag = FindInChild<Transform>("curMap/mapElement/flag");
			transfers = FindInChild<Transform>("curMap/mapElement/transfers");

			curScale = 7f;

			GameObject go = transform.parent.Find("mapCamera").gameObject;
			Camera cam = NGUITools.AddMissingComponent<Camera>(go);
			cam.orthographic = true;
			cam.orthographicSize = 0.16f;
			cam.farClipPlane = 10;
			cam.clearFlags = CameraClearFlags.Depth;

			texture = NGUITools.FindInChild<UITexture>(transform.parent.gameObject, "mapPanel/mapTexture");
			RenderTexture rt = new RenderTexture(width + 4, height + 4, 16);
			texture.mainTexture = rt;

			cam.targetTexture = rt;
			cam.rect = new Rect(0, 0, 1, 1);
		}

		public void UpdateMap()
		{
			// Content is rebuilt only when the map id differs from the last one built; mapId
			// starts at 0.
			if (mapId == MapParser.Instance.MapId)
				return;

			lastX = lastZ = -1;
			mapId = MapParser.Instance.MapId;

			MapDataVo mapInfo = MapParser.Instance.mapDataVo;
			mapWidth = mapInfo.width;
			mapHeight = mapInfo.height;

			setMapInfo();
			setNpcInfo();
			setTransferInfo();
		}

		private void setTransferInfo()
		{
			MapTransferVo[] vos = MapParser.Instance.mapDataVo.transfers;
			int voCount = vos.Length;
			int childCount = transfers.childCount;
			int max = Math.Max(childCount, voCount);

			GameObject sample = transfers.GetChild(0).gameObject;
			// Pooling by index: with 3 children and 5 transfers, children 0 to 2 are reused and 2
			// clones of child 0 are added; with 5 children and 3 transfers, children 3 and 4 are
			// hidden.
			for (int i = 0; i < max; i++)
			{
				if (i + 1 > childCount)
				{
					GameObject go = NGUITools.AddChild(transfers.gameObject, sample);
					setTransferInfo(go, vos[i]);
				}
				else if (i + 1 > voCount)
				{
					transfers.GetChild(i).gameObject.SetActive(false);
				}
				else
				{
					setTransferInfo(transfers.GetChild(i).gameObject, vos[i]);
				}
			}
		}

		private void setTransferInfo(GameObject go, MapTransferVo vo)
		{
			go.SetActive(true);

			// The transfer's x and y are used as world x and z, brought into FarLayer1's local
			// space and flattened, then scaled and raised 5 units: local (2, 1) becomes (14, 12).
			Vector3 pos = MapParser.Instance.FarLayer1.transform.InverseTransformPoint(vo.x, 0, vo.y);
			pos.z = 0;
			go.transform.localPosition = pos * curScale + Vector3.up * 5;

			// An id of 0 skips the lookup and leaves the name label empty.
			SysTransPosVo posVo = vo.id == 0 ? null : BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)vo.id);

			if (posVo == null)
			{
				NGUITools.FindInChild<UILabel>(go, "name").text = string.Empty;
			}
			else
			{
				NGUITools.FindInChild<UILabel>(go, "name").text = posVo.name;
			}
		}

		private void setMapInfo()
		{
			if (this.map != null)
			{
				// The previous map clone is destroyed so only one copy is shown.
				Destroy(this.map);
			}

			this.map = NGUITools.AddChild(gameObject, MapParser.Instance.MapGameObject);
			Transform stages = this.map.transform.Find("Stages");
			Transform stage1 = stages.GetChild(0);
			int count = stage1.childCount;
			foreach (Transform item in stage1)
			{
				// Removes the player's own clone and any object carrying an Animator, leaving
				// static scenery.
				if (item.name.EndsWith("_me(Clone)"))
				{
					Destroy(item.gameObject);
					continue;
				}
				if (item.GetComponent<Animator>() != null)
				{
					Destroy(item.gameObject);
				}
			}
			// Resets the stage's local position and rotation; the two-argument Vector3 scales x
			// and y by curScale and sets z scale to 0.
			stage1.localPosition = Vector3.zero;
			stage1.localRotation = Quaternion.identity;
			NGUITools.SetLayer(map, LayerMask.NameToLayer("Viewport"));
			stage1.localScale = new Vector3(curScale, curScale);
		}

		private void setNpcInfo()
		{
			List<MapElementVo> vos = MapParser.Instance.npcs;
			int voCount = vos.Count;
			int childCount = names.childCount;
			int max = Math.Max(childCount, voCount);

			GameObject sample = names.GetChild(0).gameObject;
			for (int i = 0; i < max; i++)
			{
				if (i + 1 > childCount)
				{
					GameObject go = NGUITools.AddChild(names.gameObject, sample);
					setNameInfo(go, vos[i]);
				}
				else if (i + 1 > voCount)
				{
					names.GetChild(i).gameObject.SetActive(false);
				}
				else
				{
					setNameInfo(names.GetChild(i).gameObject, vos[i]);
				}
			}
		}

		private void setNameInfo(GameObject go, MapElementVo vo)
		{
			go.SetActive(true);
			// NPC labels use the same transform as transfers but without the vertical offset.
			Vector3 pos = MapParser.Instance.FarLayer1.transform.InverseTransformPoint(vo.x, 0, vo.z);
			pos.z = 0;
			go.transform.localPosition = pos * curScale;

			SysNpcVo temp = BaseDataMgr.instance.GetNpcVoById((ulong)vo.id);
            
			// A missing NPC record is logged, and the label's text and colour are left as they
			// were.
			if (temp == null)
				Debug.LogError("地图" + MapParser.Instance.MapId + "npcID:" + vo.id + "缺少配置");
			
			UILabel label = go.GetComponent<UILabel>();
			if (temp != null)
			{
				label.text = temp.name;
				label.color = colorNpcName;
			}
		}

		/// <summary>
		/// Opening only calls UpdateMap, so a minimap already built for the same map is kept.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			UpdateMap();
		}

		public override void Update()
		{
		}
	}
}
