/*
 * Two list-row wrappers for the community panels. TipsItem shows a zone moment notice: author, age
 * and sex, content, time, avatar, and the comments in it addressed to the local player. Clicking
 * it swaps the tips panel for the reply panel and marks the moment read. FollowItem shows a
 * followed role with a marker for mutual follow, and its home widget reopens CommunityView on that
 * role. Both hide their object on construction and are filled through SetData.
 */
using com.game.utils;
using Com.Game.Module.Manager;
using com.game.module.main;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.Community
{
    class TipsItem
    {
        private UILabel labName;
        private UILabel labAge;
        private UILabel labSex;
        private UILabel labDesc;
        private UILabel labTime;
        private UILabel labComment;
        private UISprite spSex;
        private HeadSpriteIcon headSprite;
        private UIVerticalLayout layout;
        public GameObject gameObject;
        /// <summary>
        /// Last moment given to SetData; the click handler uses it.
        /// </summary>
        private PZoneMoment zoneMomentTips;

        public TipsItem(GameObject obj, UIVerticalLayout dynamicLayout)
        {
            this.gameObject = obj;

            obj.SetActive(false);


            // The row's own layout forwards repositioning to the parent list, so a row that
            // changes height re-lays the whole list.
            layout = obj.GetComponent<UIVerticalLayout>();
            layout.onReposition = dynamicLayout.Reposition;

            labName = NGUITools.FindInChild<UILabel>(obj, "base/name/name");
            labAge = NGUITools.FindInChild<UILabel>(obj, "base/age/age");
            labSex = NGUITools.FindInChild<UILabel>(obj, "base/age/sex");
            spSex = NGUITools.FindInChild<UISprite>(obj, "base/age/Sprite");

            labDesc = NGUITools.FindInChild<UILabel>(obj, "base/desc");
            labTime = NGUITools.FindInChild<UILabel>(obj, "base/time");

            headSprite = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(obj, "base/head"));

            NGUITools.FindInChild<UIWidgetContainer>(obj, "base").onClick = OnZoneClick;

            labComment = NGUITools.FindInChild<UILabel>(obj, "comment");
            labComment.text = null;
        }

        private void OnZoneClick(GameObject go)
        {
            Singleton<CommunityTipsView>.Instance.gameObject.SetActive(false);
            // The tips view is passed along with the moment.
            Singleton<CommunityReplyView>.Instance.SetPZoneMoment(zoneMomentTips, Singleton<CommunityTipsView>.Instance);

            Singleton<CommunityControl>.Instance.MomentsRead(zoneMomentTips.id);
        }

        public void SetData(PZoneMoment zoneTips)
        {
            zoneMomentTips = zoneTips;

            // roleId 0 gets a fixed localized name and no age label.
            if (zoneTips.roleId == 0)
            {
                labName.text = LanguageManager.GetWord("CommunityTipsView_100");
            }
            else
            {
                labName.text = "[96612d]" + Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(zoneMomentTips.name, zoneMomentTips.servId);
            }

            NGUITools.SetActive(labAge, zoneMomentTips.roleId != 0);
            CommunityView.SetBirthday(labAge, zoneMomentTips.birthday);
            spSex.spriteName = zoneMomentTips.sex == 1 ? "image_male_1" : "image_female_1";

            labDesc.text = zoneMomentTips.content;
            labTime.text = TimeUtil.GetTimeYyyymmddHhmmss(zoneMomentTips.time);

            headSprite.SetInfo(zoneMomentTips.roleId, zoneMomentTips.job, 0, zoneMomentTips.customIcon);

            // Cleared first so a row reused for another moment doesn't keep old comments.
            labComment.text = null;
            foreach (PZoneMomentComment comment in zoneTips.comments)
            {
                // Lists only comments whose second roleName entry is the local player; the first
                // entry is the writer. The colour tag is opened once, and each further match
                // starts a new line.
                if (comment.roleName.Count > 1 && comment.roleName[1].id == MeVo.instance.Id)
                {
                    if (string.IsNullOrEmpty(labComment.text))
                    {
                        labComment.text = "[96612d]";
                    }
                    else
                    {
                        labComment.text += "\n";
                    }
                    labComment.text += string.Format(LanguageManager.GetWord("CommunityTipsView_200"), string.Format("[32e1d3]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(comment.roleName[0])), string.Format("[32e1d3]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(comment.roleName[1])), comment.content);
                }
            }

            // Re-lays out the row after the comment text changes its size.
            layout.Reposition();
        }
    }

    class FollowItem
    {
        private UILabel labName;
        private UILabel labAge;
        private UILabel labSex;
        private GameObject desc;
        private HeadSpriteIcon headSprite;
        private UIWidgetContainer container;
        private UISprite spSex;

        public GameObject gameObject;
        private PZoneMomentFollow zoneFollow;

        public FollowItem(GameObject obj)
        {
            this.gameObject = obj;

            obj.SetActive(false);


            
            labName = NGUITools.FindInChild<UILabel>(obj, "name");
            labAge = NGUITools.FindInChild<UILabel>(obj, "age");
            labSex = NGUITools.FindInChild<UILabel>(obj, "age/sex");
            spSex = NGUITools.FindInChild<UISprite>(obj, "age/Sprite");
            headSprite = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(obj, "head"));

            desc = NGUITools.FindChild(obj, "desc");

            container = NGUITools.FindInChild<UIWidgetContainer>(obj, "home");
            container.onClick = OnHome;
        }

        private void OnHome(GameObject go)
        {
            // Replaces the current zone page with the followed role's page.
            Singleton<CommunityView>.Instance.CloseView();
            Singleton<CommunityView>.Instance.OpenView(zoneFollow.roleId);
        }

        public void SetData(PZoneMomentFollow zoneFollow)
        {
            this.zoneFollow = zoneFollow;

            if (zoneFollow.roleId == 0)
            {
                labName.text = LanguageManager.GetWord("CommunityTipsView_100");
            }
            else
            {
                labName.text = "[96612d]" + Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(zoneFollow.name, zoneFollow.servId);
            }

           

            headSprite.SetInfo(zoneFollow.roleId, zoneFollow.job, 0, zoneFollow.customIcon);

            // The marker is shown only when isFollowMe is 1.
            desc.SetActive(zoneFollow.isFollowMe == 1);
        }
    }
}
