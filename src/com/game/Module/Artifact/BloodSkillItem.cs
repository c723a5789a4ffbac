/*
 * Shows one blood skill as a list cell. UpdateData lazily caches child widgets, then sets the icon
 * and grays it and blanks the level when the skill is inactive. It lights the hint marker when
 * BloodMode reports the activate or study condition as met. Clicking opens ArtifactView node 2
 * with the shown skill.
 */
using com.game.module;
using com.game.module.test;
using Assets.Scripts.com.game.module.Blood;
using com.game.data;
using UnityEngine;

namespace com.game.module.Artifact
{
	internal class BloodSkillItem : MonoBehaviour
	{
		private bool inited;

		private UISprite icon;

		private UILabel lvl;

		private Button btn;

		private GameObject hd;

		private BloodSkillVo vo;

		public BloodSkillItem()
		{
		}

		public void UpdateData(BloodSkillVo vo)
		{
			// Widgets are looked up here because UpdateData may be the first call on this object.
			this.Init();
			this.vo = vo;
			SysSkillBaseVo skill = vo.skill;
			ItemSpriteExt.SetSkillIcon(this.icon, skill.icon);
			this.icon.IsGray = !vo.isActive;
			this.lvl.text = (vo.isActive ? string.Format("Lv.{0}", vo.skill.lvl) : string.Empty);
			// Inactive skills check the activation condition; active ones check the study
			// condition.
			if (!vo.isActive)
			{
				this.hd.SetActive(Singleton<BloodMode>.Instance.CheckActiveCondition(vo.skill));
			}
			else
			{
				this.hd.SetActive(Singleton<BloodMode>.Instance.CheckStudyCondition(vo));
			}
		}

		private void Init()
		{
			if (!this.inited)
			{
				this.inited = true;
				this.hd = NGUITools.FindChild(base.gameObject, "item/hhhd");
				this.btn = NGUITools.FindInChild<Button>(base.gameObject, null);
				this.icon = NGUITools.FindInChild<UISprite>(base.gameObject, "item/icon");
				this.lvl = NGUITools.FindInChild<UILabel>(base.gameObject, "lvl");
				// The handler reads vo when clicked, so it uses the skill from the latest
				// UpdateData.
				this.btn.onClick = this.OnClickItem;
			}
		}

		private void OnClickItem(GameObject go)
		{
			Singleton<ArtifactView>.Instance.OpenNode(2, false, this.vo);
		}
	}
}
