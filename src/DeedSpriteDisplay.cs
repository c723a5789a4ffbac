/*
 * Scene sprite display with a fixed scale of 1 and dis set to 1.6. Its model is shown or hidden by
 * the graphics quality level. The quality threshold depends on whether its master is the local
 * player: IDEAL_HIGH for its own sprite, MIDDLE or MIDDLE_DOWN for anyone else's.
 */
using com.u3d.bases.display.character;
using com.game;
using Assets.Scripts.com.game;
using Assets.Scripts.com.game.manager;
using XLua;
using UnityEngine;


	[Hotfix(HotfixFlag.Stateless)]
	public class DeedSpriteDisplay : SoulDisplay
	{

		public DeedSpriteDisplay()
		{
			dis = 1.6f;
		}
		public override float ScaleN
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// 是否是我自己的宠物
		/// </summary>
        private bool IsMySprite
        {
            get
            {
                return master != null && master == AppMap.Instance.me;
            }
        }

		protected override void LoadModelCallBack(GameObject go, Texture texture, string modUrl, string mappingUrl, bool repTexture)
		{
			base.LoadModelCallBack(go, texture, modUrl, mappingUrl, repTexture);
			if (isSence && body != null && body.transform.parent)
			{
				// SetQuality(body, false, 0) is called when curQ is not below the threshold for
				// this sprite's owner.
				if (!(IsMySprite?(curQ < Quality.IDEAL_HIGH) :( curQ < Quality.MIDDLE)))
				{
					QualityMgr.SetQuality(body, false , 0);
				}
			}
		}

		protected override void UpdateQuality()
		{
			if (isSence)
			{
				if (!QualityMgr.Equals(curQ))
				{
					if (body != null)
					{
						bool state;
						if (IsChangeShowState(IsMySprite?Quality.IDEAL_HIGH: Quality.MIDDLE_DOWN, out state))
						{
							QualityMgr.SetQuality(body, state);
						}
					}
					// Storing the current level means the show-state check runs only once per
					// quality change.
					curQ = QualityMgr.Q;
				}
			}
		}

	}
