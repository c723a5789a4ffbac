/*
 * When a clicked label has a link under the last UI hit point, hands that link to the reply view.
 */
using com.game.module.test;
using UnityEngine;
using com.game.module.Community;

class CommunityURLOnClick : MonoBehaviour
{
	public CommunityURLOnClick()
	{
	}

	void OnClick()
	{
		UILabel lbl = GetComponent<UILabel>();
		if (lbl != null)
		{
			string url = lbl.GetUrlAtPosition(UICamera.lastHit.point);
			Singleton<CommunityReplyView>.Instance.SetReply(url);
		}
	}
}
