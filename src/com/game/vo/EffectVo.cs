/*
 * Settings for playing an effect: id, name, url, delay, position, offset, rotation, direction,
 * speed and an optional target.
 */
using UnityEngine;

namespace com.game.vo
{
	public class EffectVo
	{
		public string id;

		public string name;

		public string url;

		public float waitTime;

		public bool isChangeDir;

		public Vector3 position;

		public Vector3 eulerAngles = Vector3.zero;

		public Vector3 posOffset = Vector3.zero;

		public int direction;

		public float speed;

		public GameObject target;
	}
}
