using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;

namespace Com.Game.Module.Friend
{
    /// <summary>
    /// My friends, black list, friend requests, search results, nearby players and revenge list,
    /// as the server last sent them. Codes: 1 friend lists changed, 6 search results arrived,
    /// 9 nearby players arrived, 10 friend rows changed in place, 7 revenge list changed.
    /// </summary>
    public class FriendMode : BaseMode<FriendMode>
    {
        public readonly int UPDATE_FRIEND_LIST = 1;
        public readonly int UPDATE_SEARCH = 6;
        public readonly int UPDATE_NEAR = 9;
        public readonly int UPDATE_FRIEND_INFO = 10;
        public readonly int UPDATE_REVENGE = 7;

        public List<PRelationInfo> friendsList = new List<PRelationInfo>();
        public List<PRelationInfo> blacksList = new List<PRelationInfo>();
        public List<PRelationApply> applyList = new List<PRelationApply>();
        public List<PRelationNear> searchResultList = new List<PRelationNear>();
        public List<PRelationNear> nearList = new List<PRelationNear>();
        public List<PRelationEnemy> revengeList = new List<PRelationEnemy>();

        public PRelationInfo findFriend(ulong roleId)
        {
            return friendsList.Find(o => o.roleId == roleId);
        }

        public PRelationInfo findBlacks(ulong roleId)
        {
            return blacksList.Find(o => o.roleId == roleId);
        }

        public PRelationApply findApplyList(ulong roleId)
        {
            return applyList.Find(o => o.roleId == roleId);
        }

        public PRelationNear findSearchResult(ulong roleId)
        {
            return searchResultList.Find(o => o.roleId == roleId);
        }

        /// <summary>
        /// How I stand to a role: friend, enemy (on my revenge list) or stranger.
        /// </summary>
        public string GetRelationStr(ulong roleId)
        {
            if (findFriend(roleId) != null)
            {
                return LanguageManager.GetWord("FriendMode_Friend");
            }
            if (revengeList.Find(o => o.roleId == roleId) != null)
            {
                return LanguageManager.GetWord("FriendMode_Enemy");
            }
            return LanguageManager.GetWord("FriendMode_Stranger");
        }

        public void SetFriends(List<PRelationInfo> friends, List<PRelationInfo> blacks)
        {
            friendsList = friends;
            blacksList = blacks;
            DataUpdate(UPDATE_FRIEND_LIST);
        }

        public void SetApplyList(List<PRelationApply> list)
        {
            applyList = list;
            DataUpdate(UPDATE_FRIEND_LIST);
        }

        /// <summary>
        /// An answered request leaves the request list.
        /// </summary>
        public void RemoveApply(ulong roleId)
        {
            applyList.RemoveAll(o => o.roleId == roleId);
            DataUpdate(UPDATE_FRIEND_LIST);
        }

        public void RemoveFriend(ulong roleId)
        {
            friendsList.RemoveAll(o => o.roleId == roleId);
            DataUpdate(UPDATE_FRIEND_LIST);
        }

        public void SetSearchResult(List<PRelationNear> list)
        {
            searchResultList = list;
            DataUpdate(UPDATE_SEARCH);
        }

        public void SetNearList(List<PRelationNear> list)
        {
            nearList = list;
            DataUpdate(UPDATE_NEAR);
        }

        /// <summary>
        /// After claiming (type 1) or giving (type 2) stamina the friend (every friend for roleId
        /// 0) has nothing more to do that way: the claim leaves status 0, the give leaves 0 too.
        /// </summary>
        public void UpdateVigour(ulong roleId, byte type)
        {
            foreach (PRelationInfo info in friendsList)
            {
                if ((roleId == 0 || info.roleId == roleId) && info.vigourStatus == type)
                {
                    info.vigourStatus = 0;
                }
            }
            DataUpdate(UPDATE_FRIEND_INFO);
        }

        public void SetRevengeList(List<PRelationEnemy> list)
        {
            revengeList = list;
            DataUpdate(UPDATE_REVENGE);
        }

        public void RemoveRevenge(ulong roleId)
        {
            revengeList.RemoveAll(o => o.roleId == roleId);
            DataUpdate(UPDATE_REVENGE);
        }

        public override void Clear()
        {
            base.Clear();
            friendsList.Clear();
            blacksList.Clear();
            applyList.Clear();
            searchResultList.Clear();
            nearList.Clear();
            revengeList.Clear();
        }
    }
}
